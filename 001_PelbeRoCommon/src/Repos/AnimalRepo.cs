/*
 * Loads, creates, updates and imports Animal rows through PelbeRoContext, and keeps birth records
 * in step with the animals linked to them. SaveAnimal first normalises the animal with
 * ValidateAnimal, which reads SessionObject for the owner and the default paddock. It then either
 * inserts the animal under a freshly generated GUID or copies every field onto the stored row.
 * ImportAnimal builds an animal from a DataRow with ConvertDataRowToAnimal, stamps its own
 * replication values and then updates or adds it while keeping the row's ID. The overloads that
 * take many parameters build or patch an entity directly and resolve AnimalType and Birth by ID.
 * UpdateBirthCount recounts the animals linked to a birth and numbers them by capture time.
 */
using System;
using System.Linq;
using System.Data;


namespace PelbeRo.Common.Repos
{
    /// <summary>
    /// Reads and writes animals through PelbeRoContext; every public method opens its own context
    /// and disposes it before returning, so returned entities are detached from any context.
    /// </summary>
    public class AnimalRepo
    {

        /// <summary>
        /// Returns the first animal whose Animal_ID matches, or null when none does.
        /// </summary>
        public Animal GetAnimal(string animalID)
        {
            Animal animal = null;
            using (PelbeRoContext c = new PelbeRoContext())
            {
                animal = c.Animals.FirstOrDefault(a => a.Animal_ID == animalID);
            }
            return animal;
        }

        /// <summary>
        /// ValidateAnimal runs before the existence check, so the owner, Standing_Days, UpdateDate
        /// and Replicated are always overwritten, even on an update. If no stored row has the given
        /// ID, the insert path replaces the caller's Animal_ID with a new GUID. It returns that
        /// GUID and also writes it back onto the same Animal object. For example, an animal passed
        /// with ID "X" that is not stored comes back with a GUID, not "X".
        /// </summary>
        public string SaveAnimal(Animal animal)
        {
            animal = ValidateAnimal(animal);
            using (PelbeRoContext c = new PelbeRoContext())
            {
                // This context is used only for the lookup; InsertAnimal and UpdateAnimal each
                // open and save through their own context while this one is still open.
                if (c.Animals.FirstOrDefault(a => a.Animal_ID == animal.Animal_ID)
                    == null)
                {
                    return InsertAnimal(animal);
                }
                else
                {
                    return UpdateAnimal(animal);
                }
            }
        }

        /// <summary>
        /// Unlike SaveAnimal, the import keeps the row's own Animal_ID as the key and applies
        /// neither the session owner nor the default paddock. It marks the animal with
        /// Standing_Days 1 rather than the 0 that ValidateAnimal sets.
        /// </summary>
        public void ImportAnimal(DataRow animalDataRow)
        {
            // The conversion runs before the stamps below, so any Standing_Days, CapturedDateTime,
            // UpdateDate or Replicated values read from the row are overwritten.
            Animal animal = ConvertDataRowToAnimal(animalDataRow);
            animal.Standing_Days = 1;
            animal.CapturedDateTime = DateTime.Now;
            animal.UpdateDate = DateTime.Now;
            animal.Replicated = 0;
            using (PelbeRoContext c = new PelbeRoContext())
            {
                //Check if the record exists - if it does then update it
                if (c.Animals.FirstOrDefault(a => a.Animal_ID 
                    == animal.Animal_ID) != null)
                {
                    // Runs in a separate context; a row without an AnimalType_ID column leaves the
                    // type null, and UpdateAnimal then clears the stored type.
                    UpdateAnimal(animal);                    
                }
                else
                {
                    // Replaces the stub AnimalType built by the converter with the tracked entity.
                    // This stops AddToAnimals from inserting the stub as a new type. If the row has
                    // no type or the ID is not found, the animal is added with no type.
                    AnimalType animalType = animal.AnimalType == null ? null : c.AnimalTypes.FirstOrDefault(
                        a => a.AnimalType_ID == animal.AnimalType.AnimalType_ID);
                    animal.AnimalType = animalType;
                    // Here the primary key is whatever Animal_ID the row carried, so importing the
                    // same row twice takes the update branch the second time.
                    c.AddToAnimals(animal);
                    c.SaveChanges();
                }
            } 
        }

