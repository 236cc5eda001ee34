/*
 * Drives LocationRepo through farms, herd groups, breeding groups, suppliers and dispatch
 * destinations for one signed-in owner, then checks the results through the repo's getters,
 * AnimalRepo and DbObject's list queries. Animals are inserted directly with a Paddock_ID, so the
 * tests can see where deletes move them or refuse to. The tests cover the parent and ID checks on
 * save, the refusal of duplicate farm names per owner, and the rule that deletes deactivate rows
 * rather than remove them. Every description and animal ID ends with the test's own ID.
 */
using System;
using System.Data;
using System.Linq;
using PelbeRo.Common;
using PelbeRo.Common.Repos;
using Xunit;

namespace PelbeRo.Tests
{
    /// <summary>
    /// LocationRepo's farms, groups, suppliers and dispatch destinations through Entity Framework, for a signed-in owner of
    /// the test's own (no session licence type, so groups get the Livestock one).
    /// </summary>
    [Collection("DbObject")]
    public class LocationRepoTests
    {
        /// <summary>
        /// Licence type ID passed as the filter to GetHerdGroups and GetBreedingGroups. It is the
        /// type the groups receive here, since the session holds none.
        /// </summary>
        private const string c_Livestock = "2AB69B49-A6A2-447A-B635-68BDE16E22C1";
        private readonly string m_OwnerId = TestDatabase.SignIn();
        private readonly string m_Id = TestDatabase.NewId();
        private readonly LocationRepo m_Repo = new LocationRepo();

        /// <summary>
        /// Writes an animal row straight to the table with status Open, its ID being the test ID
        /// plus p_No, in the given location, so later deletes have animals to move or to refuse on.
        /// </summary>
        private void InsertAnimal(string p_No, string p_PaddockId)
        {
            TestDatabase.Insert("Animal", "Animal_ID, Owner_ID, AnimalStatus, Paddock_ID", m_Id + p_No, m_OwnerId, "Open", p_PaddockId);
        }

        /// <summary>
        /// Location IDs in the order the repo returned them, so that Assert.Equal on arrays checks
        /// both content and order.
        /// </summary>
        private static string[] Ids(System.Collections.Generic.IEnumerable<Location> p_Locations)
        {
            return p_Locations.Select(l_Location => l_Location.Location_ID).ToArray();
        }

        [Fact]
        public void DeleteHerdGroup_MovesItsAnimalsToTheFarm()
        {
            string l_FarmId = m_Repo.SaveFarm(new Location { Description = "Farm " + m_Id, City = "Bethlehem" });
            string l_HerdId = m_Repo.SaveHerdGroup(new Location { ParentLocation_ID = l_FarmId, Description = "Herd " + m_Id });
            string l_BreedingId = m_Repo.SaveBreedingGroup(new Location { ParentLocation_ID = l_FarmId, Description = "Bulls " + m_Id });
            Assert.Contains(l_FarmId, Ids(m_Repo.GetFarms(m_OwnerId)));
            Assert.Equal(new[] { l_HerdId }, Ids(m_Repo.GetHerdGroups(m_OwnerId, c_Livestock, l_FarmId)));
            Assert.Equal(new[] { l_BreedingId }, Ids(m_Repo.GetBreedingGroups(m_OwnerId, c_Livestock, l_FarmId)));
            // The herd group was saved without a city yet reads back with the farm's Bethlehem.
            Assert.Equal("Bethlehem", m_Repo.GetHerdGroup(l_HerdId).City);
            InsertAnimal("1", l_HerdId);

            m_Repo.DeleteHerdGroup(l_HerdId);

            // After the delete, the animal's paddock is the farm, one level up from the deleted
            // herd group.
            Assert.Equal(l_FarmId, new AnimalRepo().GetAnimal(m_Id + "1").Paddock_ID);
            Assert.Empty(m_Repo.GetHerdGroups(m_OwnerId, c_Livestock, l_FarmId));
            // The herd group still exists but is inactive, and Replicated is 0.
            Assert.Equal(new object[] { false, 0 }, new object[] { m_Repo.GetLocation(l_HerdId).IsActive, m_Repo.GetLocation(l_HerdId).Replicated });
        }

