/*
 * Pairs a treatment type ID with an update date and nothing else.
 */
using System;

namespace PelbeRo.Common.CustomTypes
{
    public class TreatmentTypeSync
    {
        public string TreatmentTypeID { get; set; }

        public DateTime UpdateDate { get; set; }
    }
}
