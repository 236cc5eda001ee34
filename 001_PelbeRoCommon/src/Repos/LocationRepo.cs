/*
 * Stores, looks up and soft-deletes location records (farms, herd groups, breeding groups,
 * suppliers and dispatch destinations) in one Locations table. The kinds are told apart by the
 * IsSupplier, IsDispatch and IsBreedingGroup flags and by whether ParentLocation_ID is set. Every
 * save ends in the Location overload of SaveLocation, which fills defaults in ValidateLocation and
 * then inserts when Location_ID is null or updates otherwise. The kind-specific saves set flags
 * and parent rules first, and the DataRow overloads copy columns into a new Location before
 * joining that path. Every delete ends in DeleteLocation, which refuses while certain locations
 * hold animals, may move a child location's animals to its parent, then marks the location and its
 * direct children inactive.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PelbeRo.Common.Properties;

namespace PelbeRo.Common.Repos
{
    /// <summary>
    /// Holds no fields. Every method opens and disposes its own PelbeRoContext, so calls share no
    /// state beyond the session values read from SessionObject.
    /// </summary>
    public class LocationRepo
    {
        #region Select Functions

        /// <summary>
        /// Breeding groups, dispatch destinations, farms, herd groups and suppliers are all fetched
        /// by id through GetLocation. That method checks neither the kind flags nor IsActive, so
        /// each of these getters returns any location with that id, including one marked inactive
        /// by DeleteLocation.
        /// </summary>
        public Location GetBreedingGroup(string breedingGroupID)
        {
            return GetLocation(breedingGroupID);
        }

        /// <summary>
        /// Lists an owner's active breeding groups under one farm for one licence type, oldest
        /// UpdateDate first. A null IsActive counts as active and a null IsSupplier or IsDispatch
        /// counts as false, the same defaults ValidateLocation writes on save.
        /// </summary>
        public List<Location> GetBreedingGroups(string ownerID, string licenceTypeID, string farmID)
        {
            List<Location> result = null;
            using (PelbeRoContext ctx = new PelbeRoContext())
            {
                // A null ParentLocation_ID is compared as an empty string, so such rows match only
                // when farmID is String.Empty. Only rows whose IsBreedingGroup is true are kept.
                result = (from l in ctx.Locations
                          where l.Owner_ID == ownerID
                          && l.LicenceTypeID == licenceTypeID
                          && (l.IsActive ?? true) == true
                          && (l.IsSupplier ?? false) == false
                          && (l.IsDispatch ?? false) == false
                          && (l.IsBreedingGroup ?? false) == true
                          && (l.ParentLocation_ID ?? String.Empty) == farmID
                          orderby l.UpdateDate
                          select l).ToList();
            }
            return result;
        }

        /// <summary>
        /// Looks up by id only; the row's IsDispatch flag is not checked.
        /// </summary>
        public Location GetDispatchDestination(string dispatchDestinationID)
        {
            return GetLocation(dispatchDestinationID);
        }

        public Location GetFarm(string farmID)
        {
            return GetLocation(farmID);
        }

        /// <summary>
        /// Lists an owner's active top-level farms: rows with no supplier, dispatch or
        /// breeding-group flag and a ParentLocation_ID that is null or empty. No licence type
        /// filter applies, since SaveFarm stores LicenceTypeID as null.
        /// </summary>
        public List<Location> GetFarms(string ownerID)
        {
            List<Location> result = null;
            using (PelbeRoContext ctx = new PelbeRoContext())
            {
                result = (from l in ctx.Locations
                          where l.Owner_ID == ownerID
                          && (l.IsActive ?? true) == true
                          && (l.IsSupplier ?? false) == false
                          && (l.IsDispatch ?? false) == false
                          && (l.IsBreedingGroup ?? false) == false
                          && (l.ParentLocation_ID ?? String.Empty) == String.Empty
                          orderby l.UpdateDate
                          select l).ToList();
            }
            return result;
        }

        public Location GetHerdGroup(string herdGroupID)
        {
            return GetLocation(herdGroupID);
        }

        /// <summary>
        /// Same query as GetBreedingGroups except that it keeps rows whose IsBreedingGroup is false
        /// or null. Herd groups are therefore the non-breeding children of the given farm.
        /// </summary>
        public List<Location> GetHerdGroups(string ownerID, string licenceTypeID, string farmID)
        {
            List<Location> result = null;
            using (PelbeRoContext ctx = new PelbeRoContext())
            {
                result = (from l in ctx.Locations
                          where l.Owner_ID == ownerID
                          && l.LicenceTypeID == licenceTypeID
                          && (l.IsActive ?? true) == true
                          && (l.IsSupplier ?? false) == false
                          && (l.IsDispatch ?? false) == false
                          && (l.IsBreedingGroup ?? false) == false
                          && (l.ParentLocation_ID ?? String.Empty) == farmID
                          orderby l.UpdateDate
                          select l).ToList();
            }
            return result;
        }

        /// <summary>
        /// Retrieves a single breeding group, herd group or farm object
        /// </summary>
        /// <param name="locationID">The location id</param>
        /// <returns>A single location object</returns>
        public Location GetLocation(string locationID)
        {
            // Returns null when no row has this id. No IsActive or kind filter is applied, so
            // soft-deleted rows and rows of any kind are returned.
            Location result = null;
            using (PelbeRoContext ctx = new PelbeRoContext())
            {
                result = (from l in ctx.Locations
                          where l.Location_ID == locationID
                          select l).FirstOrDefault();
            }
            return result;
        }

        public Location GetSupplier(string supplierID)
        {
            return GetLocation(supplierID);
        }

        /// <summary>
        /// Matches Description exactly and keeps only rows whose IsSupplier is true, so a null
        /// IsSupplier does not match. IsActive and Owner_ID are not filtered. When several
        /// suppliers share the name, FirstOrDefault picks one with no explicit order.
        /// </summary>
        public Location GetSupplierByName(string supplierName)
        {
            Location result = null;
            using (PelbeRoContext ctx = new PelbeRoContext())
            {
                result = (from l in ctx.Locations
                          where l.Description == supplierName
                          && l.IsSupplier == true
                          select l).FirstOrDefault();
            }
            return result;
        }

        #endregion

        #region Save Functions

        /// <summary>
        /// Validate, then insert or update <paramref name="location"/>
        /// </summary>
        /// <param name="location">The location to insert or update</param>
        /// <returns>The id of the inserted or updated location</returns>
        public string SaveLocation(Location location)
        {
            // ValidateLocation runs before the insert-or-update choice, so both paths store the
            // filled-in defaults, a fresh UpdateDate and Replicated = 0. A null Description throws
            // here, before any database work.
            location = ValidateLocation(location);

            // Only null selects insert. Any other id, including an empty string, is treated as
            // existing and goes to UpdateLocation, which throws ArgumentException when no row has
            // that id.
            if (location.Location_ID == null)
            {
                return InsertLocation(location);
            }
            else
            {
                return UpdateLocation(location);
            }
        }

        /// <summary>
        /// Inserts <paramref name="location"/> 
        /// </summary>
        /// <param name="location">The location to insert</param>
        /// <returns>The id of the inserted location</returns>
        private string InsertLocation(Location location)
        {
            // The new id is a freshly generated GUID in its default string form. SaveLocation
            // calls here only when Location_ID is null, so no caller id is overwritten.
            string locationID = Guid.NewGuid().ToString();

            using (PelbeRoContext ctx = new PelbeRoContext())
            {
                // check that a location with this name doesn't already exist
                Location checkLocation = (from l in ctx.Locations
                                          where l.Description == location.Description
                                             && l.Owner_ID == location.Owner_ID
                                          select l).FirstOrDefault();
                // The name check covers every location of the owner, of any kind and including
                // inactive ones. Reusing a soft-deleted location's Description for a new location
                // is therefore rejected. Updates do not run this check.
                if (checkLocation != null)
                {
                    throw new ArgumentException("A location with this name already exists", "location");
                }

                // The id is assigned only after the name check passes, so a rejected insert leaves
                // Location_ID null on the caller's object.
                location.Location_ID = locationID;
                ctx.AddToLocations(location);
                ctx.SaveChanges();
            }

            return locationID;
        }

        /// <summary>
        /// Updates <paramref name="newLocation"/>
        /// </summary>
        /// <param name="newLocation">The location to update</param>
        /// <returns>The id of the updated location</returns>
        private string UpdateLocation(Location newLocation)
        {
            // Loads the stored row in this context and copies values onto it, so the incoming
            // entity never has to be attached to a context.
            using (PelbeRoContext ctx = new PelbeRoContext())
            {
                Location oldLocation = (from l in ctx.Locations
                                        where l.Location_ID == newLocation.Location_ID
                                        select l).FirstOrDefault();
                if (oldLocation == null)
                {
                    throw new ArgumentException("Location does not exist", "locationID");
                }

                // Every column except Location_ID is overwritten, nulls included, so callers must
                // send the full record. A field left null on newLocation that ValidateLocation
                // does not default, such as Address3 or AreaCode, is stored as null.
                oldLocation.ParentLocation_ID = newLocation.ParentLocation_ID;
                oldLocation.Owner_ID = newLocation.Owner_ID;
                oldLocation.LicenceTypeID = newLocation.LicenceTypeID;
                oldLocation.Description = newLocation.Description;
                oldLocation.Registration = newLocation.Registration;
                oldLocation.Address1 = newLocation.Address1;
                oldLocation.Address2 = newLocation.Address2;
                oldLocation.Address3 = newLocation.Address3;
                oldLocation.City = newLocation.City;
                oldLocation.AreaCode = newLocation.AreaCode;
                oldLocation.Country = newLocation.Country;
                oldLocation.Province = newLocation.Province;
                oldLocation.VetDistrict = newLocation.VetDistrict;
                oldLocation.Latitude = newLocation.Latitude;
                oldLocation.Longitude = newLocation.Longitude;
                oldLocation.SupplierType = newLocation.SupplierType;
                oldLocation.IDNo = newLocation.IDNo;
                oldLocation.PhoneWork = newLocation.PhoneWork;
                oldLocation.Fax = newLocation.Fax;
                oldLocation.PhoneHome = newLocation.PhoneHome;
                oldLocation.PhoneMobile = newLocation.PhoneMobile;
                oldLocation.Email = newLocation.Email;
                oldLocation.IsSupplier = newLocation.IsSupplier;
                oldLocation.IsDispatch = newLocation.IsDispatch;
                oldLocation.DispatchLocation_ID = newLocation.DispatchLocation_ID;
                oldLocation.IsBreedingGroup = newLocation.IsBreedingGroup;
                oldLocation.RequiredWeight = newLocation.RequiredWeight;
                oldLocation.CustomerNumber = newLocation.CustomerNumber;
                oldLocation.PastelNumber = newLocation.PastelNumber;
                oldLocation.IDNo_CRP = newLocation.IDNo_CRP;
                oldLocation.Email_CRP = newLocation.Email_CRP;
                oldLocation.Address1_CRP = newLocation.Address1_CRP;
                oldLocation.Address2_CRP = newLocation.Address2_CRP;
                oldLocation.Address3_CRP = newLocation.Address3_CRP;
                oldLocation.AnimalGroup_ID = newLocation.AnimalGroup_ID;
                oldLocation.VATNumber = newLocation.VATNumber;
                oldLocation.FarmCode = newLocation.FarmCode;
                oldLocation.IsActive = newLocation.IsActive;
                // UpdateDate and Replicated carry what ValidateLocation just set (the current time
                // and 0), not whatever the caller supplied.
                oldLocation.UpdateDate = newLocation.UpdateDate;
                oldLocation.Replicated = newLocation.Replicated;

                ctx.SaveChanges();
            }

            return newLocation.Location_ID;
        }

        /// <summary>
        /// Forces the breeding-group flags, takes the licence type from the session and copies the
        /// address fields of the parent farm. A breeding group's address therefore matches its farm
        /// only as of this save; SaveFarm does not push later address changes to existing groups.
        /// </summary>
        public string SaveBreedingGroup(Location breedingGroup)
        {
            // A null parent throws here. Any other value must name a location that the lookup
            // below finds.
            if (breedingGroup.ParentLocation_ID == null)
            {
                throw new ArgumentNullException("ParentLocation_ID");
            }

            // GetFarm does not check the found row's kind or IsActive, so any existing location id
            // is accepted as the parent.
            Location farm = GetFarm(breedingGroup.ParentLocation_ID);
            if (farm == null)
            {
                throw new ArgumentNullException("ParentLocation_ID");
            }

            // When the session has no licence type, a fixed literal id is used instead.
            // SaveHerdGroup uses the same literal.
            breedingGroup.LicenceTypeID = SessionObject.LicenceTypeID ?? "2AB69B49-A6A2-447A-B635-68BDE16E22C1";
            breedingGroup.IsBreedingGroup = true;
            breedingGroup.IsDispatch = false;
            breedingGroup.IsSupplier = false;
            breedingGroup.Address1 = farm.Address1;
            breedingGroup.Address2 = farm.Address2;
            breedingGroup.Address3 = farm.Address3;
            breedingGroup.City = farm.City;
            breedingGroup.AreaCode = farm.AreaCode;
            breedingGroup.Country = farm.Country;
            breedingGroup.Province = farm.Province;
            breedingGroup.VetDistrict = farm.VetDistrict;

            return SaveLocation(breedingGroup);
        }

        /// <summary>
        /// Clears the parent and licence type and sets IsDispatch. IsSupplier is left as given and
        /// becomes false in ValidateLocation if null. ValidateLocation also turns the null parent
        /// into an empty string, so the row is stored as top-level and is kept out of GetFarms only
        /// by its IsDispatch flag.
        /// </summary>
        public string SaveDispatchDestinationLocation(Location dispatchDestinationLocation)
        {
            dispatchDestinationLocation.ParentLocation_ID = null;
            dispatchDestinationLocation.LicenceTypeID = null;
            dispatchDestinationLocation.IsBreedingGroup = false;
            dispatchDestinationLocation.IsDispatch = true;

            return SaveLocation(dispatchDestinationLocation);
        }

        /// <summary>
        /// Rejects any farm whose ParentLocation_ID is non-empty, then clears every kind flag and
        /// the licence type.
        /// </summary>
        public string SaveFarm(Location farm)
        {
            if (!String.IsNullOrEmpty(farm.ParentLocation_ID))
            {
                throw new ArgumentNullException("ParentLocation_ID");
            }

            // Clearing all three flags and LicenceTypeID here is what lets the row match the
            // GetFarms query afterwards.
            farm.LicenceTypeID = null;
            farm.IsBreedingGroup = false;
            farm.IsDispatch = false;
            farm.IsSupplier = false;

            return SaveLocation(farm);
        }

        public string SaveLocation(DataRow locationDataRow)
        {
            // Builds a new Location from whichever columns the row's table has; a missing column
            // leaves that property at its default. The result then takes the same validate and
            // insert-or-update path as any other save.
            Location location = new Location();

            if (locationDataRow.Table.Columns.Contains("Location_ID"))
            {
                // Read with 'as', like every text column here, so a DBNull cell becomes null and the
                // row is saved as a new location.
                location.Location_ID = locationDataRow["Location_ID"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("ParentLocation_ID"))
            {
                location.ParentLocation_ID = locationDataRow["ParentLocation_ID"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("Owner_ID"))
            {
                location.Owner_ID = locationDataRow["Owner_ID"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("LicenceTypeID"))
            {
                location.LicenceTypeID = locationDataRow["LicenceTypeID"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("Description"))
            {
                location.Description = locationDataRow["Description"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("Registration"))
            {
                location.Registration = locationDataRow["Registration"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("Address1"))
            {
                location.Address1 = locationDataRow["Address1"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("Address2"))
            {
                location.Address2 = locationDataRow["Address2"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("Address3"))
            {
                location.Address3 = locationDataRow["Address3"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("City"))
            {
                location.City = locationDataRow["City"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("AreaCode"))
            {
                location.AreaCode = locationDataRow["AreaCode"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("Country"))
            {
                location.Country = locationDataRow["Country"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("Province"))
            {
                location.Province = locationDataRow["Province"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("VetDistrict"))
            {
                location.VetDistrict = locationDataRow["VetDistrict"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("Latitude"))
            {
                location.Latitude = locationDataRow["Latitude"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("Longitude"))
            {
                location.Longitude = locationDataRow["Longitude"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("SupplierType"))
            {
                location.SupplierType = locationDataRow["SupplierType"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("IDNo"))
            {
                location.IDNo = locationDataRow["IDNo"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("PhoneWork"))
            {
                location.PhoneWork = locationDataRow["PhoneWork"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("Fax"))
            {
                location.Fax = locationDataRow["Fax"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("PhoneHome"))
            {
                location.PhoneHome = locationDataRow["PhoneHome"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("PhoneMobile"))
            {
                location.PhoneMobile = locationDataRow["PhoneMobile"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("Email"))
            {
                location.Email = locationDataRow["Email"] as string;
            }

            // Non-text columns use direct casts, so a DBNull cell is skipped first. A cell of
            // another type, such as an int in IsSupplier, throws InvalidCastException. Skipped
            // flags stay null and are defaulted by ValidateLocation.
            if (locationDataRow.Table.Columns.Contains("IsSupplier") && locationDataRow["IsSupplier"] != DBNull.Value)
            {
                location.IsSupplier = (bool)locationDataRow["IsSupplier"];
            }

            if (locationDataRow.Table.Columns.Contains("IsDispatch") && locationDataRow["IsDispatch"] != DBNull.Value)
            {
                location.IsDispatch = (bool)locationDataRow["IsDispatch"];
            }

            if (locationDataRow.Table.Columns.Contains("DispatchLocation_ID"))
            {
                location.DispatchLocation_ID = locationDataRow["DispatchLocation_ID"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("IsBreedingGroup") && locationDataRow["IsBreedingGroup"] != DBNull.Value)
            {
                location.IsBreedingGroup = (bool)locationDataRow["IsBreedingGroup"];
            }

            // The cell must hold a boxed decimal exactly. A double or int value throws on unboxing
            // even when the number would fit.
            if (locationDataRow.Table.Columns.Contains("RequiredWeight") && locationDataRow["RequiredWeight"] != DBNull.Value)
            {
                location.RequiredWeight = (decimal)locationDataRow["RequiredWeight"];
            }

            if (locationDataRow.Table.Columns.Contains("CustomerNumber"))
            {
                location.CustomerNumber = locationDataRow["CustomerNumber"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("PastelNumber"))
            {
                location.PastelNumber = locationDataRow["PastelNumber"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("IDNo_CRP"))
            {
                location.IDNo_CRP = locationDataRow["IDNo_CRP"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("Email_CRP"))
            {
                location.Email_CRP = locationDataRow["Email_CRP"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("Address1_CRP"))
            {
                location.Address1_CRP = locationDataRow["Address1_CRP"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("Address2_CRP"))
            {
                location.Address2_CRP = locationDataRow["Address2_CRP"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("Address3_CRP"))
            {
                location.Address3_CRP = locationDataRow["Address3_CRP"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("AnimalGroup_ID"))
            {
                location.AnimalGroup_ID = locationDataRow["AnimalGroup_ID"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("VATNumber"))
            {
                location.VATNumber = locationDataRow["VATNumber"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("FarmCode"))
            {
                location.FarmCode = locationDataRow["FarmCode"] as string;
            }

            if (locationDataRow.Table.Columns.Contains("IsActive") && locationDataRow["IsActive"] != DBNull.Value)
            {
                location.IsActive = (bool)locationDataRow["IsActive"];
            }

            if (locationDataRow.Table.Columns.Contains("UpdateDate") && locationDataRow["UpdateDate"] != DBNull.Value)
            {
                location.UpdateDate = (DateTime)locationDataRow["UpdateDate"];
            }

            if (locationDataRow.Table.Columns.Contains("Replicated") && locationDataRow["Replicated"] != DBNull.Value)
            {
                location.Replicated = (int)locationDataRow["Replicated"];
            }

            return SaveLocation(location);
        }

        /// <summary>
        /// Fills defaults in place and returns the same object, so every save changes the caller's
        /// Location instance. Null text fields listed here become empty strings, a null Owner_ID
        /// takes the session owner and a null AnimalGroup_ID takes the configured default. Null
        /// flags become IsActive true and the others false. Only a null Description is an error.
        /// </summary>
        private Location ValidateLocation(Location location)
        {
            // Storing an empty string instead of null keeps ParentLocation_ID consistent with the
            // String.Empty comparisons in the list queries.
            if (location.ParentLocation_ID == null)
            {
                location.ParentLocation_ID = String.Empty;
            }

            // The session owner is used only when the caller left Owner_ID null. An explicit
            // value, even an empty string, is kept.
            if (location.Owner_ID == null)
            {
                location.Owner_ID = SessionObject.OwnerID;
            }

            // Only null is rejected; an empty Description passes.
            if (location.Description == null)
            {
                throw new ArgumentNullException("Description");
            }

            if (location.Registration == null)
            {
                location.Registration = String.Empty;
            }

            if (location.Address1 == null)
            {
                location.Address1 = String.Empty;
            }

            if (location.Address2 == null)
            {
                location.Address2 = String.Empty;
            }

            if (location.City == null)
            {
                location.City = String.Empty;
            }

            if (location.Country == null)
            {
                location.Country = String.Empty;
            }

            if (location.Province == null)
            {
                location.Province = String.Empty;
            }

            if (location.VetDistrict == null)
            {
                location.VetDistrict = String.Empty;
            }

            // Unlike Owner_ID, this default comes from application settings, not from the session.
            if (location.AnimalGroup_ID == null)
            {
                location.AnimalGroup_ID = Settings.Default.DefaultAnimalsID;
            }

            if (!location.IsActive.HasValue)
            {
                location.IsActive = true;
            }

            if (!location.IsSupplier.HasValue)
            {
                location.IsSupplier = false;
            }

            if (!location.IsDispatch.HasValue)
            {
                location.IsDispatch = false;
            }

            if (!location.IsBreedingGroup.HasValue)
            {
                location.IsBreedingGroup = false;
            }

            // UpdateDate is always replaced with local time, so the list queries' ordering
            // reflects the last save. Replicated is reset to 0 on every save, and DeleteLocation
            // resets both fields the same way.
            location.UpdateDate = DateTime.Now;
            location.Replicated = 0;

            return location;
        }

        /// <summary>
        /// Follows the same steps as SaveBreedingGroup, except that IsBreedingGroup is forced false
        /// and the parent check also rejects an empty string.
        /// </summary>
        public string SaveHerdGroup(Location herdGroup)
        {
            if (String.IsNullOrEmpty(herdGroup.ParentLocation_ID))
            {
                throw new ArgumentNullException("ParentLocation_ID");
            }

            Location farm = GetFarm(herdGroup.ParentLocation_ID);
            if (farm == null)
            {
                throw new ArgumentNullException("ParentLocation_ID");
            }

            herdGroup.LicenceTypeID = SessionObject.LicenceTypeID ?? "2AB69B49-A6A2-447A-B635-68BDE16E22C1";
            herdGroup.IsBreedingGroup = false;
            herdGroup.IsDispatch = false;
            herdGroup.IsSupplier = false;
            herdGroup.Address1 = farm.Address1;
            herdGroup.Address2 = farm.Address2;
            herdGroup.Address3 = farm.Address3;
            herdGroup.City = farm.City;
            herdGroup.AreaCode = farm.AreaCode;
            herdGroup.Country = farm.Country;
            herdGroup.Province = farm.Province;
            herdGroup.VetDistrict = farm.VetDistrict;

            return SaveLocation(herdGroup);
        }

        /// <summary>
        /// Clears the parent and licence type and forces IsSupplier true and IsBreedingGroup false.
        /// IsDispatch is left as given, so a row can carry both the supplier and the dispatch flag.
        /// </summary>
        public string SaveSupplier(Location supplier)
        {
            supplier.ParentLocation_ID = null;
            supplier.LicenceTypeID = null;
            supplier.IsBreedingGroup = false;
            supplier.IsSupplier = true;

            return SaveLocation(supplier);
        }

        /// <summary>
        /// Writes the supplier settings into the DataRow itself before copying it, so the caller's
        /// row is modified.
        /// </summary>
        public string SaveSupplier(DataRow supplierDataRow)
        {
            // These cells are set only when the table has an IsSupplier column. Without that
            // column the row is saved as given, and IsSupplier ends up false through
            // ValidateLocation.
            if (supplierDataRow.Table.Columns.Contains("IsSupplier"))
            {
                supplierDataRow["ParentLocation_ID"] = null;
                supplierDataRow["LicenceTypeID"] = null;
                supplierDataRow["IsSupplier"] = true;
                supplierDataRow["IsBreedingGroup"] = false;
            }

            return SaveLocation(supplierDataRow);
        }
        #endregion

        #region Delete Functions

        /// <summary>
        /// Every kind-specific delete passes straight to DeleteLocation. The checks that apply
        /// depend on the stored flags, not on which wrapper was called.
        /// </summary>
        public void DeleteBreedingGroup(string breedingGroupID)
        {
            DeleteLocation(breedingGroupID);
        }

        public void DeleteDispatchDestination(string dispatchDestinationID)
        {
            DeleteLocation(dispatchDestinationID);
        }

        /// <summary>
        /// Deletes a Location
        /// </summary>
        /// <param name="locationID">The location to delete</param>
        public void DeleteLocation(string locationID)
        {
            // This context only reads the row and then marks rows inactive. The helpers below open
            // their own contexts, so MoveAnimalToParentLocation commits its animal moves before
            // this context's SaveChanges runs.
            using (PelbeRoContext ctx = new PelbeRoContext())
            {
                Location location = (from l in ctx.Locations
                                     where l.Location_ID == locationID
                                     select l).FirstOrDefault();
                if (location == null)
                {
                    throw new ArgumentException("Location does not exist", "locationID");
                }

                // Null flags count as false here.
                bool isDispatch = location.IsDispatch.HasValue && location.IsDispatch.Value;
                bool isSupplier = location.IsSupplier.HasValue && location.IsSupplier.Value;
                // Suppliers and dispatch destinations skip every animal check and go straight to
                // the soft delete.
                if (!isDispatch && !isSupplier)
                {
                    bool isBreedingGroup = location.IsBreedingGroup.HasValue && location.IsBreedingGroup.Value;
                    // Looks at animals in this location and in its direct children only; deeper
                    // descendants are not included.
                    bool locationHasAnimals = LocationHasAnimals(locationID);
                    
                    // if breeding groups has animals -> throw exception
                    if (isBreedingGroup && locationHasAnimals)
                    {
                        // A breeding group holding animals always throws, whether or not it has a
                        // parent, so its animals are never moved automatically.
                        throw new ArgumentException("Cannot delete breeding group. Animals must be dispatched to a different location first", "locationID");
                    }

                    // if parent location has animals -> throw exception
                    if (String.IsNullOrEmpty(location.ParentLocation_ID) && locationHasAnimals)
                    {
                        // Example: farm F has herd group H holding animals and an empty breeding
                        // group B. Deleting H passes every check, moves H's animals to F and marks
                        // H inactive. Deleting F instead throws here, because F has no parent and
                        // LocationHasAnimals(F) sees H's animals.
                        throw new ArgumentException("Cannot delete location. Animals must be dispatched to a different location first", "locationID");
                    }

                    // if child location has populated breeding groups -> throw exception
                    if (LocationHasPopulatedBreedingGroups(locationID))
                    {
                        // A breeding group with its own animals has already thrown by now, so for
                        // other locations this catches any direct child breeding group that holds
                        // animals.
                        throw new ArgumentException("Cannot delete location. Animals in breeding groups must be dispatched to a different location first", "locationID");
                    }

                    // child location with animals -> move the animals to the parent location
                    if (!String.IsNullOrEmpty(location.ParentLocation_ID) && locationHasAnimals)
                    {
                        // Reached only for a child location whose animals, and those of its
                        // children, are in no breeding group. They are moved to the parent and
                        // committed in a separate context before the location is marked inactive.
                        MoveAnimalToParentLocation(locationID, location.ParentLocation_ID);
                    }   
                }

                // mark location or locations as deleted
                var locations = from l in ctx.Locations
                                where l.Location_ID == locationID || l.ParentLocation_ID == locationID
                                select l;
                // This is a soft delete: the location and its direct children get IsActive false,
                // a fresh UpdateDate and Replicated 0. No row is removed, so GetLocation still
                // finds them by id while the list queries skip them.
                foreach (Location loc in locations)
                {
                    loc.IsActive = false;
                    loc.UpdateDate = DateTime.Now;
                    loc.Replicated = 0;
                }

                ctx.SaveChanges();
            }
        }

        /// <summary>
        /// Reassigns every animal in this location or in one of its direct children to
        /// destinationLocationID, so the children's animals also end up directly on the parent.
        /// </summary>
        private void MoveAnimalToParentLocation(string sourceLocationID, string destinationLocationID)
        {
            using (PelbeRoContext ctx = new PelbeRoContext())
            {
                var locations = from l in ctx.Locations
                                where l.Location_ID == sourceLocationID || l.ParentLocation_ID == sourceLocationID
                                select l.Location_ID;
                // Animals are matched on Paddock_ID against the ids selected above.
                var animals = ctx.Animals.Where(Linq.BuildContainsExpression<Animal, string>(a => a.Paddock_ID, locations));
                foreach (Animal animal in animals)
                {
                    animal.Paddock_ID = destinationLocationID;
                }

                ctx.SaveChanges();
            }
        }

        /// <summary>
        /// True when any animal sits in this location (if it is itself a breeding group) or in a
        /// direct child that is a breeding group. A null IsBreedingGroup does not count.
        /// </summary>
        private bool LocationHasPopulatedBreedingGroups(string locationID)
        {
            using (PelbeRoContext ctx = new PelbeRoContext())
            {
                var locations = from l in ctx.Locations
                                where (l.Location_ID == locationID || l.ParentLocation_ID == locationID) && l.IsBreedingGroup == true
                                select l.Location_ID;
                return ctx.Animals.Where(Linq.BuildContainsExpression<Animal, string>(a => a.Paddock_ID, locations)).Any();
            }
        }

        /// <summary>
        /// True when any animal's Paddock_ID is this location or one of its direct children. An id
        /// that matches no rows gives false.
        /// </summary>
        private bool LocationHasAnimals(string locationID)
        {
            using (PelbeRoContext ctx = new PelbeRoContext())
            {
                var locations = from l in ctx.Locations 
                                where l.Location_ID == locationID || l.ParentLocation_ID == locationID
                                select l.Location_ID;
                return ctx.Animals.Where(Linq.BuildContainsExpression<Animal, string>(a => a.Paddock_ID, locations)).Any();
            }
        }

        public void DeleteHerdGroup(string herdGroupID)
        {
            DeleteLocation(herdGroupID);
            
        }

        public void DeleteFarm(string farmID)
        {
            DeleteLocation(farmID);
        }

        /// <summary>
        /// Suppliers take the short path in DeleteLocation: no animal checks, only the soft delete
        /// of the row and of any rows naming it as parent.
        /// </summary>
        public void DeleteSupplier(string supplierID)
        {
            DeleteLocation(supplierID);
        }

        #endregion
    }
}
