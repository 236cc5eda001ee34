-- Stored procedures of 001 PelbeRo.Common DbObject, from the region "Transaction Log Methods" through the region
-- "Weight" and the weight methods after it. Animal lists return the animal's species (parent AnimalType) as AnimalType,
-- its own type as Breed and the descriptions of its location and paddock. "Open" animals have the status Open or Re-Open.

-- Transaction log

-- The audit rows of one record, latest first.
CREATE PROCEDURE dbo.GetTransactionLogByID
    @Table_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT Table_ID, UserID, Validate_Code, TRX_Date FROM TransactionLog WHERE Table_ID = @Table_ID ORDER BY TRX_Date DESC;
END
GO

-- Animal classifications and types

CREATE PROCEDURE dbo.GetAllAnimalClassifications
AS
BEGIN
    SELECT Classification_ID, Type, IsActive FROM AnimalClassification WHERE IsActive = 1 ORDER BY Type;
END
GO

-- The species (top-level animal types) of an animal group.
CREATE PROCEDURE dbo.GetAllMainAnimalBreeds
    @AnimalGroup_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT AnimalType_ID, Parent_ID, Description, IsActive, AnimalGroup_ID FROM AnimalType
    WHERE AnimalGroup_ID = @AnimalGroup_ID AND ISNULL(Parent_ID, '') = '' AND IsActive = 1
    ORDER BY Description;
END
GO

-- The breeds (child animal types) of a species.
CREATE PROCEDURE dbo.GetAllAnimalTypesForBreed
    @Parent_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT AnimalType_ID, Parent_ID, Description, IsActive, AnimalGroup_ID FROM AnimalType
    WHERE Parent_ID = @Parent_ID AND IsActive = 1
    ORDER BY Description;
END
GO

-- Each animal of an owner with its dam and sire (from the birth it came from).
CREATE PROCEDURE dbo.GetAllPedigree
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT a.Animal_ID, a.HRTagNumber, a.SecondaryTag, a.AnimalGender, a.BirthDate, dbo.GetAnimalTypeByID(a.AnimalType_ID) AS AnimalType,
           a.Birth_ID, b.Dam_ID, d.HRTagNumber AS DamTag, b.Sire_ID, s.HRTagNumber AS SireTag
    FROM Animal a
    LEFT OUTER JOIN Birth b ON a.Birth_ID = b.Birth_ID
    LEFT OUTER JOIN Animal d ON b.Dam_ID = d.Animal_ID
    LEFT OUTER JOIN Animal s ON b.Sire_ID = s.Animal_ID
    WHERE a.Owner_ID = @Owner_ID
    ORDER BY a.HRTagNumber;
END
GO

CREATE PROCEDURE dbo.GetOnePedigree
    @Owner_ID nvarchar(50) = NULL,
    @Animal_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT a.Animal_ID, a.HRTagNumber, a.SecondaryTag, a.AnimalGender, a.BirthDate, dbo.GetAnimalTypeByID(a.AnimalType_ID) AS AnimalType,
           a.Birth_ID, b.Dam_ID, d.HRTagNumber AS DamTag, b.Sire_ID, s.HRTagNumber AS SireTag
    FROM Animal a
    LEFT OUTER JOIN Birth b ON a.Birth_ID = b.Birth_ID
    LEFT OUTER JOIN Animal d ON b.Dam_ID = d.Animal_ID
    LEFT OUTER JOIN Animal s ON b.Sire_ID = s.Animal_ID
    WHERE a.Owner_ID = @Owner_ID AND a.Animal_ID = @Animal_ID;
END
GO

-- A breed with its species.
CREATE PROCEDURE dbo.GetAnimalTypeInfoForBreedID
    @AnimalType_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT t.AnimalType_ID, t.Description AS Breed, t.Parent_ID, p.Description AS AnimalType, t.AnimalGroup_ID, t.IsActive
    FROM AnimalType t
    LEFT OUTER JOIN AnimalType p ON t.Parent_ID = p.AnimalType_ID
    WHERE t.AnimalType_ID = @AnimalType_ID;
END
GO

-- Treatment lookups and animal statuses

CREATE PROCEDURE dbo.GetAllTreatmentProcedures
AS
BEGIN
    SELECT Procedure_ID, Type, IsActive FROM TreatmentProcedure WHERE IsActive = 1 ORDER BY Type;
END
GO

CREATE PROCEDURE dbo.GetAllTreatmentAdministrators
AS
BEGIN
    SELECT Admin_ID, Type, IsActive FROM TreatmentAdministrator WHERE IsActive = 1 ORDER BY Type;
END
GO

CREATE PROCEDURE dbo.GetAllTreatmentTypes
AS
BEGIN
    SELECT TreatmentType_ID, Type, IsActive FROM TreatmentType WHERE IsActive = 1 ORDER BY Type;
END
GO

CREATE PROCEDURE dbo.GetAllAnimalStatus
AS
BEGIN
    SELECT AnimalStatus_ID, Type, IsActive FROM AnimalStatus WHERE IsActive = 1 ORDER BY Type;
END
GO

-- Owners

CREATE PROCEDURE dbo.GetAllOwners
AS
BEGIN
    SELECT * FROM Owner ORDER BY OwnerName;
END
GO

-- Fails on an existing Owner_ID.
CREATE PROCEDURE dbo.InsertOwner
    @Owner_ID nvarchar(50),
    @OwnerType nvarchar(255) = NULL,
    @OwnerName nvarchar(max) = NULL,
    @ContactPerson nvarchar(255) = NULL,
    @IDNumber nvarchar(max) = NULL,
    @WorkPhone nvarchar(255) = NULL,
    @HomePhone nvarchar(255) = NULL,
    @FaxNumber nvarchar(255) = NULL,
    @MobilePhone nvarchar(255) = NULL,
    @EmailAddress nvarchar(max) = NULL,
    @CompanyRegNo nvarchar(255) = NULL,
    @VatNumber nvarchar(255) = NULL,
    @Address1 nvarchar(max) = NULL,
    @Address2 nvarchar(max) = NULL,
    @Address3 nvarchar(max) = NULL,
    @City nvarchar(255) = NULL,
    @AreaCode nvarchar(255) = NULL,
    @Country nvarchar(255) = NULL,
    @Province nvarchar(255) = NULL,
    @VetDistrict nvarchar(255) = NULL,
    @Username nvarchar(max) = NULL,
    @Password nvarchar(max) = NULL,
    @IPAddress nvarchar(255) = NULL,
    @RegisteredOnline bit = 0,
    @ForgotQuestion nvarchar(255) = NULL,
    @ForgotAnswer nvarchar(255) = NULL,
    @BreedersCertificate nvarchar(255) = NULL,
    @AssociationNumber nvarchar(255) = NULL,
    @AssociationId nvarchar(50) = NULL,
    @DispatchLocation_ID nvarchar(50) = NULL,
    @FinancialInstitution_ID nvarchar(50) = NULL,
    @FinancialNumber nvarchar(255) = NULL,
    @FirstName nvarchar(255) = NULL,
    @LastName nvarchar(255) = NULL
