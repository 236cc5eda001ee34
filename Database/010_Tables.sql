-- Tables of the PelbeRo database (schema dbo): every column the code reads or writes.
-- IDs are nvarchar(50) (GUID text or short lookup codes), other text nvarchar(255) or nvarchar(max),
-- weights, money and percentages decimal(18,2), average daily gains decimal(18,4).
-- No foreign key constraints: replication packages arrive in any order and '' stands for "none".

-- Animals, owners, locations, births and breeding

CREATE TABLE dbo.Owner (
    Owner_ID nvarchar(50) NOT NULL PRIMARY KEY,
    OwnerType nvarchar(255) NULL,
    OwnerName nvarchar(max) NULL,
    ContactPerson nvarchar(255) NULL,
    IDNumber nvarchar(max) NULL,
    WorkPhone nvarchar(255) NULL,
    HomePhone nvarchar(255) NULL,
    FaxNumber nvarchar(255) NULL,
    MobilePhone nvarchar(255) NULL,
    EmailAddress nvarchar(max) NULL,
    CompanyRegNo nvarchar(255) NULL,
    VatNumber nvarchar(255) NULL,
    Address1 nvarchar(max) NULL,
    Address2 nvarchar(max) NULL,
    Address3 nvarchar(max) NULL,
    City nvarchar(255) NULL,
    AreaCode nvarchar(255) NULL,
    Country nvarchar(255) NULL,
    Province nvarchar(255) NULL,
    VetDistrict nvarchar(255) NULL,
    Username nvarchar(max) NULL,
    Password nvarchar(max) NULL,
    IPAddress nvarchar(255) NULL,
    RegisteredOnline bit NULL,
    ForgotQuestion nvarchar(255) NULL,
    ForgotAnswer nvarchar(255) NULL,
    Replicated int NULL,
    BreedersCertificate nvarchar(255) NULL,
    AssociationNumber nvarchar(255) NULL,
    AssociationId nvarchar(50) NULL,
    DispatchLocation_ID nvarchar(50) NULL,
    FinancialInstitution_ID nvarchar(50) NULL,
    FinancialNumber nvarchar(255) NULL,
    FirstName nvarchar(255) NULL,
    LastName nvarchar(255) NULL
);
GO

CREATE TABLE dbo.Animal (
    Animal_ID nvarchar(50) NOT NULL PRIMARY KEY,
    CapturedDateTime datetime NOT NULL DEFAULT GETDATE(),
    Owner_ID nvarchar(50) NULL,
    AnimalType_ID nvarchar(50) NULL,
    Classification nvarchar(255) NULL,
    AnimalStatus nvarchar(50) NOT NULL,
    StatusChangeDate datetime NULL,
    StatusDescription nvarchar(255) NULL,
    Location_ID nvarchar(50) NULL,
    Paddock_ID nvarchar(50) NULL,
    BirthDate datetime NULL,
    AnimalGender nvarchar(50) NULL,
    OtherTag_ID nvarchar(50) NULL,
    BrandingNumber nvarchar(255) NULL,
    EarTattoo nvarchar(255) NULL,
    HRTagNumber nvarchar(255) NULL,
    IFSCode nvarchar(255) NULL,
    UAID nvarchar(255) NULL,
    AnimalRegNo nvarchar(255) NULL,
    DNANumber nvarchar(255) NULL,
    Weight decimal(18,2) NULL,
    DispatchReferenceNo nvarchar(255) NULL,
    Note nvarchar(max) NULL,
    SupplierOrigin nvarchar(255) NULL,
    RFIDNo nvarchar(255) NULL,
    LIDCATLibraryNo nvarchar(255) NULL,
    LIDCATAdministrator nvarchar(255) NULL,
    PurchaseDate datetime NULL,
    Colour nvarchar(255) NULL,
    WoolFibreThickness nvarchar(255) NULL,
    AuthorizationNo nvarchar(255) NULL,
    OriginExportRegNo nvarchar(255) NULL,
    DestExportRegNo nvarchar(255) NULL,
    BirdAge int NULL,
    NCDCertNo nvarchar(255) NULL,
    Microchip nvarchar(255) NULL,
    Birth_ID nvarchar(50) NULL,
    Birth_of int NULL,
    Standing_Days int NULL,
    InactiveDate datetime NULL,
    BreedersCertificate nvarchar(255) NULL,
    PolicySupplier nvarchar(255) NULL,
    PolicyNumber nvarchar(255) NULL,
    PregnancyPercentage decimal(18,2) NULL,
    BirthPercentage decimal(18,2) NULL,
    SecondaryTag nvarchar(255) NULL,
    AnimalImage varbinary(max) NULL,
    AnimalCertificate varbinary(max) NULL,
    CertificateType nvarchar(255) NULL,
    TaggerName nvarchar(255) NULL,
    CaseNumber nvarchar(255) NULL,
    UpdateDate datetime NULL DEFAULT GETDATE(),
    Replicated int NULL
);
GO

