-- Dummy school administration (WebSAMS) database read by DummyExternalDatabase: the tables and columns its
-- queries map, with a few rows. Built into DummyWebSAMS.accdb beside NORDENIX.WEBSERVICE.dll.
-- Columns the rows leave out read as "" (text) or 0 (numbers).

CREATE TABLE TeacherInformation (
  Teacher_Code TEXT(10) PRIMARY KEY,
  Teacher_Name_ENG TEXT(255),
  Teacher_Name_CHI TEXT(255));

CREATE TABLE StudentParticular (
  Reg_Number TEXT(10) PRIMARY KEY,
  Student_Name_ENG TEXT(255),
  Student_Name_CHI TEXT(255),
  Gender TEXT(1),
  Class_Name TEXT(10),
  Next_School_Year_Class_Name TEXT(10),
  Rank_ATA1 LONG,
  Rank_ATA2 LONG,
  Rank_ATA3 LONG,
  Rank_ATA4 LONG,
  Rank_ATA5 LONG,
  Rank_ATA6 LONG,
  Rank_ATA7 LONG,
  Rank_ATA8 LONG,
  Rank_ATA9 LONG,
  Rank_ATA10 LONG,
  Rank_ATA11 LONG,
  Rank_ATA12 LONG,
  Rank_ATA13 LONG,
  Rank_ATA14 LONG,
  Rank_ATA15 LONG,
  Rank_ATA16 LONG,
  Rank_ATA17 LONG,
  Rank_ATA18 LONG,
  Rank_ATA19 LONG,
  Rank_ATA20 LONG,
  Rank_ATA21 LONG,
  Rank_ATA22 LONG,
  Rank_ATA23 LONG,
  Rank_ATA24 LONG,
  Rank_ATA25 LONG,
  Rank_ATA26 LONG,
  Score_ATA1 TEXT(10),
  Score_ATA2 TEXT(10),
  Score_ATA3 TEXT(10),
  Score_ATA4 TEXT(10),
  Score_ATA5 TEXT(10),
  Score_ATA6 TEXT(10),
  Score_ATA7 TEXT(10),
  Score_ATA8 TEXT(10),
  Score_ATA9 TEXT(10),
  Score_ATA10 TEXT(10),
  Score_ATA11 TEXT(10),
  Score_ATA12 TEXT(10),
  Score_ATA13 TEXT(10),
  Score_ATA14 TEXT(10),
  Score_ATA15 TEXT(10),
  Score_ATA16 TEXT(10),
  Score_ATA17 TEXT(10),
  Score_ATA18 TEXT(10),
  Score_ATA19 TEXT(10),
  Score_ATA20 TEXT(10),
  Score_ATA21 TEXT(10),
  Score_ATA22 TEXT(10),
  Score_ATA23 TEXT(10),
  Score_ATA24 TEXT(10),
  Score_ATA25 TEXT(10),
  Score_ATA26 TEXT(10));

CREATE TABLE StudentS3Subject (
  Subject_Code TEXT(10) PRIMARY KEY,
  Subject_Abbreviated_Name_ENG TEXT(50),
  Subject_Abbreviated_Name_CHI TEXT(50),
  Subject_Short_Name_ENG TEXT(10),
  Subject_Short_Name_CHI TEXT(10));

CREATE TABLE StudentS3Result (
  Reg_Number TEXT(10),
  Subject_Code TEXT(10),
  Score_ATA1 TEXT(10),
  Score_ATA2 TEXT(10),
  Score_ATA3 TEXT(10),
  Score_ATA4 TEXT(10),
  Score_ATA5 TEXT(10),
  Score_ATA6 TEXT(10),
  Score_ATA7 TEXT(10),
  Score_ATA8 TEXT(10),
  Score_ATA9 TEXT(10),
  Score_ATA10 TEXT(10),
  Score_ATA11 TEXT(10),
  Score_ATA12 TEXT(10),
  Score_ATA13 TEXT(10),
  Score_ATA14 TEXT(10),
  Score_ATA15 TEXT(10),
  Score_ATA16 TEXT(10),
  Score_ATA17 TEXT(10),
  Score_ATA18 TEXT(10),
  Score_ATA19 TEXT(10),
  Score_ATA20 TEXT(10),
  Score_ATA21 TEXT(10),
  Score_ATA22 TEXT(10),
  Score_ATA23 TEXT(10),
  Score_ATA24 TEXT(10),
  Score_ATA25 TEXT(10),
  Score_ATA26 TEXT(10),
  CONSTRAINT PK_StudentS3Result PRIMARY KEY (Reg_Number, Subject_Code));