AS
BEGIN
    INSERT INTO Owner (Owner_ID, OwnerType, OwnerName, ContactPerson, IDNumber, WorkPhone, HomePhone, FaxNumber, MobilePhone, EmailAddress,
                       CompanyRegNo, VatNumber, Address1, Address2, Address3, City, AreaCode, Country, Province, VetDistrict, Username, Password,
                       IPAddress, RegisteredOnline, ForgotQuestion, ForgotAnswer, Replicated, BreedersCertificate, AssociationNumber, AssociationId,
                       DispatchLocation_ID, FinancialInstitution_ID, FinancialNumber, FirstName, LastName)
    VALUES (@Owner_ID, @OwnerType, @OwnerName, @ContactPerson, @IDNumber, @WorkPhone, @HomePhone, @FaxNumber, @MobilePhone, @EmailAddress,
            @CompanyRegNo, @VatNumber, @Address1, @Address2, @Address3, @City, @AreaCode, @Country, @Province, @VetDistrict, @Username, @Password,
            @IPAddress, @RegisteredOnline, @ForgotQuestion, @ForgotAnswer, 0, @BreedersCertificate, @AssociationNumber, @AssociationId,
            @DispatchLocation_ID, @FinancialInstitution_ID, @FinancialNumber, @FirstName, @LastName);
END
GO

-- The owner whose user name and password match (no row when either is wrong).
CREATE PROCEDURE dbo.GetOwnerForLogin
    @Username nvarchar(max) = NULL,
    @Password nvarchar(max) = NULL
AS
BEGIN
    SELECT * FROM Owner WHERE Username = @Username AND Password = @Password;
END
GO

-- Sets every detail the form sends; an optional one left out of the call is cleared.
CREATE PROCEDURE dbo.UpdateOwner
    @Owner_ID nvarchar(50),
    @OwnerType nvarchar(255) = NULL,
    @OwnerName nvarchar(max) = NULL,
    @ContactPerson nvarchar(255) = NULL,
    @IDNumber nvarchar(max) = NULL,
    @WorkPhone nvarchar(255) = NULL,
    @HomePhone nvarchar(255) = NULL,
    @FaxNumber nvarchar(255) = NULL,
    @MobilePhone nvarchar(255) = NULL,
    @EmailAddress nvarchar(max) = NULL,
    @CompanyRegNo nvarchar(255) = NULL,
    @VatNumber nvarchar(255) = NULL,
    @Address1 nvarchar(max) = NULL,
    @Address2 nvarchar(max) = NULL,
    @Address3 nvarchar(max) = NULL,
    @City nvarchar(255) = NULL,
    @AreaCode nvarchar(255) = NULL,
    @Country nvarchar(255) = NULL,
    @Province nvarchar(255) = NULL,
    @VetDistrict nvarchar(255) = NULL,
    @IPAddress nvarchar(255) = NULL,
    @BreedersCertificate nvarchar(255) = NULL,
    @AssociationNumber nvarchar(255) = NULL,
    @AssociationId nvarchar(50) = NULL,
    @DispatchLocation_ID nvarchar(50) = NULL,
    @FinancialInstitution_ID nvarchar(50) = NULL,
    @FinancialNumber nvarchar(255) = NULL,
    @FirstName nvarchar(255) = NULL,
    @LastName nvarchar(255) = NULL
AS
BEGIN
    UPDATE Owner SET OwnerType = @OwnerType, OwnerName = @OwnerName, ContactPerson = @ContactPerson, IDNumber = @IDNumber,
           WorkPhone = @WorkPhone, HomePhone = @HomePhone, FaxNumber = @FaxNumber, MobilePhone = @MobilePhone, EmailAddress = @EmailAddress,
           CompanyRegNo = @CompanyRegNo, VatNumber = @VatNumber, Address1 = @Address1, Address2 = @Address2, Address3 = @Address3,
           City = @City, AreaCode = @AreaCode, Country = @Country, Province = @Province, VetDistrict = @VetDistrict, IPAddress = @IPAddress,
           BreedersCertificate = @BreedersCertificate, AssociationNumber = @AssociationNumber, AssociationId = @AssociationId,
           DispatchLocation_ID = @DispatchLocation_ID, FinancialInstitution_ID = @FinancialInstitution_ID, FinancialNumber = @FinancialNumber,
           FirstName = @FirstName, LastName = @LastName
    WHERE Owner_ID = @Owner_ID;
END
GO

CREATE PROCEDURE dbo.DeleteOwner
    @Owner_ID nvarchar(50)
AS
BEGIN
    DELETE FROM Owner WHERE Owner_ID = @Owner_ID;
END
GO

CREATE PROCEDURE dbo.UpdateOwnerPassword
    @Owner_ID nvarchar(50),
    @Password nvarchar(max) = NULL
AS
BEGIN
    UPDATE Owner SET Password = @Password WHERE Owner_ID = @Owner_ID;
END
GO

-- The forgot-password question and answer of each owner.
CREATE PROCEDURE dbo.GetAllOwnerQuestionsAnswers
AS
BEGIN
    SELECT Owner_ID, Username, ForgotQuestion, ForgotAnswer FROM Owner WHERE ISNULL(ForgotQuestion, '') <> '';
END
GO