CREATE TABLE dbo.Location (
    Location_ID nvarchar(50) NOT NULL PRIMARY KEY,
    ParentLocation_ID nvarchar(50) NULL,
    Owner_ID nvarchar(50) NULL,
    LicenceTypeID nvarchar(50) NULL,
    Description nvarchar(255) NULL,
    Registration nvarchar(255) NULL,
    Address1 nvarchar(255) NULL,
    Address2 nvarchar(255) NULL,
    Address3 nvarchar(255) NULL,
    City nvarchar(255) NULL,
    AreaCode nvarchar(255) NULL,
    Country nvarchar(255) NULL,
    Province nvarchar(255) NULL,
    VetDistrict nvarchar(255) NULL,
    Latitude nvarchar(255) NULL,
    Longitude nvarchar(255) NULL,
    SupplierType nvarchar(255) NULL,
    IDNo nvarchar(255) NULL,
    PhoneWork nvarchar(255) NULL,
    Fax nvarchar(255) NULL,
    PhoneHome nvarchar(255) NULL,
    PhoneMobile nvarchar(255) NULL,
    Email nvarchar(255) NULL,
    IsSupplier bit NULL,
    IsDispatch bit NULL,
    DispatchLocation_ID nvarchar(50) NULL,
    IsBreedingGroup bit NULL,
    RequiredWeight decimal(18,2) NULL,
    CustomerNumber nvarchar(255) NULL,
    PastelNumber nvarchar(255) NULL,
    IDNo_CRP nvarchar(255) NULL,
    Email_CRP nvarchar(255) NULL,
    Address1_CRP nvarchar(255) NULL,
    Address2_CRP nvarchar(255) NULL,
    Address3_CRP nvarchar(255) NULL,
    AnimalGroup_ID nvarchar(50) NULL,
    VATNumber nvarchar(255) NULL,
    FarmCode nvarchar(255) NULL,
    IsActive bit NULL,
    UpdateDate datetime NULL DEFAULT GETDATE(),
    Replicated int NULL
);
GO

-- GetBirthCount reads Anticipate and Births by ordinal (13 and 14): keep this column order.
CREATE TABLE dbo.Birth (
    Birth_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Dam_ID nvarchar(50) NULL,
    Sire_ID nvarchar(50) NULL,
    ServingDate datetime NULL,
    PDConfirmationDate datetime NULL,
    PDResult bit NULL,
    PDAdminName nvarchar(255) NULL,
    PDAdministrator nvarchar(255) NULL,
    ExpectedBirthDate datetime NULL,
    CancelBirth bit NULL,
    CancelReason nvarchar(255) NULL,
    Replicated int NULL,
    BirthCount int NULL,
    Anticipate int NULL,
    Births int NULL
);
GO

CREATE TABLE dbo.Breeding (
    Breeding_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Animal_ID nvarchar(50) NULL,
    Dam_ID nvarchar(50) NULL,
    Sire_ID nvarchar(50) NULL,
    InsaminationID nvarchar(50) NULL,
    Location_ID nvarchar(50) NULL,
    BreedingType_ID nvarchar(50) NULL,
    BreedingDate datetime NULL,
    SeasonStartDate datetime NULL,
    SeasonEndDate datetime NULL,
    BreedingDays int NULL,
    AnimalStartDate datetime NULL,
    AnimalEndDate datetime NULL,
    UpdateDate datetime NULL DEFAULT GETDATE()
);
GO

