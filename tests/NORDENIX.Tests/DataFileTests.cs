using System.Data;
using System.Data.Common;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.DAL;
using NORDENIX.DAL.Common;
using NORDENIX.DAL.DBUpgrade;
using NORDENIX.DAL.Main;
using NORDENIX.DAL.Preparation;
using NORDENIX.DAL.StudentInformation;
using NORDENIX.DAL.StudentOptions;
using NORDENIX.DAL.SubjectAllocation;
using NORDENIX.DAL.Timeblock;
using NORDENIX.DAL.Timetable;
using NORDENIX.MODEL.Common;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.Preparation;
using NORDENIX.MODEL.SubjectAllocation;
using NORDENIX.MODEL.Timeblock;
using NORDENIX.MODEL.Timetable;
using NORDENIX.WEBSERVICE;
using Xunit;

namespace NORDENIX.Tests
{
    /// <summary>Each test gets a new data file made from the built template, used through the DAL as the program does.</summary>
    public class DataFileTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "nordenix-" + Guid.NewGuid().ToString("N"));
        private readonly string _path;
        private readonly Database _db;

        public DataFileTests()
        {
            School.Configure();
            Directory.CreateDirectory(_folder);
            _path = Path.Combine(_folder, "school.nordenix");
            BaseDAL.NewDataBase(_path, "secret", new Dictionary<string, string> { ["1000000001"] = "3" });
            _db = BaseDAL.CreateDB(_path);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>Runs the writes in one transaction, as BaseBLL does; each must report success.</summary>
        private void Write(Func<Database, DbTransaction, bool> writes)
        {
            using (DbConnection connection = _db.CreateConnection())
            {
                connection.Open();
                using (DbTransaction transaction = connection.BeginTransaction())
                {
                    Assert.True(writes(_db, transaction));
                    transaction.Commit();
                }
            }
        }

        private static DataRow Row(DataTable table, string filter)
        {
            return Assert.Single(table.Select(filter));
        }

        [Fact]
        public void NewDataFileHoldsTheTemplateSettingsTheNewBlocksAndThePassword()
        {
            ApplicationSettingDAL settings = new ApplicationSettingDAL();
            Assert.Equal("3", settings.GetApplicationSettingBySettingKey("1000000001", _db).Value);
            Assert.Equal(DateTime.Now.Year.ToString(), settings.GetApplicationSettingBySettingKey("1000000014", _db).Value);
            Assert.Equal(new[] { "Block 1", "Block 2", "Block 3" }, new BlockDAL().GetBlocks(_db).Rows.Cast<DataRow>().Select(r => new Block(r).BlockCode));
            Assert.True(BaseDAL.CheckUserPassword(_path, "secret"));
            Assert.False(BaseDAL.CheckUserPassword(_path, "Secret"));
            Assert.True(BaseDAL.IsFileValid(_path));
            string notes = Path.Combine(_folder, "notes.nordenix");
            File.WriteAllText(notes, "not a data file");
            Assert.False(BaseDAL.IsFileValid(notes));
            Assert.False(BaseDAL.IsFileValid(Path.Combine(_folder, "missing.nordenix")));
            Assert.False(File.Exists(Path.Combine(_folder, "missing.nordenix")));
        }

        [Fact]
        public void SavedQueryTakesItsParametersByPositionAndCountsTheRowsItChanges()
        {
            // Declared first, @Setting_Key is used last in the UPDATE; the common fields follow.
            ApplicationSettingDAL settings = new ApplicationSettingDAL();
            Assert.True(settings.Update(new ApplicationSetting("1000000001", "5", "Number of Time Blocks"), _db));
            Assert.Equal("5", settings.GetApplicationSettingBySettingKey("1000000001", _db).Value);
            Assert.Equal("3", settings.GetApplicationSettingBySettingKey("1000000002", _db).Value);
            Assert.False(settings.Update(new ApplicationSetting("NoSuchKey", "5", ""), _db));
        }

        [Fact]
        public void MainAndPreparationRowsReadBackWithAccessTypesAndTableQualifiedNames()
        {
            ElectiveSubjectDAL subjects = new ElectiveSubjectDAL();
            OfferOptionDAL options = new OfferOptionDAL();
            CombineOptionDAL combines = new CombineOptionDAL();
            SubjectGroupDAL groups = new SubjectGroupDAL();
            Write((d, t) => subjects.InsertElectiveSubject(new ElectiveSubject("ART1", "Art", "Visual Arts", 'N', '1', 40, "#ART", DefinedBy.School, true), d, t)
                && options.InsertOfferOption(new OfferOption("ART1", "Visual Arts", "ART1", 'S', true, OrderAllocationAssignmentMethod.KeepExisting), d, t)
                && combines.InsertCombineOption(new CombineOption("(2Sci)ART1", "2Sci", "Art", 1), d, t)
                && new CombineOptionTreeDAL().InsertCombineOptionTree(new CombineOptionTree("(2Sci)ART1", "ART1"), d, t)
                && new Form3SubjectDAL().Insert(new Form3Subject("MATH", "Mathematics", 1), d, t)
                && groups.InsertSubjectGroup(new SubjectGroup("ART1_1", "ART1", "", "Art group", 30), d, t)
                && groups.UpdateSubjectGroup("art1_1", "Block 2", d, t));

            ElectiveSubject art = subjects.GetElectiveSubjectByElectiveSubjectCode("art1", _db);
            Assert.Equal(new object[] { "Art", 40, true }, new object[] { art.ShortName, art.Seq, art.Enable });
            Assert.IsType<int>(Row(subjects.GetElectiveSubjects(_db), "Elective_Subject_Code = 'ART1'")["Seq"]);
            DataRow offered = Row(options.GetOfferOptionAndElectiveSubjects(_db), "Option_Code = 'ART1'");
            Assert.Equal(new object[] { "S", "ART1", true }, new[] { offered["Offer_Option.Type"], offered["Elective_Subject.Elective_Subject_Code"], offered["Offer"] });
            Assert.Equal("C", Row(options.GetOfferOptionAndElectiveSubjects(_db), "Option_Code = '2Sci'")["Offer_Option.Type"]);
            Assert.Equal(1, combines.GetCombineOptionByCombineOptionCode("(2Sci)ART1", _db).SubjectCount);
            Assert.Equal("ART1", Row(combines.GetCombineOptionTreesByCombineOptionCode("(2Sci)ART1", _db), "1 = 1")["Elective_Subject_Code"]);
            Assert.IsType<int>(Row(new Form3SubjectDAL().GetForm3Subjects(_db), "1 = 1")["OrderSeq"]);
            SubjectGroup group = groups.GetSubjectGroupBySubjectGroupCode("ART1_1", _db);
            Assert.Equal(new object[] { "Block 2", (short)30 }, new object[] { group.BlockCode, group.ClassCapacity });
        }

        [Fact]
        public void StudentChoiceAndAllocationRowsReadBack()
        {
            StudentSelectedOptionDAL choices = new StudentSelectedOptionDAL();
            StudentAllocationResultDAL results = new StudentAllocationResultDAL();
            Write((d, t) => new StudentParticularDAL().InsertStudentParticular(new StudentParticular("S1", "Chan Tai Man", "M", "3A", "1", null, 7, null, 3), d, t)
                && new StudentForm3SubjectAcademicResultDAL().Insert(new StudentForm3SubjectAcademicResult("S1", "MATH", "88"), d, t)
                && choices.InsertStudentSelectedOption("S1", "2Sci", 1, d, t));
            int id = choices.GetStudentSelectedOptionByStudentNumberAndOptionCode("S1", "2Sci", _db).SelectedOptionID;
            Write((d, t) => new StudentSelectedCombineOptionDAL().Insert(new NORDENIX.MODEL.Preference.StudentSelectedCombineOption(id, "S1", "(2Sci)ART1", 1), d, t)
                && new StudentAllocationOrderDAL().Insert(new StudentAllocationOrderByOption("S1", "2Sci", 4), d, t)
                && results.Insert(new StudentAllocationResult("S1", "ART1_1", true, 2, true), d, t));

            StudentParticular student = new StudentParticularDAL().GetStudentParticularByStudentNumber("S1", _db);
            Assert.Equal(new object[] { "Chan Tai Man", Gender.M, 7, null }, new object[] { student.StudentName, student.Gender, student.Rank, student.AllocationOrder });
            Assert.Equal("88", Row(new StudentForm3SubjectAcademicResultDAL().GetStudentForm3SubjectAcademicResults(_db), "1 = 1")["Score"]);
            Assert.Equal(id, Convert.ToInt32(Row(new StudentSelectedCombineOptionDAL().GetStudentSelectedCombineOptions(_db), "1 = 1")["Selected_Option_ID"]));
            Assert.Equal(4, new StudentAllocationOrderByOption(Row(new StudentAllocationOrderDAL().GetStudentAllocationOrderByOption(_db), "1 = 1")).AllocationOrder);
            StudentAllocationResult result = new StudentAllocationResult(Row(results.GetStudentAllocationResults(_db), "1 = 1"));
            Assert.Equal(new object[] { true, 2, true }, new object[] { result.ManualAssignment, result.SubjectSeq, result.Pinned });
            Assert.Equal(1, results.GetStudentCountBySubjectGroupCode("ART1_1", _db));
        }

        [Fact]
        public void TimeBlockAndTimetableRowsReadBack()
        {
            TimeBlockResultDAL blocks = new TimeBlockResultDAL();
            TimeBlockResult saved = new TimeBlockResult { Id = 1, Name = "Combination 1", SatisfactionRate = 0.85, Status = TimeBlockResult.ResultStatus.ReadyToDisplay };
            TimetableDetail detail = new TimetableDetail { TimetableID = "2025W", BlockCode = "Block 1", SubjectGroupCode = "ART1_1", DayNumber = "Day 1", DayOrder = 1, StartHour = 8, StartMinute = 30, SchoolYear = 2025, ClassLevel = "S4" };
            Write((d, t) => blocks.InsertBlockResult(saved, d, t)
                && blocks.InsertBlockAssignment(new TimeBlockAssignment(1, "ART1_1", "Block 1", true), d, t)
                && new SubjectGroupConstraintDAL().InsertSubjectGroupConstraint(new SubjectGroupConstraint("ART1_1", "BIO1_1", 'D'), d, t)
                && new TimetableHeaderDAL().Insert("2025W", d, t)
                && new TimetableDetailDAL().Insert(detail, d, t));

            TimeBlockResult read = new TimeBlockResult(Row(blocks.GetBlockResults(_db), "1 = 1"));
            Assert.Equal(new object[] { "Combination 1", 0.85, null, TimeBlockResult.ResultStatus.ReadyToDisplay }, new object[] { read.Name, read.SatisfactionRate, read.Rating, read.Status });
            Assert.True(new TimeBlockAssignment(Row(blocks.GetBlockAssignments(_db), "1 = 1")).Pinned);
            Assert.Equal("D", Row(new SubjectGroupConstraintDAL().GetSubjectGroupConstraints(_db), "1 = 1")["Action"]);
            TimetableDetail back = new TimetableDetail(Row(new TimetableDetailDAL().GetTimetableDetailsByTimetableID("2025W", _db), "1 = 1"));
            Assert.Equal(new object[] { "ART1_1", 8, 30, 2025, "S4" }, new object[] { back.SubjectGroupCode, back.StartHour, back.StartMinute, back.SchoolYear, back.ClassLevel });
        }

        [Fact]
        public void Upgrade12AddsTheLogTableColumnsAndQueriesToAFileWithoutThem()
        {
            // An older file: no System_Log, no log queries, allocation results without the 1.2 columns.
            string[] older = { "DROP TABLE System_Log", "DROP TABLE Student_Allocation_Result",
                "CREATE TABLE Student_Allocation_Result (Student_Number TEXT(10), Subject_Group_Code TEXT(10), Fixed YESNO, CreatedBy TEXT(255), CreatedDate DATETIME, LastUpdatedBy TEXT(255), LastUpdatedDate DATETIME)",
                "INSERT INTO Student_Allocation_Result (Student_Number, Subject_Group_Code, Fixed) VALUES (\"S1\", \"ART1_1\", False)",
                "DROP PROCEDURE AccessControl_DeleteAllSystemLog", "DROP PROCEDURE AccessControl_DeleteSystemLog", "DROP PROCEDURE AccessControl_GetLatestSystemLog",
                "DROP PROCEDURE AccessControl_GetSystemLog", "DROP PROCEDURE AccessControl_InsertSystemLog", "DROP PROCEDURE AccessControl_UpdateSystemLogByLogID",
                "DROP PROCEDURE AccessControl_GetStudentAllocationResultsByManualAssignment" };
            foreach (string sql in older)
                _db.ExecuteNonQuery(_db.GetSqlStringCommand(sql));

            Database1_2DAL upgrade = new Database1_2DAL(_path);
            Assert.Equal(new[] { true, true, true, true, true }, new[] { upgrade.AddTable(_db), upgrade.AlterTable(_db), upgrade.AddQuery(_db), upgrade.AddParameters(_db), upgrade.UpdateDBVersion(_db, 1.2m) });
            Assert.Equal(1.2m, upgrade.GetDBVersion(_db));
            // The 1.2 query returns the result rows without Fixed.
            DataRow old = Row(new StudentAllocationResultDAL().GetStudentAllocationResults(_db), "1 = 1");
            Assert.Equal(new object[] { false, -1 }, new[] { old["Manual_Assignment"], old["Subject_Seq"] });

            // The 1.2 update query declares 12 parameters; the DAL sends 14, LogID first.
            SystemLogDAL log = new SystemLogDAL();
            Write((d, t) => log.InsertSystemLog(new SystemLog(0, DateTime.Today, "Start", "", 1, "", "", -1, -1, ""), d, t));
            long id = log.GetLatestSystemLog(_db).LogID;
            Write((d, t) => log.UpdateSystemLog(new SystemLog(id, DateTime.Today, "Done", "p", 2, "S1", "ART1_1", 3, 4, "ok"), d, t));
            SystemLog done = log.GetLatestSystemLog(_db);
            Assert.Equal(new object[] { "Done", 2, "S1", "ok", DateTime.Today }, new object[] { done.StepName, done.AllocationCycle, done.StudentNumber, done.Result, done.LogTime });
        }

        [Fact]
        public void ServiceAdapterReadsTheDummySchoolDatabase()
        {
            ServiceAdapter adapter = new ServiceAdapter();
            StudentParticularVO student = adapter.RetrieveStudentParticular().First(s => s.Reg_Number == "S0001");
            Assert.Equal(new object[] { "黃家欣", "4A", 1, 2, 0, "88", "" }, new object[] { student.Student_Name_CHI, student.Next_School_Year_Class_Name, student.Rank_ATA1, student.Rank_ATA2, student.Rank_ATA3, student.Score_ATA1, student.Score_ATA3 });
            MasterTimetableVO lesson = adapter.RetrieveMasterTimetable().First(l => l.Day_Order == 1);
            Assert.Equal(new object[] { "BIO1_1", 8, 30, 40, 2025 }, new object[] { lesson.NORDENIX_Subject_Group_Code, lesson.Start_Hour, lesson.Start_Minute, lesson.Duration, lesson.School_Year });
            Assert.Equal(2, adapter.RetrieveTeacherInformaion().Length);
            Assert.Equal(2, adapter.RetrieveStudentS3Result().Subject_List.Length);
            Assert.Equal("Sports Science", adapter.RetrieveSchoolDefinedSubject()[0].Description_ENG);
        }
    }
}