-- The dispatches of an owner's animals of an animal group, latest first.
CREATE PROCEDURE dbo.GetAllDispatchInfoByOwner
    @Owner_ID nvarchar(50) = NULL,
    @AnimalGroup_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT d.DispatchHistory_ID, d.DispatchDate, d.ReferenceNo, d.Animal_ID, a.HRTagNumber, a.SecondaryTag, dbo.GetAnimalTypeByID(a.AnimalType_ID) AS AnimalType,
           d.OriginLocation_ID, dbo.GetPaddockDescription(d.OriginLocation_ID) AS OriginLocation, d.DispatchLocation_ID, d.DispatchLocation,
           d.VehicleRegNumber, d.StandingDays, d.ADG
    FROM DispatchHistory d
    INNER JOIN Animal a ON d.Animal_ID = a.Animal_ID
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    WHERE d.Owner_ID = @Owner_ID AND t.AnimalGroup_ID = @AnimalGroup_ID
    ORDER BY d.DispatchDate DESC, a.HRTagNumber;
END
GO

CREATE PROCEDURE dbo.UpdateOwnerRegisteredOnline
    @Owner_ID nvarchar(50)
AS
BEGIN
    UPDATE Owner SET RegisteredOnline = 1 WHERE Owner_ID = @Owner_ID;
END
GO

-- Countries, provinces, districts, suppliers, dispatch destinations, location types, colours

CREATE PROCEDURE dbo.GetAllCountries
AS
BEGIN
    SELECT URID, Country, PhoneCode, IsActive FROM Countries WHERE IsActive = 1 ORDER BY Country;
END
GO

CREATE PROCEDURE dbo.GetAllDistrictsByProvince
    @Province_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT URID, Districts, PhoneCode, Country, Country_ID, Province_ID, IsActive FROM Districts
    WHERE Province_ID = @Province_ID AND IsActive = 1
    ORDER BY Districts;
END
GO

CREATE PROCEDURE dbo.GetAllProvincesByCountry
    @Country nvarchar(255) = NULL
AS
BEGIN
    SELECT Province_ID, Province, Country, IsActive FROM Provinces WHERE Country = @Country AND IsActive = 1 ORDER BY Province;
END
GO

CREATE PROCEDURE dbo.GetAllSupplierDispatchLocations
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM Location WHERE Owner_ID = @Owner_ID AND (IsSupplier = 1 OR IsDispatch = 1) AND (IsActive IS NULL OR IsActive = 1) ORDER BY Description;
END
GO

CREATE PROCEDURE dbo.GetAllSuppliersForOwner
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM Location WHERE Owner_ID = @Owner_ID AND IsSupplier = 1 AND (IsActive IS NULL OR IsActive = 1) ORDER BY Description;
END
GO

CREATE PROCEDURE dbo.GetSupplier
    @Location_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM Location WHERE Location_ID = @Location_ID;
END
GO

CREATE PROCEDURE dbo.GetAllDispatchDestinationsForOwner
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM Location WHERE Owner_ID = @Owner_ID AND IsDispatch = 1 AND (IsActive IS NULL OR IsActive = 1) ORDER BY Description;
END
GO

CREATE PROCEDURE dbo.GetAllLocationTypes
AS
BEGIN
    SELECT LocationType_ID, Type, IsActive FROM LocationTypes WHERE IsActive = 1 ORDER BY Type;
END
GO

-- The colours mapped to an animal type.
CREATE PROCEDURE dbo.GetAllAnimalColours
    @AnimalType_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT c.Colour_ID, c.Type, c.IsActive, m.AnimalType_ID
    FROM AnimalColour c
    INNER JOIN AnimalColourMapping m ON c.Colour_ID = m.Colour_ID
    WHERE m.AnimalType_ID = @AnimalType_ID AND c.IsActive = 1 AND m.IsActive = 1
    ORDER BY c.Type;
END
GO

-- Animals

-- Days on the farm of each open animal of an owner: since its purchase, else since it was captured.
CREATE PROCEDURE dbo.SPSET_All_Animal_StandingDays
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    UPDATE Animal SET Standing_Days = DATEDIFF(day, ISNULL(PurchaseDate, CapturedDateTime), GETDATE())
    WHERE Owner_ID = @Owner_ID AND AnimalStatus IN ('Open', 'Re-Open');
END
GO

CREATE PROCEDURE dbo.GetAnimalByAnimalID
    @Animal_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT a.*, dbo.GetAnimalTypeByID(a.AnimalType_ID) AS AnimalType, t.Description AS Breed,
           dbo.GetPaddockDescription(a.Location_ID) AS Location, dbo.GetPaddockDescription(a.Paddock_ID) AS Paddock
    FROM Animal a
    LEFT OUTER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    WHERE a.Animal_ID = @Animal_ID;
END
GO

-- What the capture screen shows of a new animal (the caller adds CaptureDate).
CREATE PROCEDURE dbo.GetNewAnimalDisplayByAnimalID
    @Animal_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT a.Animal_ID, a.HRTagNumber, a.SecondaryTag, a.RFIDNo, a.IFSCode, dbo.GetAnimalTypeByID(a.AnimalType_ID) AS AnimalType, t.Description AS Breed,
           a.AnimalGender, a.Classification, a.Colour, a.AnimalStatus, a.BirthDate, a.Weight,
           dbo.GetPaddockDescription(a.Location_ID) AS Location, dbo.GetPaddockDescription(a.Paddock_ID) AS Paddock
    FROM Animal a
    LEFT OUTER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    WHERE a.Animal_ID = @Animal_ID;
END
GO

-- The whole Birth row: UpdateBirthCancel reads Anticipate and Births as columns 13 and 14.
CREATE PROCEDURE dbo.GetBirthCount
    @Birth_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM Birth WHERE Birth_ID = @Birth_ID;
END
GO

-- An owner's animals of an animal group at a location or in a paddock.
CREATE PROCEDURE dbo.GetAllAnimalsByLocation
    @Owner_ID nvarchar(50) = NULL,
    @Paddock_ID nvarchar(50) = NULL,
    @AnimalGroup_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT a.Animal_ID, a.HRTagNumber, a.SecondaryTag, a.RFIDNo, a.AnimalType_ID, ISNULL(p.Description, t.Description) AS AnimalType, t.Description AS Breed,
           a.AnimalGender, a.AnimalStatus, a.BirthDate, a.Weight, a.Location_ID, a.Paddock_ID,
           dbo.GetPaddockDescription(a.Location_ID) AS Location, dbo.GetPaddockDescription(a.Paddock_ID) AS Paddock
    FROM Animal a
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    LEFT OUTER JOIN AnimalType p ON t.Parent_ID = p.AnimalType_ID
    WHERE a.Owner_ID = @Owner_ID AND (a.Paddock_ID = @Paddock_ID OR a.Location_ID = @Paddock_ID) AND t.AnimalGroup_ID = @AnimalGroup_ID
    ORDER BY a.HRTagNumber;