        /// <summary>
        /// Every column is optional: a missing column, and for most columns a DBNull value, leaves
        /// the property at the Animal default. Animal_ID, CapturedDateTime, AnimalType_ID,
        /// Classification and AnimalStatus have no DBNull check. When these columns are present
        /// they must hold non-null values, because a DBNull there makes the cast throw
        /// InvalidCastException. Every cast unboxes directly, so column types must match exactly.
        /// For example, Weight must be a decimal column, not a double one, and the int fields must
        /// be Int32, not Int64.
        /// </summary>
        private static Animal ConvertDataRowToAnimal(DataRow animalDataRow)
        {
            Animal animal = new Animal();
            if (animalDataRow.Table.Columns.Contains("Animal_ID"))
            {
                animal.Animal_ID = (string)animalDataRow["Animal_ID"];
            }
            if (animalDataRow.Table.Columns.Contains("CapturedDateTime"))
            {
                animal.CapturedDateTime = (DateTime)animalDataRow["CapturedDateTime"];
            }
            if (animalDataRow.Table.Columns.Contains("Owner_ID") && animalDataRow["Owner_ID"] != DBNull.Value)
            {
                animal.Owner_ID = (string)animalDataRow["Owner_ID"];
            }
            if (animalDataRow.Table.Columns.Contains("AnimalType_ID"))
            {
                var animalTypeID = (string)animalDataRow["AnimalType_ID"];
                // The AnimalType built here carries only its ID and is not tracked by any context.
                // ImportAnimal and UpdateAnimal swap it for the stored entity with that ID before
                // saving.
                var animalType = new AnimalType();
                animalType.AnimalType_ID = animalTypeID;
                animal.AnimalType = animalType;
            }
            if (animalDataRow.Table.Columns.Contains("Classification"))
            {
                animal.Classification = (string)animalDataRow["Classification"];
            }
            if (animalDataRow.Table.Columns.Contains("AnimalStatus"))
            {
                animal.AnimalStatus = (string)animalDataRow["AnimalStatus"];
            }
            if (animalDataRow.Table.Columns.Contains("StatusChangeDate") && animalDataRow["StatusChangeDate"] != DBNull.Value)
            {
                animal.StatusChangeDate = (DateTime)animalDataRow["StatusChangeDate"];
            }
            if (animalDataRow.Table.Columns.Contains("StatusDescription") && animalDataRow["StatusDescription"] != DBNull.Value)
            {
                animal.StatusDescription = (string)animalDataRow["StatusDescription"];
            }
            if (animalDataRow.Table.Columns.Contains("Location_ID") && animalDataRow["Location_ID"] != DBNull.Value)
            {
                animal.Location_ID = (string)animalDataRow["Location_ID"];
            }
            if (animalDataRow.Table.Columns.Contains("Paddock_ID") && animalDataRow["Paddock_ID"] != DBNull.Value)
            {
                animal.Paddock_ID = (string)animalDataRow["Paddock_ID"];
            }
            if (animalDataRow.Table.Columns.Contains("BirthDate") && animalDataRow["BirthDate"] != DBNull.Value)
            {
                animal.BirthDate = (DateTime)animalDataRow["BirthDate"];
            }
            if (animalDataRow.Table.Columns.Contains("AnimalGender") && animalDataRow["AnimalGender"] != DBNull.Value)
            {
                animal.AnimalGender = (string)animalDataRow["AnimalGender"];
            }
            if (animalDataRow.Table.Columns.Contains("OtherTag_ID") && animalDataRow["OtherTag_ID"] != DBNull.Value)
            {
                animal.OtherTag_ID = (string)animalDataRow["OtherTag_ID"];
            }
            if (animalDataRow.Table.Columns.Contains("BrandingNumber") && animalDataRow["BrandingNumber"] != DBNull.Value)
            {
                animal.BrandingNumber = (string)animalDataRow["BrandingNumber"];
            }
            if (animalDataRow.Table.Columns.Contains("EarTattoo") && animalDataRow["EarTattoo"] != DBNull.Value)
            {
                animal.EarTattoo = (string)animalDataRow["EarTattoo"];
            }
            if (animalDataRow.Table.Columns.Contains("HRTagNumber") && animalDataRow["HRTagNumber"] != DBNull.Value)
            {
                animal.HRTagNumber = (string)animalDataRow["HRTagNumber"];
            }
            if (animalDataRow.Table.Columns.Contains("IFSCode") && animalDataRow["IFSCode"] != DBNull.Value)
            {
                animal.IFSCode = (string)animalDataRow["IFSCode"];
            }
            if (animalDataRow.Table.Columns.Contains("UAID") && animalDataRow["UAID"] != DBNull.Value)
            {
                animal.UAID = (string)animalDataRow["UAID"];
            }
            if (animalDataRow.Table.Columns.Contains("AnimalRegNo") && animalDataRow["AnimalRegNo"] != DBNull.Value)
            {
                animal.AnimalRegNo = (string)animalDataRow["AnimalRegNo"];
            }
            if (animalDataRow.Table.Columns.Contains("DNANumber") && animalDataRow["DNANumber"] != DBNull.Value)
            {
                animal.DNANumber = (string)animalDataRow["DNANumber"];
            }
            if (animalDataRow.Table.Columns.Contains("Weight") && animalDataRow["Weight"] != DBNull.Value)
            {
                animal.Weight = (decimal)animalDataRow["Weight"];
            }
            if (animalDataRow.Table.Columns.Contains("DispatchReferenceNo") && animalDataRow["DispatchReferenceNo"] != DBNull.Value)
            {
                animal.DispatchReferenceNo = (string)animalDataRow["DispatchReferenceNo"];
            }
            if (animalDataRow.Table.Columns.Contains("Note") && animalDataRow["Note"] != DBNull.Value)
            {
                animal.Note = (string)animalDataRow["Note"];
            }
            if (animalDataRow.Table.Columns.Contains("SupplierOrigin") && animalDataRow["SupplierOrigin"] != DBNull.Value)
            {
                animal.SupplierOrigin = (string)animalDataRow["SupplierOrigin"];
            }
            if (animalDataRow.Table.Columns.Contains("RFIDNo") && animalDataRow["RFIDNo"] != DBNull.Value)
            {
                animal.RFIDNo = (string)animalDataRow["RFIDNo"];
            }
            if (animalDataRow.Table.Columns.Contains("LIDCATLibraryNo") && animalDataRow["LIDCATLibraryNo"] != DBNull.Value)
            {
                animal.LIDCATLibraryNo = (string)animalDataRow["LIDCATLibraryNo"];
            }
            if (animalDataRow.Table.Columns.Contains("LIDCATAdministrator") && animalDataRow["LIDCATAdministrator"] != DBNull.Value)
            {
                animal.LIDCATAdministrator = (string)animalDataRow["LIDCATAdministrator"];
            }
            if (animalDataRow.Table.Columns.Contains("PurchaseDate") && animalDataRow["PurchaseDate"] != DBNull.Value)
            {
                animal.PurchaseDate = (DateTime)animalDataRow["PurchaseDate"];
            }
            if (animalDataRow.Table.Columns.Contains("Colour") && animalDataRow["Colour"] != DBNull.Value)
            {
                animal.Colour = (string)animalDataRow["Colour"];
            }
            if (animalDataRow.Table.Columns.Contains("WoolFibreThickness") && animalDataRow["WoolFibreThickness"] != DBNull.Value)
            {
                animal.WoolFibreThickness = (string)animalDataRow["WoolFibreThickness"];
            }
            if (animalDataRow.Table.Columns.Contains("AuthorizationNo") && animalDataRow["AuthorizationNo"] != DBNull.Value)
            {
                animal.AuthorizationNo = (string)animalDataRow["AuthorizationNo"];
            }
            if (animalDataRow.Table.Columns.Contains("OriginExportRegNo") && animalDataRow["OriginExportRegNo"] != DBNull.Value)
            {
                animal.OriginExportRegNo = (string)animalDataRow["OriginExportRegNo"];
            }
            if (animalDataRow.Table.Columns.Contains("DestExportRegNo") && animalDataRow["DestExportRegNo"] != DBNull.Value)
            {
                animal.DestExportRegNo = (string)animalDataRow["DestExportRegNo"];
            }
            if (animalDataRow.Table.Columns.Contains("BirdAge") && animalDataRow["BirdAge"] != DBNull.Value)
            {
                animal.BirdAge = (int)animalDataRow["BirdAge"];
            }
            if (animalDataRow.Table.Columns.Contains("NCDCertNo") && animalDataRow["NCDCertNo"] != DBNull.Value)
            {
                animal.NCDCertNo = (string)animalDataRow["NCDCertNo"];
            }
            if (animalDataRow.Table.Columns.Contains("Microchip") && animalDataRow["Microchip"] != DBNull.Value)
            {
                animal.Microchip = (string)animalDataRow["Microchip"];
            }
            if (animalDataRow.Table.Columns.Contains("UpdateDate") && animalDataRow["UpdateDate"] != DBNull.Value)
            {
                animal.UpdateDate = (DateTime)animalDataRow["UpdateDate"];
            }
            if (animalDataRow.Table.Columns.Contains("Replicated") && animalDataRow["Replicated"] != DBNull.Value)
            {
                animal.Replicated = (int)animalDataRow["Replicated"];
            }
            if (animalDataRow.Table.Columns.Contains("Birth_of") && animalDataRow["Birth_of"] != DBNull.Value)
            {
                animal.Birth_of = (int)animalDataRow["Birth_of"];
            }
            if (animalDataRow.Table.Columns.Contains("Standing_Days") && animalDataRow["Standing_Days"] != DBNull.Value)
            {
                animal.Standing_Days = (int)animalDataRow["Standing_Days"];
            }
            if (animalDataRow.Table.Columns.Contains("InactiveDate") && animalDataRow["InactiveDate"] != DBNull.Value)
            {
                animal.InactiveDate = (DateTime)animalDataRow["InactiveDate"];
            }
            if (animalDataRow.Table.Columns.Contains("BreedersCertificate") && animalDataRow["BreedersCertificate"] != DBNull.Value)
            {
                animal.BreedersCertificate = (string)animalDataRow["BreedersCertificate"];
            }
            if (animalDataRow.Table.Columns.Contains("PolicySupplier") && animalDataRow["PolicySupplier"] != DBNull.Value)
            {
                animal.PolicySupplier = (string)animalDataRow["PolicySupplier"];
            }
            if (animalDataRow.Table.Columns.Contains("PolicyNumber") && animalDataRow["PolicyNumber"] != DBNull.Value)
            {
                animal.PolicyNumber = (string)animalDataRow["PolicyNumber"];
            }
            // The percentage column is read as text and parsed with the current culture's number
            // format, so a numeric, non-string column throws at the cast.
            if (animalDataRow.Table.Columns.Contains("PregnancyPercentage") && animalDataRow["PregnancyPercentage"] != DBNull.Value)
            {
                Decimal pPct; 
                if(Decimal.TryParse((string)animalDataRow["PregnancyPercentage"],out pPct))
                {
                    animal.PregnancyPercentage = pPct;
                }
                else
                {
                    // Text that does not parse, such as "n/a", is stored as 0 rather than left
                    // null or rejected.
                    animal.PregnancyPercentage = default(Decimal);
                }
            }
            // Same parsing as PregnancyPercentage: unparseable text becomes 0.
            if (animalDataRow.Table.Columns.Contains("BirthPercentage") && animalDataRow["BirthPercentage"] != DBNull.Value)
            {
                Decimal bPct;
                if (Decimal.TryParse((string)animalDataRow["BirthPercentage"], out bPct))
                {
                    animal.BirthPercentage = bPct;
                }
                else
                {
                    animal.BirthPercentage = default(Decimal);
                }
            }
            if (animalDataRow.Table.Columns.Contains("SecondaryTag") && animalDataRow["SecondaryTag"] != DBNull.Value)
            {
                animal.SecondaryTag = (string)animalDataRow["SecondaryTag"];
            }            
            if (animalDataRow.Table.Columns.Contains("AnimalImage") && animalDataRow["AnimalImage"] != DBNull.Value)
            {
                // Binary columns must be byte[]; the array reference is assigned as is, so the
                // animal shares the same array as the DataRow.
                animal.AnimalImage = (byte[])animalDataRow["AnimalImage"];
            }
            if (animalDataRow.Table.Columns.Contains("AnimalCertificate") && animalDataRow["AnimalCertificate"] != DBNull.Value)
            {
                animal.AnimalCertificate = (byte[])animalDataRow["AnimalCertificate"];
            }
            if (animalDataRow.Table.Columns.Contains("CertificateType") && animalDataRow["CertificateType"] != DBNull.Value)
            {
                animal.CertificateType = (string)animalDataRow["CertificateType"];
            }
            if (animalDataRow.Table.Columns.Contains("TaggerName") && animalDataRow["TaggerName"] != DBNull.Value)
            {
                animal.TaggerName = (string)animalDataRow["TaggerName"];
            }
            if(animalDataRow.Table.Columns.Contains("CaseNumber")&& animalDataRow["CaseNumber"] != DBNull.Value)
            {
                animal.CaseNumber = (string)animalDataRow["CaseNumber"];
            }

            // Properties whose columns were absent or DBNull keep the values a new Animal starts
            // with.
            return animal;
        }


