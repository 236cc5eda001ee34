-- Reference rows the code names by value: animal groups, licence types (Constants.cs), breeding type '1', animal statuses.

INSERT INTO dbo.AnimalGroups (AnimalGroup_ID, Description) VALUES ('1', 'Livestock');
INSERT INTO dbo.AnimalGroups (AnimalGroup_ID, Description) VALUES ('2', 'Wildlife');
INSERT INTO dbo.AnimalGroups (AnimalGroup_ID, Description) VALUES ('3', 'Companion');
INSERT INTO dbo.AnimalGroups (AnimalGroup_ID, Description) VALUES ('4', 'Birds & Exotic');
INSERT INTO dbo.AnimalGroups (AnimalGroup_ID, Description) VALUES ('5', 'Ostrich');
GO

-- Microchip (group '4') has no ID in the code, so it has no row here.
INSERT INTO dbo.LicenceType (LicenceTypeID, Description, AnimalGroup_ID) VALUES ('52232F7A-0DB3-4EE5-A614-C5E682FEBD6A', 'Abattoir', '1');
INSERT INTO dbo.LicenceType (LicenceTypeID, Description, AnimalGroup_ID) VALUES ('2AB69B49-A6A2-447A-B635-68BDE16E22C1', 'Livestock', '1');
INSERT INTO dbo.LicenceType (LicenceTypeID, Description, AnimalGroup_ID) VALUES ('57BDA6F3-7C61-4031-9E14-02ED8C32683D', 'Companion', '3');
INSERT INTO dbo.LicenceType (LicenceTypeID, Description, AnimalGroup_ID) VALUES ('C53537E9-0BFE-4E23-BCBD-4ED0487CE3F3', 'Wildlife', '2');
INSERT INTO dbo.LicenceType (LicenceTypeID, Description, AnimalGroup_ID) VALUES ('3472903B-C5A0-49A9-85D6-40B7251AB880', 'Birds & Exotic', '4');
INSERT INTO dbo.LicenceType (LicenceTypeID, Description, AnimalGroup_ID) VALUES ('496E05A1-8BA1-487B-9E41-1CB0152DB558', 'Ostrich', '5');
GO

-- Breeding type used when all animals of a paddock join a breeding group (DbObject.AddAllDamsToBreedingGroup).
INSERT INTO dbo.BreedingType (BreedingType_ID, BreedType, IsActive) VALUES ('1', 'Natural', 1);
GO

-- The active animal statuses (Animal.AnimalStatus holds this text).
INSERT INTO dbo.AnimalStatus (AnimalStatus_ID, Type, IsActive) VALUES ('Open', 'Open', 1);
INSERT INTO dbo.AnimalStatus (AnimalStatus_ID, Type, IsActive) VALUES ('Re-Open', 'Re-Open', 1);
GO