CREATE TABLE dbo.BreedingType (
    BreedingType_ID nvarchar(50) NOT NULL PRIMARY KEY,
    BreedType nvarchar(255) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.PregnancyDays (
    PregnancyDays_ID nvarchar(50) NOT NULL PRIMARY KEY,
    AnimalType_ID nvarchar(50) NULL,
    PregnancyDays int NULL
);
GO

-- Animal types and groups, licence types

CREATE TABLE dbo.AnimalGroups (
    AnimalGroup_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Description nvarchar(255) NULL
);
GO

CREATE TABLE dbo.AnimalType (
    AnimalType_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Parent_ID nvarchar(50) NULL,
    Description nvarchar(255) NULL,
    IsActive bit NULL,
    AnimalGroup_ID nvarchar(50) NULL
);
GO

CREATE TABLE dbo.LicenceType (
    LicenceTypeID nvarchar(50) NOT NULL PRIMARY KEY,
    Description nvarchar(255) NULL,
    AnimalGroup_ID nvarchar(50) NULL
);
GO

CREATE TABLE dbo.LicenceTagSize (
    LicenceTagSizeID nvarchar(50) NOT NULL PRIMARY KEY,
    TagSizeID nvarchar(50) NOT NULL,
    CreatedUserID nvarchar(50) NOT NULL,
    CreatedTMStamp datetime NOT NULL,
    LicenceTypeID nvarchar(50) NULL
);
GO

-- Animal details

CREATE TABLE dbo.AnimalBrandMarks (
    AnimalBrand_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Animal_ID nvarchar(50) NULL,
    Brand_ID1 int NULL,
    Brand_ID2 int NULL,
    Brand_ID3 int NULL,
    UpdateDate datetime NULL DEFAULT GETDATE()
);
GO

CREATE TABLE dbo.AnimalCount (
    AnimalCount_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Animal_ID nvarchar(50) NULL,
    SessionID nvarchar(50) NULL,
    Location_ID nvarchar(50) NULL,
    OutstandingCount int NULL,
    CapturedDate datetime NULL DEFAULT GETDATE()
);
GO

CREATE TABLE dbo.AnimalImages (
    AnimalImages_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Animal_ID nvarchar(50) NULL,
    AnimalImage varbinary(max) NULL,
    IsCertificate bit NULL,
    ImageType nvarchar(255) NULL
);
GO

CREATE TABLE dbo.AnimalExtra (
    Specific_ID nvarchar(50) NOT NULL PRIMARY KEY,
    AnimalType_ID nvarchar(50) NULL,
    Description nvarchar(255) NULL,
    ValidationType nvarchar(255) NULL,
    Topic_ID nvarchar(50) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.AnimalExtraValues (
    ExtraValue_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Owner_ID nvarchar(50) NULL,
    Animal_ID nvarchar(50) NULL,
    Specific_ID nvarchar(50) NULL,
    FieldValue nvarchar(max) NULL
);
GO

CREATE TABLE dbo.AnimalMicrochips (
    Microchip_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Animal_ID nvarchar(50) NULL,
    Microchip nvarchar(255) NULL,
    Manufacturer nvarchar(255) NULL,
    PlacementDate datetime NULL,
    Consultant_ID nvarchar(50) NULL
);
GO

CREATE TABLE dbo.ReplacementTag (
    ReplacementTag_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Animal_ID nvarchar(50) NULL,
    OldHRTag nvarchar(255) NULL,
    OldIFCode nvarchar(255) NULL,
    NewHRTag nvarchar(255) NULL,
    NewIFCode nvarchar(255) NULL,
    Notes nvarchar(max) NULL,
    ReplacementDate datetime NULL,
    OldRFIDNo nvarchar(255) NULL,
    NewRFIDNo nvarchar(255) NULL,
    UpdateDate datetime NULL DEFAULT GETDATE()
);
GO

CREATE TABLE dbo.EarTags (
    EarTag_ID nvarchar(50) NOT NULL PRIMARY KEY,
    HRTagNumber nvarchar(255) NULL,
    TagSize_ID nvarchar(50) NULL,
    Owner_ID nvarchar(50) NULL,
    CapturedDate datetime NULL DEFAULT GETDATE(),
    IFSCode nvarchar(255) NULL,
    RFIDNo nvarchar(255) NULL,
    ValidTag bit NULL,
    Scanned bit NULL,
    IsDispatched bit NULL
);
GO

-- SqlBulkCopy (DbObject.InsertAnimalDispatchHistory) maps by position: keep this column order.
CREATE TABLE dbo.DispatchHistory (
    DispatchHistory_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Owner_ID nvarchar(50) NULL,
    DispatchDate datetime NULL,
    DispatchLocation_ID nvarchar(50) NULL,
    ReferenceNo nvarchar(255) NULL,
    Animal_ID nvarchar(50) NULL,
    OriginLocation_ID nvarchar(50) NULL,
    DispatchLocation nvarchar(255) NULL,
    Replicated int NULL,
    VehicleRegNumber nvarchar(255) NULL,
    StandingDays int NULL,
    ADG decimal(18,4) NULL
);
GO

CREATE TABLE dbo.DispatchHistoryMessage (
    DispatchHistoryMessage_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Owner_ID nvarchar(50) NULL,
    MessageType nvarchar(255) NULL,
    MessageTo nvarchar(255) NULL,
    Message nvarchar(max) NULL,
    Replicated int NULL,
    UpdateDate datetime NULL DEFAULT GETDATE()
);
GO

-- Weighing, treatments, diseases

CREATE TABLE dbo.Weighing (
    Weighing_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Animal_ID nvarchar(50) NULL,
    WeighingDate datetime NULL,
    Weight decimal(18,2) NULL,
    ADG decimal(18,4) NULL,
    WeaningDate datetime NULL,
    WeaningWeight decimal(18,2) NULL,
    ADGWeaning decimal(18,4) NULL,
    Famacha nvarchar(50) NULL,
    Shaved bit NULL,
    Lambed bit NULL,
    UpdateDate datetime NULL DEFAULT GETDATE(),
    Replicated int NULL,
    WeightVariance decimal(18,2) NULL,
    WeightVariancePerc decimal(18,2) NULL
);
GO

CREATE TABLE dbo.WeightGroups (
    WeightGroup_ID nvarchar(50) NOT NULL PRIMARY KEY,
    WeightFrom decimal(18,2) NULL,
    WeightTo decimal(18,2) NULL,
    Owner_ID nvarchar(50) NULL
);
GO

CREATE TABLE dbo.AnimalTreatment (
    Treatment_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Animal_ID nvarchar(50) NULL,
    Medicine nvarchar(255) NULL,
    Procedure_ID nvarchar(50) NULL,
    Admin_ID nvarchar(50) NULL,
    TreatmentType_ID nvarchar(50) NULL,
    TreatmentDate datetime NULL,
    UniqueBarCode nvarchar(255) NULL,
    BatchNumber nvarchar(255) NULL,
    MedicalReason nvarchar(255) NULL,
    DosageApplication nvarchar(255) NULL,
    DosagePerAnimal nvarchar(255) NULL,
    ExpiryDate datetime NULL,
    UOM nvarchar(255) NULL,
    MedicalHistoryNote nvarchar(max) NULL,
    MeatWithdrawal decimal(18,2) NULL,
    MilkWithdrawal decimal(18,2) NULL,
    AdministratorName nvarchar(255) NULL,
    RegistrationNo nvarchar(255) NULL,
    AdminContactNo nvarchar(255) NULL,
    AdminRegion nvarchar(255) NULL,
    Replicated int NULL
);
GO

CREATE TABLE dbo.AnimalDiseaseHistory (
    AnimalDisease_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Animal_ID nvarchar(50) NULL,
    Disease_ID nvarchar(50) NULL,
    TestDate datetime NULL,
    TestLaboratory nvarchar(255) NULL,
    TestReportReferenceNo nvarchar(255) NULL,
    TestPerson nvarchar(255) NULL,
    VetName nvarchar(255) NULL,
    VetRegistrationNo nvarchar(255) NULL,
    TestResult nvarchar(255) NULL,
    PhoneNumber nvarchar(255) NULL,
    Fax nvarchar(255) NULL,
    MobileNo nvarchar(255) NULL,
    Email nvarchar(255) NULL,
    LIDCATLibNo nvarchar(255) NULL,
    VetPractice nvarchar(255) NULL,
    PhysicalAddress1 nvarchar(255) NULL,
    PhysicalAddress2 nvarchar(255) NULL,
    PhysicalAddress3 nvarchar(255) NULL,
    City nvarchar(255) NULL,
    Country nvarchar(255) NULL,
    Province nvarchar(255) NULL,
    PhysicalVetDistrict nvarchar(255) NULL,
    PostalAddress1 nvarchar(255) NULL,
    PostalAddress2 nvarchar(255) NULL,
    PostalAddress3 nvarchar(255) NULL,
    PostalCity nvarchar(255) NULL,
    PostalCode nvarchar(255) NULL,
    DiseaseTest nvarchar(255) NULL,
    DiseaseTitre nvarchar(255) NULL,
    DiseaseTestDescription nvarchar(255) NULL,
    Unit nvarchar(255) NULL,
    Replicated int NULL
);
GO

CREATE TABLE dbo.Medicine (
    Medicine_ID nvarchar(50) NOT NULL PRIMARY KEY,
    ProductName nvarchar(255) NULL,
    ProductImage varbinary(max) NULL,
    Description nvarchar(max) NULL,
    TreatmentType_ID nvarchar(50) NULL,
    Brand nvarchar(255) NULL,
    IsActive bit NULL,
    UpdateDate datetime NULL DEFAULT GETDATE(),
    MeatWithdrawal decimal(18,2) NULL,
    MilkWithdrawal decimal(18,2) NULL
);
GO

CREATE TABLE dbo.TreatmentType (
    TreatmentType_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Type nvarchar(255) NULL,
    IsActive bit NULL,
    UpdateDate datetime NULL DEFAULT GETDATE()
);
GO

CREATE TABLE dbo.TreatmentAdministrator (
    Admin_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Type nvarchar(255) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.TreatmentProcedure (
    Procedure_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Type nvarchar(255) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.TreatmentProduct (
    TreatmentProduct_ID nvarchar(50) NOT NULL PRIMARY KEY,
    MedicalTreatmentType_ID nvarchar(50) NULL,
    Medicine_ID nvarchar(50) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.MedicalTreatmentType (
    MedicalTreatmentType_ID nvarchar(50) NOT NULL PRIMARY KEY,
    TreatmentName nvarchar(255) NULL,
    TreatmentType_ID nvarchar(50) NULL,
    Description nvarchar(max) NULL,
    SpecialNotes nvarchar(max) NULL,
    IsNotifiable bit NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.Disease (
    Disease_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Type nvarchar(255) NULL,
    DiseaseType_ID nvarchar(50) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.DiseaseType (
    DiseaseType_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Type nvarchar(255) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.DiseaseTest (
    DiseaseTest_ID nvarchar(50) NOT NULL PRIMARY KEY,
    DiseaseCode nvarchar(255) NULL,
    Description nvarchar(255) NULL
);
GO

-- Lookups

CREATE TABLE dbo.AnimalClassification (
    Classification_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Type nvarchar(255) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.AnimalColour (
    Colour_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Type nvarchar(255) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.AnimalColourMapping (
    AnimalColourMapping_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Colour_ID nvarchar(50) NULL,
    AnimalType_ID nvarchar(50) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.AnimalStatus (
    AnimalStatus_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Type nvarchar(255) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.Association (
    AssociationId nvarchar(50) NOT NULL PRIMARY KEY,
    Association nvarchar(255) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.EarTagStatus (
    EarTagStatus_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Status nvarchar(255) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.LocationTypes (
    LocationType_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Type nvarchar(255) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.PolicySuppliers (
    PolicySupplier_ID nvarchar(50) NOT NULL PRIMARY KEY,
    PolicySupplier nvarchar(255) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.FinancialInstitution (
    FinancialInstitution_ID nvarchar(50) NOT NULL PRIMARY KEY,
    FinancialInstitution nvarchar(255) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.Currency (
    Currency_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Currency nvarchar(255) NULL,
    Symbol nvarchar(50) NULL
);
GO

CREATE TABLE dbo.LabourCost (
    LabourCost_ID nvarchar(50) NOT NULL PRIMARY KEY,
    LabourCost nvarchar(255) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.Countries (
    URID nvarchar(50) NOT NULL PRIMARY KEY,
    Country nvarchar(255) NULL,
    PhoneCode nvarchar(50) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.Provinces (
    Province_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Province nvarchar(255) NULL,
    Country nvarchar(255) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.Districts (
    URID nvarchar(50) NOT NULL PRIMARY KEY,
    Districts nvarchar(255) NULL,
    PhoneCode nvarchar(50) NULL,
    Country nvarchar(255) NULL,
    Country_ID nvarchar(50) NULL,
    Province_ID nvarchar(50) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.Cities (
    UCID nvarchar(50) NOT NULL PRIMARY KEY,
    City nvarchar(255) NULL,
    Country nvarchar(255) NULL,
    Province nvarchar(255) NULL,
    District nvarchar(255) NULL,
    IsActive bit NULL
);
GO

-- Calendar, reminders, consultants

CREATE TABLE dbo.CalendarReminder (
    CalendarReminder_ID nvarchar(50) NOT NULL PRIMARY KEY,
    CalendarReminder nvarchar(255) NULL,
    IsActive bit NULL
);
GO

CREATE TABLE dbo.Calendar (
    Calendar_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Owner_ID nvarchar(50) NULL,
    CalendarReminder_ID nvarchar(50) NULL,
    CalendarDate datetime NULL,
    Comments nvarchar(max) NULL,
    TreatmentType_ID nvarchar(50) NULL,
    Medicine nvarchar(255) NULL,
    IsActive bit NULL,
    Consultant_ID nvarchar(50) NULL,
    ConsultantCC nvarchar(255) NULL,
    UpdateDate datetime NULL DEFAULT GETDATE()
);
GO

CREATE TABLE dbo.CalendarAnimals (
    CalendarAnimals_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Calendar_ID nvarchar(50) NULL,
    Animal_ID nvarchar(50) NULL,
    Location_ID nvarchar(50) NULL,
    UpdateDate datetime NULL DEFAULT GETDATE()
);
GO

CREATE TABLE dbo.Reminders (
    Reminder_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Owner_ID nvarchar(50) NULL,
    Animal_ID nvarchar(50) NULL,
    ReminderDate datetime NULL,
    Note nvarchar(max) NULL
);
GO

CREATE TABLE dbo.Consultants (
    Consultant_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Owner_ID nvarchar(50) NULL,
    Admin_ID nvarchar(50) NULL,
    VetID nvarchar(50) NULL,
    VetPractise nvarchar(255) NULL,
    Description nvarchar(255) NULL,
    Address1 nvarchar(255) NULL,
    Address2 nvarchar(255) NULL,
    Address3 nvarchar(255) NULL,
    City nvarchar(255) NULL,
    AreaCode nvarchar(255) NULL,
    Country nvarchar(255) NULL,
    Province nvarchar(255) NULL,
    VetDistrict nvarchar(255) NULL,
    IDNo nvarchar(255) NULL,
    PhoneWork nvarchar(255) NULL,
    Fax nvarchar(255) NULL,
    PhoneHome nvarchar(255) NULL,
    PhoneMobile nvarchar(255) NULL,
    Email nvarchar(255) NULL,
    UpdateDate datetime NULL DEFAULT GETDATE()
);
GO

-- Drivers

CREATE TABLE dbo.Driver (
    Driver_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Owner_ID nvarchar(50) NULL,
    Name nvarchar(255) NULL,
    CellNo nvarchar(255) NULL,
    IDNo nvarchar(255) NULL,
    DriverPhoto varbinary(max) NULL,
    LicensePhoto varbinary(max) NULL
);
GO

CREATE TABLE dbo.DriverHistory (
    DriverHistory_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Vehicle_ID nvarchar(50) NULL,
    Animal_ID nvarchar(50) NULL,
    AnimalPart_ID nvarchar(50) NULL,
    IsDispatch bit NULL,
    ReferenceNo nvarchar(255) NULL
);
GO

-- Owner settings, sync and logs

CREATE TABLE dbo.OwnerSettings (
    OwnerSetting_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Owner_ID nvarchar(50) NULL,
    RequiredWeight decimal(18,2) NULL
);
GO

CREATE TABLE dbo.RegionalSettings (
    Region_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Owner_ID nvarchar(50) NULL,
    Currency_ID nvarchar(50) NULL,
    Weight nvarchar(50) NULL,
    VAT decimal(18,2) NULL
);
GO

CREATE TABLE dbo.Backups (
    Backup_ID nvarchar(50) NOT NULL PRIMARY KEY,
    Owner_ID nvarchar(50) NULL,
    BackupNumber int NULL,
    UpdateDate datetime NULL DEFAULT GETDATE()
);
GO

-- One row per central update (no key is sent).
CREATE TABLE dbo.LastCentralUpdate (
    Owner_ID nvarchar(50) NULL,
    UpdateDate datetime NULL
);
GO

CREATE TABLE dbo.UploadHistory (
    Upload_ID nvarchar(50) NOT NULL PRIMARY KEY,
    UploadDate datetime NULL,
    Owner_ID nvarchar(50) NULL
);
GO

-- Log tables without a key (the code sends none).
CREATE TABLE dbo.ExportHistory (
    OwnerName nvarchar(255) NULL,
    ImpExpStatus nvarchar(255) NULL,
    ExportDate datetime NULL,
    FileName nvarchar(255) NULL
);
GO

CREATE TABLE dbo.TransactionLog (
    Table_ID nvarchar(50) NULL,
    UserID nvarchar(255) NULL,
    Validate_Code nvarchar(50) NULL,
    TRX_Date datetime NULL
);
GO

CREATE TABLE dbo.DBVersion (
    DBVersion nvarchar(50) NULL
);
GO