        /// <summary>
        /// Applies the session owner, the default paddock and the
        /// replication defaults to the animal
        /// </summary>
        private Animal ValidateAnimal(Animal animal)
        {
            // An exact zero weight is treated as "not weighed" and stored as null. For example, 0m
            // becomes null while 0.5m is kept.
            if (animal.Weight == default(Decimal))
            {
                animal.Weight = null;
            }
            // The caller's Owner_ID is discarded in every case; the session owner always wins.
            animal.Owner_ID = SessionObject.OwnerID;
            // Only a null paddock gets the session default; an empty string is kept as given.
            if (animal.Paddock_ID == null)
            {
                animal.Paddock_ID = SessionObject.defaultLocationID;
            }
            // Every save, typed insert and typed update through this method resets Standing_Days
            // and Replicated to 0 and stamps UpdateDate. The same instance is mutated and
            // returned, so callers may ignore the return value.
            animal.Standing_Days = 0;
            animal.UpdateDate = DateTime.Now;
            animal.Replicated = 0;
            return animal;
        }

        /// <summary>
        /// Expects animal.AnimalType to be non-null, because the lookup reads its AnimalType_ID. An
        /// ID that matches no stored type leaves the animal with no type instead of failing.
        /// </summary>
        private string InsertAnimal(Animal animal)
        {
            //We do our own primary key control - due to the mobile code that we need
            //to run on the device we cannot use a primary key control
            //generate a guid as the primary key
            //When the updates are made we will need to replicate the changes
            //to the main database using the same GUID
            //we need the animal type attached to the animal so that we can refer to it when
            //we need it
            string inserted_animal_id = Guid.NewGuid().ToString();
            using (PelbeRoContext c = new PelbeRoContext())
            {
                // The new ID is written onto the caller's object, so callers of SaveAnimal see it
                // on the animal as well as in the return value.
                animal.Animal_ID = inserted_animal_id;
                AnimalType animalType = c.AnimalTypes.FirstOrDefault(
                    a => a.AnimalType_ID == animal.AnimalType.AnimalType_ID);
                animal.AnimalType = animalType;
                c.AddToAnimals(animal);
                c.SaveChanges();
            }
            return animal.Animal_ID;
        }

