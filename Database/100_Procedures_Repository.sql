-- Stored procedures of 005 PelbeRo.Repository (AnimalControl).

-- An owner's animals in one paddock whose animal type belongs to the animal group. AnimalType is the
-- species (parent type) description; BirthDate falls back to the capture date so that it is never NULL.
CREATE PROCEDURE dbo.GetAnimalsInPaddock
    @Owner_ID nvarchar(50) = NULL,
    @Paddock_ID nvarchar(50) = NULL,
    @AnimalGroup_ID nvarchar(50) = NULL
AS
BEGIN
    SELECT a.Animal_ID, a.Owner_ID, a.HRTagNumber, a.SecondaryTag, a.AnimalGender, a.AnimalStatus,
           ISNULL(a.BirthDate, a.CapturedDateTime) AS BirthDate, a.AnimalType_ID,
           ISNULL(p.Description, t.Description) AS AnimalType, a.Location_ID, a.Paddock_ID
    FROM Animal a
    INNER JOIN AnimalType t ON a.AnimalType_ID = t.AnimalType_ID
    LEFT OUTER JOIN AnimalType p ON t.Parent_ID = p.AnimalType_ID
    WHERE a.Owner_ID = @Owner_ID AND a.Paddock_ID = @Paddock_ID AND t.AnimalGroup_ID = @AnimalGroup_ID
    ORDER BY a.HRTagNumber;
END
GO