        [Fact]
        public void SaveFarm_RefusesADescriptionTheOwnerAlreadyHas()
        {
            m_Repo.SaveFarm(new Location { Description = "Farm " + m_Id });

            // A second farm with the same description for the same owner throws, with "location"
            // as the parameter name.
            Assert.Equal("location", Assert.Throws<ArgumentException>(() => m_Repo.SaveFarm(new Location { Description = "Farm " + m_Id })).ParamName);
            // The same description under another Owner_ID is accepted, so the uniqueness rule is
            // per owner.
            Assert.NotNull(m_Repo.SaveFarm(new Location { Description = "Farm " + m_Id, Owner_ID = TestDatabase.NewId() }));
        }

        [Fact]
        public void SaveSupplier_FromADataRow_IsFoundByName()
        {
            var l_Table = new DataTable("Supplier");
            foreach (string l_Column in new[] { "ParentLocation_ID", "LicenceTypeID", "Description", "PhoneWork", "Fax" })
                l_Table.Columns.Add(l_Column);
            l_Table.Columns.Add("IsSupplier", typeof(bool));
            l_Table.Columns.Add("IsBreedingGroup", typeof(bool));
            // No fax number: the cell holds DBNull.
            DataRow l_Row = l_Table.Rows.Add("somewhere", "x", "Supplier " + m_Id, "011 555 1234", DBNull.Value, false, true);

            // Although the row gives "somewhere", "x", IsSupplier false and IsBreedingGroup true,
            // the stored supplier has "" as parent, a null licence type, the signed-in owner,
            // IsSupplier true, IsBreedingGroup false and IsActive true. The DBNull fax does not
            // stop the save.
            string l_SupplierId = m_Repo.SaveSupplier(l_Row);

            Location l_Supplier = m_Repo.GetSupplierByName("Supplier " + m_Id);
            Assert.Equal(new object[] { l_SupplierId, "", null, m_OwnerId, "011 555 1234", true, false, true },
                         new object[] { l_Supplier.Location_ID, l_Supplier.ParentLocation_ID, l_Supplier.LicenceTypeID, l_Supplier.Owner_ID,
                                        l_Supplier.PhoneWork, l_Supplier.IsSupplier, l_Supplier.IsBreedingGroup, l_Supplier.IsActive });
        }

        [Fact]
        public void DeleteLocation_RefusesLocationsWithAnimalsThatCannotMove_AndDeactivatesAFarmWithItsGroups()
        {
            string l_FarmId = m_Repo.SaveFarm(new Location { Description = "Farm " + m_Id });
            string l_HerdId = m_Repo.SaveHerdGroup(new Location { ParentLocation_ID = l_FarmId, Description = "Herd " + m_Id });
            // Here the breeding group hangs under the herd group rather than the farm, giving the
            // chain farm > herd > breeding group.
            string l_BreedingId = m_Repo.SaveBreedingGroup(new Location { ParentLocation_ID = l_HerdId, Description = "Bulls " + m_Id });
            InsertAnimal("1", l_BreedingId);

            // A breeding group holding an animal cannot be deleted.
            Assert.StartsWith("Cannot delete breeding group.", Assert.Throws<ArgumentException>(() => m_Repo.DeleteBreedingGroup(l_BreedingId)).Message);
            // A herd group is refused while animals sit in the breeding groups below it.
            Assert.StartsWith("Cannot delete location. Animals in breeding groups", Assert.Throws<ArgumentException>(() => m_Repo.DeleteHerdGroup(l_HerdId)).Message);
            InsertAnimal("2", l_HerdId);
            // Once the herd group holds an animal too, the farm above it is refused.
            Assert.StartsWith("Cannot delete location. Animals must", Assert.Throws<ArgumentException>(() => m_Repo.DeleteFarm(l_FarmId)).Message);
            // An ID that names no location also throws ArgumentException.
            Assert.Throws<ArgumentException>(() => m_Repo.DeleteLocation(m_Id));
            // None of the refused deletes moved the animal out of its breeding group.
            Assert.Equal(l_BreedingId, new AnimalRepo().GetAnimal(m_Id + "1").Paddock_ID);

            string l_EmptyFarmId = m_Repo.SaveFarm(new Location { Description = "Empty " + m_Id });
            string l_EmptyHerdId = m_Repo.SaveHerdGroup(new Location { ParentLocation_ID = l_EmptyFarmId, Description = "Empty herd " + m_Id });
            // Deleting a farm with no animals removes it from GetFarms and deactivates the herd
            // group under it as well.
            m_Repo.DeleteFarm(l_EmptyFarmId);
            Assert.DoesNotContain(l_EmptyFarmId, Ids(m_Repo.GetFarms(m_OwnerId)));
            Assert.False(m_Repo.GetHerdGroup(l_EmptyHerdId).IsActive);
        }

