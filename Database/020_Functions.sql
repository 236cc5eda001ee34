-- Scalar functions used by the inline SQL: ear-tag parts ("PREFIX,COUNTER"), animal type and location lookups.

-- Text before the ',' of an ear tag; '' when the tag has no ','.
CREATE FUNCTION dbo.TagPrefix (@HRTagNumber nvarchar(255))
RETURNS nvarchar(255)
AS
BEGIN
    RETURN CASE WHEN CHARINDEX(',', @HRTagNumber) > 0 THEN SUBSTRING(@HRTagNumber, 1, CHARINDEX(',', @HRTagNumber) - 1) ELSE '' END;
END
GO

-- Length of the counter part of an ear tag (after the ','; the whole tag when it has none).
CREATE FUNCTION dbo.HRLength (@HRTagNumber nvarchar(255))
RETURNS int
AS
BEGIN
    RETURN LEN(SUBSTRING(@HRTagNumber, CHARINDEX(',', @HRTagNumber) + 1, LEN(@HRTagNumber)));
END
GO

-- Sort key of the counter part of an ear tag: '0.' followed by the text after the ','.
CREATE FUNCTION dbo.TagCounter (@HRTagNumber nvarchar(255))
RETURNS nvarchar(255)
AS
BEGIN
    RETURN '0.' + SUBSTRING(@HRTagNumber, CHARINDEX(',', @HRTagNumber) + 1, LEN(@HRTagNumber));
END
GO

-- Description of the species (parent AnimalType) of an animal type; its own description when it has no parent.
CREATE FUNCTION dbo.GetAnimalTypeByID (@AnimalType_ID nvarchar(50))
RETURNS nvarchar(255)
AS
BEGIN
    RETURN (SELECT ISNULL(p.Description, t.Description) FROM AnimalType t LEFT OUTER JOIN AnimalType p ON t.Parent_ID = p.AnimalType_ID WHERE t.AnimalType_ID = @AnimalType_ID);
END
GO

-- Description of a location (paddock, farm, group).
CREATE FUNCTION dbo.GetPaddockDescription (@Location_ID nvarchar(50))
RETURNS nvarchar(255)
AS
BEGIN
    RETURN (SELECT Description FROM Location WHERE Location_ID = @Location_ID);
END
GO

-- Animal group of an animal type.
CREATE FUNCTION dbo.GetGroupIDByAnimalType (@AnimalType_ID nvarchar(50))
RETURNS nvarchar(50)
AS
BEGIN
    RETURN (SELECT AnimalGroup_ID FROM AnimalType WHERE AnimalType_ID = @AnimalType_ID);
END
GO
