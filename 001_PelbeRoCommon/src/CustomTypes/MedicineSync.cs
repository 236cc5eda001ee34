/*
 * Pairs a medicine ID with an update date and nothing else.
 */
using System;

namespace PelbeRo.Common.CustomTypes
{
    public class MedicineSync
    {
        public string MedicineID { get; set; }

        public DateTime UpdateDate { get; set; }
    }
}