        /// <summary>
        /// Builds a new animal from the parameters under a fresh GUID. An unknown type ID gives a
        /// null type. ValidateAnimal then applies the session owner, the paddock default and the
        /// zero-weight rule, so a p_Paddock of null gets the default location and a p_Weight of 0
        /// is stored as null. Fields without a parameter, such as StatusChangeDate and UAID, stay
        /// at their defaults.
        /// </summary>
        public string InsertAnimal(string p_AnimalTypeID, string p_ClassificationID, string p_AnimalStatus, string p_LocationID, string p_Paddock, DateTime p_BirthDate, string p_AnimalGender, string p_OtherTagID, string p_BrandingNumber, string p_EarTattoo, string p_HRTagNumber, string p_IFSCode, string p_AnimalRegNo, string p_DNANumber, decimal? p_Weight, string p_Note, string p_RFIDNo, string p_LIDCATLibraryNo, string p_LIDCATAdministrator, DateTime p_PurchaseDate, string p_Colour, string p_WoolFibreThickness, int p_BirdAge, string p_Microchip, string p_BirthID, int p_Birth_of, string p_BreedersCertificate, string p_PolicySupplier, string p_PolicyNumber, string p_SecondaryTag, string p_AnimalTaggerName, string p_CertificateNo)
        {
            string inserted_animal_id = Guid.NewGuid().ToString();
            using (PelbeRoContext c = new PelbeRoContext())
            {
                Animal animal = new Animal();
                animal.Animal_ID = inserted_animal_id;
                AnimalType animalType = c.AnimalTypes.FirstOrDefault(
                    a => a.AnimalType_ID == p_AnimalTypeID);
                animal.AnimalType = animalType;
                animal.Classification = p_ClassificationID;
                animal.AnimalStatus = p_AnimalStatus;
                animal.Location_ID = p_LocationID;
                animal.Paddock_ID = p_Paddock;
                animal.BirthDate = p_BirthDate;
                animal.AnimalGender = p_AnimalGender;
                animal.OtherTag_ID = p_OtherTagID;
                animal.BrandingNumber = p_BrandingNumber;
                animal.EarTattoo = p_EarTattoo;
                animal.HRTagNumber = p_HRTagNumber;
                animal.IFSCode = p_IFSCode;
                animal.AnimalRegNo = p_AnimalRegNo;
                animal.DNANumber = p_DNANumber;
                animal.Weight = p_Weight;
                animal.Note = p_Note;
                animal.RFIDNo = p_RFIDNo;
                animal.LIDCATLibraryNo = p_LIDCATLibraryNo;
                animal.LIDCATAdministrator = p_LIDCATAdministrator;
                animal.PurchaseDate = p_PurchaseDate;
                animal.Colour = p_Colour;
                animal.WoolFibreThickness = p_WoolFibreThickness;
                animal.BirdAge = p_BirdAge;
                animal.Microchip = p_Microchip;
                // A null birth ID, or one that matches no birth, leaves the animal unlinked
                // without an error. The typed UpdateAnimal overload instead throws for an unknown
                // non-empty ID.
                if(p_BirthID!=null)
                {
                    Birth birth = c.Births.FirstOrDefault(b => b.Birth_ID == p_BirthID);
                    if (birth != null)
                    {
                        animal.Birth = birth;
                    }
                }
                // Birth_of is stored as given; UpdateBirthCount later renumbers all animals of a
                // birth by capture time.
                animal.Birth_of = p_Birth_of;

                animal.BreedersCertificate = p_BreedersCertificate;
                animal.PolicySupplier = p_PolicySupplier;
                animal.PolicyNumber = p_PolicyNumber;
                animal.SecondaryTag = p_SecondaryTag;
                animal.TaggerName = p_AnimalTaggerName;
                animal.NCDCertNo = p_CertificateNo;

                // Validation runs after every parameter is copied, so its owner and paddock rules
                // override p_Paddock and any owner value. CapturedDateTime is set afterwards
                // because ValidateAnimal does not touch it.
                animal = ValidateAnimal(animal);
                animal.CapturedDateTime = DateTime.Now;
                c.AddToAnimals(animal);
                c.SaveChanges();
            }
            // The GUID was generated before the context opened, so it is also the Animal_ID just
            // saved.
            return inserted_animal_id;
        }