END
GO

CREATE PROCEDURE dbo.UpdateAnimalWeight
    @Animal_ID nvarchar(50),
    @Weight decimal(18,2) = NULL
AS
BEGIN
    UPDATE Animal SET Weight = @Weight, UpdateDate = GETDATE() WHERE Animal_ID = @Animal_ID;
END
GO

-- An owner's animals whose weight differs from their latest weighing; NewWeight is that weighing's weight.
CREATE PROCEDURE dbo.GetAllWeightDifferences
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT a.Animal_ID, a.HRTagNumber, a.Weight AS OldWeight, w.Weight AS NewWeight, w.WeighingDate
    FROM Animal a
    INNER JOIN Weighing w ON w.Animal_ID = a.Animal_ID
    WHERE a.Owner_ID = @Owner_ID AND w.Weight IS NOT NULL
      AND w.Weighing_ID = (SELECT TOP 1 x.Weighing_ID FROM Weighing x WHERE x.Animal_ID = a.Animal_ID AND x.Weight IS NOT NULL ORDER BY x.WeighingDate DESC, x.UpdateDate DESC)
      AND (a.Weight IS NULL OR a.Weight <> w.Weight);
END
GO

-- The first 200 open animals of an owner of a species or breed, by tag.
CREATE PROCEDURE dbo.GetTop200AnimalsForType
    @AnimalType_ID nvarchar(50) = NULL,
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT TOP 200 a.Animal_ID, a.HRTagNumber, a.SecondaryTag, a.RFIDNo, a.AnimalType_ID, t.Description AS Breed, a.AnimalGender, a.AnimalStatus,
           a.Weight, a.Location_ID, a.Paddock_ID, dbo.GetPaddockDescription(a.Paddock_ID) AS Paddock
    FROM Animal a
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    WHERE a.Owner_ID = @Owner_ID AND (a.AnimalType_ID = @AnimalType_ID OR t.Parent_ID = @AnimalType_ID) AND a.AnimalStatus IN ('Open', 'Re-Open')
    ORDER BY a.HRTagNumber;
END
GO

-- Open animals of a species or breed in a paddock (any paddock when none is given) whose tag starts with @StartValue.
CREATE PROCEDURE dbo.GetAnimalsByFilterValue
    @AnimalType_ID nvarchar(50) = NULL,
    @Owner_ID nvarchar(50) = NULL,
    @StartValue nvarchar(255) = NULL,
    @Paddock_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT a.Animal_ID, a.HRTagNumber, a.SecondaryTag, a.RFIDNo, a.AnimalType_ID, t.Description AS Breed, a.AnimalGender, a.AnimalStatus,
           a.Weight, a.Location_ID, a.Paddock_ID, dbo.GetPaddockDescription(a.Paddock_ID) AS Paddock
    FROM Animal a
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    WHERE a.Owner_ID = @Owner_ID AND (a.AnimalType_ID = @AnimalType_ID OR t.Parent_ID = @AnimalType_ID) AND a.AnimalStatus IN ('Open', 'Re-Open')
      AND a.HRTagNumber LIKE ISNULL(@StartValue, '') + '%'
      AND (ISNULL(@Paddock_ID, '') = '' OR a.Paddock_ID = @Paddock_ID)
    ORDER BY a.HRTagNumber;
END
GO

-- As GetAnimalsByFilterValue, at a location or in any of its paddocks.
CREATE PROCEDURE dbo.GetAnimalsByFilterValueParentLocation
    @AnimalType_ID nvarchar(50) = NULL,
    @Owner_ID nvarchar(50) = NULL,
    @StartValue nvarchar(255) = NULL,
    @Paddock_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT a.Animal_ID, a.HRTagNumber, a.SecondaryTag, a.RFIDNo, a.AnimalType_ID, t.Description AS Breed, a.AnimalGender, a.AnimalStatus,
           a.Weight, a.Location_ID, a.Paddock_ID, dbo.GetPaddockDescription(a.Paddock_ID) AS Paddock
    FROM Animal a
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    WHERE a.Owner_ID = @Owner_ID AND (a.AnimalType_ID = @AnimalType_ID OR t.Parent_ID = @AnimalType_ID) AND a.AnimalStatus IN ('Open', 'Re-Open')
      AND a.HRTagNumber LIKE ISNULL(@StartValue, '') + '%'
      AND (a.Location_ID = @Paddock_ID OR a.Paddock_ID = @Paddock_ID
           OR a.Paddock_ID IN (SELECT l.Location_ID FROM Location l WHERE l.ParentLocation_ID = @Paddock_ID))
    ORDER BY a.HRTagNumber;
END
GO

-- Open animals of a species or breed in a paddock.
CREATE PROCEDURE dbo.GetAnimalsForTypeByLocation
    @AnimalType_ID nvarchar(50) = NULL,
    @Owner_ID nvarchar(50) = NULL,
    @Paddock_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT a.Animal_ID, a.HRTagNumber, a.SecondaryTag, a.RFIDNo, a.AnimalType_ID, t.Description AS Breed, a.AnimalGender, a.AnimalStatus,
           a.Weight, a.Location_ID, a.Paddock_ID, dbo.GetPaddockDescription(a.Paddock_ID) AS Paddock
    FROM Animal a
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    WHERE a.Owner_ID = @Owner_ID AND (a.AnimalType_ID = @AnimalType_ID OR t.Parent_ID = @AnimalType_ID) AND a.AnimalStatus IN ('Open', 'Re-Open')
      AND a.Paddock_ID = @Paddock_ID
    ORDER BY a.HRTagNumber;
END
GO

