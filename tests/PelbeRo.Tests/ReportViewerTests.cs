/*
 * Integration tests that seed a test database, open each report window on rows of their own, and
 * compare the rows bound to a report data source with what the report's grid shows. The
 * constructor resets the session and inserts an owner, two animal types in different animal
 * groups, and a location, all keyed by a per-instance suffix. Each test then adds its own animals
 * through InsertAnimal or Insert, builds a viewer and hands it to Open. Open shows a form only
 * once, disposing the previously shown form first. Numbers strips the suffix from Animal_ID so
 * that expected row sets read as short lists such as "1,4".
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using PelbeRo.Common;
using PelbeRo.Reporting;
using Xunit;
using static PelbeRo.Tests.TestDatabase;

namespace PelbeRo.Tests
{
    /// <summary>
    /// Opens each report window on rows of its own and reads back what its report was given and shows.
    /// </summary>
    [Collection("DbObject")]
    public class ReportViewerTests : IDisposable
    {
        /// <summary>
        /// Twelve hex characters of a fresh GUID; every key and tag this test inserts embeds it,
        /// which keeps this instance's rows apart from other tests' rows in the shared database and
        /// lets Numbers strip it back out.
        /// </summary>
        private readonly string m_Id = Guid.NewGuid().ToString("N").Substring(0, 12);
        /// <summary>
        /// Default capture time for inserted animals; tests that check a capture range pass later
        /// times explicitly.
        /// </summary>
        private readonly DateTime m_Captured = new DateTime(2024, 1, 1);
        /// <summary>
        /// The form last shown by Open, or set directly by a test; Open compares against it to
        /// decide whether to show a form, and Dispose releases it.
        /// </summary>
        private Form m_Form;

        public ReportViewerTests()
        {
            TestDatabase.Open();
            // Session values are static, so they are reset for each test instance; the session
            // owner is the owner row inserted below.
            SessionObject.OwnerID = "O" + m_Id;
            SessionObject.LicenceTypeID = null;
            Insert("Owner", "Owner_ID, OwnerName, Address1, Address2", "O" + m_Id, "Smith", "1 Main Rd", "Farm");
            // The two types sit in animal groups "1" and "2"; tests pass group "1" to the reports,
            // so animals of the W type check that other groups are left out.
            Insert("AnimalType", "AnimalType_ID, Description, AnimalGroup_ID", "T" + m_Id, "Bonsmara", "1");
            Insert("AnimalType", "AnimalType_ID, Description, AnimalGroup_ID", "W" + m_Id, "Kudu", "2");
            // RequiredWeight 50 comes back as "50.00" in the group detail test.
            Insert("Location", "Location_ID, Owner_ID, Description, RequiredWeight", "L" + m_Id, "O" + m_Id, "Camp " + m_Id, 50m);
        }

        /// <summary>
        /// An open Bonsmara of this test's owner at this test's location, tagged "HR{id},{p_No}".
        /// </summary>
        private void InsertAnimal(string p_No, DateTime p_Captured, string p_Columns = "", params object[] p_Values)
        {
            // p_Columns is appended to the column list, so it must start with a comma (e.g. ",
            // Weight"), and p_Values follow the seven fixed values in the same order.
            Insert("Animal", "Animal_ID, Owner_ID, AnimalType_ID, Location_ID, AnimalStatus, HRTagNumber, CapturedDateTime" + p_Columns,
                   new object[] { m_Id + p_No, "O" + m_Id, "T" + m_Id, "L" + m_Id, "Open", "HR" + m_Id + "," + p_No, p_Captured }.Concat(p_Values).ToArray());
        }

        /// <summary>
        /// Shows the form (unless shown already), then returns its report's rows in the data source of that name after
        /// checking that the report shows them in its grid.
        /// </summary>
        private DataRow[] Open(Form p_Form, string p_DataSource, int p_Grid = 0)
        {
            // Passing the form already shown, as the breeding test does for its second data
            // source, reads another data source without showing it again.
            if (m_Form != p_Form)
            {
                // The previously shown form is disposed before it is replaced.
                Dispose();
                m_Form = p_Form;
                p_Form.Show();
                Application.DoEvents();
            }
            ReportViewer l_Viewer = p_Form.Controls.OfType<ReportViewer>().Single();
            object l_Value = l_Viewer.LocalReport.DataSources[p_DataSource].Value;
            // A data source value is either a DataTable or a BindingSource over a DataView; both
            // resolve to the underlying table.
            DataTable l_Table = l_Value as DataTable ?? ((DataView)((BindingSource)l_Value).List).Table;
            Control l_Shown = l_Viewer.Controls[0];
            // A Label as the viewer's first child fails the test, with the label's text as the
            // failure message.
            Assert.False(l_Shown is Label, l_Shown.Text);
            // p_Grid picks among the grids when the report renders several; the breeding report's
            // males data source is at index 1.
            DataGridView l_Grid = l_Shown.Controls.OfType<DataGridView>().ElementAt(p_Grid);
            Assert.Equal(l_Table.Rows.Count, l_Grid.Rows.Count);
            return l_Table.Rows.Cast<DataRow>().ToArray();
        }

        private string Numbers(DataRow[] p_Rows)
        {
            // Each Animal_ID is listed without the suffix and joined in row order: IDs suffix+"1"
            // and suffix+"4" give "1,4".
            return string.Join(",", p_Rows.Select(l_Row => l_Row["Animal_ID"].ToString().Replace(m_Id, "")));
        }

        /// <summary>
        /// Animal 1's current weight is its latest weighing, 62.5, not the older 10. "Above" keeps
        /// 1 and 4, so exactly 50 counts as above. "Below" keeps 2 (49.9) and 3, so an animal
        /// without any weight counts as below. Without either flag, all four are listed.
        /// </summary>
        [Theory]
        [InlineData(false, false, "1,2,3,4", "62.50")]
        [InlineData(true, false, "1,4", "62.50")]
        [InlineData(false, true, "2,3", "49.90")]
        public void AnimalGroupDetail_FiltersByCurrentWeight(bool p_Above, bool p_Below, string p_Expected, string p_FirstWeight)
        {
            // 1: latest weighing 62.5 (an older one 10), 2: weight 49.9 on the animal, 3: no weight, 4: exactly 50;
            // 5 elsewhere, 6 of another animal group, 7 sold.
            InsertAnimal("1", m_Captured);
            Insert("Weighing", "Weighing_ID, Animal_ID, WeighingDate, Weight", "A" + m_Id, m_Id + "1", new DateTime(2024, 2, 1), 10m);
            Insert("Weighing", "Weighing_ID, Animal_ID, WeighingDate, Weight", "B" + m_Id, m_Id + "1", new DateTime(2024, 5, 1), 62.5m);
            InsertAnimal("2", m_Captured, ", Weight", 49.9m);
            InsertAnimal("3", m_Captured);
            InsertAnimal("4", m_Captured, ", Weight", 50m);
            // These three bypass InsertAnimal, so they carry no HR tag or capture time.
            Insert("Animal", "Animal_ID, Owner_ID, AnimalType_ID, Location_ID, AnimalStatus", m_Id + "5", "O" + m_Id, "T" + m_Id, "Y" + m_Id, "Open");
            Insert("Animal", "Animal_ID, Owner_ID, AnimalType_ID, Location_ID, AnimalStatus", m_Id + "6", "O" + m_Id, "W" + m_Id, "L" + m_Id, "Open");
            Insert("Animal", "Animal_ID, Owner_ID, AnimalType_ID, Location_ID, AnimalStatus", m_Id + "7", "O" + m_Id, "T" + m_Id, "L" + m_Id, "Sold");

            DataRow[] l_Rows = Open(new AnimalGroupDetailReportViewer("L" + m_Id, p_Above, p_Below, 50m), "GroupDetailDataSet_GroupDetailDataTable");

            Assert.Equal(p_Expected, Numbers(l_Rows));
            // Decimals come back formatted to two places, and Address joins Address1 and Address2
            // with a space.
            Assert.Equal(new[] { p_FirstWeight, "50.00", "Smith", "1 Main Rd Farm", "Camp " + m_Id, "Bonsmara" },
                         new[] { "CurrentWeight", "RequiredWeight", "OwnerName", "Address", "Location", "AnimalType" }.Select(l_Column => l_Rows[0][l_Column]));
        }

        [Fact]
        public void AnimalOutstanding_SessionMode_ListsOpenAnimalsNotCountedByTheLatestCount()
        {
            // 1 counted in the session, 2 outstanding, 3 captured after the latest count, 4 sold.
            InsertAnimal("1", m_Captured);
            InsertAnimal("2", m_Captured, ", Weight", 300m);
            InsertAnimal("3", new DateTime(2024, 6, 20));
            InsertAnimal("4", m_Captured);
            // Marked sold after insertion because InsertAnimal always writes status Open.
            DbObject.ExecuteSQLStringNonSP("UPDATE Animal SET AnimalStatus = 'Sold' WHERE Animal_ID = '" + m_Id + "4'");
            // Only animal 1 is counted. Animal 3's capture comes after this count, so 3 is
            // excluded along with the counted 1 and the sold 4, leaving 2.
            Insert("AnimalCount", "AnimalCount_ID, Animal_ID, SessionID, Location_ID, CapturedDate", "C" + m_Id, m_Id + "1", "S" + m_Id, "L" + m_Id, new DateTime(2024, 6, 10));

            DataRow[] l_Rows = Open(new AnimalOutstandingReportViewer("S" + m_Id, "L" + m_Id, false, new DateTime(2024, 6, 1), new DateTime(2024, 6, 30), "1"),
                                    "AnimalOutstandingCountDataSet_OutstandingCountDataTable");

            Assert.Equal("2", Numbers(l_Rows));
            // Weight compares as the decimal 300 rather than a formatted string, unlike the group
            // detail report.
            Assert.Equal(new object[] { 300m, "Bonsmara", "Camp " + m_Id, "1 Main Rd Farm" },
                         new[] { "Weight", "Breed", "Location", "Address" }.Select(l_Column => l_Rows[0][l_Column]));
        }

        [Fact]
        public void AnimalOutstanding_TagListMode_ListsTheOpenAnimalsOfTheTags()
        {
            // 1 has a photo, 3 none.
            var l_Photo = new System.IO.MemoryStream();
            // An 8x8 PNG gives animal 1 a stored image.
            new System.Drawing.Bitmap(8, 8).Save(l_Photo, System.Drawing.Imaging.ImageFormat.Png);
            InsertAnimal("1", m_Captured, ", AnimalImage", l_Photo.ToArray());
            InsertAnimal("2", m_Captured);
            InsertAnimal("3", new DateTime(2024, 6, 20));
            InsertAnimal("4", m_Captured);
            DbObject.ExecuteSQLStringNonSP("UPDATE Animal SET AnimalStatus = 'Sold' WHERE Animal_ID = '" + m_Id + "4'");
            // As wide as a maximised window (Xvfb has no window manager to maximise it), so that the grid paints its image column.
            var l_Viewer = new AnimalOutstandingReportViewer("S" + m_Id, "L" + m_Id, true, DateTime.Now, DateTime.Now, "1") { Size = new System.Drawing.Size(1900, 400) };
            // Tags 3, 1 and the sold 4 are requested. Only the open ones, 1 and 3, come back, and
            // not in list order. Animal 2 is open but untagged here, so it is left out.
            l_Viewer.HRValues = new ArrayList { "HR" + m_Id + ",3", "HR" + m_Id + ",1", "HR" + m_Id + ",4" };

            Assert.Equal("1,3", Numbers(Open(l_Viewer, "AnimalOutstandingCountDataSet_OutstandingCountDataTable")));
        }

        [Fact]
        public void AnimalOutstanding_EmptyTagList_ClosesWithItsMessage()
        {
            var l_Viewer = new AnimalOutstandingReportViewer("S" + m_Id, "L" + m_Id, false, DateTime.Now, DateTime.Now, "1") { HRValues = new ArrayList() };
            // Set directly instead of through Open, so that Dispose still releases it.
            m_Form = l_Viewer;
            string l_Message = null;
            DialogResult l_Result;
            using (var l_Timer = new Timer { Interval = 100 })
            {
                // The timer ticks on the UI thread inside the modal loop of ShowDialog, polling
                // every 100 ms until the message box appears; closing the box lets the dialog go
                // on.
                l_Timer.Tick += (p_Sender, p_E) =>
                {
                    // No window is active under Xvfb, so the message box is found among the open forms.
                    Form l_Box = Application.OpenForms.Cast<Form>().FirstOrDefault(l_Open => l_Open.GetType().Name == "MessageBoxForm");
                    if (l_Box == null)
                        return;
                    // The shown text is read by reflection from a non-public field of the message
                    // box form.
                    l_Message = (string)l_Box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(l_Box);
                    l_Box.Close();
                };
                l_Timer.Start();
                // Shown modally: Mono's Show throws when Load closes the form.
                l_Result = l_Viewer.ShowDialog();
            }

            Assert.Equal("There are no outstanding animals to view", l_Message);
            Assert.Equal(DialogResult.Cancel, l_Result);
            // The window closed before any data source was added to its report.
            Assert.Empty(l_Viewer.Controls.OfType<ReportViewer>().Single().LocalReport.DataSources);
        }

        [Fact]
        public void Breeding_ShowsTheSeasonOfTheGroupWithItsMales()
        {
            // 1 and 2 in the open season of the group, 3 in its closed season before, 4 in another group.
            InsertAnimal("1", m_Captured, ", AnimalGender", "Female");
            InsertAnimal("2", m_Captured, ", AnimalGender", "Male");
            InsertAnimal("3", m_Captured, ", AnimalGender", "Male");
            InsertAnimal("4", m_Captured, ", AnimalGender", "Male");
            string l_Columns = "Breeding_ID, Animal_ID, Sire_ID, Location_ID, BreedingType_ID, SeasonStartDate, SeasonEndDate";
            DateTime l_Start = new DateTime(2023, 9, 1);
            // The open season has no end date; animal 2 appears both as animal 1's sire and in a
            // breeding row of its own.
            Insert("Breeding", l_Columns, "B1" + m_Id, m_Id + "1", m_Id + "2", "L" + m_Id, "1", l_Start, null);
            Insert("Breeding", l_Columns, "B2" + m_Id, m_Id + "2", null, "L" + m_Id, "1", l_Start, null);
            Insert("Breeding", l_Columns, "B3" + m_Id, m_Id + "3", null, "L" + m_Id, "1", new DateTime(2022, 9, 1), new DateTime(2022, 12, 31));
            Insert("Breeding", l_Columns, "B4" + m_Id, m_Id + "4", null, "Y" + m_Id, "1", l_Start, null);

            // DateTime.MinValue as the end gives the open season's rows at the location. The later
            // call passes the closed season's start and end and gets only animal 3.
            DataRow[] l_Season = Open(new BreedingReportViewer("O" + m_Id, l_Start, "L" + m_Id, DateTime.MinValue), "BreedingReport_GetBreedingSeasonHistory");
            // Passing m_Form reads the males data source from the window already shown, checking
            // it against that window's second grid.
            DataRow[] l_Males = Open(m_Form, "BreeadingMalesDataSet_GetBreedingReportMales", 1);

            Assert.Equal("1,2", Numbers(l_Season));
            // SireTag is the sire's HR tag, and breeding type "1" is shown as "Natural".
            Assert.Equal(new object[] { "HR" + m_Id + ",2", "Natural", "Camp " + m_Id }, new[] { "SireTag", "BreedType", "Location" }.Select(l_Column => l_Season[0][l_Column]));
            Assert.Equal("2", Numbers(l_Males));

            l_Season = Open(new BreedingReportViewer("O" + m_Id, new DateTime(2022, 9, 1), "L" + m_Id, new DateTime(2022, 12, 31)), "BreedingReport_GetBreedingSeasonHistory");
            Assert.Equal("3", Numbers(l_Season));
        }

        [Fact]
        public void Disease_ShowsTheAnimalsHistoryLatestFirst()
        {
            InsertAnimal("1", m_Captured);
            Insert("Disease", "Disease_ID, Type", "D" + m_Id, "Brucellosis");
            Insert("Disease", "Disease_ID, Type", "E" + m_Id, "Tuberculosis");
            string l_Columns = "AnimalDisease_ID, Animal_ID, Disease_ID, TestDate, TestResult";
            Insert("AnimalDiseaseHistory", l_Columns, "H1" + m_Id, m_Id + "1", "D" + m_Id, new DateTime(2024, 2, 1), "Negative");
            Insert("AnimalDiseaseHistory", l_Columns, "H2" + m_Id, m_Id + "1", "E" + m_Id, new DateTime(2024, 5, 1), "Positive");
            // This row belongs to animal 2, which was never inserted, and must not appear in
            // animal 1's history.
            Insert("AnimalDiseaseHistory", l_Columns, "H3" + m_Id, m_Id + "2", "E" + m_Id, new DateTime(2024, 3, 1), "Negative");

            DataRow[] l_Rows = Open(new DiseaseReportViewer(m_Id + "1"), "DiseaseDataSet_DiseaseDataTable");

            // Latest test first: the later Tuberculosis result precedes the earlier Brucellosis
            // one.
            Assert.Equal(new[] { "Tuberculosis Positive", "Brucellosis Negative" }, l_Rows.Select(l_Row => l_Row["Disease"] + " " + l_Row["TestResult"]));
            Assert.Equal("HR" + m_Id + ",1", l_Rows[0]["HRTagNumber"]);
        }

        [Fact]
        public void NewAnimal_ListsTheAnimalsOfTheGroupCapturedInTheRange()
        {
            // 3 captured after the range, 4 of another animal group.
            InsertAnimal("1", new DateTime(2024, 3, 5));
            // Midday on the last day of the range is still inside it, because the range ends at
            // 23:59:59.
            InsertAnimal("2", new DateTime(2024, 3, 31, 12, 0, 0));
            InsertAnimal("3", new DateTime(2024, 4, 2));
            // Inserted without a location or tag.
            Insert("Animal", "Animal_ID, Owner_ID, AnimalType_ID, AnimalStatus, CapturedDateTime", m_Id + "4", "O" + m_Id, "W" + m_Id, "Open", new DateTime(2024, 3, 10));

            DataRow[] l_Rows = Open(new NewAnimalReportViewer(true, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31, 23, 59, 59), "1"),
                                    "NewAnimalDataSet_NewAnimalDataTable");

            Assert.Equal("1,2", Numbers(l_Rows));
            Assert.Equal(new object[] { new DateTime(2024, 3, 5), "Bonsmara" }, new[] { "CapturedDateTime", "AnimalType" }.Select(l_Column => l_Rows[0][l_Column]));

            // Opened without a range, the report covers this year up to today: 5 captured on the first of January.
            InsertAnimal("5", new DateTime(DateTime.Today.Year, 1, 1));
            Assert.Equal("5", Numbers(Open(new NewAnimalReportViewer("1"), "NewAnimalDataSet_NewAnimalDataTable")));
        }

        /// <summary>
        /// Runs after each test and from Open before a new form is shown; each earlier form has
        /// already been disposed when it was replaced.
        /// </summary>
        public void Dispose()
        {
            if (m_Form != null)
                m_Form.Dispose();
        }
    }
}