        /// <summary>
        /// Fully replaces the stored row with the given animal's values: a null or default property
        /// here overwrites the stored value rather than keeping it. Animal_ID and the Birth link
        /// are not copied. ValidateAnimal is not called, so callers supply already-stamped values,
        /// as SaveAnimal and ImportAnimal do. A missing row throws a plain Exception before
        /// anything changes.
        /// </summary>
        public string UpdateAnimal(Animal animal)
        {
            using (PelbeRoContext c = new PelbeRoContext())
            {
                Animal a = c.Animals.FirstOrDefault(x => x.Animal_ID == animal.Animal_ID);
                if (a == null)
                {
                    throw new Exception();
                }
                // UpdateBirthCount orders siblings by CapturedDateTime, so changing it here can
                // change their Birth_of numbering at the next recount.
                a.CapturedDateTime = animal.CapturedDateTime;
                a.Owner_ID = animal.Owner_ID;
                // A null animal.AnimalType or an unknown type ID clears the type instead of failing.
                AnimalType animalType = animal.AnimalType == null ? null : c.AnimalTypes.FirstOrDefault(t => t.AnimalType_ID == animal.AnimalType.AnimalType_ID);                    
                a.AnimalType = animalType;
                a.Classification = animal.Classification;
                a.AnimalStatus = animal.AnimalStatus;
                a.StatusChangeDate = animal.StatusChangeDate;
                a.StatusDescription = animal.StatusDescription;
                a.Location_ID = animal.Location_ID;
                a.Paddock_ID = animal.Paddock_ID;
                a.BirthDate = animal.BirthDate;
                a.AnimalGender = animal.AnimalGender;
                a.OtherTag_ID = animal.OtherTag_ID;
                a.BrandingNumber = animal.BrandingNumber;
                a.EarTattoo = animal.EarTattoo;
                a.HRTagNumber = animal.HRTagNumber;
                a.IFSCode = animal.IFSCode;
                a.UAID = animal.UAID;
                a.AnimalRegNo = animal.AnimalRegNo;
                a.DNANumber = animal.DNANumber;
                a.Weight = animal.Weight;
                a.DispatchReferenceNo = animal.DispatchReferenceNo;
                a.Note = animal.Note;
                a.SupplierOrigin = animal.SupplierOrigin;
                a.RFIDNo = animal.RFIDNo;
                a.LIDCATLibraryNo = animal.LIDCATLibraryNo;
                a.LIDCATAdministrator = animal.LIDCATAdministrator;
                a.PurchaseDate = animal.PurchaseDate;
                a.Colour = animal.Colour;
                a.WoolFibreThickness = animal.WoolFibreThickness;
                a.AuthorizationNo = animal.AuthorizationNo;
                a.OriginExportRegNo = animal.OriginExportRegNo;
                a.DestExportRegNo = animal.DestExportRegNo;
                a.BirdAge = animal.BirdAge;
                a.NCDCertNo = animal.NCDCertNo;
                a.Microchip = animal.Microchip;
                a.UpdateDate = animal.UpdateDate;
                a.Replicated = animal.Replicated;
                a.Birth_of = animal.Birth_of;
                a.Standing_Days = animal.Standing_Days;
                a.InactiveDate = animal.InactiveDate;
                a.BreedersCertificate = animal.BreedersCertificate;
                a.PolicySupplier = animal.PolicySupplier;
                a.PolicyNumber = animal.PolicyNumber;
                a.PregnancyPercentage = animal.PregnancyPercentage;
                a.BirthPercentage = animal.BirthPercentage;
                a.SecondaryTag = animal.SecondaryTag;
                a.AnimalImage = animal.AnimalImage;
                a.AnimalCertificate = animal.AnimalCertificate;
                a.CertificateType = animal.CertificateType;
                a.TaggerName = animal.TaggerName;
                a.CaseNumber = animal.CaseNumber;
                // All copied values on the tracked entity and the resolved type are written in
                // this single SaveChanges.
                c.SaveChanges();
            }
            return animal.Animal_ID;
        }

