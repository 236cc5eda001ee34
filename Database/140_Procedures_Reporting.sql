-- Stored procedures of 004 PelbeRo.Reporting (the report windows and their TableAdapters).

-- An owner's open animals at a location (or paddock) whose animal type belongs to the licence type's animal group
-- (Livestock when the session has no licence type), with owner contact data, the location's required weight and each
-- animal's current weight: its latest weighing, else the weight recorded on the animal.
CREATE PROCEDURE dbo.GetAnimalsWithWeights
    @Owner_ID nvarchar(50) = NULL,
    @Location_ID nvarchar(50) = NULL,
    @LicenceTypeID nvarchar(50) = NULL
AS
BEGIN
    SELECT a.Animal_ID, a.Owner_ID, t.Description AS AnimalType, a.AnimalType_ID, a.HRTagNumber, a.SecondaryTag,
           (SELECT RequiredWeight FROM Location WHERE Location_ID = @Location_ID) AS RequiredWeight,
           ISNULL((SELECT TOP 1 w.Weight FROM Weighing w WHERE w.Animal_ID = a.Animal_ID AND w.Weight IS NOT NULL ORDER BY w.WeighingDate DESC), a.Weight) AS CurrentWeight,
           o.OwnerName, o.Address1 + ' ' + o.Address2 AS Address, o.MobilePhone, o.EmailAddress, o.WorkPhone, a.AnimalGender,
           o.City, o.AreaCode, dbo.GetPaddockDescription(a.Location_ID) AS Location, dbo.GetPaddockDescription(a.Paddock_ID) AS Paddock
    FROM Animal a
    INNER JOIN Owner o ON a.Owner_ID = o.Owner_ID
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    WHERE a.Owner_ID = @Owner_ID AND (a.Location_ID = @Location_ID OR a.Paddock_ID = @Location_ID)
      AND a.AnimalStatus IN ('Open', 'Re-Open')
      AND t.AnimalGroup_ID = ISNULL((SELECT AnimalGroup_ID FROM LicenceType WHERE LicenceTypeID = @LicenceTypeID), '1')
    ORDER BY a.HRTagNumber;
END
GO

-- An owner's animals of an animal group captured between two dates.
CREATE PROCEDURE dbo.GetNewAnimalReport
    @FromDate datetime,
    @ToDate datetime,
    @Owner_ID nvarchar(50) = NULL,
    @AnimalGroup_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT a.Animal_ID, a.HRTagNumber, a.SecondaryTag, a.RFIDNo, t.Description AS AnimalType, a.AnimalGender, a.Classification,
           a.AnimalStatus, a.BirthDate, a.CapturedDateTime, a.Weight,
           dbo.GetPaddockDescription(ISNULL(NULLIF(a.Paddock_ID, ''), a.Location_ID)) AS Location
    FROM Animal a
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    WHERE a.Owner_ID = @Owner_ID AND t.AnimalGroup_ID = @AnimalGroup_ID
      AND a.CapturedDateTime BETWEEN @FromDate AND @ToDate
    ORDER BY a.CapturedDateTime, a.HRTagNumber;
END
GO

-- An animal's disease history, latest test first.
CREATE PROCEDURE dbo.GetAnimalDiseaseReport
    @Animal_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT h.AnimalDisease_ID, h.Animal_ID, a.HRTagNumber, d.Type AS Disease, h.TestDate, h.TestLaboratory, h.TestReportReferenceNo,
           h.TestPerson, h.VetName, h.TestResult, h.DiseaseTest, h.DiseaseTitre, h.DiseaseTestDescription, h.Unit
    FROM AnimalDiseaseHistory h
    INNER JOIN Animal a ON h.Animal_ID = a.Animal_ID
    LEFT OUTER JOIN Disease d ON h.Disease_ID = d.Disease_ID
    WHERE h.Animal_ID = @Animal_ID
    ORDER BY h.TestDate DESC;
END
GO

-- Breeding rows of an owner's animals whose season started between @StartDate and @EndDate; an @EndDate before 1800
-- (the report's "no end date") leaves the range open. Serves DbObject.GetBreedingSeasonHistory (animal group and
-- animal type or its species, NULL for all) and the breeding report's TableAdapter (one breeding group location).
CREATE PROCEDURE dbo.GetBreedingSeasonHistory
    @Owner_ID nvarchar(50) = NULL,
    @StartDate datetime,
    @EndDate datetime,
    @AnimalGroup_ID nvarchar(50) = NULL,
    @AnimalType nvarchar(50) = NULL,
    @Location_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT b.Breeding_ID, b.Animal_ID, a.HRTagNumber, a.AnimalGender, t.Description AS AnimalType,
           dbo.GetPaddockDescription(b.Location_ID) AS Location, bt.BreedType, s.HRTagNumber AS SireTag, b.BreedingDate,
           b.SeasonStartDate, b.SeasonEndDate, b.AnimalStartDate, b.AnimalEndDate, b.BreedingDays
    FROM Breeding b
    INNER JOIN Animal a ON b.Animal_ID = a.Animal_ID
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    LEFT OUTER JOIN BreedingType bt ON b.BreedingType_ID = bt.BreedingType_ID
    LEFT OUTER JOIN Animal s ON b.Sire_ID = s.Animal_ID
    WHERE a.Owner_ID = @Owner_ID
      AND b.SeasonStartDate >= @StartDate AND (b.SeasonStartDate <= @EndDate OR @EndDate < '18000101')
      AND b.Location_ID = ISNULL(@Location_ID, b.Location_ID)
      AND t.AnimalGroup_ID = ISNULL(@AnimalGroup_ID, t.AnimalGroup_ID)
      AND (a.AnimalType_ID = ISNULL(@AnimalType, a.AnimalType_ID) OR t.Parent_ID = @AnimalType)
    ORDER BY b.SeasonStartDate, a.HRTagNumber;
END
GO

-- The males of a breeding group location whose season started between the two dates (open-ended as above).
CREATE PROCEDURE dbo.GetBreedingReportMales
    @Owner_ID nvarchar(50) = NULL,
    @SeasonStartDate datetime,
    @Location_ID nvarchar(50) = NULL,
    @SeasonEndDate datetime
AS
BEGIN
    SELECT a.Animal_ID, a.HRTagNumber, a.SecondaryTag, t.Description AS AnimalType, a.BirthDate, b.AnimalStartDate,
           b.AnimalEndDate, b.BreedingDays
    FROM Breeding b
    INNER JOIN Animal a ON b.Animal_ID = a.Animal_ID
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    WHERE a.Owner_ID = @Owner_ID AND b.Location_ID = @Location_ID AND a.AnimalGender = 'Male'
      AND b.SeasonStartDate >= @SeasonStartDate AND (b.SeasonStartDate <= @SeasonEndDate OR @SeasonEndDate < '18000101')
    ORDER BY a.HRTagNumber;
END
GO