-- Open animals of a species or breed at a location or in any of its paddocks.
CREATE PROCEDURE dbo.GetAnimalsForTypeByParentLocation
    @AnimalType_ID nvarchar(50) = NULL,
    @Owner_ID nvarchar(50) = NULL,
    @Paddock_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT a.Animal_ID, a.HRTagNumber, a.SecondaryTag, a.RFIDNo, a.AnimalType_ID, t.Description AS Breed, a.AnimalGender, a.AnimalStatus,
           a.Weight, a.Location_ID, a.Paddock_ID, dbo.GetPaddockDescription(a.Paddock_ID) AS Paddock
    FROM Animal a
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    WHERE a.Owner_ID = @Owner_ID AND (a.AnimalType_ID = @AnimalType_ID OR t.Parent_ID = @AnimalType_ID) AND a.AnimalStatus IN ('Open', 'Re-Open')
      AND (a.Location_ID = @Paddock_ID OR a.Paddock_ID = @Paddock_ID
           OR a.Paddock_ID IN (SELECT l.Location_ID FROM Location l WHERE l.ParentLocation_ID = @Paddock_ID))
    ORDER BY a.HRTagNumber;
END
GO

CREATE PROCEDURE dbo.GetAnimalByAnimalTag
    @HRTagNumber nvarchar(255) = NULL,
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT a.*, dbo.GetAnimalTypeByID(a.AnimalType_ID) AS AnimalType, t.Description AS Breed,
           dbo.GetPaddockDescription(a.Location_ID) AS Location, dbo.GetPaddockDescription(a.Paddock_ID) AS Paddock
    FROM Animal a
    LEFT OUTER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    WHERE a.HRTagNumber = @HRTagNumber AND a.Owner_ID = @Owner_ID;
END
GO

-- As GetAnimalByAnimalTag, with the animal's latest dispatch (where it came from).
CREATE PROCEDURE dbo.GetAnimalByAnimalTagForAbattoir
    @HRTagNumber nvarchar(255) = NULL,
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT a.*, dbo.GetAnimalTypeByID(a.AnimalType_ID) AS AnimalType, t.Description AS Breed,
           dbo.GetPaddockDescription(a.Location_ID) AS Location, dbo.GetPaddockDescription(a.Paddock_ID) AS Paddock,
           d.DispatchDate, d.ReferenceNo, d.OriginLocation_ID, d.DispatchLocation
    FROM Animal a
    LEFT OUTER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    LEFT OUTER JOIN DispatchHistory d ON d.DispatchHistory_ID = (SELECT TOP 1 x.DispatchHistory_ID FROM DispatchHistory x WHERE x.Animal_ID = a.Animal_ID ORDER BY x.DispatchDate DESC)
    WHERE a.HRTagNumber = @HRTagNumber AND a.Owner_ID = @Owner_ID;
END
GO

CREATE PROCEDURE dbo.GetAnimalByRFIDNo
    @RFIDNo nvarchar(255) = NULL,
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT a.*, dbo.GetAnimalTypeByID(a.AnimalType_ID) AS AnimalType, t.Description AS Breed,
           dbo.GetPaddockDescription(a.Location_ID) AS Location, dbo.GetPaddockDescription(a.Paddock_ID) AS Paddock
    FROM Animal a
    LEFT OUTER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    WHERE a.RFIDNo = @RFIDNo AND a.Owner_ID = @Owner_ID;
END
GO

-- An animal by tag, whoever owns it.
CREATE PROCEDURE dbo.GetAnimalInReplicateByAnimalTag
    @HRTagNumber nvarchar(255) = NULL
AS
BEGIN
    SELECT a.*, dbo.GetAnimalTypeByID(a.AnimalType_ID) AS AnimalType, t.Description AS Breed
    FROM Animal a
    LEFT OUTER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    WHERE a.HRTagNumber = @HRTagNumber;
END
GO

CREATE PROCEDURE dbo.UpdateAnimalStatus
    @Animal_ID nvarchar(50),
    @AnimalStatus nvarchar(50) = NULL,
    @StatusDescription nvarchar(255) = NULL,
    @StatusChangeDate datetime = NULL,
    @CaseNumber nvarchar(255) = NULL
AS
BEGIN
    UPDATE Animal SET AnimalStatus = @AnimalStatus, StatusDescription = @StatusDescription, StatusChangeDate = @StatusChangeDate,
           CaseNumber = @CaseNumber, UpdateDate = GETDATE()
    WHERE Animal_ID = @Animal_ID;
END
GO

-- An owner's animals of an animal group captured between two dates.
CREATE PROCEDURE dbo.GetAllAnimalRegistrationInfoByOwner
    @Owner_ID nvarchar(50) = NULL,
    @DateFrom datetime = NULL,
    @DateTo datetime = NULL,
    @AnimalGroup_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT a.Animal_ID, a.HRTagNumber, a.SecondaryTag, a.RFIDNo, a.IFSCode, ISNULL(p.Description, t.Description) AS AnimalType, t.Description AS Breed,
           a.AnimalGender, a.Classification, a.AnimalStatus, a.BirthDate, a.CapturedDateTime, a.Weight,
           dbo.GetPaddockDescription(a.Location_ID) AS Location, dbo.GetPaddockDescription(a.Paddock_ID) AS Paddock
    FROM Animal a
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    LEFT OUTER JOIN AnimalType p ON t.Parent_ID = p.AnimalType_ID
    WHERE a.Owner_ID = @Owner_ID AND t.AnimalGroup_ID = @AnimalGroup_ID AND a.CapturedDateTime BETWEEN @DateFrom AND @DateTo
    ORDER BY a.CapturedDateTime, a.HRTagNumber;
END
GO

-- The animal counts (counting sessions) of an owner's animals of an animal group between two dates.
CREATE PROCEDURE dbo.GetAllAnimalCountInfoByOwner
    @Owner_ID nvarchar(50) = NULL,
    @DateFrom datetime = NULL,
    @DateTo datetime = NULL,
    @AnimalGroup_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT c.AnimalCount_ID, c.SessionID, c.CapturedDate, c.Location_ID, dbo.GetPaddockDescription(c.Location_ID) AS Location, c.OutstandingCount,
           c.Animal_ID, a.HRTagNumber, a.SecondaryTag, ISNULL(p.Description, t.Description) AS AnimalType, a.AnimalGender, a.AnimalStatus
    FROM AnimalCount c
    INNER JOIN Animal a ON c.Animal_ID = a.Animal_ID
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    LEFT OUTER JOIN AnimalType p ON t.Parent_ID = p.AnimalType_ID
    WHERE a.Owner_ID = @Owner_ID AND t.AnimalGroup_ID = @AnimalGroup_ID AND c.CapturedDate BETWEEN @DateFrom AND @DateTo
    ORDER BY c.CapturedDate, a.HRTagNumber;