        /// <summary>
        /// Patches a fixed subset of fields; properties without a parameter, such as AnimalStatus,
        /// StatusChangeDate and Paddock_ID, keep their stored values. Unlike the Animal overload, a
        /// missing type throws instead of clearing the type. A null or empty p_BirthID keeps the
        /// existing Birth link, while an unknown non-empty one throws. All throws happen before
        /// SaveChanges, so a failed call stores nothing.
        /// </summary>
        public void UpdateAnimal(string p_AnimalID, string p_AnimalTypeID, string p_ClassificationID, string p_LocationID, string p_IFSCode, string p_AnimalGender, string p_OtherTagID, string p_BrandingNumber, string p_EarTattoo, string p_UAID, string p_AnimalRegNo, string p_DNANumber, decimal p_Weight, string p_DispatchReferenceNo, string p_Note, string p_BirthID, string p_SupplierOrigin, string p_RFIDNo, string p_LIDCATLibraryNo, string p_LIDCATAdministrator, DateTime p_PurchaseDate, string p_Colour, string p_WoolFibreThickness, string p_AuthorizationNo, string p_OriginExportRegNo, string p_DestExportRegNo, int? p_BirdAge, string p_NCDCertNo, string p_Microchip, string p_BreedersCertificate, string p_PolicySupplier, string p_PolicyNumber, int? p_BirthOf, string p_SecondaryTag, string p_TaggerName)
        {
            using (PelbeRoContext c = new PelbeRoContext())
            {
                Animal animalToUpdate = c.Animals.FirstOrDefault(a => a.Animal_ID == p_AnimalID);
                if (animalToUpdate == null)
                {
                    throw new Exception(string.Format("Animal {0} does not exist and cannot be updated.", p_AnimalID));
                }
                // The animal is checked first, so when both the animal and the type are missing
                // the error names the animal.
                AnimalType animalType = c.AnimalTypes.FirstOrDefault(a => a.AnimalType_ID == p_AnimalTypeID);
                if (animalType == null)
                {
                    throw new Exception(string.Format("Animal type {0} not found", p_AnimalTypeID));
                }
                animalToUpdate.AnimalType = animalType;
                animalToUpdate.Classification = p_ClassificationID;
                animalToUpdate.Location_ID = p_LocationID;
                animalToUpdate.IFSCode = p_IFSCode;
                animalToUpdate.AnimalGender = p_AnimalGender;
                animalToUpdate.OtherTag_ID = p_OtherTagID;
                animalToUpdate.BrandingNumber = p_BrandingNumber;
                animalToUpdate.EarTattoo = p_EarTattoo;
                animalToUpdate.UAID = p_UAID;
                animalToUpdate.AnimalRegNo = p_AnimalRegNo;
                animalToUpdate.DNANumber = p_DNANumber;
                animalToUpdate.Weight = p_Weight;
                animalToUpdate.DispatchReferenceNo = p_DispatchReferenceNo;
                animalToUpdate.Note = p_Note;
                // IsNullOrEmpty means an empty string is treated as "no change", not as a request
                // to unlink the birth.
                if (!string.IsNullOrEmpty(p_BirthID))
                {
                    Birth birthToLink = c.Births.FirstOrDefault(b => b.Birth_ID == p_BirthID);
                    if (birthToLink == null)
                    {
                        throw new Exception(string.Format("Birth {0} not found", p_BirthID));
                    }
                    animalToUpdate.Birth = birthToLink;
                }
                animalToUpdate.SupplierOrigin = p_SupplierOrigin;
                animalToUpdate.RFIDNo = p_RFIDNo;
                animalToUpdate.LIDCATLibraryNo = p_LIDCATLibraryNo;
                animalToUpdate.LIDCATAdministrator = p_LIDCATAdministrator;
                animalToUpdate.PurchaseDate = p_PurchaseDate;
                animalToUpdate.Colour = p_Colour;
                animalToUpdate.WoolFibreThickness = p_WoolFibreThickness;
                animalToUpdate.AuthorizationNo = p_AuthorizationNo;
                animalToUpdate.OriginExportRegNo = p_OriginExportRegNo;
                animalToUpdate.DestExportRegNo = p_DestExportRegNo;
                animalToUpdate.BirdAge = p_BirdAge;
                animalToUpdate.NCDCertNo = p_NCDCertNo;
                animalToUpdate.Microchip = p_Microchip;
                animalToUpdate.BreedersCertificate = p_BreedersCertificate;
                animalToUpdate.PolicySupplier = p_PolicySupplier;
                animalToUpdate.PolicyNumber = p_PolicyNumber;
                animalToUpdate.Birth_of = p_BirthOf;
                animalToUpdate.SecondaryTag = p_SecondaryTag;
                animalToUpdate.TaggerName = p_TaggerName;

                //run the validation to ensure that all data is correct
                ValidateAnimal(animalToUpdate);
                // ValidateAnimal changed the tracked entity in place: owner, Standing_Days,
                // UpdateDate, Replicated, and a zero p_Weight becomes null. Those changes are
                // saved here even though its return value was discarded.
                c.SaveChanges();
            }

        }


