/*
 * Checks that WeightObj.CreateWeightDataTable returns a table with twelve weighing columns, in
 * order and with their types, plus one row whose every value is DBNull.
 */
using System;
using System.Data;
using System.Linq;
using PelbeRo.Common.CustomTypes;
using Xunit;

namespace PelbeRo.Tests
{
    public class WeightObjTests
    {
        [Fact]
        public void CreateWeightDataTable_HasTheWeighingColumnsAndOneBlankRow()
        {
            DataTable l_Table = WeightObj.CreateWeightDataTable();

            // Each column is compared as "name:type" in sequence, so a renamed, retyped or
            // reordered column fails the test; Type.Name gives the short name, such as Decimal.
            Assert.Equal(new[] { "Weighing_ID:String", "Animal_ID:String", "WeighingDate:DateTime", "Weight:Decimal", "ADG:Decimal",
                                 "WeaningDate:DateTime", "WeaningWeight:Decimal", "ADGWeaning:Decimal", "Famacha:String",
                                 "Shaved:Boolean", "Lambed:Boolean", "UpdateDate:DateTime" },
                         l_Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName + ":" + c.DataType.Name));
            Assert.Single(l_Table.Rows.Cast<DataRow>());
            Assert.All(l_Table.Rows[0].ItemArray, v => Assert.Equal(DBNull.Value, v));
        }
    }
}
