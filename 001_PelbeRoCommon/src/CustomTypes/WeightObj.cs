/*
 * Holds one weighing record as public fields and can build an empty DataTable whose twelve column
 * names and types mirror those fields one for one.
 */
using System;
using System.Data;
namespace PelbeRo.Common.CustomTypes
{
    public class WeightObj
    {
        public string Weighing_ID;
        public string Animal_ID;
        /// <summary>
        /// Unset DateTime fields hold DateTime.MinValue rather than null, since DateTime is a value
        /// type.
        /// </summary>
        public DateTime WeighingDate;
        public decimal Weight;
        public decimal ADG;
        public DateTime WeaningDate;
        public decimal WeaningWeight;
        public decimal ADGWeaning;
        public string Famacha;
        public bool Shaved;
        public bool Lambed;
        public DateTime UpdateDate;

        /// <summary>
        /// Nothing copies field values into the table; every cell of its single row holds DBNull,
        /// because no column sets a default.
        /// </summary>
        public static DataTable CreateWeightDataTable()
        {
            DataTable t = new DataTable
            {
                Columns = 
                {
                    { "Weighing_ID", typeof(string) },
                    { "Animal_ID", typeof(string) },
                    { "WeighingDate", typeof(DateTime) },
                    { "Weight", typeof(decimal) },
                    { "ADG", typeof(decimal) },
                    { "WeaningDate", typeof(DateTime) },
                    { "WeaningWeight", typeof(decimal) },
                    { "ADGWeaning", typeof(decimal) },
                    { "Famacha", typeof(string) },
                    { "Shaved", typeof(bool) },
                    { "Lambed", typeof(bool) },
                    { "UpdateDate", typeof(DateTime) }
                }
            };
            // NewRow only builds a row matching the schema; Add puts it in t.Rows, so callers can
            // fill t.Rows[0] directly.
            DataRow r = t.NewRow();
            t.Rows.Add(r);
            return t;
        }
    }
}