        /// <summary>
        /// Forwards to a new LocationRepo instance; this class adds nothing around the call.
        /// </summary>
        public void DeleteLocation(string locationID)
        {
            new LocationRepo().DeleteLocation(locationID);
        }

        /// <summary>
        /// Recounts the animals linked to the birth and stores the count in Births. It raises
        /// Anticipate to at least that count and numbers the linked animals 1..n by
        /// CapturedDateTime. For example, three linked animals captured at 08:00, 09:00 and 10:00,
        /// with Anticipate 2, give Births 3, Anticipate 3 and Birth_of 1, 2, 3 in that order. An
        /// unknown birth, or a birth with no linked animals, throws InvalidBirthException.
        /// </summary>
        public void UpdateBirthCount(string animalId, string birthId)
        {
            using (PelbeRoContext dbc = new PelbeRoContext())
            {
                Birth b = dbc.Births.FirstOrDefault(x => x.Birth_ID == birthId);
                if(b==null)
                {
                    throw new InvalidBirthException(birthId);
                }
                // This is a deferred query: Any, Count and the ordered loop each send it to the
                // database separately, all inside this one context.
                var count = from a in dbc.Animals
                            where a.Birth.Birth_ID == birthId
                            select a;
                if(!count.Any())
                {
                    throw new InvalidBirthException(birthId);
                }
                // Births is set to the current count in every case, so it can also go down when
                // animals were unlinked.
                b.Births = count.Count();
                //if anticipate is less than births then set it to births
                if(b.Anticipate < b.Births)
                {
                    b.Anticipate = b.Births;
                }
                int i = 1;
                // Animals with equal CapturedDateTime have no defined order relative to each
                // other, so their Birth_of numbers may swap between runs.
                foreach (Animal inner in count.OrderBy(a => a.CapturedDateTime))
                {
                    inner.Birth_of = i;
                    i = i + 1;
                }
                // The animals loaded by the loop are tracked, so their new Birth_of values are
                // saved together with the birth's counts.
                dbc.SaveChanges();
            }
        }

    }

}
