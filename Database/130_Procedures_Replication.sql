-- Stored procedures of the replication with the central database: CentralRepo (the Insert…/Update… pairs that
-- SyncRepo.SaveDataFromCentral and SaveDispatchInformation call for each package table) and UploadRepo (the owner's
-- changed rows for the upload package).
-- Inserts are plain INSERTs, so a key that is already stored fails and SyncRepo's catch runs the update. The city,
-- country, district and province updates run first and report their row count (0 = insert it).
-- Values that CentralRepo sends as text (a DataRow's ToString(): '' for DBNull) arrive as nvarchar and are
-- converted here with NULLIF/CAST, so '' becomes NULL.

-- Ear tags ------------------------------------------------------------------------------------------------------

CREATE PROCEDURE dbo.InsertEarTagForReplication
    @EarTag_ID nvarchar(50), @HRTagNumber nvarchar(255), @TagSize_ID nvarchar(50), @Owner_ID nvarchar(50),
    @CapturedDate nvarchar(50),
    @IFSCode nvarchar(255) = NULL, @RFIDNo nvarchar(255) = NULL,
    @ValidTag bit = NULL, @Scanned bit = NULL, @IsDispatched bit = NULL
AS
BEGIN
    INSERT INTO EarTags (EarTag_ID, HRTagNumber, TagSize_ID, Owner_ID, CapturedDate, IFSCode, RFIDNo, ValidTag, Scanned, IsDispatched)
    VALUES (@EarTag_ID, @HRTagNumber, @TagSize_ID, @Owner_ID, CAST(NULLIF(@CapturedDate, '') AS datetime), @IFSCode, @RFIDNo,
            @ValidTag, @Scanned, @IsDispatched);
END
GO

CREATE PROCEDURE dbo.UpdateEarTagForReplication
    @EarTag_ID nvarchar(50), @HRTagNumber nvarchar(255), @TagSize_ID nvarchar(50), @Owner_ID nvarchar(50),
    @CapturedDate nvarchar(50),
    @IFSCode nvarchar(255) = NULL, @RFIDNo nvarchar(255) = NULL,
    @ValidTag bit = NULL, @Scanned bit = NULL, @IsDispatched bit = NULL
AS
BEGIN
    UPDATE EarTags SET HRTagNumber = @HRTagNumber, TagSize_ID = @TagSize_ID, Owner_ID = @Owner_ID,
           CapturedDate = CAST(NULLIF(@CapturedDate, '') AS datetime), IFSCode = @IFSCode, RFIDNo = @RFIDNo,
           ValidTag = @ValidTag, Scanned = @Scanned, IsDispatched = @IsDispatched
    WHERE EarTag_ID = @EarTag_ID;
END
GO

CREATE PROCEDURE dbo.InsertEarTagStatus
    @EarTagStatus_ID nvarchar(50), @Status nvarchar(255), @IsActive bit = NULL
AS
BEGIN
    INSERT INTO EarTagStatus (EarTagStatus_ID, Status, IsActive) VALUES (@EarTagStatus_ID, @Status, @IsActive);
END
GO

CREATE PROCEDURE dbo.UpdateEarTagsStatus
    @EarTagStatus_ID nvarchar(50), @Status nvarchar(255), @IsActive bit = NULL
AS
BEGIN
    UPDATE EarTagStatus SET Status = @Status, IsActive = @IsActive WHERE EarTagStatus_ID = @EarTagStatus_ID;
END
GO

-- Owners --------------------------------------------------------------------------------------------------------

-- The package's encrypted fields arrive as binary and are kept as '0x…' hex text, the form the code recognises
-- (UpdateOwnerForNewReplication then stores that text as it comes).
CREATE PROCEDURE dbo.InsertOwnerForNewReplication
    @Owner_ID nvarchar(50), @OwnerType nvarchar(255),
    @OwnerName varbinary(max), @IDNumber varbinary(max), @EmailAddress varbinary(max), @Address1 varbinary(max),
    @Address2 varbinary(max), @Address3 varbinary(max), @Username varbinary(max), @Password varbinary(max),
    @ContactPerson nvarchar(255), @WorkPhone nvarchar(255), @HomePhone nvarchar(255), @FaxNumber nvarchar(255),
    @MobilePhone nvarchar(255), @CompanyRegNo nvarchar(255), @VatNumber nvarchar(255), @City nvarchar(255),
    @AreaCode nvarchar(255), @Country nvarchar(255), @Province nvarchar(255), @VetDistrict nvarchar(255), @IPAddress nvarchar(255),
    @RegisteredOnline bit = NULL, @ForgotQuestion nvarchar(255) = NULL, @ForgotAnswer nvarchar(255) = NULL, @Replicated int = NULL,
    @AssociationId nvarchar(50) = NULL, @AssociationNumber nvarchar(255) = NULL, @BreedersCertificate nvarchar(255) = NULL,
    @DispatchLocation_ID nvarchar(50) = NULL, @FirstName nvarchar(255) = NULL, @LastName nvarchar(255) = NULL
AS
BEGIN
    INSERT INTO Owner (Owner_ID, OwnerType, OwnerName, ContactPerson, IDNumber, WorkPhone, HomePhone, FaxNumber, MobilePhone,
                       EmailAddress, CompanyRegNo, VatNumber, Address1, Address2, Address3, City, AreaCode, Country, Province,
                       VetDistrict, Username, Password, IPAddress, RegisteredOnline, ForgotQuestion, ForgotAnswer, Replicated,
                       AssociationId, AssociationNumber, BreedersCertificate, DispatchLocation_ID, FirstName, LastName)
    VALUES (@Owner_ID, @OwnerType, CONVERT(nvarchar(max), @OwnerName, 1), @ContactPerson, CONVERT(nvarchar(max), @IDNumber, 1),
            @WorkPhone, @HomePhone, @FaxNumber, @MobilePhone, CONVERT(nvarchar(max), @EmailAddress, 1), @CompanyRegNo, @VatNumber,
            CONVERT(nvarchar(max), @Address1, 1), CONVERT(nvarchar(max), @Address2, 1), CONVERT(nvarchar(max), @Address3, 1),
            @City, @AreaCode, @Country, @Province, @VetDistrict, CONVERT(nvarchar(max), @Username, 1),
            CONVERT(nvarchar(max), @Password, 1), @IPAddress, @RegisteredOnline, @ForgotQuestion, @ForgotAnswer, @Replicated,
            @AssociationId, @AssociationNumber, @BreedersCertificate, @DispatchLocation_ID, @FirstName, @LastName);
END
GO

CREATE PROCEDURE dbo.InsertOwnerForReplication
    @Owner_ID nvarchar(50), @OwnerType nvarchar(255),
    @OwnerName nvarchar(max), @IDNumber nvarchar(max), @EmailAddress nvarchar(max), @Address1 nvarchar(max),
    @Address2 nvarchar(max), @Address3 nvarchar(max), @Username nvarchar(max), @Password nvarchar(max),
    @ContactPerson nvarchar(255), @WorkPhone nvarchar(255), @HomePhone nvarchar(255), @FaxNumber nvarchar(255),
    @MobilePhone nvarchar(255), @CompanyRegNo nvarchar(255), @VatNumber nvarchar(255), @City nvarchar(255),
    @AreaCode nvarchar(255), @Country nvarchar(255), @Province nvarchar(255), @VetDistrict nvarchar(255), @IPAddress nvarchar(255),
    @RegisteredOnline bit = NULL, @ForgotQuestion nvarchar(255) = NULL, @ForgotAnswer nvarchar(255) = NULL, @Replicated int = NULL,
    @AssociationId nvarchar(50) = NULL, @AssociationNumber nvarchar(255) = NULL, @BreedersCertificate nvarchar(255) = NULL,
    @DispatchLocation_ID nvarchar(50) = NULL, @FirstName nvarchar(255) = NULL, @LastName nvarchar(255) = NULL
AS
BEGIN
    INSERT INTO Owner (Owner_ID, OwnerType, OwnerName, ContactPerson, IDNumber, WorkPhone, HomePhone, FaxNumber, MobilePhone,
                       EmailAddress, CompanyRegNo, VatNumber, Address1, Address2, Address3, City, AreaCode, Country, Province,
                       VetDistrict, Username, Password, IPAddress, RegisteredOnline, ForgotQuestion, ForgotAnswer, Replicated,
                       AssociationId, AssociationNumber, BreedersCertificate, DispatchLocation_ID, FirstName, LastName)
    VALUES (@Owner_ID, @OwnerType, @OwnerName, @ContactPerson, @IDNumber, @WorkPhone, @HomePhone, @FaxNumber, @MobilePhone,
            @EmailAddress, @CompanyRegNo, @VatNumber, @Address1, @Address2, @Address3, @City, @AreaCode, @Country, @Province,
            @VetDistrict, @Username, @Password, @IPAddress, @RegisteredOnline, @ForgotQuestion, @ForgotAnswer, @Replicated,
            @AssociationId, @AssociationNumber, @BreedersCertificate, @DispatchLocation_ID, @FirstName, @LastName);
END
GO

-- Chosen by the code when OwnerName is '0x…' hex text: every value comes as text and is stored as it comes.
CREATE PROCEDURE dbo.UpdateOwnerForNewReplication
    @Owner_ID nvarchar(50), @OwnerType nvarchar(255),
    @OwnerName nvarchar(max), @IDNumber nvarchar(max), @EmailAddress nvarchar(max), @Address1 nvarchar(max),
    @Address2 nvarchar(max), @Address3 nvarchar(max), @Username nvarchar(max), @Password nvarchar(max),
    @ContactPerson nvarchar(255), @WorkPhone nvarchar(255), @HomePhone nvarchar(255), @FaxNumber nvarchar(255),
    @MobilePhone nvarchar(255), @CompanyRegNo nvarchar(255), @VatNumber nvarchar(255), @City nvarchar(255),
    @AreaCode nvarchar(255), @Country nvarchar(255), @Province nvarchar(255), @VetDistrict nvarchar(255), @IPAddress nvarchar(255),
    @RegisteredOnline bit = NULL, @ForgotQuestion nvarchar(255) = NULL, @ForgotAnswer nvarchar(255) = NULL, @Replicated int = NULL,
    @AssociationId nvarchar(50) = NULL, @AssociationNumber nvarchar(255) = NULL, @BreedersCertificate nvarchar(255) = NULL,
    @DispatchLocation_ID nvarchar(50) = NULL, @FirstName nvarchar(255) = NULL, @LastName nvarchar(255) = NULL
AS
BEGIN
    UPDATE Owner SET OwnerType = @OwnerType, OwnerName = @OwnerName, ContactPerson = @ContactPerson, IDNumber = @IDNumber,
           WorkPhone = @WorkPhone, HomePhone = @HomePhone, FaxNumber = @FaxNumber, MobilePhone = @MobilePhone,
           EmailAddress = @EmailAddress, CompanyRegNo = @CompanyRegNo, VatNumber = @VatNumber, Address1 = @Address1,
           Address2 = @Address2, Address3 = @Address3, City = @City, AreaCode = @AreaCode, Country = @Country,
           Province = @Province, VetDistrict = @VetDistrict, Username = @Username, Password = @Password, IPAddress = @IPAddress,
           RegisteredOnline = @RegisteredOnline, ForgotQuestion = @ForgotQuestion, ForgotAnswer = @ForgotAnswer,
           Replicated = @Replicated, AssociationId = @AssociationId, AssociationNumber = @AssociationNumber,
           BreedersCertificate = @BreedersCertificate, DispatchLocation_ID = @DispatchLocation_ID, FirstName = @FirstName,
           LastName = @LastName
    WHERE Owner_ID = @Owner_ID;
END
GO

CREATE PROCEDURE dbo.UpdateOwnerForReplication
    @Owner_ID nvarchar(50), @OwnerType nvarchar(255),
    @OwnerName nvarchar(max), @IDNumber nvarchar(max), @EmailAddress nvarchar(max), @Address1 nvarchar(max),
    @Address2 nvarchar(max), @Address3 nvarchar(max), @Username nvarchar(max), @Password nvarchar(max),
    @ContactPerson nvarchar(255), @WorkPhone nvarchar(255), @HomePhone nvarchar(255), @FaxNumber nvarchar(255),
    @MobilePhone nvarchar(255), @CompanyRegNo nvarchar(255), @VatNumber nvarchar(255), @City nvarchar(255),
    @AreaCode nvarchar(255), @Country nvarchar(255), @Province nvarchar(255), @VetDistrict nvarchar(255), @IPAddress nvarchar(255),
    @RegisteredOnline bit = NULL, @ForgotQuestion nvarchar(255) = NULL, @ForgotAnswer nvarchar(255) = NULL, @Replicated int = NULL,
    @AssociationId nvarchar(50) = NULL, @AssociationNumber nvarchar(255) = NULL, @BreedersCertificate nvarchar(255) = NULL,
    @DispatchLocation_ID nvarchar(50) = NULL, @FirstName nvarchar(255) = NULL, @LastName nvarchar(255) = NULL
AS
BEGIN
    UPDATE Owner SET OwnerType = @OwnerType, OwnerName = @OwnerName, ContactPerson = @ContactPerson, IDNumber = @IDNumber,
           WorkPhone = @WorkPhone, HomePhone = @HomePhone, FaxNumber = @FaxNumber, MobilePhone = @MobilePhone,
           EmailAddress = @EmailAddress, CompanyRegNo = @CompanyRegNo, VatNumber = @VatNumber, Address1 = @Address1,
           Address2 = @Address2, Address3 = @Address3, City = @City, AreaCode = @AreaCode, Country = @Country,
           Province = @Province, VetDistrict = @VetDistrict, Username = @Username, Password = @Password, IPAddress = @IPAddress,
           RegisteredOnline = @RegisteredOnline, ForgotQuestion = @ForgotQuestion, ForgotAnswer = @ForgotAnswer,
           Replicated = @Replicated, AssociationId = @AssociationId, AssociationNumber = @AssociationNumber,
           BreedersCertificate = @BreedersCertificate, DispatchLocation_ID = @DispatchLocation_ID, FirstName = @FirstName,
           LastName = @LastName
    WHERE Owner_ID = @Owner_ID;
END
GO

-- Animals -------------------------------------------------------------------------------------------------------

-- @Weight, @BirdAge, @Birth_ID, @Replicated, @Birth_of and @Standing_Days come as text ('' = none).
CREATE PROCEDURE dbo.InsertAnimalForReplication
    @Animal_ID nvarchar(50), @CapturedDateTime datetime, @Owner_ID nvarchar(50), @AnimalType_ID nvarchar(50),
    @Classification nvarchar(255), @AnimalStatus nvarchar(50), @StatusDescription nvarchar(255), @Location_ID nvarchar(50),
    @Paddock_ID nvarchar(50), @BirthDate datetime, @AnimalGender nvarchar(50), @OtherTag_ID nvarchar(50),
    @BrandingNumber nvarchar(255), @EarTattoo nvarchar(255), @HRTagNumber nvarchar(255), @IFSCode nvarchar(255),
    @UAID nvarchar(255), @AnimalRegNo nvarchar(255), @DNANumber nvarchar(255), @Weight nvarchar(50),
    @DispatchReferenceNo nvarchar(255), @Note nvarchar(max), @SupplierOrigin nvarchar(255), @RFIDNo nvarchar(255),
    @LIDCATLibraryNo nvarchar(255), @LIDCATAdministrator nvarchar(255), @PurchaseDate datetime, @Colour nvarchar(255),
    @WoolFibreThickness nvarchar(255), @AuthorizationNo nvarchar(255), @OriginExportRegNo nvarchar(255),
    @DestExportRegNo nvarchar(255), @BirdAge nvarchar(50), @Microchip nvarchar(255), @Birth_ID nvarchar(50),
    @NCDCertNo nvarchar(255),
    @StatusChangeDate datetime = NULL, @Replicated nvarchar(50) = NULL, @Birth_of nvarchar(50) = NULL,
    @Standing_Days nvarchar(50) = NULL, @InactiveDate datetime = NULL, @BreedersCertificate nvarchar(255) = NULL,
    @PolicySupplier nvarchar(255) = NULL, @PolicyNumber nvarchar(255) = NULL, @PregnancyPercentage decimal(18,2) = NULL,
    @BirthPercentage decimal(18,2) = NULL, @SecondaryTag nvarchar(255) = NULL, @AnimalImage varbinary(max) = NULL,
    @AnimalCertificate varbinary(max) = NULL, @CertificateType nvarchar(255) = NULL, @TaggerName nvarchar(255) = NULL,
    @CaseNumber nvarchar(255) = NULL
AS
BEGIN
    INSERT INTO Animal (Animal_ID, CapturedDateTime, Owner_ID, AnimalType_ID, Classification, AnimalStatus, StatusChangeDate,
                        StatusDescription, Location_ID, Paddock_ID, BirthDate, AnimalGender, OtherTag_ID, BrandingNumber, EarTattoo,
                        HRTagNumber, IFSCode, UAID, AnimalRegNo, DNANumber, Weight, DispatchReferenceNo, Note, SupplierOrigin,
                        RFIDNo, LIDCATLibraryNo, LIDCATAdministrator, PurchaseDate, Colour, WoolFibreThickness, AuthorizationNo,
                        OriginExportRegNo, DestExportRegNo, BirdAge, NCDCertNo, Microchip, Birth_ID, Birth_of, Standing_Days,
                        InactiveDate, BreedersCertificate, PolicySupplier, PolicyNumber, PregnancyPercentage, BirthPercentage,
                        SecondaryTag, AnimalImage, AnimalCertificate, CertificateType, TaggerName, CaseNumber, Replicated)
    VALUES (@Animal_ID, @CapturedDateTime, @Owner_ID, @AnimalType_ID, @Classification, @AnimalStatus, @StatusChangeDate,
            @StatusDescription, @Location_ID, @Paddock_ID, @BirthDate, @AnimalGender, @OtherTag_ID, @BrandingNumber, @EarTattoo,
            @HRTagNumber, @IFSCode, @UAID, @AnimalRegNo, @DNANumber, CAST(NULLIF(@Weight, '') AS decimal(18,2)),
            @DispatchReferenceNo, @Note, @SupplierOrigin, @RFIDNo, @LIDCATLibraryNo, @LIDCATAdministrator, @PurchaseDate, @Colour,
            @WoolFibreThickness, @AuthorizationNo, @OriginExportRegNo, @DestExportRegNo, CAST(NULLIF(@BirdAge, '') AS int),
            @NCDCertNo, @Microchip, NULLIF(@Birth_ID, ''), CAST(NULLIF(@Birth_of, '') AS int),
            CAST(NULLIF(@Standing_Days, '') AS int), @InactiveDate, @BreedersCertificate, @PolicySupplier, @PolicyNumber,
            @PregnancyPercentage, @BirthPercentage, @SecondaryTag, @AnimalImage, @AnimalCertificate, @CertificateType, @TaggerName,
            @CaseNumber, CAST(NULLIF(@Replicated, '') AS int));
END
GO

CREATE PROCEDURE dbo.UpdateAnimalForReplication
    @Animal_ID nvarchar(50), @CapturedDateTime datetime, @Owner_ID nvarchar(50), @AnimalType_ID nvarchar(50),
    @Classification nvarchar(255), @AnimalStatus nvarchar(50), @StatusDescription nvarchar(255), @Location_ID nvarchar(50),
    @Paddock_ID nvarchar(50), @BirthDate datetime, @AnimalGender nvarchar(50), @OtherTag_ID nvarchar(50),
    @BrandingNumber nvarchar(255), @EarTattoo nvarchar(255), @HRTagNumber nvarchar(255), @IFSCode nvarchar(255),
    @UAID nvarchar(255), @AnimalRegNo nvarchar(255), @DNANumber nvarchar(255), @Weight nvarchar(50),
    @DispatchReferenceNo nvarchar(255), @Note nvarchar(max), @SupplierOrigin nvarchar(255), @RFIDNo nvarchar(255),
    @LIDCATLibraryNo nvarchar(255), @LIDCATAdministrator nvarchar(255), @PurchaseDate datetime, @Colour nvarchar(255),
    @WoolFibreThickness nvarchar(255), @AuthorizationNo nvarchar(255), @OriginExportRegNo nvarchar(255),
    @DestExportRegNo nvarchar(255), @BirdAge nvarchar(50), @Microchip nvarchar(255), @Birth_ID nvarchar(50),
    @NCDCertNo nvarchar(255),
    @StatusChangeDate datetime = NULL, @Replicated nvarchar(50) = NULL, @Birth_of nvarchar(50) = NULL,
    @Standing_Days nvarchar(50) = NULL, @InactiveDate datetime = NULL, @BreedersCertificate nvarchar(255) = NULL,
    @PolicySupplier nvarchar(255) = NULL, @PolicyNumber nvarchar(255) = NULL, @PregnancyPercentage decimal(18,2) = NULL,
    @BirthPercentage decimal(18,2) = NULL, @SecondaryTag nvarchar(255) = NULL, @AnimalImage varbinary(max) = NULL,
    @AnimalCertificate varbinary(max) = NULL, @CertificateType nvarchar(255) = NULL, @TaggerName nvarchar(255) = NULL,
    @CaseNumber nvarchar(255) = NULL
AS
BEGIN
    UPDATE Animal SET CapturedDateTime = @CapturedDateTime, Owner_ID = @Owner_ID, AnimalType_ID = @AnimalType_ID,
           Classification = @Classification, AnimalStatus = @AnimalStatus, StatusChangeDate = @StatusChangeDate,
           StatusDescription = @StatusDescription, Location_ID = @Location_ID, Paddock_ID = @Paddock_ID, BirthDate = @BirthDate,
           AnimalGender = @AnimalGender, OtherTag_ID = @OtherTag_ID, BrandingNumber = @BrandingNumber, EarTattoo = @EarTattoo,
           HRTagNumber = @HRTagNumber, IFSCode = @IFSCode, UAID = @UAID, AnimalRegNo = @AnimalRegNo, DNANumber = @DNANumber,
           Weight = CAST(NULLIF(@Weight, '') AS decimal(18,2)), DispatchReferenceNo = @DispatchReferenceNo, Note = @Note,
           SupplierOrigin = @SupplierOrigin, RFIDNo = @RFIDNo, LIDCATLibraryNo = @LIDCATLibraryNo,
           LIDCATAdministrator = @LIDCATAdministrator, PurchaseDate = @PurchaseDate, Colour = @Colour,
           WoolFibreThickness = @WoolFibreThickness, AuthorizationNo = @AuthorizationNo, OriginExportRegNo = @OriginExportRegNo,
           DestExportRegNo = @DestExportRegNo, BirdAge = CAST(NULLIF(@BirdAge, '') AS int), NCDCertNo = @NCDCertNo,
           Microchip = @Microchip, Birth_ID = NULLIF(@Birth_ID, ''), Birth_of = CAST(NULLIF(@Birth_of, '') AS int),
           Standing_Days = CAST(NULLIF(@Standing_Days, '') AS int), InactiveDate = @InactiveDate,
           BreedersCertificate = @BreedersCertificate, PolicySupplier = @PolicySupplier, PolicyNumber = @PolicyNumber,
           PregnancyPercentage = @PregnancyPercentage, BirthPercentage = @BirthPercentage, SecondaryTag = @SecondaryTag,
           AnimalImage = @AnimalImage, AnimalCertificate = @AnimalCertificate, CertificateType = @CertificateType,
           TaggerName = @TaggerName, CaseNumber = @CaseNumber, Replicated = CAST(NULLIF(@Replicated, '') AS int)
    WHERE Animal_ID = @Animal_ID;
END
GO

-- Dispatch histories ----------------------------------------------------------------------------------------------

CREATE PROCEDURE dbo.InsertDispatchHistoryForReplication
    @DispatchHistory_ID nvarchar(50), @Owner_ID nvarchar(50), @DispatchLocation_ID nvarchar(50), @ReferenceNo nvarchar(255),
    @Animal_ID nvarchar(50),
    @DispatchDate datetime = NULL, @OriginLocation_ID nvarchar(50) = NULL, @DispatchLocation nvarchar(255) = NULL,
    @Replicated int = NULL, @VehicleRegNumber nvarchar(255) = NULL, @StandingDays int = NULL, @ADG decimal(18,4) = NULL
AS
BEGIN
    INSERT INTO DispatchHistory (DispatchHistory_ID, Owner_ID, DispatchDate, DispatchLocation_ID, ReferenceNo, Animal_ID,
                                 OriginLocation_ID, DispatchLocation, Replicated, VehicleRegNumber, StandingDays, ADG)
    VALUES (@DispatchHistory_ID, @Owner_ID, @DispatchDate, @DispatchLocation_ID, @ReferenceNo, @Animal_ID,
            @OriginLocation_ID, @DispatchLocation, @Replicated, @VehicleRegNumber, @StandingDays, @ADG);
END
GO

CREATE PROCEDURE dbo.UpdateDispatchHistoryForReplication
    @DispatchHistory_ID nvarchar(50), @Owner_ID nvarchar(50), @DispatchLocation_ID nvarchar(50), @ReferenceNo nvarchar(255),
    @Animal_ID nvarchar(50),
    @DispatchDate datetime = NULL, @OriginLocation_ID nvarchar(50) = NULL, @DispatchLocation nvarchar(255) = NULL,
    @Replicated int = NULL, @VehicleRegNumber nvarchar(255) = NULL, @StandingDays int = NULL, @ADG decimal(18,4) = NULL
AS
BEGIN
    UPDATE DispatchHistory SET Owner_ID = @Owner_ID, DispatchDate = @DispatchDate, DispatchLocation_ID = @DispatchLocation_ID,
           ReferenceNo = @ReferenceNo, Animal_ID = @Animal_ID, OriginLocation_ID = @OriginLocation_ID,
           DispatchLocation = @DispatchLocation, Replicated = @Replicated, VehicleRegNumber = @VehicleRegNumber,
           StandingDays = @StandingDays, ADG = @ADG
    WHERE DispatchHistory_ID = @DispatchHistory_ID;
END
GO

-- Treatments ------------------------------------------------------------------------------------------------------

CREATE PROCEDURE dbo.InsertAnimalTreatmentForReplication
    @Treatment_ID nvarchar(50), @Animal_ID nvarchar(50), @Medicine nvarchar(255), @Procedure_ID nvarchar(50),
    @Admin_ID nvarchar(50), @TreatmentType_ID nvarchar(50), @UniqueBarCode nvarchar(255), @BatchNumber nvarchar(255),
    @MedicalReason nvarchar(255), @DosageApplication nvarchar(255), @DosagePerAnimal nvarchar(255), @UOM nvarchar(255),
    @MedicalHistoryNote nvarchar(max), @AdministratorName nvarchar(255), @RegistrationNo nvarchar(255),
    @AdminContactNo nvarchar(255), @AdminRegion nvarchar(255),
    @TreatmentDate datetime = NULL, @ExpiryDate datetime = NULL, @MeatWithdrawal decimal(18,2) = NULL,
    @MilkWithdrawal decimal(18,2) = NULL, @Replicated int = NULL
AS
BEGIN
    INSERT INTO AnimalTreatment (Treatment_ID, Animal_ID, Medicine, Procedure_ID, Admin_ID, TreatmentType_ID, TreatmentDate,
                                 UniqueBarCode, BatchNumber, MedicalReason, DosageApplication, DosagePerAnimal, ExpiryDate, UOM,
                                 MedicalHistoryNote, MeatWithdrawal, MilkWithdrawal, AdministratorName, RegistrationNo,
                                 AdminContactNo, AdminRegion, Replicated)
    VALUES (@Treatment_ID, @Animal_ID, @Medicine, @Procedure_ID, @Admin_ID, @TreatmentType_ID, @TreatmentDate,
            @UniqueBarCode, @BatchNumber, @MedicalReason, @DosageApplication, @DosagePerAnimal, @ExpiryDate, @UOM,
            @MedicalHistoryNote, @MeatWithdrawal, @MilkWithdrawal, @AdministratorName, @RegistrationNo,
            @AdminContactNo, @AdminRegion, @Replicated);
END
GO

CREATE PROCEDURE dbo.UpdateAnimalTreatmentForReplication
    @Treatment_ID nvarchar(50), @Animal_ID nvarchar(50), @Medicine nvarchar(255), @Procedure_ID nvarchar(50),
    @Admin_ID nvarchar(50), @TreatmentType_ID nvarchar(50), @UniqueBarCode nvarchar(255), @BatchNumber nvarchar(255),
    @MedicalReason nvarchar(255), @DosageApplication nvarchar(255), @DosagePerAnimal nvarchar(255), @UOM nvarchar(255),
    @MedicalHistoryNote nvarchar(max), @AdministratorName nvarchar(255), @RegistrationNo nvarchar(255),
    @AdminContactNo nvarchar(255), @AdminRegion nvarchar(255),
    @TreatmentDate datetime = NULL, @ExpiryDate datetime = NULL, @MeatWithdrawal decimal(18,2) = NULL,
    @MilkWithdrawal decimal(18,2) = NULL, @Replicated int = NULL
AS
BEGIN
    UPDATE AnimalTreatment SET Animal_ID = @Animal_ID, Medicine = @Medicine, Procedure_ID = @Procedure_ID, Admin_ID = @Admin_ID,
           TreatmentType_ID = @TreatmentType_ID, TreatmentDate = @TreatmentDate, UniqueBarCode = @UniqueBarCode,
           BatchNumber = @BatchNumber, MedicalReason = @MedicalReason, DosageApplication = @DosageApplication,
           DosagePerAnimal = @DosagePerAnimal, ExpiryDate = @ExpiryDate, UOM = @UOM, MedicalHistoryNote = @MedicalHistoryNote,
           MeatWithdrawal = @MeatWithdrawal, MilkWithdrawal = @MilkWithdrawal, AdministratorName = @AdministratorName,
           RegistrationNo = @RegistrationNo, AdminContactNo = @AdminContactNo, AdminRegion = @AdminRegion, Replicated = @Replicated
    WHERE Treatment_ID = @Treatment_ID;
END
GO

-- Births ----------------------------------------------------------------------------------------------------------

CREATE PROCEDURE dbo.InsertBirthForReplication
    @Birth_ID nvarchar(50), @Dam_ID nvarchar(50), @PDAdminName nvarchar(255), @PDAdministrator nvarchar(255),
    @CancelReason nvarchar(255),
    @Sire_ID nvarchar(50) = NULL, @ServingDate datetime = NULL, @PDConfirmationDate datetime = NULL, @PDResult bit = NULL,
    @ExpectedBirthDate datetime = NULL, @CancelBirth bit = NULL, @Replicated int = NULL, @Anticipate int = NULL,
    @Births int = NULL, @BirthCount int = NULL
AS
BEGIN
    INSERT INTO Birth (Birth_ID, Dam_ID, Sire_ID, ServingDate, PDConfirmationDate, PDResult, PDAdminName, PDAdministrator,
                       ExpectedBirthDate, CancelBirth, CancelReason, Replicated, BirthCount, Anticipate, Births)
    VALUES (@Birth_ID, @Dam_ID, @Sire_ID, @ServingDate, @PDConfirmationDate, @PDResult, @PDAdminName, @PDAdministrator,
            @ExpectedBirthDate, @CancelBirth, @CancelReason, @Replicated, @BirthCount, @Anticipate, @Births);
END
GO

CREATE PROCEDURE dbo.UpdateBirthForReplication
    @Birth_ID nvarchar(50), @Dam_ID nvarchar(50), @PDAdminName nvarchar(255), @PDAdministrator nvarchar(255),
    @CancelReason nvarchar(255),
    @Sire_ID nvarchar(50) = NULL, @ServingDate datetime = NULL, @PDConfirmationDate datetime = NULL, @PDResult bit = NULL,
    @ExpectedBirthDate datetime = NULL, @CancelBirth bit = NULL, @Replicated int = NULL, @Anticipate int = NULL,
    @Births int = NULL, @BirthCount int = NULL
AS
BEGIN
    UPDATE Birth SET Dam_ID = @Dam_ID, Sire_ID = @Sire_ID, ServingDate = @ServingDate, PDConfirmationDate = @PDConfirmationDate,
           PDResult = @PDResult, PDAdminName = @PDAdminName, PDAdministrator = @PDAdministrator,
           ExpectedBirthDate = @ExpectedBirthDate, CancelBirth = @CancelBirth, CancelReason = @CancelReason,
           Replicated = @Replicated, BirthCount = @BirthCount, Anticipate = @Anticipate, Births = @Births
    WHERE Birth_ID = @Birth_ID;
END
GO

-- Disease histories -----------------------------------------------------------------------------------------------

-- A row of the same animal, test date, laboratory, report number, result and test description ('' = none).
CREATE PROCEDURE dbo.CheckAnimalDiseaseHistoryExists
    @Animal_ID nvarchar(50), @TestDate datetime, @TestLaboratory nvarchar(255) = NULL,
    @TestReportReferenceNo nvarchar(255) = NULL, @TestResult nvarchar(255) = NULL, @DiseaseTestDescription nvarchar(255) = NULL
AS
BEGIN
    SELECT AnimalDisease_ID FROM AnimalDiseaseHistory
    WHERE Animal_ID = @Animal_ID AND TestDate = @TestDate
      AND ISNULL(TestLaboratory, '') = ISNULL(@TestLaboratory, '')
      AND ISNULL(TestReportReferenceNo, '') = ISNULL(@TestReportReferenceNo, '')
      AND ISNULL(TestResult, '') = ISNULL(@TestResult, '')
      AND ISNULL(DiseaseTestDescription, '') = ISNULL(@DiseaseTestDescription, '');
END
GO

CREATE PROCEDURE dbo.InsertAnimalDiseaseHistoryForReplication
    @AnimalDisease_ID nvarchar(50), @Animal_ID nvarchar(50), @Disease_ID nvarchar(50), @TestLaboratory nvarchar(255),
    @TestReportReferenceNo nvarchar(255), @TestPerson nvarchar(255), @VetName nvarchar(255), @VetRegistrationNo nvarchar(255),
    @TestResult nvarchar(255), @PhoneNumber nvarchar(255), @Fax nvarchar(255), @Email nvarchar(255), @LIDCATLibNo nvarchar(255),
    @VetPractice nvarchar(255), @PhysicalAddress1 nvarchar(255), @PhysicalAddress2 nvarchar(255),
    @PhysicalAddress3 nvarchar(255), @City nvarchar(255), @Country nvarchar(255), @Province nvarchar(255),
    @PhysicalVetDistrict nvarchar(255), @PostalAddress1 nvarchar(255), @PostalAddress2 nvarchar(255),
    @PostalAddress3 nvarchar(255), @PostalCity nvarchar(255), @PostalCode nvarchar(255),
    @TestDate datetime = NULL, @DiseaseTest nvarchar(255) = NULL, @DiseaseTitre nvarchar(255) = NULL,
    @DiseaseTestDescription nvarchar(255) = NULL, @Unit nvarchar(255) = NULL, @Replicated int = NULL
AS
BEGIN
    INSERT INTO AnimalDiseaseHistory (AnimalDisease_ID, Animal_ID, Disease_ID, TestDate, TestLaboratory, TestReportReferenceNo,
                                      TestPerson, VetName, VetRegistrationNo, TestResult, PhoneNumber, Fax, Email, LIDCATLibNo,
                                      VetPractice, PhysicalAddress1, PhysicalAddress2, PhysicalAddress3, City, Country, Province,
                                      PhysicalVetDistrict, PostalAddress1, PostalAddress2, PostalAddress3, PostalCity, PostalCode,
                                      DiseaseTest, DiseaseTitre, DiseaseTestDescription, Unit, Replicated)
    VALUES (@AnimalDisease_ID, @Animal_ID, @Disease_ID, @TestDate, @TestLaboratory, @TestReportReferenceNo,
            @TestPerson, @VetName, @VetRegistrationNo, @TestResult, @PhoneNumber, @Fax, @Email, @LIDCATLibNo,
            @VetPractice, @PhysicalAddress1, @PhysicalAddress2, @PhysicalAddress3, @City, @Country, @Province,
            @PhysicalVetDistrict, @PostalAddress1, @PostalAddress2, @PostalAddress3, @PostalCity, @PostalCode,
            @DiseaseTest, @DiseaseTitre, @DiseaseTestDescription, @Unit, @Replicated);
END
GO

CREATE PROCEDURE dbo.UpdateAnimalDiseaseHistoryForReplication
    @AnimalDisease_ID nvarchar(50), @Animal_ID nvarchar(50), @Disease_ID nvarchar(50), @TestLaboratory nvarchar(255),
    @TestReportReferenceNo nvarchar(255), @TestPerson nvarchar(255), @VetName nvarchar(255), @VetRegistrationNo nvarchar(255),
    @TestResult nvarchar(255), @PhoneNumber nvarchar(255), @Fax nvarchar(255), @Email nvarchar(255), @LIDCATLibNo nvarchar(255),
    @VetPractice nvarchar(255), @PhysicalAddress1 nvarchar(255), @PhysicalAddress2 nvarchar(255),
    @PhysicalAddress3 nvarchar(255), @City nvarchar(255), @Country nvarchar(255), @Province nvarchar(255),
    @PhysicalVetDistrict nvarchar(255), @PostalAddress1 nvarchar(255), @PostalAddress2 nvarchar(255),
    @PostalAddress3 nvarchar(255), @PostalCity nvarchar(255), @PostalCode nvarchar(255),
    @TestDate datetime = NULL, @DiseaseTest nvarchar(255) = NULL, @DiseaseTitre nvarchar(255) = NULL,
    @DiseaseTestDescription nvarchar(255) = NULL, @Unit nvarchar(255) = NULL, @Replicated int = NULL
AS
BEGIN
    UPDATE AnimalDiseaseHistory SET Animal_ID = @Animal_ID, Disease_ID = @Disease_ID, TestDate = @TestDate,
           TestLaboratory = @TestLaboratory, TestReportReferenceNo = @TestReportReferenceNo, TestPerson = @TestPerson,
           VetName = @VetName, VetRegistrationNo = @VetRegistrationNo, TestResult = @TestResult, PhoneNumber = @PhoneNumber,
           Fax = @Fax, Email = @Email, LIDCATLibNo = @LIDCATLibNo, VetPractice = @VetPractice,
           PhysicalAddress1 = @PhysicalAddress1, PhysicalAddress2 = @PhysicalAddress2, PhysicalAddress3 = @PhysicalAddress3,
           City = @City, Country = @Country, Province = @Province, PhysicalVetDistrict = @PhysicalVetDistrict,
           PostalAddress1 = @PostalAddress1, PostalAddress2 = @PostalAddress2, PostalAddress3 = @PostalAddress3,
           PostalCity = @PostalCity, PostalCode = @PostalCode, DiseaseTest = @DiseaseTest, DiseaseTitre = @DiseaseTitre,
           DiseaseTestDescription = @DiseaseTestDescription, Unit = @Unit, Replicated = @Replicated
    WHERE AnimalDisease_ID = @AnimalDisease_ID;
END
GO

-- Weighings -------------------------------------------------------------------------------------------------------

CREATE PROCEDURE dbo.InsertWeighingForReplication
    @Weighing_ID nvarchar(50), @Animal_ID nvarchar(50), @Famacha nvarchar(50),
    @WeighingDate datetime = NULL, @Weight decimal(18,2) = NULL, @ADG decimal(18,4) = NULL, @WeaningWeight decimal(18,2) = NULL,
    @ADGWeaning decimal(18,4) = NULL, @Shaved bit = NULL, @Lambed bit = NULL, @WeaningDate datetime = NULL,
    @Replicated int = NULL, @WeightVariance decimal(18,2) = NULL, @WeightVariancePerc decimal(18,2) = NULL
AS
BEGIN
    INSERT INTO Weighing (Weighing_ID, Animal_ID, WeighingDate, Weight, ADG, WeaningDate, WeaningWeight, ADGWeaning, Famacha,
                          Shaved, Lambed, Replicated, WeightVariance, WeightVariancePerc)
    VALUES (@Weighing_ID, @Animal_ID, @WeighingDate, @Weight, @ADG, @WeaningDate, @WeaningWeight, @ADGWeaning, @Famacha,
            @Shaved, @Lambed, @Replicated, @WeightVariance, @WeightVariancePerc);
END
GO

CREATE PROCEDURE dbo.UpdateWeighingForReplication
    @Weighing_ID nvarchar(50), @Animal_ID nvarchar(50), @Famacha nvarchar(50),
    @WeighingDate datetime = NULL, @Weight decimal(18,2) = NULL, @ADG decimal(18,4) = NULL, @WeaningWeight decimal(18,2) = NULL,
    @ADGWeaning decimal(18,4) = NULL, @Shaved bit = NULL, @Lambed bit = NULL, @WeaningDate datetime = NULL,
    @Replicated int = NULL, @WeightVariance decimal(18,2) = NULL, @WeightVariancePerc decimal(18,2) = NULL
AS
BEGIN
    UPDATE Weighing SET Animal_ID = @Animal_ID, WeighingDate = @WeighingDate, Weight = @Weight, ADG = @ADG,
           WeaningDate = @WeaningDate, WeaningWeight = @WeaningWeight, ADGWeaning = @ADGWeaning, Famacha = @Famacha,
           Shaved = @Shaved, Lambed = @Lambed, Replicated = @Replicated, WeightVariance = @WeightVariance,
           WeightVariancePerc = @WeightVariancePerc
    WHERE Weighing_ID = @Weighing_ID;
END
GO

-- Reminders, colour mappings, animal counts, treatment administrators ---------------------------------------------------

CREATE PROCEDURE dbo.UpdateReminderForReplication
    @Reminder_ID nvarchar(50), @Owner_ID nvarchar(50) = NULL, @Animal_ID nvarchar(50) = NULL, @ReminderDate datetime = NULL,
    @Note nvarchar(max) = NULL
AS
BEGIN
    UPDATE Reminders SET Owner_ID = @Owner_ID, Animal_ID = @Animal_ID, ReminderDate = @ReminderDate, Note = @Note
    WHERE Reminder_ID = @Reminder_ID;
END
GO

CREATE PROCEDURE dbo.InsertAnimalColourMapping
    @AnimalColourMapping_ID nvarchar(50), @Colour_ID nvarchar(50), @AnimalType_ID nvarchar(50), @IsActive bit
AS
BEGIN
    INSERT INTO AnimalColourMapping (AnimalColourMapping_ID, Colour_ID, AnimalType_ID, IsActive)
    VALUES (@AnimalColourMapping_ID, @Colour_ID, @AnimalType_ID, @IsActive);
END
GO

-- No mapping ID is sent: the mapping is the one of this colour and animal type.
CREATE PROCEDURE dbo.UpdateAnimalColourMapping
    @Colour_ID nvarchar(50), @AnimalType_ID nvarchar(50), @IsActive bit
AS
BEGIN
    UPDATE AnimalColourMapping SET IsActive = @IsActive WHERE Colour_ID = @Colour_ID AND AnimalType_ID = @AnimalType_ID;
END
GO

CREATE PROCEDURE dbo.InsertAnimalCountForReplication
    @AnimalCount_ID nvarchar(50), @Animal_ID nvarchar(50), @SessionID nvarchar(50), @Location_ID nvarchar(50),
    @OutstandingCount int, @CapturedDate datetime
AS
BEGIN
    INSERT INTO AnimalCount (AnimalCount_ID, Animal_ID, SessionID, Location_ID, OutstandingCount, CapturedDate)
    VALUES (@AnimalCount_ID, @Animal_ID, @SessionID, @Location_ID, @OutstandingCount, @CapturedDate);
END
GO

CREATE PROCEDURE dbo.UpdateAnimalCountForReplication
    @AnimalCount_ID nvarchar(50), @Animal_ID nvarchar(50), @SessionID nvarchar(50), @Location_ID nvarchar(50),
    @OutstandingCount int, @CapturedDate datetime
AS
BEGIN
    UPDATE AnimalCount SET Animal_ID = @Animal_ID, SessionID = @SessionID, Location_ID = @Location_ID,
           OutstandingCount = @OutstandingCount, CapturedDate = @CapturedDate
    WHERE AnimalCount_ID = @AnimalCount_ID;
END
GO

CREATE PROCEDURE dbo.InsertTreatmentAdministratorForReplication
    @Admin_ID nvarchar(50), @Type nvarchar(255), @IsActive bit
AS
BEGIN
    INSERT INTO TreatmentAdministrator (Admin_ID, Type, IsActive) VALUES (@Admin_ID, @Type, @IsActive);
END
GO

CREATE PROCEDURE dbo.UpdateTreatmentAdministratorForReplication
    @Admin_ID nvarchar(50), @Type nvarchar(255), @IsActive bit
AS
BEGIN
    UPDATE TreatmentAdministrator SET Type = @Type, IsActive = @IsActive WHERE Admin_ID = @Admin_ID;
END
GO

-- Breeding --------------------------------------------------------------------------------------------------------

-- Values the code leaves out ('' IDs, unset dates) are stored as NULL; BreedingDays is left out when 0.
CREATE PROCEDURE dbo.UpdateBreeding
    @Breeding_ID nvarchar(50), @Location_ID nvarchar(50), @BreedingType_ID nvarchar(50),
    @Animal_ID nvarchar(50) = NULL, @Dam_ID nvarchar(50) = NULL, @Sire_ID nvarchar(50) = NULL,
    @InsaminationID nvarchar(50) = NULL, @BreedingDate datetime = NULL, @SeasonStartDate datetime = NULL,
    @SeasonEndDate datetime = NULL, @BreedingDays int = 0, @AnimalStartDate datetime = NULL, @AnimalEndDate datetime = NULL
AS
BEGIN
    UPDATE Breeding SET Animal_ID = @Animal_ID, Dam_ID = @Dam_ID, Sire_ID = @Sire_ID, InsaminationID = @InsaminationID,
           Location_ID = @Location_ID, BreedingType_ID = @BreedingType_ID, BreedingDate = @BreedingDate,
           SeasonStartDate = @SeasonStartDate, SeasonEndDate = @SeasonEndDate, BreedingDays = @BreedingDays,
           AnimalStartDate = @AnimalStartDate, AnimalEndDate = @AnimalEndDate
    WHERE Breeding_ID = @Breeding_ID;
END
GO

CREATE PROCEDURE dbo.InsertBreedingType
    @BreedingType_ID nvarchar(50), @BreedType nvarchar(255), @IsActive bit
AS
BEGIN
    INSERT INTO BreedingType (BreedingType_ID, BreedType, IsActive) VALUES (@BreedingType_ID, @BreedType, @IsActive);
END
GO

CREATE PROCEDURE dbo.UpdateBreedingType
    @BreedingType_ID nvarchar(50), @BreedType nvarchar(255), @IsActive bit
AS
BEGIN
    UPDATE BreedingType SET BreedType = @BreedType, IsActive = @IsActive WHERE BreedingType_ID = @BreedingType_ID;
END
GO

-- Calendar, calendar animals, consultants -----------------------------------------------------------------------------

CREATE PROCEDURE dbo.InsertCalendarReminderForReplication
    @CalendarReminder_ID nvarchar(50), @CalendarReminder nvarchar(255), @IsActive bit
AS
BEGIN
    INSERT INTO CalendarReminder (CalendarReminder_ID, CalendarReminder, IsActive)
    VALUES (@CalendarReminder_ID, @CalendarReminder, @IsActive);
END
GO

CREATE PROCEDURE dbo.UpdateCalendarReminderForReplication
    @CalendarReminder_ID nvarchar(50), @CalendarReminder nvarchar(255), @IsActive bit
AS
BEGIN
    UPDATE CalendarReminder SET CalendarReminder = @CalendarReminder, IsActive = @IsActive
    WHERE CalendarReminder_ID = @CalendarReminder_ID;
END
GO

-- @CalendarDate comes as text.
CREATE PROCEDURE dbo.InsertCalendarForReplication
    @Calendar_ID nvarchar(50), @Owner_ID nvarchar(50), @CalendarReminder_ID nvarchar(50), @CalendarDate nvarchar(50),
    @Comments nvarchar(max) = NULL, @TreatmentType_ID nvarchar(50) = NULL, @Medicine nvarchar(255) = NULL,
    @IsActive bit = NULL, @Consultant_ID nvarchar(50) = NULL, @ConsultantCC nvarchar(255) = NULL
AS
BEGIN
    INSERT INTO Calendar (Calendar_ID, Owner_ID, CalendarReminder_ID, CalendarDate, Comments, TreatmentType_ID, Medicine,
                          IsActive, Consultant_ID, ConsultantCC)
    VALUES (@Calendar_ID, @Owner_ID, @CalendarReminder_ID, CAST(NULLIF(@CalendarDate, '') AS datetime), @Comments,
            @TreatmentType_ID, @Medicine, @IsActive, @Consultant_ID, @ConsultantCC);
END
GO

CREATE PROCEDURE dbo.UpdateCalendarForReplication
    @Calendar_ID nvarchar(50), @Owner_ID nvarchar(50), @CalendarReminder_ID nvarchar(50), @CalendarDate nvarchar(50),
    @Comments nvarchar(max) = NULL, @TreatmentType_ID nvarchar(50) = NULL, @Medicine nvarchar(255) = NULL,
    @IsActive bit = NULL, @Consultant_ID nvarchar(50) = NULL, @ConsultantCC nvarchar(255) = NULL
AS
BEGIN
    UPDATE Calendar SET Owner_ID = @Owner_ID, CalendarReminder_ID = @CalendarReminder_ID,
           CalendarDate = CAST(NULLIF(@CalendarDate, '') AS datetime), Comments = @Comments, TreatmentType_ID = @TreatmentType_ID,
           Medicine = @Medicine, IsActive = @IsActive, Consultant_ID = @Consultant_ID, ConsultantCC = @ConsultantCC
    WHERE Calendar_ID = @Calendar_ID;
END
GO

CREATE PROCEDURE dbo.UpdateCalendarAnimals
    @CalendarAnimals_ID nvarchar(50), @Calendar_ID nvarchar(50), @Animal_ID nvarchar(50) = NULL, @Location_ID nvarchar(50) = NULL
AS
BEGIN
    UPDATE CalendarAnimals SET Calendar_ID = @Calendar_ID, Animal_ID = @Animal_ID, Location_ID = @Location_ID
    WHERE CalendarAnimals_ID = @CalendarAnimals_ID;
END
GO

CREATE PROCEDURE dbo.InsertConsultantsForReplication
    @Consultant_ID nvarchar(50), @Owner_ID nvarchar(50), @Admin_ID nvarchar(50), @VetID nvarchar(50),
    @VetPractise nvarchar(255), @Description nvarchar(255), @Address1 nvarchar(255), @Address2 nvarchar(255),
    @Address3 nvarchar(255), @City nvarchar(255), @AreaCode nvarchar(255), @Country nvarchar(255), @Province nvarchar(255),
    @VetDistrict nvarchar(255), @IDNo nvarchar(255), @PhoneWork nvarchar(255), @Fax nvarchar(255), @PhoneHome nvarchar(255),
    @PhoneMobile nvarchar(255), @Email nvarchar(255), @UpdateDate datetime
AS
BEGIN
    INSERT INTO Consultants (Consultant_ID, Owner_ID, Admin_ID, VetID, VetPractise, Description, Address1, Address2, Address3,
                             City, AreaCode, Country, Province, VetDistrict, IDNo, PhoneWork, Fax, PhoneHome, PhoneMobile, Email,
                             UpdateDate)
    VALUES (@Consultant_ID, @Owner_ID, @Admin_ID, @VetID, @VetPractise, @Description, @Address1, @Address2, @Address3,
            @City, @AreaCode, @Country, @Province, @VetDistrict, @IDNo, @PhoneWork, @Fax, @PhoneHome, @PhoneMobile, @Email,
            @UpdateDate);
END
GO

CREATE PROCEDURE dbo.UpdateConsultantsForReplication
    @Consultant_ID nvarchar(50), @Owner_ID nvarchar(50), @Admin_ID nvarchar(50), @VetID nvarchar(50),
    @VetPractise nvarchar(255), @Description nvarchar(255), @Address1 nvarchar(255), @Address2 nvarchar(255),
    @Address3 nvarchar(255), @City nvarchar(255), @AreaCode nvarchar(255), @Country nvarchar(255), @Province nvarchar(255),
    @VetDistrict nvarchar(255), @IDNo nvarchar(255), @PhoneWork nvarchar(255), @Fax nvarchar(255), @PhoneHome nvarchar(255),
    @PhoneMobile nvarchar(255), @Email nvarchar(255), @UpdateDate datetime
AS
BEGIN
    UPDATE Consultants SET Owner_ID = @Owner_ID, Admin_ID = @Admin_ID, VetID = @VetID, VetPractise = @VetPractise,
           Description = @Description, Address1 = @Address1, Address2 = @Address2, Address3 = @Address3, City = @City,
           AreaCode = @AreaCode, Country = @Country, Province = @Province, VetDistrict = @VetDistrict, IDNo = @IDNo,
           PhoneWork = @PhoneWork, Fax = @Fax, PhoneHome = @PhoneHome, PhoneMobile = @PhoneMobile, Email = @Email,
           UpdateDate = @UpdateDate
    WHERE Consultant_ID = @Consultant_ID;
END
GO

-- Lookups ---------------------------------------------------------------------------------------------------------

CREATE PROCEDURE dbo.InsertAnimalColourForReplication
    @Colour_ID nvarchar(50), @Type nvarchar(255), @IsActive bit
AS
BEGIN
    INSERT INTO AnimalColour (Colour_ID, Type, IsActive) VALUES (@Colour_ID, @Type, @IsActive);
END
GO

CREATE PROCEDURE dbo.UpdateAnimalColourForReplication
    @Colour_ID nvarchar(50), @Type nvarchar(255), @IsActive bit
AS
BEGIN
    UPDATE AnimalColour SET Type = @Type, IsActive = @IsActive WHERE Colour_ID = @Colour_ID;
END
GO

CREATE PROCEDURE dbo.InsertClassificationForReplication
    @Classification_ID nvarchar(50), @Type nvarchar(255), @IsActive bit
AS
BEGIN
    INSERT INTO AnimalClassification (Classification_ID, Type, IsActive) VALUES (@Classification_ID, @Type, @IsActive);
END
GO

CREATE PROCEDURE dbo.UpdateClassificationForReplication
    @Classification_ID nvarchar(50), @Type nvarchar(255), @IsActive bit
AS
BEGIN
    UPDATE AnimalClassification SET Type = @Type, IsActive = @IsActive WHERE Classification_ID = @Classification_ID;
END
GO

CREATE PROCEDURE dbo.InsertAnimalExtraForReplication
    @Specific_ID nvarchar(50), @AnimalType_ID nvarchar(50), @Description nvarchar(255), @ValidationType nvarchar(255),
    @Topic_ID nvarchar(50), @IsActive bit
AS
BEGIN
    INSERT INTO AnimalExtra (Specific_ID, AnimalType_ID, Description, ValidationType, Topic_ID, IsActive)
    VALUES (@Specific_ID, @AnimalType_ID, @Description, @ValidationType, @Topic_ID, @IsActive);
END
GO

CREATE PROCEDURE dbo.UpdateAnimalExtraForReplication
    @Specific_ID nvarchar(50), @AnimalType_ID nvarchar(50), @Description nvarchar(255), @ValidationType nvarchar(255),
    @Topic_ID nvarchar(50), @IsActive bit
AS
BEGIN
    UPDATE AnimalExtra SET AnimalType_ID = @AnimalType_ID, Description = @Description, ValidationType = @ValidationType,
           Topic_ID = @Topic_ID, IsActive = @IsActive
    WHERE Specific_ID = @Specific_ID;
END
GO

CREATE PROCEDURE dbo.InsertAnimalStatusForReplication
    @AnimalStatus_ID nvarchar(50), @Type nvarchar(255), @IsActive bit
AS
BEGIN
    INSERT INTO AnimalStatus (AnimalStatus_ID, Type, IsActive) VALUES (@AnimalStatus_ID, @Type, @IsActive);
END
GO

CREATE PROCEDURE dbo.UpdateAnimalStatusForReplication
    @AnimalStatus_ID nvarchar(50), @Type nvarchar(255), @IsActive bit
AS
BEGIN
    UPDATE AnimalStatus SET Type = @Type, IsActive = @IsActive WHERE AnimalStatus_ID = @AnimalStatus_ID;
END
GO

CREATE PROCEDURE dbo.InsertAnimalTypeForReplication
    @AnimalType_ID nvarchar(50), @Parent_ID nvarchar(50), @Description nvarchar(255), @IsActive bit, @AnimalGroup_ID nvarchar(50)
AS
BEGIN
    INSERT INTO AnimalType (AnimalType_ID, Parent_ID, Description, IsActive, AnimalGroup_ID)
    VALUES (@AnimalType_ID, NULLIF(@Parent_ID, ''), @Description, @IsActive, @AnimalGroup_ID);
END
GO

CREATE PROCEDURE dbo.UpdateAnimalTypeForReplication
    @AnimalType_ID nvarchar(50), @Parent_ID nvarchar(50), @Description nvarchar(255), @IsActive bit, @AnimalGroup_ID nvarchar(50)
AS
BEGIN
    UPDATE AnimalType SET Parent_ID = NULLIF(@Parent_ID, ''), Description = @Description, IsActive = @IsActive,
           AnimalGroup_ID = @AnimalGroup_ID
    WHERE AnimalType_ID = @AnimalType_ID;
END
GO

CREATE PROCEDURE dbo.InsertCityForReplication
    @UCID nvarchar(50), @City nvarchar(255), @Country nvarchar(255), @Province nvarchar(255), @District nvarchar(255), @IsActive bit
AS
BEGIN
    INSERT INTO Cities (UCID, City, Country, Province, District, IsActive)
    VALUES (@UCID, @City, @Country, @Province, @District, @IsActive);
END
GO

-- Tried first: its row count (0 = not stored yet) tells the caller to insert.
CREATE PROCEDURE dbo.UpdateCityForReplication
    @UCID nvarchar(50), @City nvarchar(255), @Country nvarchar(255), @Province nvarchar(255), @District nvarchar(255), @IsActive bit
AS
BEGIN
    UPDATE Cities SET City = @City, Country = @Country, Province = @Province, District = @District, IsActive = @IsActive
    WHERE UCID = @UCID;
END
GO

CREATE PROCEDURE dbo.InsertCountryForReplication
    @URID nvarchar(50), @Country nvarchar(255), @PhoneCode nvarchar(50), @IsActive bit
AS
BEGIN
    INSERT INTO Countries (URID, Country, PhoneCode, IsActive) VALUES (@URID, @Country, @PhoneCode, @IsActive);
END
GO

-- Tried first: its row count (0 = not stored yet) tells the caller to insert.
CREATE PROCEDURE dbo.UpdateCountryForReplication
    @URID nvarchar(50), @Country nvarchar(255), @PhoneCode nvarchar(50), @IsActive bit
AS
BEGIN
    UPDATE Countries SET Country = @Country, PhoneCode = @PhoneCode, IsActive = @IsActive WHERE URID = @URID;
END
GO

CREATE PROCEDURE dbo.InsertDiseaseForReplication
    @Disease_ID nvarchar(50), @Type nvarchar(255), @DiseaseType_ID nvarchar(50), @IsActive bit
AS
BEGIN
    INSERT INTO Disease (Disease_ID, Type, DiseaseType_ID, IsActive) VALUES (@Disease_ID, @Type, @DiseaseType_ID, @IsActive);
END
GO

CREATE PROCEDURE dbo.UpdateDiseaseForReplication
    @Disease_ID nvarchar(50), @Type nvarchar(255), @DiseaseType_ID nvarchar(50), @IsActive bit
AS
BEGIN
    UPDATE Disease SET Type = @Type, DiseaseType_ID = @DiseaseType_ID, IsActive = @IsActive WHERE Disease_ID = @Disease_ID;
END
GO

CREATE PROCEDURE dbo.InsertDiseaseTypeForReplication
    @DiseaseType_ID nvarchar(50), @Type nvarchar(255), @IsActive bit
AS
BEGIN
    INSERT INTO DiseaseType (DiseaseType_ID, Type, IsActive) VALUES (@DiseaseType_ID, @Type, @IsActive);
END
GO

CREATE PROCEDURE dbo.UpdateDiseaseTypeForReplication
    @DiseaseType_ID nvarchar(50), @Type nvarchar(255), @IsActive bit
AS
BEGIN
    UPDATE DiseaseType SET Type = @Type, IsActive = @IsActive WHERE DiseaseType_ID = @DiseaseType_ID;
END
GO

CREATE PROCEDURE dbo.InsertDistrictForReplication
    @URID nvarchar(50), @Districts nvarchar(255), @PhoneCode nvarchar(50), @Country nvarchar(255), @Country_ID nvarchar(50),
    @Province_ID nvarchar(50), @IsActive bit
AS
BEGIN
    INSERT INTO Districts (URID, Districts, PhoneCode, Country, Country_ID, Province_ID, IsActive)
    VALUES (@URID, @Districts, @PhoneCode, @Country, @Country_ID, @Province_ID, @IsActive);
END
GO

-- Tried first: its row count (0 = not stored yet) tells the caller to insert.
CREATE PROCEDURE dbo.UpdateDistrictForReplication
    @URID nvarchar(50), @Districts nvarchar(255), @Country nvarchar(255), @PhoneCode nvarchar(50), @Country_ID nvarchar(50),
    @Province_ID nvarchar(50), @IsActive bit
AS
BEGIN
    UPDATE Districts SET Districts = @Districts, Country = @Country, PhoneCode = @PhoneCode, Country_ID = @Country_ID,
           Province_ID = @Province_ID, IsActive = @IsActive
    WHERE URID = @URID;
END
GO

-- @ProductImage is zero-length when the package has no image.
CREATE PROCEDURE dbo.InsertMedicineForReplication
    @Medicine_ID nvarchar(50), @ProductName nvarchar(255), @ProductImage varbinary(max), @Description nvarchar(max),
    @TreatmentType_ID nvarchar(50), @Brand nvarchar(255), @IsActive bit,
    @MeatWithdrawal decimal(18,2) = NULL, @MilkWithdrawal decimal(18,2) = NULL
AS
BEGIN
    INSERT INTO Medicine (Medicine_ID, ProductName, ProductImage, Description, TreatmentType_ID, Brand, IsActive, MeatWithdrawal,
                          MilkWithdrawal)
    VALUES (@Medicine_ID, @ProductName, @ProductImage, @Description, @TreatmentType_ID, @Brand, @IsActive, @MeatWithdrawal,
            @MilkWithdrawal);
END
GO

CREATE PROCEDURE dbo.UpdateMedicineForReplication
    @Medicine_ID nvarchar(50), @ProductName nvarchar(255), @ProductImage varbinary(max), @Description nvarchar(max),
    @TreatmentType_ID nvarchar(50), @Brand nvarchar(255), @IsActive bit,
    @MeatWithdrawal decimal(18,2) = NULL, @MilkWithdrawal decimal(18,2) = NULL
AS
BEGIN
    UPDATE Medicine SET ProductName = @ProductName, ProductImage = @ProductImage, Description = @Description,
           TreatmentType_ID = @TreatmentType_ID, Brand = @Brand, IsActive = @IsActive, MeatWithdrawal = @MeatWithdrawal,
           MilkWithdrawal = @MilkWithdrawal
    WHERE Medicine_ID = @Medicine_ID;
END
GO

CREATE PROCEDURE dbo.InsertDiseaseTestForReplication
    @DiseaseTest_ID nvarchar(50), @DiseaseCode nvarchar(255) = NULL, @Description nvarchar(255) = NULL
AS
BEGIN
    INSERT INTO DiseaseTest (DiseaseTest_ID, DiseaseCode, Description) VALUES (@DiseaseTest_ID, @DiseaseCode, @Description);
END
GO

CREATE PROCEDURE dbo.UpdateDiseaseTestForReplication
    @DiseaseTest_ID nvarchar(50), @DiseaseCode nvarchar(255) = NULL, @Description nvarchar(255) = NULL
AS
BEGIN
    UPDATE DiseaseTest SET DiseaseCode = @DiseaseCode, Description = @Description WHERE DiseaseTest_ID = @DiseaseTest_ID;
END
GO

CREATE PROCEDURE dbo.InsertPregnancyDays
    @PregnancyDays_ID nvarchar(50), @AnimalType_ID nvarchar(50), @PregnancyDays int
AS
BEGIN
    INSERT INTO PregnancyDays (PregnancyDays_ID, AnimalType_ID, PregnancyDays) VALUES (@PregnancyDays_ID, @AnimalType_ID, @PregnancyDays);
END
GO

CREATE PROCEDURE dbo.UpdatePregnancyDays
    @PregnancyDays_ID nvarchar(50), @AnimalType_ID nvarchar(50), @PregnancyDays int
AS
BEGIN
    UPDATE PregnancyDays SET AnimalType_ID = @AnimalType_ID, PregnancyDays = @PregnancyDays WHERE PregnancyDays_ID = @PregnancyDays_ID;
END
GO

CREATE PROCEDURE dbo.InsertProvinceForReplication
    @Province_ID nvarchar(50), @Province nvarchar(255), @Country nvarchar(255), @IsActive bit
AS
BEGIN
    INSERT INTO Provinces (Province_ID, Province, Country, IsActive) VALUES (@Province_ID, @Province, @Country, @IsActive);
END
GO

-- Tried first: its row count (0 = not stored yet) tells the caller to insert.
CREATE PROCEDURE dbo.UpdateProvinceForReplication
    @Province_ID nvarchar(50), @Province nvarchar(255), @Country nvarchar(255), @IsActive bit
AS
BEGIN
    UPDATE Provinces SET Province = @Province, Country = @Country, IsActive = @IsActive WHERE Province_ID = @Province_ID;
END
GO

-- @ReplacementDate comes as text.
CREATE PROCEDURE dbo.InsertReplacementTagForReplication
    @ReplacementTag_ID nvarchar(50), @Animal_ID nvarchar(50), @OldHRTag nvarchar(255), @NewHRTag nvarchar(255),
    @Notes nvarchar(max), @OldIFCode nvarchar(255) = NULL, @NewIFCode nvarchar(255) = NULL, @OldRFIDNo nvarchar(255) = NULL,
    @NewRFIDNo nvarchar(255) = NULL, @ReplacementDate nvarchar(50) = NULL
AS
BEGIN
    INSERT INTO ReplacementTag (ReplacementTag_ID, Animal_ID, OldHRTag, OldIFCode, NewHRTag, NewIFCode, Notes, ReplacementDate,
                                OldRFIDNo, NewRFIDNo)
    VALUES (@ReplacementTag_ID, @Animal_ID, @OldHRTag, @OldIFCode, @NewHRTag, @NewIFCode, @Notes,
            CAST(NULLIF(@ReplacementDate, '') AS datetime), @OldRFIDNo, @NewRFIDNo);
END
GO

CREATE PROCEDURE dbo.UpdateReplacementTagForReplication
    @ReplacementTag_ID nvarchar(50), @Animal_ID nvarchar(50), @OldHRTag nvarchar(255), @NewHRTag nvarchar(255),
    @Notes nvarchar(max), @OldIFCode nvarchar(255) = NULL, @NewIFCode nvarchar(255) = NULL, @OldRFIDNo nvarchar(255) = NULL,
    @NewRFIDNo nvarchar(255) = NULL, @ReplacementDate nvarchar(50) = NULL
AS
BEGIN
    UPDATE ReplacementTag SET Animal_ID = @Animal_ID, OldHRTag = @OldHRTag, OldIFCode = @OldIFCode, NewHRTag = @NewHRTag,
           NewIFCode = @NewIFCode, Notes = @Notes, ReplacementDate = CAST(NULLIF(@ReplacementDate, '') AS datetime),
           OldRFIDNo = @OldRFIDNo, NewRFIDNo = @NewRFIDNo
    WHERE ReplacementTag_ID = @ReplacementTag_ID;
END
GO

CREATE PROCEDURE dbo.InsertTreatmentProcedureForReplication
    @Procedure_ID nvarchar(50), @Type nvarchar(255), @IsActive bit
AS
BEGIN
    INSERT INTO TreatmentProcedure (Procedure_ID, Type, IsActive) VALUES (@Procedure_ID, @Type, @IsActive);
END
GO

CREATE PROCEDURE dbo.UpdateTreatmentProcedureForReplication
    @Procedure_ID nvarchar(50), @Type nvarchar(255), @IsActive bit
AS
BEGIN
    UPDATE TreatmentProcedure SET Type = @Type, IsActive = @IsActive WHERE Procedure_ID = @Procedure_ID;
END
GO

CREATE PROCEDURE dbo.InsertTreatmentProductForReplication
    @TreatmentProduct_ID nvarchar(50), @MedicalTreatmentType_ID nvarchar(50), @Medicine_ID nvarchar(50), @IsActive bit
AS
BEGIN
    INSERT INTO TreatmentProduct (TreatmentProduct_ID, MedicalTreatmentType_ID, Medicine_ID, IsActive)
    VALUES (@TreatmentProduct_ID, @MedicalTreatmentType_ID, @Medicine_ID, @IsActive);
END
GO

CREATE PROCEDURE dbo.UpdateTreatmentProductForReplication
    @TreatmentProduct_ID nvarchar(50), @MedicalTreatmentType_ID nvarchar(50), @Medicine_ID nvarchar(50), @IsActive bit
AS
BEGIN
    UPDATE TreatmentProduct SET MedicalTreatmentType_ID = @MedicalTreatmentType_ID, Medicine_ID = @Medicine_ID, IsActive = @IsActive
    WHERE TreatmentProduct_ID = @TreatmentProduct_ID;
END
GO

CREATE PROCEDURE dbo.InsertTreatmentTypeForReplication
    @TreatmentType_ID nvarchar(50), @Type nvarchar(255), @IsActive bit
AS
BEGIN
    INSERT INTO TreatmentType (TreatmentType_ID, Type, IsActive) VALUES (@TreatmentType_ID, @Type, @IsActive);
END
GO

CREATE PROCEDURE dbo.UpdateTreatmentTypeForReplication
    @TreatmentType_ID nvarchar(50), @Type nvarchar(255), @IsActive bit
AS
BEGIN
    UPDATE TreatmentType SET Type = @Type, IsActive = @IsActive WHERE TreatmentType_ID = @TreatmentType_ID;
END
GO

CREATE PROCEDURE dbo.UpdateWeightGroup
    @WeightGroup_ID nvarchar(50), @WeightFrom decimal(18,2), @WeightTo decimal(18,2), @Owner_ID nvarchar(50)
AS
BEGIN
    UPDATE WeightGroups SET WeightFrom = @WeightFrom, WeightTo = @WeightTo, Owner_ID = @Owner_ID WHERE WeightGroup_ID = @WeightGroup_ID;
END
GO

-- @IsNotifiable and @IsActive come as 'True'/'False'.
CREATE PROCEDURE dbo.InsertMedicalTreatmentTypeForReplication
    @MedicalTreatmentType_ID nvarchar(50), @TreatmentName nvarchar(255), @TreatmentType_ID nvarchar(50),
    @Description nvarchar(max), @SpecialNotes nvarchar(max), @IsNotifiable bit, @IsActive bit
AS
BEGIN
    INSERT INTO MedicalTreatmentType (MedicalTreatmentType_ID, TreatmentName, TreatmentType_ID, Description, SpecialNotes,
                                      IsNotifiable, IsActive)
    VALUES (@MedicalTreatmentType_ID, @TreatmentName, @TreatmentType_ID, @Description, @SpecialNotes, @IsNotifiable, @IsActive);
END
GO

CREATE PROCEDURE dbo.UpdateMedicalTreatmentTypeForReplication
    @MedicalTreatmentType_ID nvarchar(50), @TreatmentName nvarchar(255), @TreatmentType_ID nvarchar(50),
    @Description nvarchar(max), @SpecialNotes nvarchar(max), @IsNotifiable bit, @IsActive bit
AS
BEGIN
    UPDATE MedicalTreatmentType SET TreatmentName = @TreatmentName, TreatmentType_ID = @TreatmentType_ID,
           Description = @Description, SpecialNotes = @SpecialNotes, IsNotifiable = @IsNotifiable, IsActive = @IsActive
    WHERE MedicalTreatmentType_ID = @MedicalTreatmentType_ID;
END
GO

-- Location types and dispatch locations: the key comes as @DispatchLocation_ID, @IsActive as 'True'/'False'.
CREATE PROCEDURE dbo.InsertLocationTypesForReplication
    @DispatchLocation_ID nvarchar(50), @Type nvarchar(255), @IsActive bit
AS
BEGIN
    INSERT INTO LocationTypes (LocationType_ID, Type, IsActive) VALUES (@DispatchLocation_ID, @Type, @IsActive);
END
GO

CREATE PROCEDURE dbo.UpdateLocationTypesForReplication
    @DispatchLocation_ID nvarchar(50), @Type nvarchar(255), @IsActive bit
AS
BEGIN
    UPDATE LocationTypes SET Type = @Type, IsActive = @IsActive WHERE LocationType_ID = @DispatchLocation_ID;
END
GO

CREATE PROCEDURE dbo.InsertPolicySupplier
    @PolicySupplier_ID nvarchar(50), @PolicySupplier nvarchar(255), @IsActive bit = NULL
AS
BEGIN
    INSERT INTO PolicySuppliers (PolicySupplier_ID, PolicySupplier, IsActive) VALUES (@PolicySupplier_ID, @PolicySupplier, @IsActive);
END
GO

CREATE PROCEDURE dbo.UpdatePolicySupplier
    @PolicySupplier_ID nvarchar(50), @PolicySupplier nvarchar(255), @IsActive bit = NULL
AS
BEGIN
    UPDATE PolicySuppliers SET PolicySupplier = @PolicySupplier, IsActive = @IsActive WHERE PolicySupplier_ID = @PolicySupplier_ID;
END
GO

-- Upload package (UploadRepo) -------------------------------------------------------------------------------------
-- Owner data not uploaded yet (Replicated NULL or 0; the Mark…AsSynchronised methods set 1). Breeding, replacement
-- tags, calendar, calendar animals and consultants go by UpdateDate instead (NULL counts as changed now).

CREATE PROCEDURE dbo.GetAllOwnersForUpload
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM Owner WHERE Owner_ID = @Owner_ID AND ISNULL(Replicated, 0) = 0;
END
GO

-- LocationRepo.SaveLocation(DataRow) casts these text columns to string: '' for NULL.
CREATE PROCEDURE dbo.GetAllLocationsForUpload
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT Location_ID, ParentLocation_ID, Owner_ID, LicenceTypeID, ISNULL(Description, '') AS Description,
           ISNULL(Registration, '') AS Registration, ISNULL(Address1, '') AS Address1, ISNULL(Address2, '') AS Address2,
           ISNULL(Address3, '') AS Address3, ISNULL(City, '') AS City, ISNULL(AreaCode, '') AS AreaCode,
           ISNULL(Country, '') AS Country, ISNULL(Province, '') AS Province, ISNULL(VetDistrict, '') AS VetDistrict,
           ISNULL(Latitude, '') AS Latitude, ISNULL(Longitude, '') AS Longitude, ISNULL(SupplierType, '') AS SupplierType,
           ISNULL(IDNo, '') AS IDNo, ISNULL(PhoneWork, '') AS PhoneWork, ISNULL(Fax, '') AS Fax, ISNULL(PhoneHome, '') AS PhoneHome,
           ISNULL(PhoneMobile, '') AS PhoneMobile, ISNULL(Email, '') AS Email, IsSupplier, IsDispatch,
           ISNULL(DispatchLocation_ID, '') AS DispatchLocation_ID, IsBreedingGroup, RequiredWeight,
           ISNULL(CustomerNumber, '') AS CustomerNumber, ISNULL(PastelNumber, '') AS PastelNumber, IDNo_CRP, Email_CRP,
           Address1_CRP, Address2_CRP, Address3_CRP, ISNULL(AnimalGroup_ID, '') AS AnimalGroup_ID,
           ISNULL(VATNumber, '') AS VATNumber, ISNULL(FarmCode, '') AS FarmCode, IsActive, UpdateDate, Replicated
    FROM Location
    WHERE Owner_ID = @Owner_ID AND ISNULL(Replicated, 0) = 0;
END
GO

-- Births of the owner's dams.
CREATE PROCEDURE dbo.GetAllBirthForUpload
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT b.* FROM Birth b INNER JOIN Animal a ON b.Dam_ID = a.Animal_ID
    WHERE a.Owner_ID = @Owner_ID AND ISNULL(b.Replicated, 0) = 0;
END
GO

-- AnimalRepo.ImportAnimal reads the percentages as text and the type, classification and status without NULL checks.
CREATE PROCEDURE dbo.GetAllAnimalsForUpload
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT Animal_ID, CapturedDateTime, Owner_ID, ISNULL(AnimalType_ID, '') AS AnimalType_ID,
           ISNULL(Classification, '') AS Classification, AnimalStatus, StatusChangeDate, StatusDescription, Location_ID,
           Paddock_ID, BirthDate, AnimalGender, OtherTag_ID, BrandingNumber, EarTattoo, HRTagNumber, IFSCode, UAID, AnimalRegNo,
           DNANumber, Weight, DispatchReferenceNo, Note, SupplierOrigin, RFIDNo, LIDCATLibraryNo, LIDCATAdministrator,
           PurchaseDate, Colour, WoolFibreThickness, AuthorizationNo, OriginExportRegNo, DestExportRegNo, BirdAge, NCDCertNo,
           Microchip, Birth_ID, Birth_of, Standing_Days, InactiveDate, BreedersCertificate, PolicySupplier, PolicyNumber,
           CAST(PregnancyPercentage AS nvarchar(50)) AS PregnancyPercentage, CAST(BirthPercentage AS nvarchar(50)) AS BirthPercentage,
           SecondaryTag, AnimalImage, AnimalCertificate, CertificateType, TaggerName, CaseNumber, UpdateDate, Replicated
    FROM Animal
    WHERE Owner_ID = @Owner_ID AND ISNULL(Replicated, 0) = 0;
END
GO

CREATE PROCEDURE dbo.GetAllDispatchHistoryForUpload
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM DispatchHistory WHERE Owner_ID = @Owner_ID AND ISNULL(Replicated, 0) = 0;
END
GO

CREATE PROCEDURE dbo.GetAllDispatchHistoryMessage
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM DispatchHistoryMessage WHERE Owner_ID = @Owner_ID AND ISNULL(Replicated, 0) = 0;
END
GO

CREATE PROCEDURE dbo.GetAllAnimalTreatmentsForUpload
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT t.* FROM AnimalTreatment t INNER JOIN Animal a ON t.Animal_ID = a.Animal_ID
    WHERE a.Owner_ID = @Owner_ID AND ISNULL(t.Replicated, 0) = 0;
END
GO

CREATE PROCEDURE dbo.GetAllAnimalDiseaseHistoryForUpload
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT h.* FROM AnimalDiseaseHistory h INNER JOIN Animal a ON h.Animal_ID = a.Animal_ID
    WHERE a.Owner_ID = @Owner_ID AND ISNULL(h.Replicated, 0) = 0;
END
GO

CREATE PROCEDURE dbo.GetAllWeighingForUpload
    @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT w.* FROM Weighing w INNER JOIN Animal a ON w.Animal_ID = a.Animal_ID
    WHERE a.Owner_ID = @Owner_ID AND ISNULL(w.Replicated, 0) = 0;
END
GO

-- Breeding rows of the owner's breeding groups.
CREATE PROCEDURE dbo.GetAllBreedingForUpload
    @Owner_ID nvarchar(50) = NULL, @LastUpdateDate datetime = NULL
AS
BEGIN
    SELECT b.* FROM Breeding b INNER JOIN Location l ON b.Location_ID = l.Location_ID
    WHERE l.Owner_ID = @Owner_ID AND ISNULL(b.UpdateDate, GETDATE()) >= @LastUpdateDate;
END
GO

CREATE PROCEDURE dbo.GetAllReplacementTagsForUpload
    @LastUpdateDate datetime = NULL, @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT r.* FROM ReplacementTag r INNER JOIN Animal a ON r.Animal_ID = a.Animal_ID
    WHERE a.Owner_ID = @Owner_ID AND ISNULL(r.UpdateDate, GETDATE()) >= @LastUpdateDate;
END
GO

CREATE PROCEDURE dbo.GetAllCalendarForUpload
    @LastUpdateDate datetime = NULL, @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM Calendar WHERE Owner_ID = @Owner_ID AND ISNULL(UpdateDate, GETDATE()) >= @LastUpdateDate;
END
GO

CREATE PROCEDURE dbo.GetAllCalendarAnimalsForUpload
    @LastUpdateDate datetime = NULL, @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT ca.* FROM CalendarAnimals ca INNER JOIN Calendar c ON ca.Calendar_ID = c.Calendar_ID
    WHERE c.Owner_ID = @Owner_ID AND ISNULL(ca.UpdateDate, GETDATE()) >= @LastUpdateDate;
END
GO

CREATE PROCEDURE dbo.GetAllConsultantsForUpload
    @LastUpdateDate datetime = NULL, @Owner_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT * FROM Consultants WHERE Owner_ID = @Owner_ID AND ISNULL(UpdateDate, GETDATE()) >= @LastUpdateDate;
END
GO
