/*
 * Runs the host program's steps in the order the shared state needs. The connection opens first.
 * The owner is registered and signed in, so that SessionObject holds the owner's ID. The breed
 * package and the farm are saved under that ID, and the animal is saved on the farm before the
 * report form opens. The connection closes only after the form is closed.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Windows.Forms;
using PelbeRo.Common;
using PelbeRo.Common.Repos;
using PelbeRo.Reporting;

namespace PelbeRo.Example
{
    /// <summary>
    /// What the host program does to use the parts: it signs a new owner in, saves a farm and an animal on it, and shows
    /// the animal in the outstanding-animals report.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for OLE features such
        /// as the clipboard and drag and drop.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // If the configuration has no connection string named PelbeRo, the indexer returns
            // null and this line throws NullReferenceException.
            DbObject.StartConnection(ConfigurationManager.ConnectionStrings["PelbeRo"].ConnectionString);

            // The tick count makes the user name differ on every run, so registering again does
            // not clash with an owner saved by an earlier run.
            string l_Username = "farmer" + DateTime.Now.Ticks;
            DbObject.InsertOwner(Guid.NewGuid().ToString(), "Farmer", "Example Farms", "Jane Smith", "", "", "", "", "", "", "", "",
                                 "1 Main Road", "Greytown", "", "Greytown", "3250", "South Africa", "KwaZulu-Natal", "Umvoti",
                                 l_Username, "secret", "127.0.0.1", "First pet?", "Rex", null, null, null, null, null, null, "Jane", "Smith");
            // Signs in with the name and password just registered. Rows[0] throws if no owner row
            // comes back.
            DataTable l_Owner = DbObject.GetOwnerForLogin(l_Username, "secret");
            SessionObject.currentUser = l_Owner;
            SessionObject.OwnerID = l_Owner.Rows[0]["Owner_ID"].ToString();

            // Breeds come from the central database as a package.
            DataSet l_Package = new DataSet();
            DataTable l_Types = l_Package.Tables.Add("AnimalType");
            // DataColumn(name) creates string columns, so every value below is text, IsActive
            // included.
            l_Types.Columns.AddRange(new[] { new DataColumn("AnimalType_ID"), new DataColumn("Parent_ID"), new DataColumn("Description"),
                                             new DataColumn("IsActive"), new DataColumn("AnimalGroup_ID") });
            l_Types.Rows.Add("EXAMPLE-CATTLE", "", "Cattle", "True", Constants.LicenceType_LivestockAnimalGroupID);
            // Parent_ID names the row above by its AnimalType_ID, which places Nguni under Cattle.
            // The animal saved below refers to this ID.
            l_Types.Rows.Add("EXAMPLE-NGUNI", "EXAMPLE-CATTLE", "Nguni", "True", Constants.LicenceType_LivestockAnimalGroupID);
            new SyncRepo().SaveDataFromCentral(l_Package, SessionObject.OwnerID);

            string l_FarmID = new LocationRepo().SaveFarm(new Location { Owner_ID = SessionObject.OwnerID, Description = "Example farm" });
            SessionObject.defaultLocationID = l_FarmID;
            // The same tag is handed to the report through HRValues, so the report shows this
            // animal.
            string l_Tag = "EX,0001";
            new AnimalRepo().SaveAnimal(new Animal { AnimalType = new AnimalType { AnimalType_ID = "EXAMPLE-NGUNI" }, AnimalStatus = "Open",
                                                     Classification = "Heifer", AnimalGender = "Female", HRTagNumber = l_Tag,
                                                     Location_ID = l_FarmID, CapturedDateTime = DateTime.Now, Weight = 320m });

            AnimalOutstandingReportViewer l_Report = new AnimalOutstandingReportViewer("", l_FarmID, false, DateTime.Today, DateTime.Now,
                                                                                       Constants.LicenceType_LivestockAnimalGroupID);
            // Set after the form is constructed and before Application.Run shows it.
            l_Report.HRValues = new ArrayList { l_Tag };
            Application.Run(l_Report);
            // Application.Run returns only when the report form closes, so the connection stays
            // open while the report is in use.
            DbObject.EndConnection();
        }
    }
}