        [Fact]
        public void SaveLocation_ChecksParentsAndIds_AndUpdatesAKnownLocation()
        {
            string l_FarmId = m_Repo.SaveFarm(new Location { Description = "Farm " + m_Id });
            // Each of these throws ArgumentNullException: a farm given a parent, a herd group
            // without one, a breeding group whose parent ID is no saved location, and a farm with
            // no description.
            Assert.Throws<ArgumentNullException>(() => m_Repo.SaveFarm(new Location { ParentLocation_ID = l_FarmId, Description = "Sub " + m_Id }));
            Assert.Throws<ArgumentNullException>(() => m_Repo.SaveHerdGroup(new Location { Description = "Herd " + m_Id }));
            Assert.Throws<ArgumentNullException>(() => m_Repo.SaveBreedingGroup(new Location { ParentLocation_ID = m_Id, Description = "Bulls " + m_Id }));
            Assert.Throws<ArgumentNullException>(() => m_Repo.SaveFarm(new Location()));
            // SaveLocation with a Location_ID that is not stored throws, naming "locationID".
            Assert.Equal("locationID", Assert.Throws<ArgumentException>(() => m_Repo.SaveLocation(new Location { Location_ID = m_Id, Description = "x" })).ParamName);

            Location l_Farm = m_Repo.GetFarm(l_FarmId);
            l_Farm.Description = "Renamed " + m_Id;
            // Saving a loaded farm returns its existing ID and updates it in place rather than
            // adding a new row.
            Assert.Equal(l_FarmId, m_Repo.SaveFarm(l_Farm));
            Assert.Equal("Renamed " + m_Id, m_Repo.GetFarm(l_FarmId).Description);
        }

        [Fact]
        public void DispatchDestination_IsSavedWithoutParent_AndDeactivatedEvenWithAnimals()
        {
            // The parent and licence type given here are not kept: the destination reads back with
            // "" and null.
            string l_DestinationId = m_Repo.SaveDispatchDestinationLocation(new Location { ParentLocation_ID = "x", LicenceTypeID = "x", Description = "Abattoir " + m_Id });
            InsertAnimal("1", l_DestinationId);

            // Unlike groups and farms, a dispatch destination is deactivated even while an animal
            // is in it, and the animal stays there.
            m_Repo.DeleteDispatchDestination(l_DestinationId);

            Location l_Destination = m_Repo.GetDispatchDestination(l_DestinationId);
            Assert.Equal(new object[] { "", null, true, false, false },
                         new object[] { l_Destination.ParentLocation_ID, l_Destination.LicenceTypeID, l_Destination.IsDispatch, l_Destination.IsSupplier, l_Destination.IsActive });
            Assert.Equal(l_DestinationId, new AnimalRepo().GetAnimal(m_Id + "1").Paddock_ID);

            // A deleted supplier, dispatch destination and breeding group are gone from DbObject's lists.
            m_Repo.DeleteSupplier(m_Repo.SaveSupplier(new Location { Description = "Seller " + m_Id }));
            // The farm is needed only as the parent of the breeding group that is deleted next.
            string l_FarmId = m_Repo.SaveFarm(new Location { Description = "Farm " + m_Id });
            m_Repo.DeleteBreedingGroup(m_Repo.SaveBreedingGroup(new Location { ParentLocation_ID = l_FarmId, Description = "Bulls " + m_Id }));
            // All four lists come back empty for the owner, because each supplier, destination and
            // breeding group made by this test has been deleted.
            foreach (DataTable l_List in new[] { DbObject.GetAllSuppliersForOwner(m_OwnerId), DbObject.GetAllDispatchDestinationsForOwner(m_OwnerId),
                                                 DbObject.GetAllSupplierDispatchLocations(m_OwnerId), DbObject.GetAllBreedingLocations(m_OwnerId) })
                Assert.Empty(l_List.Rows);
        }
    }
}