CREATE TABLE SchoolDefinedSubject (
  Subject_Code TEXT(10) PRIMARY KEY,
  Description_ENG TEXT(255),
  Description_CHI TEXT(255),
  Subject_Abbreviated_Name_ENG TEXT(50),
  Subject_Abbreviated_Name_CHI TEXT(50),
  Subject_Short_Name_ENG TEXT(10),
  Subject_Short_Name_CHI TEXT(10));

CREATE TABLE MasterTimetable (
  Data_Set_Name TEXT(30),
  Summer_Winter_Indicator TEXT(1),
  Subject_Code TEXT(10),
  Subject_Short_Name_ENG TEXT(10),
  Subject_Short_Name_CHI TEXT(10),
  NORDENIX_Subject_Group_Code TEXT(10),
  Subject_Block TEXT(10),
  NORDENIX_Combined_Science_Code TEXT(10),
  Class_Name TEXT(10),
  Day_Number TEXT(10),
  Day_Order LONG,
  Timetable_Element_Type TEXT(10),
  Class_Length LONG,
  Start_Hour LONG,
  Start_Minute LONG,
  End_Hour LONG,
  End_Minute LONG,
  Duration LONG,
  Room_Code TEXT(10),
  Teacher_Short_Name TEXT(10),
  Is_Alternate_Week TEXT(1),
  School_Year LONG,
  School_Level TEXT(1),
  School_Session TEXT(1),
  Class_Level TEXT(2));

INSERT INTO TeacherInformation VALUES ('T01', 'Chan Tai Man', '陳大文');
INSERT INTO TeacherInformation VALUES ('T02', 'Lee Siu Ming', '李小明');

INSERT INTO StudentParticular (Reg_Number, Student_Name_ENG, Student_Name_CHI, Gender, Class_Name, Next_School_Year_Class_Name, Rank_ATA1, Rank_ATA2, Score_ATA1, Score_ATA2)
VALUES ('S0001', 'Wong Ka Yan', '黃家欣', 'F', '3A', '4A', 1, 2, '88', '75');
INSERT INTO StudentParticular (Reg_Number, Student_Name_ENG, Student_Name_CHI, Gender, Class_Name, Next_School_Year_Class_Name, Rank_ATA1, Rank_ATA2, Score_ATA1, Score_ATA2)
VALUES ('S0002', 'Ho Chi Keung', '何志強', 'M', '3B', '4B', 2, 1, '80', '91');

INSERT INTO StudentS3Subject VALUES ('080', 'Chinese Language', '中國語文', 'CHI', '中文');
INSERT INTO StudentS3Subject VALUES ('165', 'English Language', '英國語文', 'ENG', '英文');

INSERT INTO StudentS3Result (Reg_Number, Subject_Code, Score_ATA1, Score_ATA2) VALUES ('S0001', '080', '88', '75');
INSERT INTO StudentS3Result (Reg_Number, Subject_Code, Score_ATA1, Score_ATA2) VALUES ('S0002', '165', '80', '91');

INSERT INTO SchoolDefinedSubject VALUES ('#SB01', 'Sports Science', '運動科學', 'Sports Sci', '運動科學', 'SPSC', '運科');

INSERT INTO MasterTimetable VALUES ('2025-26', 'W', '045', 'BIO', '生物', 'BIO1_1', 'Block 1', '', '4A', 'Day 1', 1, 'L', 1, 8, 30, 9, 10, 40, 'R101', 'CTM', 'N', 2025, '3', '3', 'S4');
INSERT INTO MasterTimetable VALUES ('2025-26', 'W', '070', 'CHEM', '化學', 'CHEM1_1', 'Block 2', '', '4A', 'Day 1', 2, 'L', 1, 9, 10, 9, 50, 40, 'LAB1', 'LSM', 'N', 2025, '3', '3', 'S4');
