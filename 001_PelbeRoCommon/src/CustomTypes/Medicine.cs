/*
 * Holds one medicine record: name, image bytes, description, treatment type ID, brand, active flag
 * and update date.
 */
using System;

namespace PelbeRo.Common.CustomTypes
{
    public class Medicine
    {
        public string Medicine_ID { get; set; }

        public string ProductName { get; set; }

        public byte [] ProductImage { get; set; }

        public string Description { get; set; }

        public string TreatmentType_ID { get; set; }

        public string Brand { get; set; }

        public bool IsActive { get; set; }

        public DateTime UpdateDate { get; set; }

        /// <summary>
        /// Meat and milk withdrawal values are plain decimals with no unit stated here.
        /// </summary>
        public Decimal MeatWithdrawal { get; set; }

        public Decimal MilkWithdrawal { get; set; }
    }
}