END
GO

-- Number of an owner's open animals at a location or in a paddock, by species, breed and gender.
CREATE PROCEDURE dbo.GetAnimalSummaryBylocation
    @Owner_ID nvarchar(50) = NULL,
    @Location_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT ISNULL(p.Description, t.Description) AS AnimalType, t.Description AS Breed, a.AnimalGender, COUNT(*) AS AnimalCount
    FROM Animal a
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    LEFT OUTER JOIN AnimalType p ON t.Parent_ID = p.AnimalType_ID
    WHERE a.Owner_ID = @Owner_ID AND (a.Location_ID = @Location_ID OR a.Paddock_ID = @Location_ID) AND a.AnimalStatus IN ('Open', 'Re-Open')
    GROUP BY ISNULL(p.Description, t.Description), t.Description, a.AnimalGender
    ORDER BY AnimalType, Breed, a.AnimalGender;
END
GO

CREATE PROCEDURE dbo.UpdateAnimalImage
    @Animal_ID nvarchar(50),
    @AnimalImage varbinary(max) = NULL
AS
BEGIN
    UPDATE Animal SET AnimalImage = @AnimalImage, UpdateDate = GETDATE() WHERE Animal_ID = @Animal_ID;
END
GO

CREATE PROCEDURE dbo.UpdateAnimalCertificate
    @Animal_ID nvarchar(50),
    @AnimalCertificate varbinary(max) = NULL,
    @CertificateType nvarchar(255) = NULL
AS
BEGIN
    UPDATE Animal SET AnimalCertificate = @AnimalCertificate, CertificateType = @CertificateType, UpdateDate = GETDATE() WHERE Animal_ID = @Animal_ID;
END
GO

CREATE PROCEDURE dbo.DeleteAnimalImage
    @AnimalImages_ID nvarchar(50)
AS
BEGIN
    DELETE FROM AnimalImages WHERE AnimalImages_ID = @AnimalImages_ID;
END
GO

-- Fails on an existing AnimalImages_ID (SyncRepo then updates the row).
CREATE PROCEDURE dbo.InsertAnimalImage
    @AnimalImages_ID nvarchar(50),
    @Animal_ID nvarchar(50) = NULL,
    @AnimalImage varbinary(max) = NULL,
    @IsCertificate bit = 0,
    @ImageType nvarchar(255) = NULL
AS
BEGIN
    INSERT INTO AnimalImages (AnimalImages_ID, Animal_ID, AnimalImage, IsCertificate, ImageType)
    VALUES (@AnimalImages_ID, @Animal_ID, @AnimalImage, @IsCertificate, @ImageType);
END
GO

CREATE PROCEDURE dbo.UpdateAnimalImages
    @AnimalImages_ID nvarchar(50),
    @AnimalImage varbinary(max) = NULL,
    @ImageType nvarchar(255) = NULL
AS
BEGIN
    UPDATE AnimalImages SET AnimalImage = @AnimalImage, ImageType = @ImageType WHERE AnimalImages_ID = @AnimalImages_ID;
END
GO

-- Treatments: each AnimalTreatment row with the animal's tag and the names of its procedure, administrator and type.

CREATE PROCEDURE dbo.GetAllTreatmentHistory
    @FromDate datetime = NULL,
    @ToDate datetime = NULL,
    @Owner_ID nvarchar(50) = NULL,
    @AnimalGroup_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT tr.*, a.HRTagNumber, a.SecondaryTag, ISNULL(p.Description, t.Description) AS AnimalType,
           pr.Type AS TreatmentProcedure, ad.Type AS TreatmentAdministrator, ty.Type AS TreatmentType
    FROM AnimalTreatment tr
    INNER JOIN Animal a ON tr.Animal_ID = a.Animal_ID
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    LEFT OUTER JOIN AnimalType p ON t.Parent_ID = p.AnimalType_ID
    LEFT OUTER JOIN TreatmentProcedure pr ON tr.Procedure_ID = pr.Procedure_ID
    LEFT OUTER JOIN TreatmentAdministrator ad ON tr.Admin_ID = ad.Admin_ID
    LEFT OUTER JOIN TreatmentType ty ON tr.TreatmentType_ID = ty.TreatmentType_ID
    WHERE a.Owner_ID = @Owner_ID AND t.AnimalGroup_ID = @AnimalGroup_ID AND tr.TreatmentDate BETWEEN @FromDate AND @ToDate
    ORDER BY tr.TreatmentDate DESC, a.HRTagNumber;
END
GO

CREATE PROCEDURE dbo.GetAllAnimalTreatmentsByProcedure
    @Animal_ID nvarchar(50) = NULL,
    @Procedure_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT tr.*, a.HRTagNumber, pr.Type AS TreatmentProcedure, ad.Type AS TreatmentAdministrator, ty.Type AS TreatmentType
    FROM AnimalTreatment tr
    INNER JOIN Animal a ON tr.Animal_ID = a.Animal_ID
    LEFT OUTER JOIN TreatmentProcedure pr ON tr.Procedure_ID = pr.Procedure_ID
    LEFT OUTER JOIN TreatmentAdministrator ad ON tr.Admin_ID = ad.Admin_ID
    LEFT OUTER JOIN TreatmentType ty ON tr.TreatmentType_ID = ty.TreatmentType_ID
    WHERE tr.Animal_ID = @Animal_ID AND tr.Procedure_ID = @Procedure_ID
    ORDER BY tr.TreatmentDate DESC;
END
GO

CREATE PROCEDURE dbo.GetAllAnimalTreatmentsForAnimal
    @Animal_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT tr.*, a.HRTagNumber, pr.Type AS TreatmentProcedure, ad.Type AS TreatmentAdministrator, ty.Type AS TreatmentType
    FROM AnimalTreatment tr
    INNER JOIN Animal a ON tr.Animal_ID = a.Animal_ID
    LEFT OUTER JOIN TreatmentProcedure pr ON tr.Procedure_ID = pr.Procedure_ID
    LEFT OUTER JOIN TreatmentAdministrator ad ON tr.Admin_ID = ad.Admin_ID
    LEFT OUTER JOIN TreatmentType ty ON tr.TreatmentType_ID = ty.TreatmentType_ID
    WHERE tr.Animal_ID = @Animal_ID
    ORDER BY tr.TreatmentDate DESC;
