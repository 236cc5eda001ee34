/*
 * Holds one treatment type's ID, description, active flag and update date.
 */
using System;

namespace PelbeRo.Common.CustomTypes
{
    public class TreatmentType
    {
        public string TreatmentType_ID { get; set; }

        public string Description { get; set; }

        public bool IsActive { get; set; }

        public DateTime UpdateDate { get; set; }
    }
}
