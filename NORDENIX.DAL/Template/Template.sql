-- NORDENIX template data file: tables, saved queries (AccessControl_*) and seed rows.
-- Every saved query declares its parameters in the order the DAL adds them (OLE DB binds by position).

-- ===================================================================================================
-- TABLES
-- ===================================================================================================

-- Application settings (key/value)
CREATE TABLE Application_Setting (
  Setting_Key TEXT(10) PRIMARY KEY,
  [Val] MEMO,
  Description TEXT(255),
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME);

-- Time blocks
CREATE TABLE Block (
  Block_Code TEXT(10) PRIMARY KEY,
  Description TEXT(255),
  Number_Of_Classes LONG,
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME);

-- Subject groups (classes of an elective subject, placed in a block; Block_Code '' = no block)
CREATE TABLE Subject_Group (
  Subject_Group_Code TEXT(10) PRIMARY KEY,
  Elective_Subject_Code TEXT(10),
  Block_Code TEXT(10),
  Description TEXT(255),
  Class_Capacity LONG,
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME);

-- Elective subjects (Type N/C, MOI digit, Defined_by E = template, S = school)
CREATE TABLE Elective_Subject (
  Elective_Subject_Code TEXT(10) PRIMARY KEY,
  Short_Name TEXT(50),
  Description TEXT(255),
  [Type] TEXT(1),
  MOI TEXT(1),
  Seq LONG,
  WebSAMS_Code TEXT(10),
  Defined_by TEXT(1),
  [Enable] YESNO,
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME);

-- Offer options (Type S = one subject, C = the combined two-science option)
CREATE TABLE Offer_Option (
  Option_Code TEXT(10) PRIMARY KEY,
  Description TEXT(255),
  Elective_Subject_Code TEXT(10),
  [Type] TEXT(1),
  Offer YESNO,
  RankBy SHORT,
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME);

-- Combinations offered under the combined option, and their member subjects
CREATE TABLE Combine_Option (
  Combine_Option_Code TEXT(50) PRIMARY KEY,
  Description TEXT(255),
  Option_Code TEXT(10),
  Subject_Count LONG,
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME);

CREATE TABLE Combine_Option_Tree (
  Combine_Option_Code TEXT(50) NOT NULL,
  Elective_Subject_Code TEXT(10) NOT NULL,
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME,
  CONSTRAINT PK_Combine_Option_Tree PRIMARY KEY (Combine_Option_Code, Elective_Subject_Code));

-- Elective subjects that may not be taken together (parent/child pairs)
CREATE TABLE Combine_Elective_Subject_Tree (
  Parent_Elective_Subject_Code TEXT(10) NOT NULL,
  Elective_Subject_Code TEXT(10) NOT NULL,
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME,
  CONSTRAINT PK_Combine_Elective_Subject_Tree PRIMARY KEY (Parent_Elective_Subject_Code, Elective_Subject_Code));

-- Form 3 subjects and students' Form 3 results
CREATE TABLE Form3_Subject (
  Form3_Subject_Code TEXT(10) PRIMARY KEY,
  Description TEXT(255),
  OrderSeq LONG,
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME);

CREATE TABLE Student_Form3_Subject_Academic_Result (
  Student_Number TEXT(10) NOT NULL,
  Form3_Subject_Code TEXT(10) NOT NULL,
  Score TEXT(255),
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME,
  CONSTRAINT PK_Student_Form3_Subject_Academic_Result PRIMARY KEY (Student_Number, Form3_Subject_Code));

-- Students
CREATE TABLE Student_Particular (
  Student_Number TEXT(10) PRIMARY KEY,
  Student_Name TEXT(255),
  Gender TEXT(1),
  Class TEXT(10),
  Class_Number TEXT(255),
  Next_Year_Class TEXT(255),
  [Rank] LONG,
  Allocation_Order LONG,
  Number_Of_Unit LONG,
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME);

-- Students' chosen options and, under the combined option, their chosen combinations
CREATE TABLE Student_Selected_Option (
  Selected_Option_ID AUTOINCREMENT,
  Student_Number TEXT(10),
  Option_Code TEXT(10),
  Prioritize SHORT,
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME);

CREATE TABLE Student_Selected_Combine_Option (
  Selected_Option_ID LONG NOT NULL,
  Student_Number TEXT(10),
  Combine_Option_Code TEXT(50) NOT NULL,
  Prioritize SHORT,
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME,
  CONSTRAINT PK_Student_Selected_Combine_Option PRIMARY KEY (Selected_Option_ID, Combine_Option_Code));

-- Per-option allocation queue and allocation results
CREATE TABLE Student_Allocation_Order (
  Student_Number TEXT(10) NOT NULL,
  Option_Code TEXT(10) NOT NULL,
  Allocation_Order LONG,
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME,
  CONSTRAINT PK_Student_Allocation_Order PRIMARY KEY (Student_Number, Option_Code));

CREATE TABLE Student_Allocation_Result (
  Student_Number TEXT(10) NOT NULL,
  Subject_Group_Code TEXT(10) NOT NULL,
  Manual_Assignment YESNO,
  Subject_Seq LONG,
  Fixed YESNO,
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME,
  CONSTRAINT PK_Student_Allocation_Result PRIMARY KEY (Student_Number, Subject_Group_Code));

-- Time-block constraints between subject groups (Action S = same block, D = different blocks)
CREATE TABLE Subject_Group_Constraint (
  Subject_Group_Code_1 TEXT(10) NOT NULL,
  Subject_Group_Code_2 TEXT(10) NOT NULL,
  [Action] TEXT(1),
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME,
  CONSTRAINT PK_Subject_Group_Constraint PRIMARY KEY (Subject_Group_Code_1, Subject_Group_Code_2));

-- Saved time-block combinations and their block assignments
CREATE TABLE Block_Result (
  Block_Result_ID LONG PRIMARY KEY,
  Block_Result_Name TEXT(255),
  Algorithm_Choice TEXT(1),
  Subject_Group_Distribution TEXT(1),
  Compulsory_Block TEXT(100),
  Satisfaction_Rate DOUBLE,
  Rating DOUBLE,
  Status TEXT(1),
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME);

CREATE TABLE Block_Assignment (
  Block_Result_ID LONG NOT NULL,
  Subject_Group_Code TEXT(10) NOT NULL,
  Block_Code TEXT(10),
  Pinned YESNO,
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME,
  CONSTRAINT PK_Block_Assignment PRIMARY KEY (Block_Result_ID, Subject_Group_Code));

-- Imported timetables
CREATE TABLE Timetable_Header (
  Timetable_ID TEXT(255) PRIMARY KEY,
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME);

CREATE TABLE Timetable_Detail (
  Timetable_ID TEXT(255),
  Block_Code TEXT(10),
  Subject_Group_Code TEXT(10),
  Subject_Description TEXT(255),
  Subject_Code TEXT(10),
  Class_Code TEXT(10),
  Day_Number TEXT(10),
  Day_Order LONG,
  Class_Length LONG,
  Start_Hour LONG,
  Start_Minute LONG,
  End_Hour LONG,
  End_Minute LONG,
  Duration LONG,
  Room_Code TEXT(10),
  Teacher_Code TEXT(10),
  Is_Alternate_Week TEXT(1),
  School_Year LONG,
  School_Level TEXT(1),
  School_Session TEXT(1),
  Class_Level TEXT(2),
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME);

-- Allocation run log
CREATE TABLE System_Log (
  LogID AUTOINCREMENT,
  LogTime DATETIME,
  StepName TEXT(50),
  [Parameter] TEXT(255),
  AllocationCycle LONG,
  StudentNumber TEXT(10),
  SubjectGroupCode TEXT(10),
  SubjectOption LONG,
  SubjectSeq LONG,
  Result TEXT(255),
  CreatedBy TEXT(255),
  CreatedDate DATETIME,
  LastUpdatedBy TEXT(255),
  LastUpdatedDate DATETIME);

-- ===================================================================================================
-- SAVED QUERIES
-- ===================================================================================================

-- A. Application_Setting
CREATE PROCEDURE AccessControl_GetApplicationSettings AS
SELECT Setting_Key, [Val], Description, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate
FROM Application_Setting ORDER BY Setting_Key;

CREATE PROCEDURE AccessControl_GetApplicationSettingBySettingKey ([@Setting_Key] Text(10)) AS
SELECT Setting_Key, [Val], Description FROM Application_Setting WHERE Setting_Key = [@Setting_Key];