END
GO

CREATE PROCEDURE dbo.GetAnimalTreatmentDetail
    @Treatment_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT tr.*, a.HRTagNumber, a.SecondaryTag, pr.Type AS TreatmentProcedure, ad.Type AS TreatmentAdministrator, ty.Type AS TreatmentType
    FROM AnimalTreatment tr
    INNER JOIN Animal a ON tr.Animal_ID = a.Animal_ID
    LEFT OUTER JOIN TreatmentProcedure pr ON tr.Procedure_ID = pr.Procedure_ID
    LEFT OUTER JOIN TreatmentAdministrator ad ON tr.Admin_ID = ad.Admin_ID
    LEFT OUTER JOIN TreatmentType ty ON tr.TreatmentType_ID = ty.TreatmentType_ID
    WHERE tr.Treatment_ID = @Treatment_ID;
END
GO

-- Births (a Birth row is a dam/sire pairing with its pregnancy diagnosis and counts)

-- Fails on an existing Birth_ID. The counts arrive as text or int.
CREATE PROCEDURE dbo.InsertBirth
    @Birth_ID nvarchar(50),
    @Dam_ID nvarchar(50) = NULL,
    @Sire_ID nvarchar(50) = NULL,
    @ServingDate datetime = NULL,
    @PDConfirmationDate datetime = NULL,
    @PDResult bit = NULL,
    @PDAdminName nvarchar(255) = NULL,
    @PDAdministrator nvarchar(255) = NULL,
    @ExpectedBirthDate datetime = NULL,
    @Anticipate int = NULL,
    @Births int = NULL
AS
BEGIN
    INSERT INTO Birth (Birth_ID, Dam_ID, Sire_ID, ServingDate, PDConfirmationDate, PDResult, PDAdminName, PDAdministrator, ExpectedBirthDate,
                       CancelBirth, Replicated, Anticipate, Births)
    VALUES (@Birth_ID, @Dam_ID, @Sire_ID, @ServingDate, @PDConfirmationDate, @PDResult, @PDAdminName, @PDAdministrator, @ExpectedBirthDate,
            0, 0, @Anticipate, @Births);
END
GO

-- The births not cancelled whose dam is an owner's animal of an animal group.
CREATE PROCEDURE dbo.GetAllDamSireRecords
    @Owner_ID nvarchar(50) = NULL,
    @AnimalGroup_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT b.Birth_ID, b.Dam_ID, d.HRTagNumber AS DamTag, b.Sire_ID, s.HRTagNumber AS SireTag, ISNULL(p.Description, t.Description) AS AnimalType,
           b.ServingDate, b.PDConfirmationDate, b.PDResult, b.PDAdminName, b.PDAdministrator, b.ExpectedBirthDate, b.Anticipate, b.Births,
           dbo.GetPaddockDescription(d.Paddock_ID) AS Paddock
    FROM Birth b
    INNER JOIN Animal d ON b.Dam_ID = d.Animal_ID
    LEFT OUTER JOIN Animal s ON b.Sire_ID = s.Animal_ID
    INNER JOIN AnimalType t ON d.AnimalType_ID = t.AnimalType_ID
    LEFT OUTER JOIN AnimalType p ON t.Parent_ID = p.AnimalType_ID
    WHERE d.Owner_ID = @Owner_ID AND t.AnimalGroup_ID = @AnimalGroup_ID AND (b.CancelBirth IS NULL OR b.CancelBirth = 0)
    ORDER BY b.ExpectedBirthDate, d.HRTagNumber;
END
GO

CREATE PROCEDURE dbo.GetAllDamSireRecordsByLocation
    @Paddock_ID nvarchar(50) = NULL,
    @Owner_ID nvarchar(50) = NULL,
    @AnimalGroup_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT b.Birth_ID, b.Dam_ID, d.HRTagNumber AS DamTag, b.Sire_ID, s.HRTagNumber AS SireTag, ISNULL(p.Description, t.Description) AS AnimalType,
           b.ServingDate, b.PDConfirmationDate, b.PDResult, b.PDAdminName, b.PDAdministrator, b.ExpectedBirthDate, b.Anticipate, b.Births,
           dbo.GetPaddockDescription(d.Paddock_ID) AS Paddock
    FROM Birth b
    INNER JOIN Animal d ON b.Dam_ID = d.Animal_ID
    LEFT OUTER JOIN Animal s ON b.Sire_ID = s.Animal_ID
    INNER JOIN AnimalType t ON d.AnimalType_ID = t.AnimalType_ID
    LEFT OUTER JOIN AnimalType p ON t.Parent_ID = p.AnimalType_ID
    WHERE d.Owner_ID = @Owner_ID AND t.AnimalGroup_ID = @AnimalGroup_ID AND (b.CancelBirth IS NULL OR b.CancelBirth = 0)
      AND d.Paddock_ID = @Paddock_ID
    ORDER BY b.ExpectedBirthDate, d.HRTagNumber;
END
GO

CREATE PROCEDURE dbo.GetAllDamSireRecordsByParentLocation
    @ParentLocation_ID nvarchar(50) = NULL,
    @Owner_ID nvarchar(50) = NULL,
    @AnimalGroup_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT b.Birth_ID, b.Dam_ID, d.HRTagNumber AS DamTag, b.Sire_ID, s.HRTagNumber AS SireTag, ISNULL(p.Description, t.Description) AS AnimalType,
           b.ServingDate, b.PDConfirmationDate, b.PDResult, b.PDAdminName, b.PDAdministrator, b.ExpectedBirthDate, b.Anticipate, b.Births,
           dbo.GetPaddockDescription(d.Paddock_ID) AS Paddock
    FROM Birth b
    INNER JOIN Animal d ON b.Dam_ID = d.Animal_ID
    LEFT OUTER JOIN Animal s ON b.Sire_ID = s.Animal_ID
    INNER JOIN AnimalType t ON d.AnimalType_ID = t.AnimalType_ID
    LEFT OUTER JOIN AnimalType p ON t.Parent_ID = p.AnimalType_ID
    WHERE d.Owner_ID = @Owner_ID AND t.AnimalGroup_ID = @AnimalGroup_ID AND (b.CancelBirth IS NULL OR b.CancelBirth = 0)
      AND (d.Location_ID = @ParentLocation_ID OR d.Paddock_ID = @ParentLocation_ID
           OR d.Paddock_ID IN (SELECT l.Location_ID FROM Location l WHERE l.ParentLocation_ID = @ParentLocation_ID))
    ORDER BY b.ExpectedBirthDate, d.HRTagNumber;
