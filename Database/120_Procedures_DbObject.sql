-- Stored procedures of 001 PelbeRo.Common: DbObject from its region "Medicine" to the end, BrandMarks, Driver and
-- DriverHistory. Lookups for drop-downs return two columns (ID, text), as DbObject.AddBlankRowForDropDown needs.
-- Date ranges from the UI take whole days: a row dated on @DateTo counts whatever its time.

-- Medicine

CREATE PROCEDURE dbo.GetAllMedicineNames
AS
BEGIN
    SELECT Medicine_ID, ProductName FROM Medicine WHERE (IsActive IS NULL OR IsActive = 1) ORDER BY ProductName;
END
GO

CREATE PROCEDURE dbo.GetMedicineByName
    @ProductName nvarchar(255) = NULL
AS
BEGIN
    SELECT * FROM Medicine WHERE ProductName = @ProductName;
END
GO

CREATE PROCEDURE dbo.GetMedicineByID
    @Medicine_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM Medicine WHERE Medicine_ID = @Medicine_ID;
END
GO

CREATE PROCEDURE dbo.GetAllMedicalTreatmentNames
AS
BEGIN
    SELECT MedicalTreatmentType_ID, TreatmentName FROM MedicalTreatmentType WHERE (IsActive IS NULL OR IsActive = 1) ORDER BY TreatmentName;
END
GO

-- The treatments a medicine (by product name) is registered for, through TreatmentProduct.
CREATE PROCEDURE dbo.GetAllMedicalTreatmentNamesByMedicine
    @ProductName nvarchar(255) = NULL
AS
BEGIN
    SELECT DISTINCT mt.MedicalTreatmentType_ID, mt.TreatmentName
    FROM MedicalTreatmentType mt
    INNER JOIN TreatmentProduct tp ON tp.MedicalTreatmentType_ID = mt.MedicalTreatmentType_ID
    INNER JOIN Medicine m ON tp.Medicine_ID = m.Medicine_ID
    WHERE m.ProductName = @ProductName AND (tp.IsActive IS NULL OR tp.IsActive = 1) AND (mt.IsActive IS NULL OR mt.IsActive = 1)
    ORDER BY mt.TreatmentName;
END
GO

CREATE PROCEDURE dbo.GetMedicalTreatmentByID
    @MedicalTreatmentType_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM MedicalTreatmentType WHERE MedicalTreatmentType_ID = @MedicalTreatmentType_ID;
END
GO

-- Disease HR Mandatory

CREATE PROCEDURE dbo.GetAllDiseases
AS
BEGIN
    SELECT Disease_ID, Type FROM Disease WHERE (IsActive IS NULL OR IsActive = 1) ORDER BY Type;
END
GO

CREATE PROCEDURE dbo.InsertAnimalDiseaseHistory
    @AnimalDisease_ID nvarchar(50) = NULL,
    @Animal_ID nvarchar(50) = NULL,
    @Disease_ID nvarchar(50) = NULL,
    @TestDate datetime = NULL,
    @TestLaboratory nvarchar(255) = NULL,
    @TestReportReferenceNo nvarchar(255) = NULL,
    @TestPerson nvarchar(255) = NULL,
    @VetName nvarchar(255) = NULL,
    @VetRegistrationNo nvarchar(255) = NULL,
    @TestResult nvarchar(255) = NULL,
    @PhoneNumber nvarchar(255) = NULL,
    @Fax nvarchar(255) = NULL,
    @MobileNo nvarchar(255) = NULL,
    @Email nvarchar(255) = NULL,
    @LIDCATLibNo nvarchar(255) = NULL,
    @VetPractice nvarchar(255) = NULL,
    @PhysicalAddress1 nvarchar(255) = NULL,
    @PhysicalAddress2 nvarchar(255) = NULL,
    @PhysicalAddress3 nvarchar(255) = NULL,
    @City nvarchar(255) = NULL,
    @Country nvarchar(255) = NULL,
    @Province nvarchar(255) = NULL,
    @PhysicalVetDistrict nvarchar(255) = NULL,
    @PostalAddress1 nvarchar(255) = NULL,
    @PostalAddress2 nvarchar(255) = NULL,
    @PostalAddress3 nvarchar(255) = NULL,
    @PostalCity nvarchar(255) = NULL,
    @PostalCode nvarchar(255) = NULL,
    @DiseaseTest nvarchar(255) = NULL,
    @DiseaseTitre nvarchar(255) = NULL,
    @DiseaseTestDescription nvarchar(255) = NULL,
    @Unit nvarchar(255) = NULL
AS
BEGIN
    INSERT INTO AnimalDiseaseHistory (AnimalDisease_ID, Animal_ID, Disease_ID, TestDate, TestLaboratory, TestReportReferenceNo, TestPerson,
                                      VetName, VetRegistrationNo, TestResult, PhoneNumber, Fax, MobileNo, Email, LIDCATLibNo, VetPractice,
                                      PhysicalAddress1, PhysicalAddress2, PhysicalAddress3, City, Country, Province, PhysicalVetDistrict,
                                      PostalAddress1, PostalAddress2, PostalAddress3, PostalCity, PostalCode, DiseaseTest, DiseaseTitre,
                                      DiseaseTestDescription, Unit, Replicated)
    VALUES (@AnimalDisease_ID, @Animal_ID, @Disease_ID, @TestDate, @TestLaboratory, @TestReportReferenceNo, @TestPerson,
            @VetName, @VetRegistrationNo, @TestResult, @PhoneNumber, @Fax, @MobileNo, @Email, @LIDCATLibNo, @VetPractice,
            @PhysicalAddress1, @PhysicalAddress2, @PhysicalAddress3, @City, @Country, @Province, @PhysicalVetDistrict,
            @PostalAddress1, @PostalAddress2, @PostalAddress3, @PostalCity, @PostalCode, @DiseaseTest, @DiseaseTitre,
            @DiseaseTestDescription, @Unit, 0);
END
GO

CREATE PROCEDURE dbo.GetAllDiseaseTests
AS
BEGIN
    SELECT DiseaseTest_ID, DiseaseCode, Description FROM DiseaseTest ORDER BY DiseaseCode;
END
GO

-- Replacement tags

CREATE PROCEDURE dbo.InsertReplacementTag
    @ReplacementTag_ID nvarchar(50) = NULL,
    @Animal_ID nvarchar(50) = NULL,
    @OldHRTag nvarchar(255) = NULL,
    @OldIFCode nvarchar(255) = NULL,
    @NewHRTag nvarchar(255) = NULL,
    @NewIFCode nvarchar(255) = NULL,
    @Notes nvarchar(max) = NULL,
    @ReplacementDate datetime = NULL,
    @OldRFIDNo nvarchar(255) = NULL,
    @NewRFIDNo nvarchar(255) = NULL
AS
BEGIN
    INSERT INTO ReplacementTag (ReplacementTag_ID, Animal_ID, OldHRTag, OldIFCode, NewHRTag, NewIFCode, Notes, ReplacementDate,
                                OldRFIDNo, NewRFIDNo, UpdateDate)
    VALUES (@ReplacementTag_ID, @Animal_ID, @OldHRTag, @OldIFCode, @NewHRTag, @NewIFCode, @Notes, @ReplacementDate,
            @OldRFIDNo, @NewRFIDNo, GETDATE());
END
GO

CREATE PROCEDURE dbo.GetAllReplacementTagInfoByAnimalID
    @Animal_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM ReplacementTag WHERE Animal_ID = @Animal_ID ORDER BY ReplacementDate DESC;