CREATE PROCEDURE AccessControl_InsertApplicationSetting ([@Setting_Key] Text(10), [@Val] Memo, [@Description] Text(255),
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
INSERT INTO Application_Setting (Setting_Key, [Val], Description, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate)
VALUES ([@Setting_Key], [@Val], [@Description], [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate]);

CREATE PROCEDURE AccessControl_UpdateApplicationSetting ([@Setting_Key] Text(10), [@Val] Memo, [@Description] Text(255),
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
UPDATE Application_Setting SET [Val] = [@Val], Description = [@Description],
  LastUpdatedBy = [@LastUpdatedBy], LastUpdatedDate = [@LastUpdatedDate]
WHERE Setting_Key = [@Setting_Key];

CREATE PROCEDURE AccessControl_DeleteApplicationSetting ([@Setting_Key] Text(10)) AS
DELETE FROM Application_Setting WHERE Setting_Key = [@Setting_Key];

CREATE PROCEDURE AccessControl_InitializeApplicationSetting ([@Setting_Key] Text(10), [@Val] Memo,
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
UPDATE Application_Setting SET [Val] = [@Val], LastUpdatedBy = [@LastUpdatedBy], LastUpdatedDate = [@LastUpdatedDate]
WHERE Setting_Key = [@Setting_Key];

-- B. Block
CREATE PROCEDURE AccessControl_GetBlocks AS
SELECT Block_Code, Description, Number_Of_Classes FROM Block ORDER BY Block_Code;

CREATE PROCEDURE AccessControl_InsertBlock ([@BlockCode] Text(10), [@Description] Text(255), [@Number_Of_Classes] Long,
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
INSERT INTO Block (Block_Code, Description, Number_Of_Classes, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate)
VALUES ([@BlockCode], [@Description], [@Number_Of_Classes], [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate]);

CREATE PROCEDURE AccessControl_DeleteBlock ([@BlockCode] Text(10)) AS
DELETE FROM Block WHERE Block_Code = [@BlockCode];

CREATE PROCEDURE AccessControl_DeleteAllBlocks AS
DELETE FROM Block;

-- C. Subject_Group
CREATE PROCEDURE AccessControl_GetSubjectGroups AS
SELECT Subject_Group_Code, Elective_Subject_Code, Block_Code, Description, Class_Capacity
FROM Subject_Group ORDER BY Subject_Group_Code;

CREATE PROCEDURE AccessControl_GetSubjectGroupCrossTab AS
SELECT Elective_Subject_Code, Block_Code, Count(Subject_Group_Code) AS Subject_Group_Count
FROM Subject_Group GROUP BY Elective_Subject_Code, Block_Code ORDER BY Elective_Subject_Code, Block_Code;

CREATE PROCEDURE AccessControl_GetSubjectGroupsForExport AS
SELECT Subject_Group.Subject_Group_Code AS NORDENIX_Subject_Group_Code, '' AS NORDENIX_Combined_Science_Code,
  Subject_Group.Block_Code AS NORDENIX_Time_Block, Subject_Group.Elective_Subject_Code AS Subject_Code,
  '' AS NORDENIX_Combined_Science_Description
FROM Subject_Group INNER JOIN Elective_Subject ON Subject_Group.Elective_Subject_Code = Elective_Subject.Elective_Subject_Code
WHERE Subject_Group.Block_Code <> ''
ORDER BY Subject_Group.Block_Code, Subject_Group.Subject_Group_Code;

CREATE PROCEDURE AccessControl_GetSubjectGroupsForAllocationExport AS
SELECT Student_Allocation_Result.Student_Number, Subject_Group.Subject_Group_Code AS Subject_Sub_Group_Code,
  Subject_Group.Block_Code AS Subject_Group_Code, Elective_Subject.WebSAMS_Code AS Subject_Code, Elective_Subject.MOI
FROM (Student_Allocation_Result INNER JOIN Subject_Group ON Student_Allocation_Result.Subject_Group_Code = Subject_Group.Subject_Group_Code)
  INNER JOIN Elective_Subject ON Subject_Group.Elective_Subject_Code = Elective_Subject.Elective_Subject_Code
ORDER BY Student_Allocation_Result.Student_Number, Subject_Group.Block_Code, Subject_Group.Subject_Group_Code;

CREATE PROCEDURE AccessControl_GetStudentCountOfSubjectGroup AS
SELECT Subject_Group.Subject_Group_Code, Subject_Group.Class_Capacity, Count(Student_Allocation_Result.Student_Number) AS Student_Count
FROM Subject_Group LEFT JOIN Student_Allocation_Result ON Subject_Group.Subject_Group_Code = Student_Allocation_Result.Subject_Group_Code
GROUP BY Subject_Group.Subject_Group_Code, Subject_Group.Class_Capacity
ORDER BY Subject_Group.Subject_Group_Code;

CREATE PROCEDURE AccessControl_GetSubjectGroupBySubjectGroupCode ([@Subject_Group_Code] Text(10)) AS
SELECT Subject_Group_Code, Elective_Subject_Code, Block_Code, Description, Class_Capacity
FROM Subject_Group WHERE Subject_Group_Code = [@Subject_Group_Code];

CREATE PROCEDURE AccessControl_GetSubjectGroupsByBlockCode ([@Block_Code] Text(10)) AS
SELECT Subject_Group_Code, Elective_Subject_Code, Block_Code, Description, Class_Capacity
FROM Subject_Group WHERE Block_Code = [@Block_Code] ORDER BY Subject_Group_Code;

CREATE PROCEDURE AccessControl_GetSubjectGroupsByElectiveSubjectCode ([@Elective_Subject_Code] Text(10)) AS
SELECT Subject_Group_Code, Elective_Subject_Code, Block_Code, Description, Class_Capacity
FROM Subject_Group WHERE Elective_Subject_Code = [@Elective_Subject_Code] ORDER BY Subject_Group_Code;

CREATE PROCEDURE AccessControl_GetSubjectGroupSetup AS
SELECT Subject_Group.Subject_Group_Code, Subject_Group.Elective_Subject_Code, Elective_Subject.Short_Name, Subject_Group.Block_Code,
  Subject_Group.Description, Subject_Group.Class_Capacity
FROM Subject_Group LEFT JOIN Elective_Subject ON Subject_Group.Elective_Subject_Code = Elective_Subject.Elective_Subject_Code
ORDER BY Elective_Subject.Seq, Subject_Group.Subject_Group_Code;

CREATE PROCEDURE AccessControl_GetMaxPrioritize AS
SELECT Max(Prioritize) AS Max_Prioritize FROM Student_Selected_Option;

CREATE PROCEDURE AccessControl_GetSumOfPrioritizes AS
SELECT Option_Code, Sum(Prioritize) AS Sum_Of_Prioritize, Count(Student_Number) AS Student_Count
FROM Student_Selected_Option GROUP BY Option_Code ORDER BY Option_Code;

CREATE PROCEDURE AccessControl_GetNOR AS
SELECT Elective_Subject_Code, Count(Subject_Group_Code) AS NOR
FROM Subject_Group GROUP BY Elective_Subject_Code ORDER BY Elective_Subject_Code;

CREATE PROCEDURE AccessControl_InsertSubjectGroup ([@Subject_Group_Code] Text(10), [@Elective_Subject_Code] Text(10), [@Block_Code] Text(10),
  [@Description] Text(255), [@Class_Capacity] Long,
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
INSERT INTO Subject_Group (Subject_Group_Code, Elective_Subject_Code, Block_Code, Description, Class_Capacity,
  CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate)
VALUES ([@Subject_Group_Code], [@Elective_Subject_Code], [@Block_Code], [@Description], [@Class_Capacity],
  [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate]);

CREATE PROCEDURE AccessControl_UpdateSubjectGroupBlockCode ([@Subject_Group_Code] Text(10), [@Block_Code] Text(10),
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
UPDATE Subject_Group SET Block_Code = [@Block_Code], LastUpdatedBy = [@LastUpdatedBy], LastUpdatedDate = [@LastUpdatedDate]
WHERE Subject_Group_Code = [@Subject_Group_Code];

CREATE PROCEDURE AccessControl_UpdateSubjectGroupCapacity ([@Subject_Group_Code] Text(10), [@Class_Capacity] Long,
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
UPDATE Subject_Group SET Class_Capacity = [@Class_Capacity], LastUpdatedBy = [@LastUpdatedBy], LastUpdatedDate = [@LastUpdatedDate]
WHERE Subject_Group_Code = [@Subject_Group_Code];

CREATE PROCEDURE AccessControl_DeleteAllSubjectGroups AS
DELETE FROM Subject_Group;

CREATE PROCEDURE AccessControl_UpdateAllSubjectGroupResetBlockCode (
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
UPDATE Subject_Group SET Block_Code = '', LastUpdatedBy = [@LastUpdatedBy], LastUpdatedDate = [@LastUpdatedDate];

-- D. Elective_Subject
CREATE PROCEDURE AccessControl_GetElectiveSubjects AS
SELECT Elective_Subject_Code, Short_Name, Description, [Type], MOI, Seq, WebSAMS_Code, Defined_by, [Enable]
FROM Elective_Subject ORDER BY Seq, Elective_Subject_Code;

CREATE PROCEDURE AccessControl_GetShortNames AS
SELECT Elective_Subject_Code, Short_Name FROM Elective_Subject ORDER BY Seq, Elective_Subject_Code;

CREATE PROCEDURE AccessControl_GetElectiveSubjectByShortName ([@Short_Name] Text(5)) AS
SELECT Elective_Subject_Code, Short_Name, Description, [Type], MOI, Seq, WebSAMS_Code, Defined_by, [Enable]
FROM Elective_Subject WHERE Short_Name = [@Short_Name] ORDER BY Seq, Elective_Subject_Code;

CREATE PROCEDURE AccessControl_GetElectiveSubjectByElectiveSubjectCode ([@Elective_Subject_Code] Text(10)) AS
SELECT Elective_Subject_Code, Short_Name, Description, [Type], MOI, Seq, WebSAMS_Code, Defined_by, [Enable]
FROM Elective_Subject WHERE Elective_Subject_Code = [@Elective_Subject_Code];

CREATE PROCEDURE AccessControl_GetOfferedElectiveSubjects AS
SELECT Elective_Subject.Elective_Subject_Code, Elective_Subject.Short_Name, Elective_Subject.Description, Elective_Subject.[Type],
  Elective_Subject.MOI, Elective_Subject.Seq, Elective_Subject.WebSAMS_Code, Elective_Subject.Defined_by, Elective_Subject.[Enable]
FROM Elective_Subject INNER JOIN Offer_Option ON Elective_Subject.Elective_Subject_Code = Offer_Option.Elective_Subject_Code
WHERE Offer_Option.[Type] = 'S' AND Offer_Option.Offer = True
ORDER BY Elective_Subject.Seq, Elective_Subject.Elective_Subject_Code;

CREATE PROCEDURE AccessControl_GetStudentElectiveSubjectReport AS
SELECT Student_Particular.Student_Number, Student_Particular.Student_Name, Student_Particular.Class, Student_Particular.Number_Of_Unit,
  Elective_Subject.Elective_Subject_Code, Elective_Subject.Short_Name, Subject_Group.Subject_Group_Code, Subject_Group.Block_Code
FROM ((Student_Allocation_Result INNER JOIN Student_Particular ON Student_Allocation_Result.Student_Number = Student_Particular.Student_Number)
  INNER JOIN Subject_Group ON Student_Allocation_Result.Subject_Group_Code = Subject_Group.Subject_Group_Code)
  INNER JOIN Elective_Subject ON Subject_Group.Elective_Subject_Code = Elective_Subject.Elective_Subject_Code
ORDER BY Student_Particular.Student_Number, Subject_Group.Block_Code, Subject_Group.Subject_Group_Code;

CREATE PROCEDURE AccessControl_InsertElectiveSubject ([@Elective_Subject_Code] Text(10), [@Short_Name] Text(5), [@Description] Text(255),
  [@Type] Text(1), [@MOI] Text(1), [@Seq] Long, [@WebSAMS_Code] Text(10), [@Enable] Bit,
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
INSERT INTO Elective_Subject (Elective_Subject_Code, Short_Name, Description, [Type], MOI, Seq, WebSAMS_Code, Defined_by, [Enable],
  CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate)
VALUES ([@Elective_Subject_Code], [@Short_Name], [@Description], [@Type], [@MOI], [@Seq], [@WebSAMS_Code], 'S', [@Enable],
  [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate]);

CREATE PROCEDURE AccessControl_UpdateElectiveSubject ([@Elective_Subject_Code] Text(10), [@Short_Name] Text(5), [@Description] Text(255),
  [@Type] Text(1), [@MOI] Text(1), [@Seq] Long, [@WebSAMS_Code] Text(10),
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
UPDATE Elective_Subject SET Short_Name = [@Short_Name], Description = [@Description], [Type] = [@Type], MOI = [@MOI], Seq = [@Seq],
  WebSAMS_Code = [@WebSAMS_Code], LastUpdatedBy = [@LastUpdatedBy], LastUpdatedDate = [@LastUpdatedDate]
WHERE Elective_Subject_Code = [@Elective_Subject_Code];

CREATE PROCEDURE AccessControl_UpdateElectiveSubjectByElectiveSubjectCode ([@Elective_Subject_Code] Text(10), [@Short_Name] Text(5),
  [@Description] Text(255), [@Type] Text(1), [@MOI] Text(1), [@Seq] Long, [@WebSAMS_Code] Text(10), [@Enable] Bit,
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
UPDATE Elective_Subject SET Short_Name = [@Short_Name], Description = [@Description], [Type] = [@Type], MOI = [@MOI], Seq = [@Seq],
  WebSAMS_Code = [@WebSAMS_Code], [Enable] = [@Enable], LastUpdatedBy = [@LastUpdatedBy], LastUpdatedDate = [@LastUpdatedDate]
WHERE Elective_Subject_Code = [@Elective_Subject_Code];

CREATE PROCEDURE AccessControl_DeleteElectiveSubject ([@Elective_Subject_Code] Text(10)) AS
DELETE FROM Elective_Subject WHERE Elective_Subject_Code = [@Elective_Subject_Code];

-- E. Offer_Option
CREATE PROCEDURE AccessControl_GetOfferOptions AS
SELECT Option_Code, Description, Elective_Subject_Code, [Type], Offer, RankBy FROM Offer_Option ORDER BY Option_Code;

-- The option form prints the combined option ('C') in its first row, so it comes first.
CREATE PROCEDURE AccessControl_GetOfferOptionsAndShortName AS
SELECT Offer_Option.Option_Code, Offer_Option.Description, Offer_Option.Elective_Subject_Code, Offer_Option.[Type], Offer_Option.Offer,
  Offer_Option.RankBy, Elective_Subject.Short_Name
FROM Offer_Option LEFT JOIN Elective_Subject ON Offer_Option.Elective_Subject_Code = Elective_Subject.Elective_Subject_Code
ORDER BY Offer_Option.[Type], Elective_Subject.Seq, Offer_Option.Option_Code;

CREATE PROCEDURE AccessControl_GetOfferOptionByOptionCode ([@Option_Code] Text(10)) AS
SELECT Option_Code, Description, Elective_Subject_Code, [Type], Offer, RankBy FROM Offer_Option WHERE Option_Code = [@Option_Code];

-- Type and Elective_Subject_Code come from both tables; callers read "Offer_Option.Type" and "Elective_Subject.Elective_Subject_Code".
CREATE PROCEDURE AccessControl_GetOfferOptionAndElectiveSubjects AS
SELECT Offer_Option.Option_Code, Offer_Option.Description, Offer_Option.Elective_Subject_Code, Offer_Option.[Type], Offer_Option.Offer,
  Offer_Option.RankBy, Elective_Subject.Elective_Subject_Code, Elective_Subject.Short_Name, Elective_Subject.[Type], Elective_Subject.MOI,
  Elective_Subject.Seq, Elective_Subject.WebSAMS_Code, Elective_Subject.Defined_by, Elective_Subject.[Enable]
FROM Offer_Option LEFT JOIN Elective_Subject ON Offer_Option.Elective_Subject_Code = Elective_Subject.Elective_Subject_Code
ORDER BY Offer_Option.[Type] DESC, Elective_Subject.Seq, Offer_Option.Option_Code;

CREATE PROCEDURE AccessControl_GetOfferOptionsByType ([@Type] Text(1)) AS
SELECT Option_Code, Description, Elective_Subject_Code, [Type], Offer, RankBy FROM Offer_Option
WHERE [Type] = [@Type] ORDER BY Option_Code;

CREATE PROCEDURE AccessControl_GetOfferOptionByElectiveSubjectCode ([@Elective_Subject_Code] Text(10)) AS
SELECT Option_Code, Description, Elective_Subject_Code, [Type], Offer, RankBy FROM Offer_Option
WHERE Elective_Subject_Code = [@Elective_Subject_Code] ORDER BY Option_Code;

-- Elective_Subject_Code comes from both tables; the caller reads "Elective_Subject.Elective_Subject_Code".
CREATE PROCEDURE AccessControl_GetUnsortedElectiveSubjectCodes AS
SELECT Offer_Option.Option_Code, Offer_Option.Elective_Subject_Code, Offer_Option.Offer, Elective_Subject.Elective_Subject_Code,
  Elective_Subject.Short_Name, Elective_Subject.Seq
FROM Offer_Option INNER JOIN Elective_Subject ON Offer_Option.Elective_Subject_Code = Elective_Subject.Elective_Subject_Code;

CREATE PROCEDURE AccessControl_GetSortedElectiveSubjectCodes AS
SELECT Offer_Option.Option_Code, Offer_Option.Elective_Subject_Code, Offer_Option.Offer, Elective_Subject.Elective_Subject_Code,
  Elective_Subject.Short_Name, Elective_Subject.Seq
FROM Offer_Option INNER JOIN Elective_Subject ON Offer_Option.Elective_Subject_Code = Elective_Subject.Elective_Subject_Code
ORDER BY Elective_Subject.Seq, Elective_Subject.Elective_Subject_Code;

CREATE PROCEDURE AccessControl_InsertOfferOption ([@Option_Code] Text(10), [@Description] Text(255), [@Elective_Subject_Code] Text(10),
  [@Type] Text(1), [@Offer] Bit,
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
INSERT INTO Offer_Option (Option_Code, Description, Elective_Subject_Code, [Type], Offer, RankBy,
  CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate)
VALUES ([@Option_Code], [@Description], [@Elective_Subject_Code], [@Type], [@Offer], 1,
  [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate]);

CREATE PROCEDURE AccessControl_UpdateOfferOptionByOptionCode ([@Option_Code] Text(10), [@Description] Text(255),
  [@Elective_Subject_Code] Text(10), [@Type] Text(1), [@Offer] Bit, [@RankBy] Short,
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
UPDATE Offer_Option SET Description = [@Description], Elective_Subject_Code = [@Elective_Subject_Code], [Type] = [@Type],
  Offer = [@Offer], RankBy = [@RankBy], LastUpdatedBy = [@LastUpdatedBy], LastUpdatedDate = [@LastUpdatedDate]
WHERE Option_Code = [@Option_Code];

CREATE PROCEDURE AccessControl_DeleteOfferOption ([@Option_Code] Text(10)) AS
DELETE FROM Offer_Option WHERE Option_Code = [@Option_Code];

-- F. Combine_Option / Combine_Option_Tree (their inserts are raw SQL in the DAL)
CREATE PROCEDURE AccessControl_GetCombineOptions AS
SELECT Combine_Option_Code, Option_Code, Description, Subject_Count FROM Combine_Option ORDER BY Combine_Option_Code;

CREATE PROCEDURE AccessControl_GetCombineOptionByCombineOptionCode ([@Combine_Option_Code] Text(20)) AS
SELECT CO.Combine_Option_Code AS Combine_Option, CO.Combine_Option_Code, CO.Option_Code, CO.Description, CO.Subject_Count
FROM Combine_Option AS CO WHERE CO.Combine_Option_Code = [@Combine_Option_Code];

CREATE PROCEDURE AccessControl_GetCombineOptionTreesByCombineOptionCode ([@Combine_Option_Code] Text(20)) AS
SELECT Combine_Option_Tree.Combine_Option_Code, Combine_Option_Tree.Elective_Subject_Code, Elective_Subject.Short_Name
FROM Combine_Option_Tree LEFT JOIN Elective_Subject ON Combine_Option_Tree.Elective_Subject_Code = Elective_Subject.Elective_Subject_Code
WHERE Combine_Option_Tree.Combine_Option_Code = [@Combine_Option_Code]
ORDER BY Elective_Subject.Seq, Combine_Option_Tree.Elective_Subject_Code;

CREATE PROCEDURE AccessControl_GetCombineOptionTreesByCombineOptionCodes AS
SELECT Combine_Option_Tree.Combine_Option_Code, Combine_Option_Tree.Elective_Subject_Code, Elective_Subject.Short_Name
FROM Combine_Option_Tree LEFT JOIN Elective_Subject ON Combine_Option_Tree.Elective_Subject_Code = Elective_Subject.Elective_Subject_Code
ORDER BY Combine_Option_Tree.Combine_Option_Code, Elective_Subject.Seq, Combine_Option_Tree.Elective_Subject_Code;

CREATE PROCEDURE AccessControl_UpdateCombineOption ([@Combine_Option_Code] Text(20), [@Option_Code] Text(10), [@Description] Text(255),
  [@Subject_Count] Long,
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
UPDATE Combine_Option SET Option_Code = [@Option_Code], Description = [@Description], Subject_Count = [@Subject_Count],
  LastUpdatedBy = [@LastUpdatedBy], LastUpdatedDate = [@LastUpdatedDate]
WHERE Combine_Option_Code = [@Combine_Option_Code];

CREATE PROCEDURE AccessControl_DeleteCombineOption ([@Combine_Option_Code] Text(20)) AS
DELETE FROM Combine_Option WHERE Combine_Option_Code = [@Combine_Option_Code];

CREATE PROCEDURE AccessControl_UpdateCombineOptionTree ([@Combine_Option_Code] Text(20), [@Elective_Subject_Code] Text(10),
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
UPDATE Combine_Option_Tree SET LastUpdatedBy = [@LastUpdatedBy], LastUpdatedDate = [@LastUpdatedDate]
WHERE Combine_Option_Code = [@Combine_Option_Code] AND Elective_Subject_Code = [@Elective_Subject_Code];

CREATE PROCEDURE AccessControl_DeleteCombineOptionTree ([@Combine_Option_Code] Text(20)) AS
DELETE FROM Combine_Option_Tree WHERE Combine_Option_Code = [@Combine_Option_Code];

-- G. Combine_Elective_Subject_Tree
CREATE PROCEDURE AccessControl_GetCombineElectiveSubjectTrees AS
SELECT Parent_Elective_Subject_Code, Elective_Subject_Code FROM Combine_Elective_Subject_Tree
ORDER BY Parent_Elective_Subject_Code, Elective_Subject_Code;

CREATE PROCEDURE AccessControl_GetCombineElectiveSubjectTreeByElectiveSubjectCode ([@Elective_Subject_Code] Text(10)) AS
SELECT Parent_Elective_Subject_Code, Elective_Subject_Code FROM Combine_Elective_Subject_Tree
WHERE Elective_Subject_Code = [@Elective_Subject_Code] ORDER BY Parent_Elective_Subject_Code;

-- The DAL names its single parameter @Elective_Subject_Code; it carries the parent code.
CREATE PROCEDURE AccessControl_GetSubjectTreeByParentCode ([@Elective_Subject_Code] Text(10)) AS
SELECT Parent_Elective_Subject_Code, Elective_Subject_Code FROM Combine_Elective_Subject_Tree
WHERE Parent_Elective_Subject_Code = [@Elective_Subject_Code] ORDER BY Elective_Subject_Code;

CREATE PROCEDURE AccessControl_InsertCombineElectiveSubjectTree ([@Parent_Elective_Subject_Code] Text(10), [@Elective_Subject_Code] Text(10),
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
INSERT INTO Combine_Elective_Subject_Tree (Parent_Elective_Subject_Code, Elective_Subject_Code, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate)
VALUES ([@Parent_Elective_Subject_Code], [@Elective_Subject_Code], [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate]);

CREATE PROCEDURE AccessControl_UpdateCombineElectiveSubjectTree ([@Parent_Elective_Subject_Code] Text(10), [@Elective_Subject_Code] Text(10),
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
UPDATE Combine_Elective_Subject_Tree SET LastUpdatedBy = [@LastUpdatedBy], LastUpdatedDate = [@LastUpdatedDate]
WHERE Parent_Elective_Subject_Code = [@Parent_Elective_Subject_Code] AND Elective_Subject_Code = [@Elective_Subject_Code];

CREATE PROCEDURE AccessControl_DeleteCombineElectiveSubjectTree ([@Parent_Elective_Subject_Code] Text(10)) AS
DELETE FROM Combine_Elective_Subject_Tree WHERE Parent_Elective_Subject_Code = [@Parent_Elective_Subject_Code];

-- H. Form3_Subject
CREATE PROCEDURE AccessControl_GetForm3Subjects AS
SELECT Form3_Subject_Code, Description, OrderSeq FROM Form3_Subject ORDER BY OrderSeq, Form3_Subject_Code;

CREATE PROCEDURE AccessControl_InsertForm3Subject ([@Form3_Subject_Code] Text(10), [@Description] Text(255), [@OrderSeq] Short,
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
INSERT INTO Form3_Subject (Form3_Subject_Code, Description, OrderSeq, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate)
VALUES ([@Form3_Subject_Code], [@Description], [@OrderSeq], [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate]);

CREATE PROCEDURE AccessControl_DeleteForm3Subject ([@Form3_Subject_Code] Text(10)) AS
DELETE FROM Form3_Subject WHERE Form3_Subject_Code = [@Form3_Subject_Code];

CREATE PROCEDURE AccessControl_DeleteAllForm3Subject AS
DELETE FROM Form3_Subject;

-- I. Student_Form3_Subject_Academic_Result
CREATE PROCEDURE AccessControl_GetStudentForm3SubjectAcademicResults AS
SELECT Student_Number, Form3_Subject_Code, Score FROM Student_Form3_Subject_Academic_Result ORDER BY Student_Number, Form3_Subject_Code;

CREATE PROCEDURE AccessControl_InsertStudentForm3SubjectAcademicResult ([@Student_Number] Text(10), [@Form3_Subject_Code] Text(10),
  [@Score] Text(255),
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
INSERT INTO Student_Form3_Subject_Academic_Result (Student_Number, Form3_Subject_Code, Score, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate)
VALUES ([@Student_Number], [@Form3_Subject_Code], [@Score], [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate]);

CREATE PROCEDURE AccessControl_UpdateStudentForm3SubjectAcademicResult ([@Student_Number] Text(10), [@Form3_Subject_Code] Text(10),
  [@Score] Text(255),
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
UPDATE Student_Form3_Subject_Academic_Result SET Score = [@Score], LastUpdatedBy = [@LastUpdatedBy], LastUpdatedDate = [@LastUpdatedDate]
WHERE Student_Number = [@Student_Number] AND Form3_Subject_Code = [@Form3_Subject_Code];

CREATE PROCEDURE AccessControl_DeleteStudentForm3SubjectAcademicResult ([@Student_Number] Text(10), [@Form3_Subject_Code] Text(10)) AS
DELETE FROM Student_Form3_Subject_Academic_Result WHERE Student_Number = [@Student_Number] AND Form3_Subject_Code = [@Form3_Subject_Code];

CREATE PROCEDURE AccessControl_DeleteForm3AcademicResultByStudentNumber ([@Student_Number] Text(10)) AS
DELETE FROM Student_Form3_Subject_Academic_Result WHERE Student_Number = [@Student_Number];

CREATE PROCEDURE AccessControl_DeleteAllStudentForm3SubjectAcademicResult AS
DELETE FROM Student_Form3_Subject_Academic_Result;

-- J. Student_Particular
-- The Find Student dialog also reads a Score column, which it keeps hidden; no table holds one.
CREATE PROCEDURE AccessControl_GetStudentParticulars AS
SELECT Student_Number, Student_Name, Gender, Class, Class_Number, Next_Year_Class, [Rank], Allocation_Order, Number_Of_Unit, Null AS Score
FROM Student_Particular ORDER BY Student_Number;

CREATE PROCEDURE AccessControl_GetStudentParticularByStudentNumber ([@Student_Number] Text(10)) AS
SELECT Student_Number, Student_Name, Gender, Class, Class_Number, Next_Year_Class, [Rank], Allocation_Order, Number_Of_Unit
FROM Student_Particular WHERE Student_Number = [@Student_Number];

CREATE PROCEDURE AccessControl_GetStudentParticularsOrderByRank AS
SELECT Student_Number, Student_Name, Gender, Class, Class_Number, Next_Year_Class, [Rank], Allocation_Order, Number_Of_Unit
FROM Student_Particular ORDER BY [Rank], Student_Number;

CREATE PROCEDURE AccessControl_GetStudentsAllocationResultCount AS
SELECT Student_Particular.Student_Number, Student_Particular.Number_Of_Unit,
  Count(Student_Allocation_Result.Subject_Group_Code) AS Allocation_Result_Count
FROM Student_Particular LEFT JOIN Student_Allocation_Result ON Student_Particular.Student_Number = Student_Allocation_Result.Student_Number
GROUP BY Student_Particular.Student_Number, Student_Particular.Number_Of_Unit
ORDER BY Student_Particular.Student_Number;

CREATE PROCEDURE AccessControl_GetStudentOrderByAllocationOrder AS
SELECT Student_Number, Student_Name, Gender, Class, Class_Number, Next_Year_Class, [Rank], Allocation_Order, Number_Of_Unit
FROM Student_Particular ORDER BY Allocation_Order, Student_Number;

CREATE PROCEDURE AccessControl_InsertStudentParticular ([@Student_Number] Text(10), [@Student_Name] Text(255), [@Gender] Text(1),
  [@Class] Text(10), [@Class_Number] Text(255), [@Next_Year_Class] Text(255), [@Rank] Long, [@Allocation_Order] Long, [@Number_Of_Unit] Long,
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
INSERT INTO Student_Particular (Student_Number, Student_Name, Gender, Class, Class_Number, Next_Year_Class, [Rank], Allocation_Order,
  Number_Of_Unit, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate)
VALUES ([@Student_Number], [@Student_Name], [@Gender], [@Class], [@Class_Number], [@Next_Year_Class], [@Rank], [@Allocation_Order],
  [@Number_Of_Unit], [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate]);

CREATE PROCEDURE AccessControl_UpdateStudentParticular ([@Student_Number] Text(10), [@Student_Name] Text(255), [@Gender] Text(1),
  [@Class] Text(10), [@Class_Number] Text(255), [@Next_Year_Class] Text(255), [@Rank] Long, [@Allocation_Order] Long, [@Number_Of_Unit] Long,
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
UPDATE Student_Particular SET Student_Name = [@Student_Name], Gender = [@Gender], Class = [@Class], Class_Number = [@Class_Number],
  Next_Year_Class = [@Next_Year_Class], [Rank] = [@Rank], Allocation_Order = [@Allocation_Order], Number_Of_Unit = [@Number_Of_Unit],
  LastUpdatedBy = [@LastUpdatedBy], LastUpdatedDate = [@LastUpdatedDate]
WHERE Student_Number = [@Student_Number];

CREATE PROCEDURE AccessControl_DeleteStudentParticular ([@Student_Number] Text(10)) AS
DELETE FROM Student_Particular WHERE Student_Number = [@Student_Number];

CREATE PROCEDURE AccessControl_DeleteAllStudentParticular AS
DELETE FROM Student_Particular;

-- K. Student_Selected_Option
CREATE PROCEDURE AccessControl_GetStudentSelectedOptions AS
SELECT Selected_Option_ID, Student_Number, Option_Code, Prioritize FROM Student_Selected_Option
ORDER BY Student_Number, Prioritize, Option_Code;

CREATE PROCEDURE AccessControl_GetStudentSelectedOptionAndOfferOptionsByTrueOffer AS
SELECT Student_Selected_Option.Selected_Option_ID, Student_Selected_Option.Student_Number, Student_Selected_Option.Option_Code,
  Student_Selected_Option.Prioritize, Offer_Option.Description, Offer_Option.Elective_Subject_Code, Offer_Option.[Type], Offer_Option.Offer
FROM Student_Selected_Option INNER JOIN Offer_Option ON Student_Selected_Option.Option_Code = Offer_Option.Option_Code
WHERE Offer_Option.Offer = True
ORDER BY Student_Selected_Option.Student_Number, Student_Selected_Option.Prioritize;

CREATE PROCEDURE AccessControl_GetStudentSelectedOptionsByStudentNumber ([@Student_Number] Text(10)) AS
SELECT Student_Selected_Option.Selected_Option_ID, Student_Selected_Option.Student_Number, Student_Selected_Option.Option_Code,
  Student_Selected_Option.Prioritize, Offer_Option.Description, Offer_Option.Elective_Subject_Code, Offer_Option.[Type],
  Elective_Subject.Short_Name
FROM (Student_Selected_Option INNER JOIN Offer_Option ON Student_Selected_Option.Option_Code = Offer_Option.Option_Code)
  LEFT JOIN Elective_Subject ON Offer_Option.Elective_Subject_Code = Elective_Subject.Elective_Subject_Code
WHERE Student_Selected_Option.Student_Number = [@Student_Number]
ORDER BY Student_Selected_Option.Prioritize, Student_Selected_Option.Option_Code;

CREATE PROCEDURE AccessControl_GetStudentSelectedOptionByStudentNumberOptionCode ([@Student_Number] Text(10), [@Option_Code] Text(10)) AS
SELECT Selected_Option_ID, Student_Number, Option_Code, Prioritize FROM Student_Selected_Option
WHERE Student_Number = [@Student_Number] AND Option_Code = [@Option_Code];

CREATE PROCEDURE AccessControl_GetStudentSelectedOptionsByOptionCode ([@Option_Code] Text(10)) AS
SELECT Selected_Option_ID, Student_Number, Option_Code, Prioritize FROM Student_Selected_Option
WHERE Option_Code = [@Option_Code] ORDER BY Student_Number;

CREATE PROCEDURE AccessControl_GetStudentSelectedOptionsAndOfferOptions AS
SELECT Student_Selected_Option.Selected_Option_ID, Student_Selected_Option.Student_Number, Student_Selected_Option.Option_Code,
  Student_Selected_Option.Prioritize, Offer_Option.Description, Offer_Option.Elective_Subject_Code, Offer_Option.[Type], Offer_Option.Offer
FROM Student_Selected_Option INNER JOIN Offer_Option ON Student_Selected_Option.Option_Code = Offer_Option.Option_Code
ORDER BY Student_Selected_Option.Student_Number, Student_Selected_Option.Prioritize;

-- One row per ordinary option, plus one row per member subject of each combination chosen under the combined option.
CREATE PROCEDURE AccessControl_GetStudentSelectedOptionsAndCombines AS
SELECT SSO.Student_Number, SSO.Option_Code, SSO.Prioritize, OO.Elective_Subject_Code
FROM Student_Selected_Option AS SSO INNER JOIN Offer_Option AS OO ON SSO.Option_Code = OO.Option_Code
WHERE OO.[Type] <> 'C'
UNION ALL
SELECT SSO.Student_Number, SSO.Option_Code, SSC.Prioritize, T.Elective_Subject_Code
FROM ((Student_Selected_Option AS SSO INNER JOIN Offer_Option AS OO ON SSO.Option_Code = OO.Option_Code)
  INNER JOIN Student_Selected_Combine_Option AS SSC ON SSO.Selected_Option_ID = SSC.Selected_Option_ID)
  INNER JOIN Combine_Option_Tree AS T ON SSC.Combine_Option_Code = T.Combine_Option_Code
WHERE OO.[Type] = 'C';

-- As above, with each subject's short name and, when the student holds a group of that subject, its code.
CREATE PROCEDURE AccessControl_GetStudentSelectedOptionsAndCombinesAndShortName AS
SELECT SSO.Student_Number, SSO.Option_Code, SSO.Prioritize, OO.Elective_Subject_Code, ES.Short_Name,
  A.Elective_Subject_Code AS Allocated_Elective_Subject_Code
FROM ((Student_Selected_Option AS SSO INNER JOIN Offer_Option AS OO ON SSO.Option_Code = OO.Option_Code)
  LEFT JOIN Elective_Subject AS ES ON OO.Elective_Subject_Code = ES.Elective_Subject_Code)
  LEFT JOIN (SELECT DISTINCT R.Student_Number, G.Elective_Subject_Code
             FROM Student_Allocation_Result AS R INNER JOIN Subject_Group AS G ON R.Subject_Group_Code = G.Subject_Group_Code) AS A
  ON (SSO.Student_Number = A.Student_Number) AND (OO.Elective_Subject_Code = A.Elective_Subject_Code)
WHERE OO.[Type] <> 'C'
UNION ALL
SELECT SSO.Student_Number, SSO.Option_Code, SSC.Prioritize, T.Elective_Subject_Code, ES.Short_Name,
  A.Elective_Subject_Code AS Allocated_Elective_Subject_Code
FROM ((((Student_Selected_Option AS SSO INNER JOIN Offer_Option AS OO ON SSO.Option_Code = OO.Option_Code)
  INNER JOIN Student_Selected_Combine_Option AS SSC ON SSO.Selected_Option_ID = SSC.Selected_Option_ID)
  INNER JOIN Combine_Option_Tree AS T ON SSC.Combine_Option_Code = T.Combine_Option_Code)
  LEFT JOIN Elective_Subject AS ES ON T.Elective_Subject_Code = ES.Elective_Subject_Code)
  LEFT JOIN (SELECT DISTINCT R.Student_Number, G.Elective_Subject_Code
             FROM Student_Allocation_Result AS R INNER JOIN Subject_Group AS G ON R.Subject_Group_Code = G.Subject_Group_Code) AS A
  ON (SSO.Student_Number = A.Student_Number) AND (T.Elective_Subject_Code = A.Elective_Subject_Code)
WHERE OO.[Type] = 'C';

CREATE PROCEDURE AccessControl_InsertStudentSelectedOption ([@Student_Number] Text(10), [@Option_Code] Text(10), [@Prioritize] Short,
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
INSERT INTO Student_Selected_Option (Student_Number, Option_Code, Prioritize, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate)
VALUES ([@Student_Number], [@Option_Code], [@Prioritize], [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate]);

CREATE PROCEDURE AccessControl_DeleteStudentSelectedOptionsByStudentNumber ([@Student_Number] Text(10)) AS
DELETE FROM Student_Selected_Option WHERE Student_Number = [@Student_Number];

CREATE PROCEDURE AccessControl_DeleteAllStudentSelectedOption AS
DELETE FROM Student_Selected_Option;

-- L. Student_Selected_Combine_Option
CREATE PROCEDURE AccessControl_GetStudentSelectedCombineOptions AS
SELECT Selected_Option_ID, Student_Number, Combine_Option_Code, Prioritize FROM Student_Selected_Combine_Option
ORDER BY Student_Number, Selected_Option_ID, Prioritize;

CREATE PROCEDURE AccessControl_GetStudentSelectedCombineOptionsByStudentNumber ([@Student_Number] Text(10)) AS
SELECT Selected_Option_ID, Student_Number, Combine_Option_Code, Prioritize FROM Student_Selected_Combine_Option
WHERE Student_Number = [@Student_Number] ORDER BY Prioritize;

CREATE PROCEDURE AccessControl_GetStudentSelectedCombineOptionsBySelectedOptionID ([@Selected_Option_ID] Long) AS
SELECT Selected_Option_ID, Student_Number, Combine_Option_Code, Prioritize FROM Student_Selected_Combine_Option
WHERE Selected_Option_ID = [@Selected_Option_ID] ORDER BY Prioritize;

CREATE PROCEDURE AccessControl_GetStudentSelectedCombineOptionsByElectiveSubCode ([@Elective_Subject_Code] Text(10)) AS
SELECT SSC.Selected_Option_ID, SSC.Student_Number, SSC.Combine_Option_Code, SSC.Prioritize
FROM Student_Selected_Combine_Option AS SSC INNER JOIN Combine_Option_Tree AS T ON SSC.Combine_Option_Code = T.Combine_Option_Code
WHERE T.Elective_Subject_Code = [@Elective_Subject_Code]
ORDER BY SSC.Student_Number, SSC.Prioritize;

CREATE PROCEDURE AccessControl_GetStudentSelectedCombineOptionsWElectiveSubCode AS
SELECT SSC.Selected_Option_ID, SSC.Student_Number, SSC.Combine_Option_Code, SSC.Prioritize, T.Elective_Subject_Code
FROM Student_Selected_Combine_Option AS SSC INNER JOIN Combine_Option_Tree AS T ON SSC.Combine_Option_Code = T.Combine_Option_Code
ORDER BY SSC.Student_Number, SSC.Prioritize, T.Elective_Subject_Code;

CREATE PROCEDURE AccessControl_InsertStudentSelectedCombineOptionsByStudentNumber ([@Selected_Option_ID] Long, [@Student_Number] Text(10),
  [@Combine_Option_Code] Text(20), [@Prioritize] Short,
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
INSERT INTO Student_Selected_Combine_Option (Selected_Option_ID, Student_Number, Combine_Option_Code, Prioritize,
  CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate)
VALUES ([@Selected_Option_ID], [@Student_Number], [@Combine_Option_Code], [@Prioritize],
  [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate]);

CREATE PROCEDURE AccessControl_DeleteStudentSelectedCombineOptionsByStudentNumber ([@Student_Number] Text(10)) AS
DELETE FROM Student_Selected_Combine_Option WHERE Student_Number = [@Student_Number];

CREATE PROCEDURE AccessControl_DeleteAllStudentSelectedCombineOption AS
DELETE FROM Student_Selected_Combine_Option;

-- M. Student_Allocation_Order
CREATE PROCEDURE AccessControl_GetStudentAllocationOrder AS
SELECT Student_Number, Option_Code, Allocation_Order FROM Student_Allocation_Order
ORDER BY Option_Code, Allocation_Order, Student_Number;

CREATE PROCEDURE AccessControl_InsertStudentAllocationOrder ([@Student_Number] Text(10), [@Option_Code] Text(10), [@Allocation_Order] Long,
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
INSERT INTO Student_Allocation_Order (Student_Number, Option_Code, Allocation_Order, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate)
VALUES ([@Student_Number], [@Option_Code], [@Allocation_Order], [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate]);

CREATE PROCEDURE AccessControl_DeleteAllStudentAllocationOrder AS
DELETE FROM Student_Allocation_Order;

CREATE PROCEDURE AccessControl_DeleteStudentAllocationOrderByOptionCode ([@Option_Code] Text(10)) AS
DELETE FROM Student_Allocation_Order WHERE Option_Code = [@Option_Code];

-- N. Student_Allocation_Result
CREATE PROCEDURE AccessControl_GetSubjectCountGroupByStudent AS
SELECT Student_Number, Count(Subject_Group_Code) AS Subject_Count FROM Student_Allocation_Result
GROUP BY Student_Number ORDER BY Student_Number;

CREATE PROCEDURE AccessControl_GetStudentCountGroupBySubject AS
SELECT Subject_Group_Code, Count(Student_Number) AS Student_Count FROM Student_Allocation_Result
GROUP BY Subject_Group_Code ORDER BY Subject_Group_Code;

CREATE PROCEDURE AccessControl_GetStudentNumbersBySubjectGroupCode ([@Subject_Group_Code] Text(10)) AS
SELECT Student_Number FROM Student_Allocation_Result WHERE Subject_Group_Code = [@Subject_Group_Code] ORDER BY Student_Number;

CREATE PROCEDURE AccessControl_GetStudentNumbersByElectiveSubjectCode ([@Elective_Subject_Code] Text(10)) AS
SELECT DISTINCT Student_Allocation_Result.Student_Number
FROM Student_Allocation_Result INNER JOIN Subject_Group ON Student_Allocation_Result.Subject_Group_Code = Subject_Group.Subject_Group_Code
WHERE Subject_Group.Elective_Subject_Code = [@Elective_Subject_Code]
ORDER BY Student_Allocation_Result.Student_Number;

CREATE PROCEDURE AccessControl_GetSubjectGroupCodesByStudent ([@Student_Number] Text(10)) AS
SELECT Subject_Group_Code, Fixed FROM Student_Allocation_Result WHERE Student_Number = [@Student_Number] ORDER BY Subject_Group_Code;

CREATE PROCEDURE AccessControl_GetStudentCountBySubjectGroupCode ([@Subject_Group_Code] Text(10)) AS
SELECT Count(Student_Number) AS Student_Count FROM Student_Allocation_Result WHERE Subject_Group_Code = [@Subject_Group_Code];

CREATE PROCEDURE AccessControl_GetSubjectCountByStudentNumber ([@Student_Number] Text(10)) AS
SELECT Count(Subject_Group_Code) AS Subject_Count FROM Student_Allocation_Result WHERE Student_Number = [@Student_Number];

-- An empty bound leaves that end of the class / student-number range open.
CREATE PROCEDURE AccessControl_GetAllocationResultsForTimetableReport ([@From_Class] Text(10), [@To_Class] Text(10),
  [@From_Student] Text(10), [@To_Student] Text(10)) AS
SELECT Student_Particular.Student_Number, Subject_Group.Subject_Group_Code, Subject_Group.Elective_Subject_Code, Subject_Group.Block_Code,
  Subject_Group.Description, Subject_Group.Class_Capacity, Elective_Subject.Short_Name, Elective_Subject.Seq, Elective_Subject.WebSAMS_Code
FROM ((Student_Allocation_Result INNER JOIN Student_Particular ON Student_Allocation_Result.Student_Number = Student_Particular.Student_Number)
  INNER JOIN Subject_Group ON Student_Allocation_Result.Subject_Group_Code = Subject_Group.Subject_Group_Code)
  INNER JOIN Elective_Subject ON Subject_Group.Elective_Subject_Code = Elective_Subject.Elective_Subject_Code
WHERE ([@From_Class] = '' OR Student_Particular.Class >= [@From_Class])
  AND ([@To_Class] = '' OR Student_Particular.Class <= [@To_Class])
  AND ([@From_Student] = '' OR Student_Particular.Student_Number >= [@From_Student])
  AND ([@To_Student] = '' OR Student_Particular.Student_Number <= [@To_Student])
ORDER BY Student_Particular.Class, Student_Particular.Student_Number, Subject_Group.Block_Code;

CREATE PROCEDURE AccessControl_GetStudentAllocationResults AS
SELECT Student_Number, Subject_Group_Code, Manual_Assignment, Subject_Seq, Fixed FROM Student_Allocation_Result
ORDER BY Student_Number, Subject_Group_Code;

CREATE PROCEDURE AccessControl_GetStudentAllocationResultsByManualAssignment ([@Manual_Assignment] Bit) AS
SELECT Student_Number, Subject_Group_Code, Manual_Assignment, Subject_Seq, Fixed FROM Student_Allocation_Result
WHERE Manual_Assignment = [@Manual_Assignment] ORDER BY Student_Number, Subject_Group_Code;

CREATE PROCEDURE AccessControl_GetStudentAllocationWithBlock AS
SELECT Student_Particular.Student_Number, Student_Particular.Student_Name, Student_Particular.Class, Student_Particular.Class_Number,
  Student_Particular.Next_Year_Class, Elective_Subject.Short_Name, Subject_Group.Block_Code, Subject_Group.Subject_Group_Code
FROM ((Student_Allocation_Result INNER JOIN Student_Particular ON Student_Allocation_Result.Student_Number = Student_Particular.Student_Number)
  INNER JOIN Subject_Group ON Student_Allocation_Result.Subject_Group_Code = Subject_Group.Subject_Group_Code)
  INNER JOIN Elective_Subject ON Subject_Group.Elective_Subject_Code = Elective_Subject.Elective_Subject_Code
ORDER BY Student_Particular.Class, Student_Particular.Student_Number, Subject_Group.Block_Code;

-- The DAL sends the four audit parameters in the middle, before the last three.
CREATE PROCEDURE AccessControl_InsertStudentAllocationResult ([@Student_Number] Text(10), [@Subject_Group_Code] Text(10),
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime,
  [@Manual_Assignment] Bit, [@Subject_Seq] Long, [@Fixed] Bit) AS
INSERT INTO Student_Allocation_Result (Student_Number, Subject_Group_Code, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate,
  Manual_Assignment, Subject_Seq, Fixed)
VALUES ([@Student_Number], [@Subject_Group_Code], [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate],
  [@Manual_Assignment], [@Subject_Seq], [@Fixed]);

CREATE PROCEDURE AccessControl_UpdateStudentAllocationResults ([@Student_Number] Text(10), [@Subject_Group_Code] Text(10),
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime, [@Fixed] Bit) AS
UPDATE Student_Allocation_Result SET Fixed = [@Fixed], LastUpdatedBy = [@LastUpdatedBy], LastUpdatedDate = [@LastUpdatedDate]
WHERE Student_Number = [@Student_Number] AND Subject_Group_Code = [@Subject_Group_Code];

CREATE PROCEDURE AccessControl_DeleteStudentAllocationResult ([@Student_Number] Text(10), [@Subject_Group_Code] Text(10)) AS
DELETE FROM Student_Allocation_Result WHERE Student_Number = [@Student_Number] AND Subject_Group_Code = [@Subject_Group_Code];

CREATE PROCEDURE AccessControl_DeleteStudentAllocationResultByStudentNumber ([@Student_Number] Text(10)) AS
DELETE FROM Student_Allocation_Result WHERE Student_Number = [@Student_Number];

CREATE PROCEDURE AccessControl_DeleteAllStudentAllocationResult AS
DELETE FROM Student_Allocation_Result;

CREATE PROCEDURE AccessControl_DeleteAllStudentAllocationResultExceptFixed AS
DELETE FROM Student_Allocation_Result WHERE Fixed = False OR Fixed IS NULL;

-- O. Subject_Group_Constraint and helper look-ups
CREATE PROCEDURE AccessControl_GetSubjectGroupConstraints AS
SELECT Subject_Group_Code_1, Subject_Group_Code_2, [Action] FROM Subject_Group_Constraint
ORDER BY Subject_Group_Code_1, Subject_Group_Code_2;

CREATE PROCEDURE AccessControl_GetElectiveSubjectsForSubjectGroupConstraint AS
SELECT DISTINCT Elective_Subject.Elective_Subject_Code, Elective_Subject.Short_Name, Elective_Subject.Seq
FROM Elective_Subject INNER JOIN Subject_Group ON Elective_Subject.Elective_Subject_Code = Subject_Group.Elective_Subject_Code
ORDER BY Elective_Subject.Seq, Elective_Subject.Elective_Subject_Code;

CREATE PROCEDURE AccessControl_GetCombineSubjectElectiveSubjectCodes ([@Elective_Subject_Code] Text(10)) AS
SELECT Elective_Subject_Code FROM Combine_Elective_Subject_Tree
WHERE Parent_Elective_Subject_Code = [@Elective_Subject_Code] ORDER BY Elective_Subject_Code;

CREATE PROCEDURE AccessControl_GetOfferByOptionCode ([@Option_Code] Text(10)) AS
SELECT Offer FROM Offer_Option WHERE Option_Code = [@Option_Code];

CREATE PROCEDURE AccessControl_InsertSubjectGroupConstraint ([@Subject_Group_Code_1] Text(10), [@Subject_Group_Code_2] Text(10),
  [@Action] Text(1),
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
INSERT INTO Subject_Group_Constraint (Subject_Group_Code_1, Subject_Group_Code_2, [Action], CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate)
VALUES ([@Subject_Group_Code_1], [@Subject_Group_Code_2], [@Action], [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate]);

CREATE PROCEDURE AccessControl_DeleteAllSubjectGroupConstraints AS
DELETE FROM Subject_Group_Constraint;

-- P. Block_Result / Block_Assignment
CREATE PROCEDURE AccessControl_GetBlockResults AS
SELECT Block_Result_ID, Block_Result_Name, Algorithm_Choice, Subject_Group_Distribution, Compulsory_Block, Satisfaction_Rate, Rating, Status
FROM Block_Result ORDER BY Block_Result_ID;

CREATE PROCEDURE AccessControl_GetBlockAssignments AS
SELECT Block_Result_ID, Subject_Group_Code, Block_Code, Pinned FROM Block_Assignment
ORDER BY Block_Result_ID, Block_Code, Subject_Group_Code;

CREATE PROCEDURE AccessControl_InsertBlockResult ([@Block_Result_ID] Long, [@Block_Result_Name] Text(255), [@Algorithm_Choice] Text(1),
  [@Subject_Group_Distribution] Text(1), [@Compulsory_Block] Text(100), [@Satisfaction_Rate] Double, [@Rating] Double, [@Status] Text(1),
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
INSERT INTO Block_Result (Block_Result_ID, Block_Result_Name, Algorithm_Choice, Subject_Group_Distribution, Compulsory_Block,
  Satisfaction_Rate, Rating, Status, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate)
VALUES ([@Block_Result_ID], [@Block_Result_Name], [@Algorithm_Choice], [@Subject_Group_Distribution], [@Compulsory_Block],
  [@Satisfaction_Rate], [@Rating], [@Status], [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate]);

CREATE PROCEDURE AccessControl_InsertBlockAssignment ([@Block_Result_ID] Long, [@Subject_Group_Code] Text(10), [@Block_Code] Text(10),
  [@Pinned] Bit,
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
INSERT INTO Block_Assignment (Block_Result_ID, Subject_Group_Code, Block_Code, Pinned, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate)
VALUES ([@Block_Result_ID], [@Subject_Group_Code], [@Block_Code], [@Pinned], [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate]);

CREATE PROCEDURE AccessControl_UpdateBlockResult ([@Block_Result_ID] Long, [@Block_Result_Name] Text(255), [@Algorithm_Choice] Text(1),
  [@Subject_Group_Distribution] Text(1), [@Compulsory_Block] Text(100), [@Satisfaction_Rate] Double, [@Rating] Double, [@Status] Text(1),
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
UPDATE Block_Result SET Block_Result_Name = [@Block_Result_Name], Algorithm_Choice = [@Algorithm_Choice],
  Subject_Group_Distribution = [@Subject_Group_Distribution], Compulsory_Block = [@Compulsory_Block],
  Satisfaction_Rate = [@Satisfaction_Rate], Rating = [@Rating], Status = [@Status],
  LastUpdatedBy = [@LastUpdatedBy], LastUpdatedDate = [@LastUpdatedDate]
WHERE Block_Result_ID = [@Block_Result_ID];

CREATE PROCEDURE AccessControl_DeleteAllBlockResults AS
DELETE FROM Block_Result;

CREATE PROCEDURE AccessControl_DeleteAllBlockAssignments AS
DELETE FROM Block_Assignment;

CREATE PROCEDURE AccessControl_DeleteBlockResult ([@Block_Result_ID] Long) AS
DELETE FROM Block_Result WHERE Block_Result_ID = [@Block_Result_ID];

CREATE PROCEDURE AccessControl_DeleteBlockAssignment ([@Block_Result_ID] Long) AS
DELETE FROM Block_Assignment WHERE Block_Result_ID = [@Block_Result_ID];

-- Q. Timetable_Header / Timetable_Detail
CREATE PROCEDURE AccessControl_GetTimetableHeaders AS
SELECT Timetable_ID FROM Timetable_Header ORDER BY Timetable_ID;

CREATE PROCEDURE AccessControl_InsertTimetableHeader ([@Timetable_ID] Text(255),
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
INSERT INTO Timetable_Header (Timetable_ID, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate)
VALUES ([@Timetable_ID], [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate]);

CREATE PROCEDURE AccessControl_DeleteAllTimetableHeader AS
DELETE FROM Timetable_Header;

CREATE PROCEDURE AccessControl_GetTimetableDetails AS
SELECT Timetable_ID, Block_Code, Subject_Group_Code, Subject_Description, Subject_Code, Class_Code, Day_Number, Day_Order, Class_Length,
  Start_Hour, Start_Minute, End_Hour, End_Minute, Duration, Room_Code, Teacher_Code, Is_Alternate_Week, School_Year, School_Level,
  School_Session, Class_Level
FROM Timetable_Detail ORDER BY Timetable_ID, Class_Code, Day_Order, Start_Hour, Start_Minute;

CREATE PROCEDURE AccessControl_GetTimetableDetailsByTimetableID ([@Timetable_ID] Text(255)) AS
SELECT Timetable_ID, Block_Code, Subject_Group_Code, Subject_Description, Subject_Code, Class_Code, Day_Number, Day_Order, Class_Length,
  Start_Hour, Start_Minute, End_Hour, End_Minute, Duration, Room_Code, Teacher_Code, Is_Alternate_Week, School_Year, School_Level,
  School_Session, Class_Level
FROM Timetable_Detail WHERE Timetable_ID = [@Timetable_ID] ORDER BY Class_Code, Day_Order, Start_Hour, Start_Minute;

CREATE PROCEDURE AccessControl_InsertTimetableDetail ([@Timetable_ID] Text(255), [@Block_Code] Text(10), [@Subject_Group_Code] Text(10),
  [@Subject_Description] Text(10), [@Subject_Code] Text(10), [@Class_Code] Text(10), [@Day_Number] Text(10), [@Day_Order] Long,
  [@Class_Length] Long, [@Start_Hour] Long, [@Start_Minute] Long, [@End_Hour] Long, [@End_Minute] Long, [@Duration] Long,
  [@Room_Code] Text(10), [@Teacher_Code] Text(10), [@Is_Alternate_Week] Text(1), [@School_Year] Long, [@School_Level] Text(1),
  [@School_Session] Text(1), [@Class_Level] Text(2),
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
INSERT INTO Timetable_Detail (Timetable_ID, Block_Code, Subject_Group_Code, Subject_Description, Subject_Code, Class_Code, Day_Number,
  Day_Order, Class_Length, Start_Hour, Start_Minute, End_Hour, End_Minute, Duration, Room_Code, Teacher_Code, Is_Alternate_Week,
  School_Year, School_Level, School_Session, Class_Level, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate)
VALUES ([@Timetable_ID], [@Block_Code], [@Subject_Group_Code], [@Subject_Description], [@Subject_Code], [@Class_Code], [@Day_Number],
  [@Day_Order], [@Class_Length], [@Start_Hour], [@Start_Minute], [@End_Hour], [@End_Minute], [@Duration], [@Room_Code], [@Teacher_Code],
  [@Is_Alternate_Week], [@School_Year], [@School_Level], [@School_Session], [@Class_Level],
  [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate]);

CREATE PROCEDURE AccessControl_DeleteAllTimetableDetail AS
DELETE FROM Timetable_Detail;

-- R. System_Log
CREATE PROCEDURE AccessControl_GetSystemLog AS
SELECT LogID, LogTime, StepName, [Parameter], AllocationCycle, StudentNumber, SubjectGroupCode, SubjectOption, SubjectSeq, Result,
  CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate
FROM System_Log ORDER BY LogID;

CREATE PROCEDURE AccessControl_GetLatestSystemLog AS
SELECT LogID, LogTime, StepName, [Parameter], AllocationCycle, StudentNumber, SubjectGroupCode, SubjectOption, SubjectSeq, Result,
  CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate
FROM System_Log WHERE LogID = (SELECT Max(LogID) FROM System_Log);

CREATE PROCEDURE AccessControl_GetSystemLogByLogID ([@LogID] Long) AS
SELECT LogID, LogTime, StepName, [Parameter], AllocationCycle, StudentNumber, SubjectGroupCode, SubjectOption, SubjectSeq, Result,
  CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate
FROM System_Log WHERE LogID = [@LogID];

CREATE PROCEDURE AccessControl_InsertSystemLog ([@LogTime] DateTime, [@StepName] Text(50), [@Parameter] Text(255), [@AllocationCycle] Long,
  [@studentNumber] Text(10), [@SubjectGroupCode] Text(10), [@SubjectOption] Long, [@SubjectSeq] Long, [@Result] Text(255),
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
INSERT INTO System_Log (LogTime, StepName, [Parameter], AllocationCycle, StudentNumber, SubjectGroupCode, SubjectOption, SubjectSeq, Result,
  CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate)
VALUES ([@LogTime], [@StepName], [@Parameter], [@AllocationCycle], [@studentNumber], [@SubjectGroupCode], [@SubjectOption], [@SubjectSeq],
  [@Result], [@CreatedBy], [@CreatedDate], [@LastUpdatedBy], [@LastUpdatedDate]);

CREATE PROCEDURE AccessControl_UpdateSystemLogByLogID ([@LogID] Long, [@LogTime] DateTime, [@StepName] Text(50), [@Parameter] Text(255),
  [@AllocationCycle] Long, [@studentNumber] Text(10), [@SubjectGroupCode] Text(10), [@SubjectOption] Long, [@SubjectSeq] Long,
  [@Result] Text(255),
  [@CreatedBy] Text(20), [@CreatedDate] DateTime, [@LastUpdatedBy] Text(20), [@LastUpdatedDate] DateTime) AS
UPDATE System_Log SET LogTime = [@LogTime], StepName = [@StepName], [Parameter] = [@Parameter], AllocationCycle = [@AllocationCycle],
  StudentNumber = [@studentNumber], SubjectGroupCode = [@SubjectGroupCode], SubjectOption = [@SubjectOption], SubjectSeq = [@SubjectSeq],
  Result = [@Result], LastUpdatedBy = [@LastUpdatedBy], LastUpdatedDate = [@LastUpdatedDate]
WHERE LogID = [@LogID];

CREATE PROCEDURE AccessControl_DeleteSystemLog ([@LogID] Long) AS
DELETE FROM System_Log WHERE LogID = [@LogID];

CREATE PROCEDURE AccessControl_DeleteAllSystemLog AS
DELETE FROM System_Log;

-- ===================================================================================================
-- SEED ROWS
-- ===================================================================================================

-- Settings: every key the code reads or updates (new files overwrite UserPwd, LastModify, 1000000014 and the dialog's keys)
INSERT INTO Application_Setting (Setting_Key, [Val], Description) VALUES ('1000000001', '3', 'Number of Time Blocks');
INSERT INTO Application_Setting (Setting_Key, [Val], Description) VALUES ('1000000002', '3', 'Number of Elective Subjects Taken by a Student');
INSERT INTO Application_Setting (Setting_Key, [Val], Description) VALUES ('1000000004', '0', 'Subject Allocation Method(0: by overall ranking, 1: by subject queue)');
INSERT INTO Application_Setting (Setting_Key, [Val], Description) VALUES ('1000000014', '', 'WebSAMS Export: School Year');
INSERT INTO Application_Setting (Setting_Key, [Val], Description) VALUES ('1000000015', '3', 'WebSAMS Export: School Level');
INSERT INTO Application_Setting (Setting_Key, [Val], Description) VALUES ('1000000016', '3', 'WebSAMS Export: School Session');
INSERT INTO Application_Setting (Setting_Key, [Val], Description) VALUES ('1000000017', 'S4', 'WebSAMS Export: Class Level');
INSERT INTO Application_Setting (Setting_Key, [Val], Description) VALUES ('UserPwd', '', 'User Password (encrypted)');
INSERT INTO Application_Setting (Setting_Key, [Val], Description) VALUES ('LastModify', '', 'Username of last modified');
INSERT INTO Application_Setting (Setting_Key, [Val], Description) VALUES ('AlgOption', '-1', 'Allocation Algorithm Option');
INSERT INTO Application_Setting (Setting_Key, [Val], Description) VALUES ('DisOption', '-1', 'Allocation Distribution Option');
INSERT INTO Application_Setting (Setting_Key, [Val], Description) VALUES ('MandaBlock', '', 'Compulsory Block Codes');
INSERT INTO Application_Setting (Setting_Key, [Val], Description) VALUES ('CurState', '10', '10:backtracking not ready; 11:ready to run backtracking; 12:backtracking complete; 13:backtracking complete but no satisfaction rate improvement');
INSERT INTO Application_Setting (Setting_Key, [Val], Description) VALUES ('CurSatRate', '', 'Current Satisfaction Rate (Top Priorities)');
INSERT INTO Application_Setting (Setting_Key, [Val], Description) VALUES ('CurRating', '', 'Current Satisfaction Rate (All Options)');
INSERT INTO Application_Setting (Setting_Key, [Val], Description) VALUES ('DBVersion', '1.42', 'Database Version');

-- The combined (two-science) option: reports and the option form read the first Type 'C' row unconditionally
INSERT INTO Offer_Option (Option_Code, Description, Elective_Subject_Code, [Type], Offer, RankBy) VALUES ('2Sci', 'Two Science Subjects', '', 'C', False, 1);