END
GO

-- Cancels (or, with @CancelBirth 0, restores) a birth and stores its counts; the birth is found by its key alone.
CREATE PROCEDURE dbo.UpdateBirthCancel
    @Birth_ID nvarchar(50),
    @CancelBirth bit = 1,
    @CancelReason nvarchar(255) = NULL,
    @Animal_ID nvarchar(50) = NULL,
    @Anticipate int = NULL,
    @Births int = NULL
AS
BEGIN
    UPDATE Birth SET CancelBirth = @CancelBirth, CancelReason = @CancelReason, Anticipate = @Anticipate, Births = @Births
    WHERE Birth_ID = @Birth_ID;
END
GO

-- A count left out of the call keeps its value.
CREATE PROCEDURE dbo.UpdateBirthAnticipation
    @Birth_ID nvarchar(50),
    @Anticipate int = NULL,
    @Births int = NULL
AS
BEGIN
    UPDATE Birth SET Anticipate = ISNULL(@Anticipate, Anticipate), Births = ISNULL(@Births, Births) WHERE Birth_ID = @Birth_ID;
END
GO

-- The births of a dam, latest serving first.
CREATE PROCEDURE dbo.GetBirthInfoByDamID
    @Animal_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT b.Birth_ID, b.Dam_ID, d.HRTagNumber AS DamTag, b.Sire_ID, s.HRTagNumber AS SireTag, b.ServingDate, b.PDConfirmationDate, b.PDResult,
           b.PDAdminName, b.PDAdministrator, b.ExpectedBirthDate, b.CancelBirth, b.CancelReason, b.Anticipate, b.Births
    FROM Birth b
    LEFT OUTER JOIN Animal d ON b.Dam_ID = d.Animal_ID
    LEFT OUTER JOIN Animal s ON b.Sire_ID = s.Animal_ID
    WHERE b.Dam_ID = @Animal_ID
    ORDER BY b.ServingDate DESC;
END
GO

-- Weighing

-- Fails on an existing Weighing_ID.
CREATE PROCEDURE dbo.InsertWeighing
    @Weighing_ID nvarchar(50),
    @Animal_ID nvarchar(50) = NULL,
    @WeighingDate datetime = NULL,
    @Weight decimal(18,2) = NULL,
    @ADG decimal(18,4) = NULL,
    @Famacha nvarchar(50) = NULL,
    @Shaved bit = 0,
    @Lambed bit = 0
AS
BEGIN
    INSERT INTO Weighing (Weighing_ID, Animal_ID, WeighingDate, Weight, ADG, Famacha, Shaved, Lambed, Replicated)
    VALUES (@Weighing_ID, @Animal_ID, @WeighingDate, @Weight, @ADG, @Famacha, @Shaved, @Lambed, 0);
END
GO

-- The weighings of one of an owner's animals, latest first.
CREATE PROCEDURE dbo.GetAllWeightInfoForAnimal
    @Animal_ID nvarchar(50) = NULL,
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT w.Weighing_ID, w.Animal_ID, a.HRTagNumber, w.WeighingDate, w.Weight, w.ADG, w.WeaningDate, w.WeaningWeight, w.ADGWeaning,
           w.Famacha, w.Shaved, w.Lambed, w.WeightVariance, w.WeightVariancePerc
    FROM Weighing w
    INNER JOIN Animal a ON w.Animal_ID = a.Animal_ID
    WHERE w.Animal_ID = @Animal_ID AND a.Owner_ID = @Owner_ID
    ORDER BY w.WeighingDate DESC;
END
GO

CREATE PROCEDURE dbo.GetWeightCountByHRTag
    @HRTagNumber nvarchar(255) = NULL
AS
BEGIN
    SELECT COUNT(*) AS WeightCount
    FROM Weighing w
    INNER JOIN Animal a ON w.Animal_ID = a.Animal_ID
    WHERE a.HRTagNumber = @HRTagNumber;
END
GO

-- The ADG of an animal's latest weighing that has one (no row when it has none).
CREATE PROCEDURE dbo.GetLastADGForAnimal
    @Animal_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT TOP 1 ADG FROM Weighing WHERE Animal_ID = @Animal_ID AND ADG IS NOT NULL ORDER BY WeighingDate DESC, UpdateDate DESC;
END
GO

-- The weighings of an owner's animals at a location or in a paddock (all when none is given) of an animal group (the
-- licence type's when none is given), latest first.
CREATE PROCEDURE dbo.GetWeightLogSearch
    @Owner_ID nvarchar(50) = NULL,
    @Location_ID nvarchar(50) = NULL,
    @AnimalGroup_ID nvarchar(50) = NULL,
    @LicenceTypeID nvarchar(50) = NULL
AS
BEGIN
    SELECT w.Weighing_ID, w.Animal_ID, a.HRTagNumber, a.SecondaryTag, ISNULL(p.Description, t.Description) AS AnimalType, a.AnimalGender,
           w.WeighingDate, w.Weight, w.ADG, w.Famacha, w.Shaved, w.Lambed,
           dbo.GetPaddockDescription(a.Location_ID) AS Location, dbo.GetPaddockDescription(a.Paddock_ID) AS Paddock
    FROM Weighing w
    INNER JOIN Animal a ON w.Animal_ID = a.Animal_ID
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    LEFT OUTER JOIN AnimalType p ON t.Parent_ID = p.AnimalType_ID
    WHERE a.Owner_ID = @Owner_ID
      AND (ISNULL(@Location_ID, '') = '' OR a.Location_ID = @Location_ID OR a.Paddock_ID = @Location_ID)
      AND t.AnimalGroup_ID = ISNULL(NULLIF(@AnimalGroup_ID, ''), (SELECT l.AnimalGroup_ID FROM LicenceType l WHERE l.LicenceTypeID = @LicenceTypeID))
    ORDER BY w.WeighingDate DESC, a.HRTagNumber;
END
GO