END
GO

-- Reminders (an owner's reminder may name no animal)

CREATE PROCEDURE dbo.GetAllRemindersByDate
    @ReminderDate datetime,
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT r.Reminder_ID, r.Owner_ID, r.Animal_ID, a.HRTagNumber, r.ReminderDate, r.Note
    FROM Reminders r
    LEFT OUTER JOIN Animal a ON r.Animal_ID = a.Animal_ID
    WHERE r.Owner_ID = @Owner_ID AND DATEDIFF(day, r.ReminderDate, @ReminderDate) = 0
    ORDER BY r.ReminderDate;
END
GO

CREATE PROCEDURE dbo.InsertReminder
    @Reminder_ID nvarchar(50) = NULL,
    @Owner_ID nvarchar(50) = NULL,
    @Animal_ID nvarchar(50) = NULL,
    @ReminderDate datetime = NULL,
    @Note nvarchar(max) = NULL
AS
BEGIN
    INSERT INTO Reminders (Reminder_ID, Owner_ID, Animal_ID, ReminderDate, Note)
    VALUES (@Reminder_ID, @Owner_ID, @Animal_ID, @ReminderDate, @Note);
END
GO

-- Reminders between two days, of animals of the animal group and those naming no animal.
CREATE PROCEDURE dbo.GetAllRemindersBetweenDates
    @DateFrom datetime,
    @DateTo datetime,
    @Owner_ID nvarchar(50) = NULL,
    @AnimalGroup_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT r.Reminder_ID, r.Owner_ID, r.Animal_ID, a.HRTagNumber, r.ReminderDate, r.Note
    FROM Reminders r
    LEFT OUTER JOIN Animal a ON r.Animal_ID = a.Animal_ID
    LEFT OUTER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    WHERE r.Owner_ID = @Owner_ID AND DATEDIFF(day, @DateFrom, r.ReminderDate) >= 0 AND DATEDIFF(day, r.ReminderDate, @DateTo) >= 0
      AND (t.AnimalGroup_ID = @AnimalGroup_ID OR a.Animal_ID IS NULL)
    ORDER BY r.ReminderDate;
END
GO

-- Reminders between two days of the animals in one paddock.
CREATE PROCEDURE dbo.GetAllRemindersBetweenDatesByLocation
    @DateFrom datetime,
    @DateTo datetime,
    @Owner_ID nvarchar(50) = NULL,
    @Paddock_ID nvarchar(50) = NULL,
    @AnimalGroup_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT r.Reminder_ID, r.Owner_ID, r.Animal_ID, a.HRTagNumber, r.ReminderDate, r.Note
    FROM Reminders r
    INNER JOIN Animal a ON r.Animal_ID = a.Animal_ID
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    WHERE r.Owner_ID = @Owner_ID AND DATEDIFF(day, @DateFrom, r.ReminderDate) >= 0 AND DATEDIFF(day, r.ReminderDate, @DateTo) >= 0
      AND t.AnimalGroup_ID = @AnimalGroup_ID AND a.Paddock_ID = @Paddock_ID
    ORDER BY r.ReminderDate;
END
GO

-- Reminders between two days of the animals in the child locations of @Paddock_ID.
CREATE PROCEDURE dbo.GetAllRemindersBetweenDatesByParentLocation
    @DateFrom datetime,
    @DateTo datetime,
    @Owner_ID nvarchar(50) = NULL,
    @Paddock_ID nvarchar(50) = NULL,
    @AnimalGroup_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT r.Reminder_ID, r.Owner_ID, r.Animal_ID, a.HRTagNumber, r.ReminderDate, r.Note
    FROM Reminders r
    INNER JOIN Animal a ON r.Animal_ID = a.Animal_ID
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    WHERE r.Owner_ID = @Owner_ID AND DATEDIFF(day, @DateFrom, r.ReminderDate) >= 0 AND DATEDIFF(day, r.ReminderDate, @DateTo) >= 0
      AND t.AnimalGroup_ID = @AnimalGroup_ID
      AND a.Paddock_ID IN (SELECT Location_ID FROM Location WHERE ParentLocation_ID = @Paddock_ID)
    ORDER BY r.ReminderDate;
END
GO

-- Extra values (custom fields)

CREATE PROCEDURE dbo.InsertAnimalExtraValues
    @ExtraValue_ID nvarchar(50) = NULL,
    @Owner_ID nvarchar(50) = NULL,
    @Animal_ID nvarchar(50) = NULL,
    @Specific_ID nvarchar(50) = NULL,
    @FieldValue nvarchar(max) = NULL
AS
BEGIN
    INSERT INTO AnimalExtraValues (ExtraValue_ID, Owner_ID, Animal_ID, Specific_ID, FieldValue)
    VALUES (@ExtraValue_ID, @Owner_ID, @Animal_ID, @Specific_ID, @FieldValue);
END
GO

CREATE PROCEDURE dbo.UpdateAnimalExtraValues
    @ExtraValue_ID nvarchar(50) = NULL,
    @FieldValue nvarchar(max) = NULL
AS
BEGIN
    UPDATE AnimalExtraValues SET FieldValue = @FieldValue WHERE ExtraValue_ID = @ExtraValue_ID;
END
GO

-- Dispatch history messages

CREATE PROCEDURE dbo.TruncateDispatchHistoryMessage
AS
BEGIN
    DELETE FROM DispatchHistoryMessage;
END
GO

-- Associations, animal counts and paddocks

CREATE PROCEDURE dbo.GetAllAssociations
AS
BEGIN
    SELECT AssociationId, Association FROM Association WHERE (IsActive IS NULL OR IsActive = 1) ORDER BY Association;
END
GO

CREATE PROCEDURE dbo.InsertAnimalCount
    @AnimalCount_ID nvarchar(50) = NULL,
    @Animal_ID nvarchar(50) = NULL,
    @SessionID nvarchar(50) = NULL,
    @Location_ID nvarchar(50) = NULL,
    @OutstandingCount int = NULL
AS
BEGIN
    INSERT INTO AnimalCount (AnimalCount_ID, Animal_ID, SessionID, Location_ID, OutstandingCount, CapturedDate)
    VALUES (@AnimalCount_ID, @Animal_ID, @SessionID, @Location_ID, @OutstandingCount, GETDATE());
END
GO

-- An owner's open animals of the animal group at a location (as their location or their paddock).
CREATE PROCEDURE dbo.GetAllAnimalsForPaddock
    @Owner_ID nvarchar(50) = NULL,
    @Location_ID nvarchar(50) = NULL,
    @AnimalGroup_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT a.Animal_ID, a.HRTagNumber, a.SecondaryTag, a.RFIDNo, a.AnimalGender, a.AnimalStatus,
           dbo.GetAnimalTypeByID(a.AnimalType_ID) AS AnimalType, t.Description AS Breed, a.Weight, a.Location_ID, a.Paddock_ID
    FROM Animal a
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    WHERE a.Owner_ID = @Owner_ID AND (a.Location_ID = @Location_ID OR a.Paddock_ID = @Location_ID)
      AND t.AnimalGroup_ID = @AnimalGroup_ID AND a.AnimalStatus IN ('Open', 'Re-Open')
    ORDER BY a.HRTagNumber;
END
GO

CREATE PROCEDURE dbo.UpdateAnimalPaddock
    @Animal_ID nvarchar(50) = NULL,
    @Paddock_ID nvarchar(50) = NULL
AS
BEGIN
    UPDATE Animal SET Paddock_ID = @Paddock_ID, UpdateDate = GETDATE() WHERE Animal_ID = @Animal_ID;
END
GO

CREATE PROCEDURE dbo.InsertAssociation
    @AssociationId nvarchar(50) = NULL,
    @Association nvarchar(255) = NULL,
    @IsActive bit = 1
AS
BEGIN
    INSERT INTO Association (AssociationId, Association, IsActive) VALUES (@AssociationId, @Association, @IsActive);
END
GO

CREATE PROCEDURE dbo.UpdateAssociation
    @AssociationId nvarchar(50) = NULL,
    @Association nvarchar(255) = NULL,
    @IsActive bit = 1
AS
BEGIN
    UPDATE Association SET Association = @Association, IsActive = @IsActive WHERE AssociationId = @AssociationId;
END
GO

-- Central updates, uploads, backups and the schema version

-- The owner's latest central update (no row when there was none).
CREATE PROCEDURE dbo.GetLastCentralUpdate
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT TOP 1 Owner_ID, UpdateDate FROM LastCentralUpdate WHERE Owner_ID = @Owner_ID ORDER BY UpdateDate DESC;
END
GO

CREATE PROCEDURE dbo.GetUploadHistory
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT Upload_ID, UploadDate, Owner_ID FROM UploadHistory WHERE Owner_ID = @Owner_ID ORDER BY UploadDate DESC;
END
GO

CREATE PROCEDURE dbo.InsertLastCentralUpdate
    @Owner_ID nvarchar(50) = NULL,
    @UpdateDate datetime = NULL
AS
BEGIN
    INSERT INTO LastCentralUpdate (Owner_ID, UpdateDate) VALUES (@Owner_ID, @UpdateDate);
END
GO

CREATE PROCEDURE dbo.InsertUploadHistory
    @Upload_ID nvarchar(50) = NULL,
    @UploadDate datetime = NULL,
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    INSERT INTO UploadHistory (Upload_ID, UploadDate, Owner_ID) VALUES (@Upload_ID, @UploadDate, @Owner_ID);
END
GO

-- The owner's uploads of that day.
CREATE PROCEDURE dbo.DeleteUploadHistory
    @Owner_ID nvarchar(50) = NULL,
    @UploadDate datetime
AS
BEGIN
    DELETE FROM UploadHistory WHERE Owner_ID = @Owner_ID AND DATEDIFF(day, UploadDate, @UploadDate) = 0;
END
GO

CREATE PROCEDURE dbo.GetDBVersion
AS
BEGIN
    SELECT TOP 1 DBVersion FROM DBVersion;
END
GO

CREATE PROCEDURE dbo.GetAllBackupsForOwner
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT Backup_ID, Owner_ID, BackupNumber, UpdateDate FROM Backups WHERE Owner_ID = @Owner_ID ORDER BY BackupNumber;
END
GO

CREATE PROCEDURE dbo.InsertBackupsForOwner
    @Backup_ID nvarchar(50) = NULL,
    @Owner_ID nvarchar(50) = NULL,
    @BackupNumber int = NULL,
    @UpdateDate datetime = NULL
AS
BEGIN
    INSERT INTO Backups (Backup_ID, Owner_ID, BackupNumber, UpdateDate)
    SELECT @Backup_ID, @Owner_ID, @BackupNumber, @UpdateDate
    WHERE NOT EXISTS (SELECT 1 FROM Backups WHERE Backup_ID = @Backup_ID);
END
GO

-- Weighing: duplicates, average daily gain, FAMACHA scores, variance, zero weights

-- Counter: the weighings of the tag with this weight on that day.
CREATE PROCEDURE dbo.EntryExistForWeightDate
    @HRTagNumber nvarchar(255) = NULL,
    @Weight decimal(18,2) = NULL,
    @WeighingDate datetime
AS
BEGIN
    SELECT COUNT(*) AS Counter
    FROM Weighing w
    INNER JOIN Animal a ON w.Animal_ID = a.Animal_ID
    WHERE a.HRTagNumber = @HRTagNumber AND w.Weight = @Weight AND DATEDIFF(day, w.WeighingDate, @WeighingDate) = 0;
END
GO

-- The first and last weighings and weanings of a tag; a tag without weanings gives its weighings in their place, and
-- a tag without weighings gives no row.
CREATE PROCEDURE dbo.GetWeightInfoForADG
    @HRTagNumber nvarchar(255) = NULL
AS
BEGIN
    SELECT f.Weight AS FirstWeight, f.WeighingDate AS FirstDate, l.Weight AS LastWeight, l.WeighingDate AS LastDate,
           ISNULL(fw.WeaningWeight, f.Weight) AS FirstWeaningWeight, ISNULL(fw.WeaningDate, f.WeighingDate) AS FirstWeaningDate,
           ISNULL(lw.WeaningWeight, l.Weight) AS LastWeaningWeight, ISNULL(lw.WeaningDate, l.WeighingDate) AS LastWeaningDate
    FROM (SELECT TOP 1 w.Weight, w.WeighingDate FROM Weighing w INNER JOIN Animal a ON w.Animal_ID = a.Animal_ID
          WHERE a.HRTagNumber = @HRTagNumber AND w.Weight > 0 AND w.WeighingDate IS NOT NULL ORDER BY w.WeighingDate) f
    INNER JOIN (SELECT TOP 1 w.Weight, w.WeighingDate FROM Weighing w INNER JOIN Animal a ON w.Animal_ID = a.Animal_ID
          WHERE a.HRTagNumber = @HRTagNumber AND w.Weight > 0 AND w.WeighingDate IS NOT NULL ORDER BY w.WeighingDate DESC) l ON 1 = 1
    LEFT OUTER JOIN (SELECT TOP 1 w.WeaningWeight, w.WeaningDate FROM Weighing w INNER JOIN Animal a ON w.Animal_ID = a.Animal_ID
          WHERE a.HRTagNumber = @HRTagNumber AND w.WeaningWeight > 0 AND w.WeaningDate IS NOT NULL ORDER BY w.WeaningDate) fw ON 1 = 1
    LEFT OUTER JOIN (SELECT TOP 1 w.WeaningWeight, w.WeaningDate FROM Weighing w INNER JOIN Animal a ON w.Animal_ID = a.Animal_ID
          WHERE a.HRTagNumber = @HRTagNumber AND w.WeaningWeight > 0 AND w.WeaningDate IS NOT NULL ORDER BY w.WeaningDate DESC) lw ON 1 = 1;
END
GO

-- A weighing row that holds only a FAMACHA score.
CREATE PROCEDURE dbo.InsertFamacha
    @Weighing_ID nvarchar(50) = NULL,
    @Animal_ID nvarchar(50) = NULL,
    @Famacha nvarchar(50) = NULL,
    @WeighingDate datetime = NULL
AS
BEGIN
    INSERT INTO Weighing (Weighing_ID, Animal_ID, WeighingDate, Famacha, UpdateDate, Replicated)
    VALUES (@Weighing_ID, @Animal_ID, @WeighingDate, @Famacha, GETDATE(), 0);
END
GO

CREATE PROCEDURE dbo.UpdateWeightVariance
    @Weighing_ID nvarchar(50) = NULL,
    @WeightVariance decimal(18,2) = NULL,
    @WeightVariancePerc decimal(18,2) = NULL
AS
BEGIN
    UPDATE Weighing SET WeightVariance = @WeightVariance, WeightVariancePerc = @WeightVariancePerc, UpdateDate = GETDATE()
    WHERE Weighing_ID = @Weighing_ID;
END
GO

-- An owner's animals without a weight take the weight of their latest weighing.
CREATE PROCEDURE dbo.UpdateAnimalsWithZeroWeight
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    UPDATE Animal
    SET Weight = (SELECT TOP 1 w.Weight FROM Weighing w WHERE w.Animal_ID = Animal.Animal_ID AND w.Weight > 0 ORDER BY w.WeighingDate DESC)
    WHERE Owner_ID = @Owner_ID AND ISNULL(Weight, 0) = 0
      AND EXISTS (SELECT 1 FROM Weighing w WHERE w.Animal_ID = Animal.Animal_ID AND w.Weight > 0);
END
GO

-- Export history

CREATE PROCEDURE dbo.GetExportHistory
    @OwnerName nvarchar(255) = NULL,
    @DateFrom datetime,
    @DateTo datetime
AS
BEGIN
    SELECT OwnerName, ImpExpStatus, ExportDate, FileName
    FROM ExportHistory
    WHERE OwnerName = ISNULL(@OwnerName, OwnerName)
      AND DATEDIFF(day, @DateFrom, ExportDate) >= 0 AND DATEDIFF(day, ExportDate, @DateTo) >= 0
    ORDER BY ExportDate DESC;
END
GO

CREATE PROCEDURE dbo.GetAllOwnerNamesExportHistory
AS
BEGIN
    SELECT DISTINCT OwnerName FROM ExportHistory WHERE OwnerName IS NOT NULL ORDER BY OwnerName;
END
GO

CREATE PROCEDURE dbo.InsertExportHistory
    @OwnerName nvarchar(255) = NULL,
    @ImpExpStatus nvarchar(255) = NULL,
    @ExportDate datetime = NULL,
    @FileName nvarchar(255) = NULL
AS
BEGIN
    INSERT INTO ExportHistory (OwnerName, ImpExpStatus, ExportDate, FileName) VALUES (@OwnerName, @ImpExpStatus, @ExportDate, @FileName);
END
GO

-- Dams and births

-- The earlier form of DbObject.GetAllDamsNew's statement: dams with births of the animal group in a paddock ('' for all)
-- or its child locations.
CREATE PROCEDURE dbo.GetAllDams
    @Owner_ID nvarchar(50) = NULL,
    @AnimalGroup_ID nvarchar(50) = NULL,
    @Paddock_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT a.HRTagNumber AS DamTag, a.SecondaryTag, a.Animal_ID, a.Animal_ID AS Dam_ID, a.AnimalStatus, a.AnimalGender, a.Birth_of,
           pt.Description AS AnimalType, l.Description AS Location, dbo.TagPrefix(a.HRTagNumber) AS Pre,
           dbo.HRLength(a.HRTagNumber) AS HRLen, dbo.TagCounter(a.HRTagNumber) AS Post, SUM(b.Births) AS Children
    FROM Birth b
    INNER JOIN Animal a ON b.Dam_ID = a.Animal_ID
    LEFT OUTER JOIN Location l ON a.Paddock_ID = l.Location_ID
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    INNER JOIN AnimalType pt ON t.Parent_ID = pt.AnimalType_ID
    WHERE a.Owner_ID = @Owner_ID AND t.AnimalGroup_ID = @AnimalGroup_ID
      AND (ISNULL(@Paddock_ID, '') = '' OR a.Paddock_ID = @Paddock_ID
           OR a.Paddock_ID IN (SELECT Location_ID FROM Location WHERE ParentLocation_ID = @Paddock_ID))
    GROUP BY a.HRTagNumber, a.SecondaryTag, a.Animal_ID, a.AnimalStatus, a.AnimalGender, a.Birth_of, pt.Description, l.Description
    HAVING SUM(b.Births) > 0
    ORDER BY Pre, Post;
END
GO

-- The offspring of the dams whose tags @HRTags lists (separated by ';'), born in the years @YearFrom to @YearTo, of
-- the species @AnimalTypeToSelect, of dams at @Location_ID; '', NULL and '- ALL -' leave a filter out.
CREATE PROCEDURE dbo.GetAllBirthDetails
    @HRTags nvarchar(max) = NULL,
    @Owner_ID nvarchar(50) = NULL,
    @Location_ID nvarchar(50) = NULL,
    @YearFrom nvarchar(50) = NULL,
    @YearTo nvarchar(50) = NULL,
    @AnimalTypeToSelect nvarchar(255) = NULL
AS
BEGIN
    SELECT d.Animal_ID AS Dam_ID, d.HRTagNumber AS DamTag, c.Animal_ID, c.HRTagNumber, c.SecondaryTag, c.AnimalGender,
           c.BirthDate, c.Weight, dbo.GetAnimalTypeByID(c.AnimalType_ID) AS AnimalType, s.HRTagNumber AS SireTag,
           b.Birth_ID, b.ServingDate, b.ExpectedBirthDate, b.Births
    FROM Birth b
    INNER JOIN Animal d ON b.Dam_ID = d.Animal_ID
    INNER JOIN Animal c ON c.Birth_ID = b.Birth_ID
    LEFT OUTER JOIN Animal s ON b.Sire_ID = s.Animal_ID
    WHERE d.Owner_ID = @Owner_ID AND CHARINDEX(';' + d.HRTagNumber + ';', ';' + @HRTags + ';') > 0
      AND (ISNULL(@Location_ID, '') = '' OR d.Paddock_ID = @Location_ID OR d.Location_ID = @Location_ID)
      AND (ISNULL(@YearFrom, '') IN ('', '- ALL -') OR CAST(DATEPART(YEAR, c.BirthDate) AS varchar(4)) >= @YearFrom)
      AND (ISNULL(@YearTo, '') IN ('', '- ALL -') OR CAST(DATEPART(YEAR, c.BirthDate) AS varchar(4)) <= @YearTo)
      AND (ISNULL(@AnimalTypeToSelect, '') IN ('', '- ALL -') OR dbo.GetAnimalTypeByID(c.AnimalType_ID) = @AnimalTypeToSelect)
    ORDER BY d.HRTagNumber, c.BirthDate;
END
GO

-- The owner's active locations of the licence type (and those without one; all when there is no licence type).
CREATE PROCEDURE dbo.GetAllLocationsForOwnerForDropDown
    @Owner_ID nvarchar(50) = NULL,
    @LicenceTypeID nvarchar(50) = NULL
AS
BEGIN
    SELECT Location_ID, Description
    FROM Location
    WHERE Owner_ID = @Owner_ID AND (IsActive IS NULL OR IsActive = 1)
      AND (@LicenceTypeID IS NULL OR ISNULL(LicenceTypeID, '') IN ('', @LicenceTypeID))
    ORDER BY Description;
END
GO

-- Breeding

CREATE PROCEDURE dbo.GetAllBreedingTypes
AS
BEGIN
    SELECT BreedingType_ID, BreedType FROM BreedingType WHERE (IsActive IS NULL OR IsActive = 1) ORDER BY BreedType;
END
GO

-- The breeding rows of a dam (the animal in the group, or the dam of a breeding).
CREATE PROCEDURE dbo.GetBreedingForDam
    @Owner_ID nvarchar(50) = NULL,
    @Animal_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT b.*, bt.BreedType, l.Description AS Location, s.HRTagNumber AS SireTag
    FROM Breeding b
    LEFT OUTER JOIN BreedingType bt ON b.BreedingType_ID = bt.BreedingType_ID
    LEFT OUTER JOIN Location l ON b.Location_ID = l.Location_ID
    LEFT OUTER JOIN Animal s ON b.Sire_ID = s.Animal_ID
    WHERE (b.Animal_ID = @Animal_ID OR b.Dam_ID = @Animal_ID)
      AND @Animal_ID IN (SELECT Animal_ID FROM Animal WHERE Owner_ID = @Owner_ID)
    ORDER BY b.SeasonStartDate DESC, b.BreedingDate DESC;
END
GO

-- The breeding seasons (group location, start and end) a dam took part in.
CREATE PROCEDURE dbo.GetBreedingSeasonsForDam
    @Owner_ID nvarchar(50) = NULL,
    @Animal_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT DISTINCT b.Location_ID, l.Description AS Location, b.SeasonStartDate, b.SeasonEndDate
    FROM Breeding b
    INNER JOIN Animal a ON b.Animal_ID = a.Animal_ID
    LEFT OUTER JOIN Location l ON b.Location_ID = l.Location_ID
    WHERE a.Owner_ID = @Owner_ID AND b.Animal_ID = @Animal_ID
    ORDER BY b.SeasonStartDate DESC;
END
GO

CREATE PROCEDURE dbo.GetAllBreedingLocations
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT Location_ID, Description FROM Location WHERE Owner_ID = @Owner_ID AND IsBreedingGroup = 1 AND (IsActive IS NULL OR IsActive = 1) ORDER BY Description;
END
GO

CREATE PROCEDURE dbo.InsertBreeding
    @Breeding_ID nvarchar(50) = NULL,
    @Animal_ID nvarchar(50) = NULL,
    @Dam_ID nvarchar(50) = NULL,
    @Sire_ID nvarchar(50) = NULL,
    @InsaminationID nvarchar(50) = NULL,
    @Location_ID nvarchar(50) = NULL,
    @BreedingType_ID nvarchar(50) = NULL,
    @BreedingDate datetime = NULL,
    @SeasonStartDate datetime = NULL,
    @SeasonEndDate datetime = NULL,
    @BreedingDays int = 0,
    @AnimalStartDate datetime = NULL,
    @AnimalEndDate datetime = NULL
AS
BEGIN
    INSERT INTO Breeding (Breeding_ID, Animal_ID, Dam_ID, Sire_ID, InsaminationID, Location_ID, BreedingType_ID, BreedingDate,
                          SeasonStartDate, SeasonEndDate, BreedingDays, AnimalStartDate, AnimalEndDate, UpdateDate)
    VALUES (@Breeding_ID, @Animal_ID, @Dam_ID, @Sire_ID, @InsaminationID, @Location_ID, @BreedingType_ID, @BreedingDate,
            @SeasonStartDate, @SeasonEndDate, @BreedingDays, @AnimalStartDate, @AnimalEndDate, GETDATE());
END
GO

-- Ends the animal's open season at the location.
CREATE PROCEDURE dbo.UpdateBreedingSeasonEndDate
    @Animal_ID nvarchar(50) = NULL,
    @SeasonEndDate datetime = NULL,
    @Location_ID nvarchar(50) = NULL
AS
BEGIN
    UPDATE Breeding SET SeasonEndDate = @SeasonEndDate, UpdateDate = GETDATE()
    WHERE Animal_ID = @Animal_ID AND Location_ID = @Location_ID AND SeasonEndDate IS NULL;
END
GO

-- Days each of the owner's animals spent in its breeding group: from its own start (else the season's) to its own end
-- (else the season's, else today).
CREATE PROCEDURE dbo.UpdateAnimalBreedingDays
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    UPDATE Breeding
    SET BreedingDays = DATEDIFF(day, ISNULL(AnimalStartDate, SeasonStartDate), ISNULL(AnimalEndDate, ISNULL(SeasonEndDate, GETDATE())))
    WHERE ISNULL(AnimalStartDate, SeasonStartDate) IS NOT NULL
      AND Animal_ID IN (SELECT Animal_ID FROM Animal WHERE Owner_ID = @Owner_ID);
END
GO

CREATE PROCEDURE dbo.GetBreedingByLocation
    @Location_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT b.*, a.HRTagNumber, a.AnimalGender, dbo.GetAnimalTypeByID(a.AnimalType_ID) AS AnimalType, bt.BreedType
    FROM Breeding b
    INNER JOIN Animal a ON b.Animal_ID = a.Animal_ID
    LEFT OUTER JOIN BreedingType bt ON b.BreedingType_ID = bt.BreedingType_ID
    WHERE b.Location_ID = @Location_ID
    ORDER BY b.SeasonStartDate DESC, a.HRTagNumber;
END
GO

-- The owner's males that were in a breeding group with the dam.
CREATE PROCEDURE dbo.GetPossibleSiresForDam
    @Owner_ID nvarchar(50) = NULL,
    @Dam_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT DISTINCT s.Animal_ID, s.HRTagNumber
    FROM Breeding bd
    INNER JOIN Breeding bs ON bs.Location_ID = bd.Location_ID
    INNER JOIN Animal s ON bs.Animal_ID = s.Animal_ID
    WHERE bd.Animal_ID = @Dam_ID AND s.Owner_ID = @Owner_ID AND s.AnimalGender = 'Male'
    ORDER BY s.HRTagNumber;
END
GO

-- For each of the owner's females in breeding groups: her breedings, confirmed pregnancies and births.
CREATE PROCEDURE dbo.GetInfoForPregnancyAndBirthPercentages
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT a.Animal_ID,
           (SELECT COUNT(*) FROM Breeding b WHERE b.Animal_ID = a.Animal_ID) AS BreedingCount,
           (SELECT COUNT(*) FROM Birth b WHERE b.Dam_ID = a.Animal_ID AND b.PDResult = 1) AS PregnancyCount,
           (SELECT COUNT(*) FROM Birth b WHERE b.Dam_ID = a.Animal_ID AND b.Births > 0 AND (b.CancelBirth IS NULL OR b.CancelBirth = 0)) AS BirthCount
    FROM Animal a
    WHERE a.Owner_ID = @Owner_ID AND a.AnimalGender = 'Female'
      AND EXISTS (SELECT 1 FROM Breeding b WHERE b.Animal_ID = a.Animal_ID);
END
GO

CREATE PROCEDURE dbo.UpdatePregnancyAndBirthPercentages
    @Animal_ID nvarchar(50) = NULL,
    @PregnancyPercentage decimal(18,2) = NULL,
    @BirthPercentage decimal(18,2) = NULL
AS
BEGIN
    UPDATE Animal SET PregnancyPercentage = @PregnancyPercentage, BirthPercentage = @BirthPercentage, UpdateDate = GETDATE()
    WHERE Animal_ID = @Animal_ID;
END
GO

-- Calendar events (inactive ones are left out of the lookups)

CREATE PROCEDURE dbo.InsertCalendar
    @Calendar_ID nvarchar(50) = NULL,
    @Owner_ID nvarchar(50) = NULL,
    @CalendarReminder_ID nvarchar(50) = NULL,
    @CalendarDate datetime = NULL,
    @Comments nvarchar(max) = NULL,
    @TreatmentType_ID nvarchar(50) = NULL,
    @Medicine nvarchar(255) = NULL,
    @Consultant_ID nvarchar(50) = NULL,
    @ConsultantCC nvarchar(255) = NULL
AS
BEGIN
    INSERT INTO Calendar (Calendar_ID, Owner_ID, CalendarReminder_ID, CalendarDate, Comments, TreatmentType_ID, Medicine, IsActive,
                          Consultant_ID, ConsultantCC, UpdateDate)
    VALUES (@Calendar_ID, @Owner_ID, @CalendarReminder_ID, @CalendarDate, @Comments, @TreatmentType_ID, @Medicine, 1,
            @Consultant_ID, @ConsultantCC, GETDATE());
END
GO

CREATE PROCEDURE dbo.InsertCalendarAnimals
    @CalendarAnimals_ID nvarchar(50) = NULL,
    @Calendar_ID nvarchar(50) = NULL,
    @Animal_ID nvarchar(50) = NULL,
    @Location_ID nvarchar(50) = NULL
AS
BEGIN
    INSERT INTO CalendarAnimals (CalendarAnimals_ID, Calendar_ID, Animal_ID, Location_ID, UpdateDate)
    VALUES (@CalendarAnimals_ID, @Calendar_ID, @Animal_ID, @Location_ID, GETDATE());
END
GO

CREATE PROCEDURE dbo.GetAllCalendarReminders
AS
BEGIN
    SELECT CalendarReminder_ID, CalendarReminder FROM CalendarReminder WHERE (IsActive IS NULL OR IsActive = 1) ORDER BY CalendarReminder;
END
GO

CREATE PROCEDURE dbo.GetAllCalendarEventsByOwner
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT c.Calendar_ID, c.Owner_ID, c.CalendarReminder_ID, r.CalendarReminder, c.CalendarDate, c.Comments, c.TreatmentType_ID,
           tt.Type AS TreatmentType, c.Medicine, c.Consultant_ID, co.Description AS Consultant, c.ConsultantCC, c.IsActive
    FROM Calendar c
    LEFT OUTER JOIN CalendarReminder r ON c.CalendarReminder_ID = r.CalendarReminder_ID
    LEFT OUTER JOIN TreatmentType tt ON c.TreatmentType_ID = tt.TreatmentType_ID
    LEFT OUTER JOIN Consultants co ON c.Consultant_ID = co.Consultant_ID
    WHERE c.Owner_ID = @Owner_ID AND (c.IsActive IS NULL OR c.IsActive = 1)
    ORDER BY c.CalendarDate;
END
GO

CREATE PROCEDURE dbo.GetAllCalendarEventsByDateRange
    @Owner_ID nvarchar(50) = NULL,
    @StartDate datetime,
    @EndDate datetime
AS
BEGIN
    SELECT c.Calendar_ID, c.Owner_ID, c.CalendarReminder_ID, r.CalendarReminder, c.CalendarDate, c.Comments, c.TreatmentType_ID,
           tt.Type AS TreatmentType, c.Medicine, c.Consultant_ID, co.Description AS Consultant, c.ConsultantCC, c.IsActive
    FROM Calendar c
    LEFT OUTER JOIN CalendarReminder r ON c.CalendarReminder_ID = r.CalendarReminder_ID
    LEFT OUTER JOIN TreatmentType tt ON c.TreatmentType_ID = tt.TreatmentType_ID
    LEFT OUTER JOIN Consultants co ON c.Consultant_ID = co.Consultant_ID
    WHERE c.Owner_ID = @Owner_ID AND (c.IsActive IS NULL OR c.IsActive = 1)
      AND DATEDIFF(day, @StartDate, c.CalendarDate) >= 0 AND DATEDIFF(day, c.CalendarDate, @EndDate) >= 0
    ORDER BY c.CalendarDate;
END
GO

CREATE PROCEDURE dbo.GetCalendarEventByDate
    @Owner_ID nvarchar(50) = NULL,
    @CalendarDateStart datetime,
    @CalendarDateEnd datetime
AS
BEGIN
    SELECT c.Calendar_ID, c.Owner_ID, c.CalendarReminder_ID, r.CalendarReminder, c.CalendarDate, c.Comments, c.TreatmentType_ID,
           tt.Type AS TreatmentType, c.Medicine, c.Consultant_ID, co.Description AS Consultant, c.ConsultantCC, c.IsActive
    FROM Calendar c
    LEFT OUTER JOIN CalendarReminder r ON c.CalendarReminder_ID = r.CalendarReminder_ID
    LEFT OUTER JOIN TreatmentType tt ON c.TreatmentType_ID = tt.TreatmentType_ID
    LEFT OUTER JOIN Consultants co ON c.Consultant_ID = co.Consultant_ID
    WHERE c.Owner_ID = @Owner_ID AND (c.IsActive IS NULL OR c.IsActive = 1) AND c.CalendarDate BETWEEN @CalendarDateStart AND @CalendarDateEnd
    ORDER BY c.CalendarDate;
END
GO

-- The animals and locations of an event, with their tag and location names.
CREATE PROCEDURE dbo.GetAllCalendarAnimalsByCalendarID
    @Calendar_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT ca.CalendarAnimals_ID, ca.Calendar_ID, ca.Animal_ID, a.HRTagNumber, ca.Location_ID, l.Description AS Location
    FROM CalendarAnimals ca
    LEFT OUTER JOIN Animal a ON ca.Animal_ID = a.Animal_ID
    LEFT OUTER JOIN Location l ON ca.Location_ID = l.Location_ID
    WHERE ca.Calendar_ID = @Calendar_ID
    ORDER BY a.HRTagNumber, l.Description;
END
GO

CREATE PROCEDURE dbo.UpdateCalendarInactive
    @Calendar_ID nvarchar(50) = NULL
AS
BEGIN
    UPDATE Calendar SET IsActive = 0, UpdateDate = GETDATE() WHERE Calendar_ID = @Calendar_ID;
END
GO

-- Weight summary of the open animals at a location (of the licence type's animal group, all without one) against a
-- required weight.
CREATE PROCEDURE dbo.GetGroupWeightSummary
    @Location_ID nvarchar(50) = NULL,
    @LicenceTypeID nvarchar(50) = NULL,
    @RequiredWeight decimal(18,2) = 0
AS
BEGIN
    SELECT dbo.GetPaddockDescription(@Location_ID) AS Location, COUNT(*) AS AnimalCount, ISNULL(SUM(a.Weight), 0) AS TotalWeight,
           ISNULL(AVG(a.Weight), 0) AS AverageWeight, ISNULL(MIN(a.Weight), 0) AS MinimumWeight, ISNULL(MAX(a.Weight), 0) AS MaximumWeight,
           @RequiredWeight AS RequiredWeight,
           ISNULL(SUM(CASE WHEN a.Weight >= @RequiredWeight THEN 1 ELSE 0 END), 0) AS AtRequiredWeight,
           ISNULL(SUM(CASE WHEN a.Weight >= @RequiredWeight THEN 0 ELSE 1 END), 0) AS BelowRequiredWeight
    FROM Animal a
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    WHERE (a.Location_ID = @Location_ID OR a.Paddock_ID = @Location_ID) AND a.AnimalStatus IN ('Open', 'Re-Open')
      AND t.AnimalGroup_ID = ISNULL((SELECT AnimalGroup_ID FROM LicenceType WHERE LicenceTypeID = @LicenceTypeID), t.AnimalGroup_ID);
END
GO

-- Lookups: policy suppliers, labour costs, weight groups, financial institutions, currencies

CREATE PROCEDURE dbo.GetAllPolicySuppliers
AS
BEGIN
    SELECT PolicySupplier_ID, PolicySupplier FROM PolicySuppliers WHERE (IsActive IS NULL OR IsActive = 1) ORDER BY PolicySupplier;
END
GO

CREATE PROCEDURE dbo.GetAllLabourCosts
AS
BEGIN
    SELECT LabourCost_ID, LabourCost FROM LabourCost WHERE (IsActive IS NULL OR IsActive = 1) ORDER BY LabourCost;
END
GO

CREATE PROCEDURE dbo.InsertLabourCost
    @LabourCost_ID nvarchar(50) = NULL,
    @LabourCost nvarchar(255) = NULL,
    @IsActive bit = 1
AS
BEGIN
    INSERT INTO LabourCost (LabourCost_ID, LabourCost, IsActive) VALUES (@LabourCost_ID, @LabourCost, @IsActive);
END
GO

CREATE PROCEDURE dbo.InsertWeightGroup
    @WeightGroup_ID nvarchar(50) = NULL,
    @WeightFrom decimal(18,2) = NULL,
    @WeightTo decimal(18,2) = NULL,
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    INSERT INTO WeightGroups (WeightGroup_ID, WeightFrom, WeightTo, Owner_ID) VALUES (@WeightGroup_ID, @WeightFrom, @WeightTo, @Owner_ID);
END
GO

CREATE PROCEDURE dbo.DeleteWeightGroup
    @WeightGroup_ID nvarchar(50) = NULL
AS
BEGIN
    DELETE FROM WeightGroups WHERE WeightGroup_ID = @WeightGroup_ID;
END
GO

CREATE PROCEDURE dbo.GetAllWeightGroups
AS
BEGIN
    SELECT WeightGroup_ID, WeightFrom, WeightTo, Owner_ID FROM WeightGroups ORDER BY WeightFrom, WeightTo;
END
GO

CREATE PROCEDURE dbo.GetAllWeightGroupsForOwner
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT WeightGroup_ID, WeightFrom, WeightTo, Owner_ID FROM WeightGroups WHERE Owner_ID = @Owner_ID ORDER BY WeightFrom, WeightTo;
END
GO

CREATE PROCEDURE dbo.GetAllFinancialInstitutions
AS
BEGIN
    SELECT FinancialInstitution_ID, FinancialInstitution FROM FinancialInstitution WHERE (IsActive IS NULL OR IsActive = 1) ORDER BY FinancialInstitution;
END
GO

CREATE PROCEDURE dbo.GetAllCurrencySymbols
AS
BEGIN
    SELECT Currency_ID, Symbol FROM Currency ORDER BY Symbol;
END
GO

-- Consultants and microchips

CREATE PROCEDURE dbo.GetAllConsultantsForOwner
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM Consultants WHERE Owner_ID = @Owner_ID ORDER BY Description;
END
GO

CREATE PROCEDURE dbo.InsertConsultant
    @Consultant_ID nvarchar(50) = NULL,
    @Owner_ID nvarchar(50) = NULL,
    @Admin_ID nvarchar(50) = NULL,
    @VetID nvarchar(50) = NULL,
    @VetPractise nvarchar(255) = NULL,
    @Description nvarchar(255) = NULL,
    @Address1 nvarchar(255) = NULL,
    @Address2 nvarchar(255) = NULL,
    @Address3 nvarchar(255) = NULL,
    @City nvarchar(255) = NULL,
    @AreaCode nvarchar(255) = NULL,
    @Country nvarchar(255) = NULL,
    @Province nvarchar(255) = NULL,
    @VetDistrict nvarchar(255) = NULL,
    @IDNo nvarchar(255) = NULL,
    @PhoneWork nvarchar(255) = NULL,
    @Fax nvarchar(255) = NULL,
    @PhoneHome nvarchar(255) = NULL,
    @PhoneMobile nvarchar(255) = NULL,
    @Email nvarchar(255) = NULL
AS
BEGIN
    INSERT INTO Consultants (Consultant_ID, Owner_ID, Admin_ID, VetID, VetPractise, Description, Address1, Address2, Address3, City,
                             AreaCode, Country, Province, VetDistrict, IDNo, PhoneWork, Fax, PhoneHome, PhoneMobile, Email, UpdateDate)
    VALUES (@Consultant_ID, @Owner_ID, @Admin_ID, @VetID, @VetPractise, @Description, @Address1, @Address2, @Address3, @City,
            @AreaCode, @Country, @Province, @VetDistrict, @IDNo, @PhoneWork, @Fax, @PhoneHome, @PhoneMobile, @Email, GETDATE());
END
GO

CREATE PROCEDURE dbo.UpdateConsultant
    @Consultant_ID nvarchar(50) = NULL,
    @Admin_ID nvarchar(50) = NULL,
    @VetID nvarchar(50) = NULL,
    @VetPractise nvarchar(255) = NULL,
    @Description nvarchar(255) = NULL,
    @Address1 nvarchar(255) = NULL,
    @Address2 nvarchar(255) = NULL,
    @Address3 nvarchar(255) = NULL,
    @City nvarchar(255) = NULL,
    @AreaCode nvarchar(255) = NULL,
    @Country nvarchar(255) = NULL,
    @Province nvarchar(255) = NULL,
    @VetDistrict nvarchar(255) = NULL,
    @IDNo nvarchar(255) = NULL,
    @PhoneWork nvarchar(255) = NULL,
    @Fax nvarchar(255) = NULL,
    @PhoneHome nvarchar(255) = NULL,
    @PhoneMobile nvarchar(255) = NULL,
    @Email nvarchar(255) = NULL
AS
BEGIN
    UPDATE Consultants
    SET Admin_ID = @Admin_ID, VetID = @VetID, VetPractise = @VetPractise, Description = @Description, Address1 = @Address1,
        Address2 = @Address2, Address3 = @Address3, City = @City, AreaCode = @AreaCode, Country = @Country, Province = @Province,
        VetDistrict = @VetDistrict, IDNo = @IDNo, PhoneWork = @PhoneWork, Fax = @Fax, PhoneHome = @PhoneHome,
        PhoneMobile = @PhoneMobile, Email = @Email, UpdateDate = GETDATE()
    WHERE Consultant_ID = @Consultant_ID;
END
GO

CREATE PROCEDURE dbo.GetConsultant
    @Consultant_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM Consultants WHERE Consultant_ID = @Consultant_ID;
END
GO

CREATE PROCEDURE dbo.InsertAnimalMicrochips
    @Microchip_ID nvarchar(50) = NULL,
    @Animal_ID nvarchar(50) = NULL,
    @Microchip nvarchar(255) = NULL,
    @Manufacturer nvarchar(255) = NULL,
    @PlacementDate datetime = NULL,
    @Consultant_ID nvarchar(50) = NULL
AS
BEGIN
    INSERT INTO AnimalMicrochips (Microchip_ID, Animal_ID, Microchip, Manufacturer, PlacementDate, Consultant_ID)
    VALUES (@Microchip_ID, @Animal_ID, @Microchip, @Manufacturer, @PlacementDate, @Consultant_ID);
END
GO

CREATE PROCEDURE dbo.GetMicrochipsForAnimal
    @Animal_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT m.Microchip_ID, m.Animal_ID, m.Microchip, m.Manufacturer, m.PlacementDate, m.Consultant_ID, c.Description AS Consultant
    FROM AnimalMicrochips m
    LEFT OUTER JOIN Consultants c ON m.Consultant_ID = c.Consultant_ID
    WHERE m.Animal_ID = @Animal_ID
    ORDER BY m.PlacementDate DESC;
END
GO

-- Regional and owner settings

CREATE PROCEDURE dbo.GetRegionalSettings
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT r.Region_ID, r.Owner_ID, r.Currency_ID, c.Currency, c.Symbol, r.Weight, r.VAT
    FROM RegionalSettings r
    LEFT OUTER JOIN Currency c ON r.Currency_ID = c.Currency_ID
    WHERE r.Owner_ID = @Owner_ID;
END
GO

-- One row per owner: the code has no update for it, so saving again replaces the owner's settings.
CREATE PROCEDURE dbo.InsertRegionalSetting
    @Region_ID nvarchar(50) = NULL,
    @Owner_ID nvarchar(50) = NULL,
    @Currency_ID nvarchar(50) = NULL,
    @Weight nvarchar(50) = NULL,
    @VAT decimal(18,2) = NULL
AS
BEGIN
    IF EXISTS (SELECT 1 FROM RegionalSettings WHERE Owner_ID = @Owner_ID)
        UPDATE RegionalSettings SET Currency_ID = @Currency_ID, Weight = @Weight, VAT = @VAT WHERE Owner_ID = @Owner_ID;
    ELSE
        INSERT INTO RegionalSettings (Region_ID, Owner_ID, Currency_ID, Weight, VAT) VALUES (@Region_ID, @Owner_ID, @Currency_ID, @Weight, @VAT);
END
GO

CREATE PROCEDURE dbo.InsertOwnerSettings
    @OwnerSetting_ID nvarchar(50) = NULL,
    @Owner_ID nvarchar(50) = NULL,
    @RequiredWeight decimal(18,2) = NULL
AS
BEGIN
    INSERT INTO OwnerSettings (OwnerSetting_ID, Owner_ID, RequiredWeight) VALUES (@OwnerSetting_ID, @Owner_ID, @RequiredWeight);
END
GO

CREATE PROCEDURE dbo.UpdateOwnerSettings
    @OwnerSetting_ID nvarchar(50) = NULL,
    @RequiredWeight decimal(18,2) = NULL
AS
BEGIN
    UPDATE OwnerSettings SET RequiredWeight = @RequiredWeight WHERE OwnerSetting_ID = @OwnerSetting_ID;
END
GO

CREATE PROCEDURE dbo.GetOwnerSetting
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT OwnerSetting_ID, Owner_ID, RequiredWeight FROM OwnerSettings WHERE Owner_ID = @Owner_ID;
END
GO

-- Brand marks (BrandMarks.cs)

CREATE PROCEDURE dbo.GetBrandMarkByAnimalID
    @Animal_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT AnimalBrand_ID, Animal_ID, Brand_ID1, Brand_ID2, Brand_ID3, UpdateDate FROM AnimalBrandMarks WHERE Animal_ID = @Animal_ID
    ORDER BY UpdateDate;
END
GO

CREATE PROCEDURE dbo.InsertAnimalBrandMark
    @AnimalBrand_ID nvarchar(50) = NULL,
    @Animal_ID nvarchar(50) = NULL,
    @Brand_ID1 int = NULL,
    @Brand_ID2 int = NULL,
    @Brand_ID3 int = NULL
AS
BEGIN
    INSERT INTO AnimalBrandMarks (AnimalBrand_ID, Animal_ID, Brand_ID1, Brand_ID2, Brand_ID3, UpdateDate)
    VALUES (@AnimalBrand_ID, @Animal_ID, @Brand_ID1, @Brand_ID2, @Brand_ID3, GETDATE());
END
GO

-- Drivers (Driver.cs, DriverHistory.cs). A driver history row's Vehicle_ID is the driver's ID (the callers pass a
-- driver ID as @DriverInfo_ID).

-- Drivers whose name or cell number holds the given text; NULL leaves a filter out.
CREATE PROCEDURE dbo.GetAllDrivers
    @Name nvarchar(255) = NULL,
    @CellNo nvarchar(255) = NULL
AS
BEGIN
    SELECT Driver_ID, Owner_ID, Name, CellNo, IDNo, DriverPhoto, LicensePhoto
    FROM Driver
    WHERE (@Name IS NULL OR Name LIKE '%' + @Name + '%') AND (@CellNo IS NULL OR CellNo LIKE '%' + @CellNo + '%')
    ORDER BY Name;
END
GO

CREATE PROCEDURE dbo.GetDriverByID
    @Driver_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT Driver_ID, Owner_ID, Name, CellNo, IDNo, DriverPhoto, LicensePhoto FROM Driver WHERE Driver_ID = @Driver_ID;
END
GO

CREATE PROCEDURE dbo.InsertDriver
    @Driver_ID nvarchar(50) = NULL,
    @Owner_ID nvarchar(50) = NULL,
    @Name nvarchar(255) = NULL,
    @CellNo nvarchar(255) = NULL,
    @IDNo nvarchar(255) = NULL,
    @DriverPhoto varbinary(max) = NULL,
    @LicensePhoto varbinary(max) = NULL
AS
BEGIN
    INSERT INTO Driver (Driver_ID, Owner_ID, Name, CellNo, IDNo, DriverPhoto, LicensePhoto)
    VALUES (@Driver_ID, @Owner_ID, @Name, @CellNo, @IDNo, @DriverPhoto, @LicensePhoto);
END
GO

CREATE PROCEDURE dbo.GetDriverHistoryByID
    @DriverInfo_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT h.DriverHistory_ID, h.Vehicle_ID, h.Animal_ID, a.HRTagNumber, h.AnimalPart_ID, h.IsDispatch, h.ReferenceNo
    FROM DriverHistory h
    LEFT OUTER JOIN Animal a ON h.Animal_ID = a.Animal_ID
    WHERE h.Vehicle_ID = @DriverInfo_ID
    ORDER BY h.ReferenceNo;
END
GO

-- The driver with the dispatches that carried (one row when there are none), for a delivery note.
CREATE PROCEDURE dbo.GetDriverHistoryForDelivery
    @DriverInfo_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT d.Driver_ID, d.Name, d.CellNo, d.IDNo, d.DriverPhoto, d.LicensePhoto, h.DriverHistory_ID, h.Animal_ID, a.HRTagNumber,
           h.AnimalPart_ID, h.IsDispatch, h.ReferenceNo
    FROM Driver d
    LEFT OUTER JOIN DriverHistory h ON h.Vehicle_ID = d.Driver_ID AND h.IsDispatch = 1
    LEFT OUTER JOIN Animal a ON h.Animal_ID = a.Animal_ID
    WHERE d.Driver_ID = @DriverInfo_ID
    ORDER BY h.ReferenceNo;
END
GO

CREATE PROCEDURE dbo.InsertDriverHistory
    @DriverHistory_ID nvarchar(50) = NULL,
    @Vehicle_ID nvarchar(50) = NULL,
    @Animal_ID nvarchar(50) = NULL,
    @AnimalPart_ID nvarchar(50) = NULL,
    @IsDispatch bit = 0,
    @ReferenceNo nvarchar(255) = NULL
AS
BEGIN
    INSERT INTO DriverHistory (DriverHistory_ID, Vehicle_ID, Animal_ID, AnimalPart_ID, IsDispatch, ReferenceNo)
    VALUES (@DriverHistory_ID, @Vehicle_ID, @Animal_ID, @AnimalPart_ID, @IsDispatch, @ReferenceNo);
END
GO
