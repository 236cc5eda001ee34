/*
 * Checks that the table from AnimalObj.CreateAnimalDataTable comes with a first row whose
 * StatusDescription and BrandingNumber columns take text and give it back.
 */
using System.Data;
using PelbeRo.Data;
using Xunit;

namespace PelbeRo.Tests
{
    public class AnimalObjTests
    {
        [Fact]
        public void CreateAnimalDataTable_BlankRowTakesTheAnimalsTexts()
        {
            DataRow l_Row = AnimalObj.CreateAnimalDataTable().Rows[0];

            l_Row["StatusDescription"] = "Sold at auction";
            l_Row["BrandingNumber"] = "B12";

            Assert.Equal(new object[] { "Sold at auction", "B12" }, new[] { l_Row["StatusDescription"], l_Row["BrandingNumber"] });
        }
    }
}
