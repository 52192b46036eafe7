/*
 * Reads six tables from an Access database file through the ACE OLE DB provider and turns each row
 * into a plain value object. Every public Get method passes a fixed SELECT to RunSQL. RunSQL first
 * calls GetDatabasePath to look for the database file next to the running assembly, then fills a
 * DataSet over a new connection. Each Get method copies rows into new objects column by column,
 * and ConvertString and ConvertInteger turn DBNull or an unexpected type into an empty string or
 * zero instead of throwing. The static DatabaseFileName is the only shared state, and any query
 * can rewrite it.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Reflection;

namespace NORDENIX.WEBSERVICE
{
    /// <summary>
    /// All members are static, so there is no instance state, and every caller shares
    /// DatabaseFileName.
    /// </summary>
    public class DummyExternalDatabase
    {
        /// <summary>
        /// Starts as a fixed default path. GetDatabasePath replaces it whenever the search finds a
        /// matching file, so a value set from outside survives only while that search finds
        /// nothing.
        /// </summary>
        public static string DatabaseFileName = @"D:\DummyWebSAMS.accdb";

        /// <summary>
        /// RunSQL fills {0} with DatabaseFileName through String.Format. The ACE 12.0 provider must
        /// be registered on the machine for Open to succeed.
        /// </summary>
        public const string ConnectionStringTemplate = "Provider=Microsoft.ACE.OLEDB.12.0; Data Source={0}; Jet OLEDB:Engine Type=5";

        /// <summary>
        /// Searches the folder holding the executing assembly, and all its subfolders, for a file
        /// with the fixed name, and stores the first hit in DatabaseFileName. With no hit the field
        /// keeps its previous value, which is the default path or an earlier find. If several
        /// copies exist, the one that wins depends on the order Directory.GetFiles returns them in.
        /// </summary>
        private static void GetDatabasePath()
        {
            String testingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);    
            String searchDbName = "DummyWebSAMS.accdb";

            // AllDirectories makes this a recursive scan. It repeats on every RunSQL call because
            // nothing stores the result between calls.
            String[] files = Directory.GetFiles(testingDirectory, searchDbName, SearchOption.AllDirectories);

            if (files.Length >= 1)
            {
                DatabaseFileName = files[0];
            }
        }

        /// <summary>
        /// Runs one SQL statement and returns the first table of its result. Each call resolves the
        /// path, opens a new connection and closes it in finally, so no connection outlives the
        /// call. The returned DataTable is held in memory and stays readable after the close. A
        /// statement that yields no result set leaves ds with no tables, and Tables[0] then throws.
        /// </summary>
        public static DataTable RunSQL(string SQL)
        {
            // Must run before the connection string is built, because it may change
            // DatabaseFileName.
            GetDatabasePath();

            string connectionString = String.Format(ConnectionStringTemplate, DatabaseFileName);
            OleDbConnection con = null;

            try
            {
                con = new OleDbConnection(connectionString);
                // Open fails if no file exists at DatabaseFileName or the provider is missing. The
                // exception then goes to the caller, and finally still runs.
                con.Open();

                OleDbCommand command = con.CreateCommand();
                command.CommandText = SQL;

                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = command;

                DataSet ds = new DataSet();
                // Fill loads every result set into ds as its own DataTable. Only the first one is
                // returned.
                adapter.Fill(ds);

                return ds.Tables[0];
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // con stays null if the OleDbConnection constructor throws, for example on a
                // malformed connection string, so the check skips Close in that case.
                if (con != null)
                {
                    try
                    {
                        con.Close();
                    }
                    catch (Exception e)
                    {
                        throw e;
                    }
                }
            }
        }

        /// <summary>
        /// Each query reads all columns of its table. The Get methods pick columns by name, so each
        /// table must contain at least those columns or the DataRow indexer throws
        /// ArgumentException.
        /// </summary>
        private const string SQLTeacherInformation = "Select * from TeacherInformation";
        private const string SQLStudentParticular = "Select * from StudentParticular";
        private const string SQLStudentS3SubjectVO = "Select * from StudentS3Subject";
        private const string SQLStudentS3ResultVO = "Select * from StudentS3Result";
        private const string SQLSchoolDefinedSubject = "Select * from SchoolDefinedSubject";
        private const string SQLMasterTimetable = "Select * from MasterTimetable";

        /// <summary>
        /// Builds one object per TeacherInformation row, in row order. An empty table gives a
        /// zero-length array rather than null, so callers can loop over the result without a null
        /// check.
        /// </summary>
        public static TeacherInformationVO[] GetTeacherInformation()
        {
            DataTable tb = RunSQL(SQLTeacherInformation);

            if (tb == null || tb.Rows.Count == 0)
            {
                return new TeacherInformationVO[0];
            }
            else
            {
                TeacherInformationVO[] voList = new TeacherInformationVO[tb.Rows.Count];

                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    TeacherInformationVO vo = new TeacherInformationVO();

                    vo.Teacher_Code = ConvertString(tb.Rows[i]["Teacher_Code"]);
                    vo.Teacher_Name_ENG = ConvertString(tb.Rows[i]["Teacher_Name_ENG"]);
                    vo.Teacher_Name_CHI = ConvertString(tb.Rows[i]["Teacher_Name_CHI"]);

                    voList[i] = vo;
                }

                return voList;
            }
        }

        /// <summary>
        /// Builds one object per StudentParticular row: six text fields, 26 Rank columns read as
        /// integers and 26 Score columns read as text. A Rank cell that is DBNull, or that is not
        /// stored as a 32-bit integer, comes back as 0. A rank of 0 therefore cannot be told apart
        /// from a missing one.
        /// </summary>
        public static StudentParticularVO[] GetStudentParticular()
        {
            DataTable tb = RunSQL(SQLStudentParticular);

            if (tb == null || tb.Rows.Count == 0)
            {
                return new StudentParticularVO[0];
            }
            else
            {
                StudentParticularVO[] voList = new StudentParticularVO[tb.Rows.Count];

                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    StudentParticularVO vo = new StudentParticularVO();

                    vo.Reg_Number = ConvertString(tb.Rows[i]["Reg_Number"]);
                    vo.Student_Name_ENG = ConvertString(tb.Rows[i]["Student_Name_ENG"]);
                    vo.Student_Name_CHI = ConvertString(tb.Rows[i]["Student_Name_CHI"]);
                    vo.Gender = ConvertString(tb.Rows[i]["Gender"]);
                    vo.Class_Name = ConvertString(tb.Rows[i]["Class_Name"]);
                    vo.Next_School_Year_Class_Name = ConvertString(tb.Rows[i]["Next_School_Year_Class_Name"]);
                    vo.Rank_ATA1 = ConvertInteger(tb.Rows[i]["Rank_ATA1"]);
                    vo.Rank_ATA2 = ConvertInteger(tb.Rows[i]["Rank_ATA2"]);
                    vo.Rank_ATA3 = ConvertInteger(tb.Rows[i]["Rank_ATA3"]);
                    vo.Rank_ATA4 = ConvertInteger(tb.Rows[i]["Rank_ATA4"]);
                    vo.Rank_ATA5 = ConvertInteger(tb.Rows[i]["Rank_ATA5"]);
                    vo.Rank_ATA6 = ConvertInteger(tb.Rows[i]["Rank_ATA6"]);
                    vo.Rank_ATA7 = ConvertInteger(tb.Rows[i]["Rank_ATA7"]);
                    vo.Rank_ATA8 = ConvertInteger(tb.Rows[i]["Rank_ATA8"]);
                    vo.Rank_ATA9 = ConvertInteger(tb.Rows[i]["Rank_ATA9"]);
                    vo.Rank_ATA10 = ConvertInteger(tb.Rows[i]["Rank_ATA10"]);
                    vo.Rank_ATA11 = ConvertInteger(tb.Rows[i]["Rank_ATA11"]);
                    vo.Rank_ATA12 = ConvertInteger(tb.Rows[i]["Rank_ATA12"]);
                    vo.Rank_ATA13 = ConvertInteger(tb.Rows[i]["Rank_ATA13"]);
                    vo.Rank_ATA14 = ConvertInteger(tb.Rows[i]["Rank_ATA14"]);
                    vo.Rank_ATA15 = ConvertInteger(tb.Rows[i]["Rank_ATA15"]);
                    vo.Rank_ATA16 = ConvertInteger(tb.Rows[i]["Rank_ATA16"]);
                    vo.Rank_ATA17 = ConvertInteger(tb.Rows[i]["Rank_ATA17"]);
                    vo.Rank_ATA18 = ConvertInteger(tb.Rows[i]["Rank_ATA18"]);
                    vo.Rank_ATA19 = ConvertInteger(tb.Rows[i]["Rank_ATA19"]);
                    vo.Rank_ATA20 = ConvertInteger(tb.Rows[i]["Rank_ATA20"]);
                    vo.Rank_ATA21 = ConvertInteger(tb.Rows[i]["Rank_ATA21"]);
                    vo.Rank_ATA22 = ConvertInteger(tb.Rows[i]["Rank_ATA22"]);
                    vo.Rank_ATA23 = ConvertInteger(tb.Rows[i]["Rank_ATA23"]);
                    vo.Rank_ATA24 = ConvertInteger(tb.Rows[i]["Rank_ATA24"]);
                    vo.Rank_ATA25 = ConvertInteger(tb.Rows[i]["Rank_ATA25"]);
                    vo.Rank_ATA26 = ConvertInteger(tb.Rows[i]["Rank_ATA26"]);
                    // Scores stay strings. A Score column stored as a number comes back as an
                    // empty string rather than its digits, because ConvertString accepts only
                    // values that are already strings.
                    vo.Score_ATA1 = ConvertString(tb.Rows[i]["Score_ATA1"]);
                    vo.Score_ATA2 = ConvertString(tb.Rows[i]["Score_ATA2"]);
                    vo.Score_ATA3 = ConvertString(tb.Rows[i]["Score_ATA3"]);
                    vo.Score_ATA4 = ConvertString(tb.Rows[i]["Score_ATA4"]);
                    vo.Score_ATA5 = ConvertString(tb.Rows[i]["Score_ATA5"]);
                    vo.Score_ATA6 = ConvertString(tb.Rows[i]["Score_ATA6"]);
                    vo.Score_ATA7 = ConvertString(tb.Rows[i]["Score_ATA7"]);
                    vo.Score_ATA8 = ConvertString(tb.Rows[i]["Score_ATA8"]);
                    vo.Score_ATA9 = ConvertString(tb.Rows[i]["Score_ATA9"]);
                    vo.Score_ATA10 = ConvertString(tb.Rows[i]["Score_ATA10"]);
                    vo.Score_ATA11 = ConvertString(tb.Rows[i]["Score_ATA11"]);
                    vo.Score_ATA12 = ConvertString(tb.Rows[i]["Score_ATA12"]);
                    vo.Score_ATA13 = ConvertString(tb.Rows[i]["Score_ATA13"]);
                    vo.Score_ATA14 = ConvertString(tb.Rows[i]["Score_ATA14"]);
                    vo.Score_ATA15 = ConvertString(tb.Rows[i]["Score_ATA15"]);
                    vo.Score_ATA16 = ConvertString(tb.Rows[i]["Score_ATA16"]);
                    vo.Score_ATA17 = ConvertString(tb.Rows[i]["Score_ATA17"]);
                    vo.Score_ATA18 = ConvertString(tb.Rows[i]["Score_ATA18"]);
                    vo.Score_ATA19 = ConvertString(tb.Rows[i]["Score_ATA19"]);
                    vo.Score_ATA20 = ConvertString(tb.Rows[i]["Score_ATA20"]);
                    vo.Score_ATA21 = ConvertString(tb.Rows[i]["Score_ATA21"]);
                    vo.Score_ATA22 = ConvertString(tb.Rows[i]["Score_ATA22"]);
                    vo.Score_ATA23 = ConvertString(tb.Rows[i]["Score_ATA23"]);
                    vo.Score_ATA24 = ConvertString(tb.Rows[i]["Score_ATA24"]);
                    vo.Score_ATA25 = ConvertString(tb.Rows[i]["Score_ATA25"]);
                    vo.Score_ATA26 = ConvertString(tb.Rows[i]["Score_ATA26"]);

                    voList[i] = vo;
                }

                return voList;
            }
        }

        /// <summary>
        /// Reads the subject list that RetrieveStudentS3Result pairs with the output of
        /// GetStudentS3ResultVO.
        /// </summary>
        public static StudentS3SubjectVO[] GetStudentS3SubjectVO()
        {
            DataTable tb = RunSQL(SQLStudentS3SubjectVO);

            if (tb == null || tb.Rows.Count == 0)
            {
                return new StudentS3SubjectVO[0];
            }
            else
            {
                StudentS3SubjectVO[] voList = new StudentS3SubjectVO[tb.Rows.Count];

                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    StudentS3SubjectVO vo = new StudentS3SubjectVO();

                    vo.Subject_Code = ConvertString(tb.Rows[i]["Subject_Code"]);
                    vo.Subject_Abbreviated_Name_CHI = ConvertString(tb.Rows[i]["Subject_Abbreviated_Name_CHI"]);
                    vo.Subject_Abbreviated_Name_ENG = ConvertString(tb.Rows[i]["Subject_Abbreviated_Name_ENG"]);
                    vo.Subject_Short_Name_ENG = ConvertString(tb.Rows[i]["Subject_Short_Name_ENG"]);
                    vo.Subject_Short_Name_CHI = ConvertString(tb.Rows[i]["Subject_Short_Name_CHI"]);

                    voList[i] = vo;
                }

                return voList;
            }
        }

        /// <summary>
        /// Builds one object per result row, carrying Reg_Number, Subject_Code and the 26 Score
        /// columns as text. This is a separate query from GetStudentS3SubjectVO, so each of the two
        /// reads the file on its own.
        /// </summary>
        public static StudentS3ResultVO[] GetStudentS3ResultVO()
        {
            DataTable tb = RunSQL(SQLStudentS3ResultVO);

            if (tb == null || tb.Rows.Count == 0)
            {
                return new StudentS3ResultVO[0];
            }
            else
            {
                StudentS3ResultVO[] voList = new StudentS3ResultVO[tb.Rows.Count];

                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    StudentS3ResultVO vo = new StudentS3ResultVO();

                    vo.Reg_Number = ConvertString(tb.Rows[i]["Reg_Number"]);
                    vo.Subject_Code = ConvertString(tb.Rows[i]["Subject_Code"]);
                    vo.Score_ATA1 = ConvertString(tb.Rows[i]["Score_ATA1"]);
                    vo.Score_ATA2 = ConvertString(tb.Rows[i]["Score_ATA2"]);
                    vo.Score_ATA3 = ConvertString(tb.Rows[i]["Score_ATA3"]);
                    vo.Score_ATA4 = ConvertString(tb.Rows[i]["Score_ATA4"]);
                    vo.Score_ATA5 = ConvertString(tb.Rows[i]["Score_ATA5"]);
                    vo.Score_ATA6 = ConvertString(tb.Rows[i]["Score_ATA6"]);
                    vo.Score_ATA7 = ConvertString(tb.Rows[i]["Score_ATA7"]);
                    vo.Score_ATA8 = ConvertString(tb.Rows[i]["Score_ATA8"]);
                    vo.Score_ATA9 = ConvertString(tb.Rows[i]["Score_ATA9"]);
                    vo.Score_ATA10 = ConvertString(tb.Rows[i]["Score_ATA10"]);
                    vo.Score_ATA11 = ConvertString(tb.Rows[i]["Score_ATA11"]);
                    vo.Score_ATA12 = ConvertString(tb.Rows[i]["Score_ATA12"]);
                    vo.Score_ATA13 = ConvertString(tb.Rows[i]["Score_ATA13"]);
                    vo.Score_ATA14 = ConvertString(tb.Rows[i]["Score_ATA14"]);
                    vo.Score_ATA15 = ConvertString(tb.Rows[i]["Score_ATA15"]);
                    vo.Score_ATA16 = ConvertString(tb.Rows[i]["Score_ATA16"]);
                    vo.Score_ATA17 = ConvertString(tb.Rows[i]["Score_ATA17"]);
                    vo.Score_ATA18 = ConvertString(tb.Rows[i]["Score_ATA18"]);
                    vo.Score_ATA19 = ConvertString(tb.Rows[i]["Score_ATA19"]);
                    vo.Score_ATA20 = ConvertString(tb.Rows[i]["Score_ATA20"]);
                    vo.Score_ATA21 = ConvertString(tb.Rows[i]["Score_ATA21"]);
                    vo.Score_ATA22 = ConvertString(tb.Rows[i]["Score_ATA22"]);
                    vo.Score_ATA23 = ConvertString(tb.Rows[i]["Score_ATA23"]);
                    vo.Score_ATA24 = ConvertString(tb.Rows[i]["Score_ATA24"]);
                    vo.Score_ATA25 = ConvertString(tb.Rows[i]["Score_ATA25"]);
                    vo.Score_ATA26 = ConvertString(tb.Rows[i]["Score_ATA26"]);

                    voList[i] = vo;
                }

                return voList;
            }
        }

        /// <summary>
        /// Has the same columns as GetStudentS3SubjectVO plus the two description columns, read
        /// from SchoolDefinedSubject.
        /// </summary>
        public static SchoolDefinedSubjectVO[] GetSchoolDefinedSubject()
        {
            DataTable tb = RunSQL(SQLSchoolDefinedSubject);

            if (tb == null || tb.Rows.Count == 0)
            {
                return new SchoolDefinedSubjectVO[0];
            }
            else
            {
                SchoolDefinedSubjectVO[] voList = new SchoolDefinedSubjectVO[tb.Rows.Count];

                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    SchoolDefinedSubjectVO vo = new SchoolDefinedSubjectVO();

                    vo.Subject_Code = ConvertString(tb.Rows[i]["Subject_Code"]);
                    vo.Description_ENG = ConvertString(tb.Rows[i]["Description_ENG"]);
                    vo.Description_CHI = ConvertString(tb.Rows[i]["Description_CHI"]);
                    vo.Subject_Abbreviated_Name_ENG = ConvertString(tb.Rows[i]["Subject_Abbreviated_Name_ENG"]);
                    vo.Subject_Abbreviated_Name_CHI = ConvertString(tb.Rows[i]["Subject_Abbreviated_Name_CHI"]);
                    vo.Subject_Short_Name_ENG = ConvertString(tb.Rows[i]["Subject_Short_Name_ENG"]);
                    vo.Subject_Short_Name_CHI = ConvertString(tb.Rows[i]["Subject_Short_Name_CHI"]);

                    voList[i] = vo;
                }

                return voList;
            }
        }

        /// <summary>
        /// Builds one object per MasterTimetable row. Day_Number, School_Level and School_Session
        /// are read as text. Day_Order, Class_Length, the hour and minute columns, Duration and
        /// School_Year are read as integers. A column stored as the other kind yields an empty
        /// string or 0 instead of an error.
        /// </summary>
        public static MasterTimetableVO[] GetMasterTimetable()
        {
            DataTable tb = RunSQL(SQLMasterTimetable);

            if (tb == null || tb.Rows.Count == 0)
            {
                return new MasterTimetableVO[0];
            }
            else
            {
                MasterTimetableVO[] voList = new MasterTimetableVO[tb.Rows.Count];

                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    MasterTimetableVO vo = new MasterTimetableVO();

                    vo.Data_Set_Name = ConvertString(tb.Rows[i]["Data_Set_Name"]);
                    vo.Summer_Winter_Indicator = ConvertString(tb.Rows[i]["Summer_Winter_Indicator"]);
                    vo.Subject_Code = ConvertString(tb.Rows[i]["Subject_Code"]);
                    vo.Subject_Short_Name_ENG = ConvertString(tb.Rows[i]["Subject_Short_Name_ENG"]);
                    vo.Subject_Short_Name_CHI = ConvertString(tb.Rows[i]["Subject_Short_Name_CHI"]);
                    vo.NORDENIX_Subject_Group_Code = ConvertString(tb.Rows[i]["NORDENIX_Subject_Group_Code"]);
                    vo.Subject_Block = ConvertString(tb.Rows[i]["Subject_Block"]);
                    vo.NORDENIX_Combined_Science_Code = ConvertString(tb.Rows[i]["NORDENIX_Combined_Science_Code"]);
                    vo.Class_Name = ConvertString(tb.Rows[i]["Class_Name"]);
                    vo.Day_Number = ConvertString(tb.Rows[i]["Day_Number"]);
                    vo.Day_Order = ConvertInteger(tb.Rows[i]["Day_Order"]);
                    vo.Timetable_Element_Type = ConvertString(tb.Rows[i]["Timetable_Element_Type"]);
                    vo.Class_Length = ConvertInteger(tb.Rows[i]["Class_Length"]);
                    // Start and end are kept as separate hour and minute integers. Duration comes
                    // from its own column and is not computed from them here.
                    vo.Start_Hour = ConvertInteger(tb.Rows[i]["Start_Hour"]);
                    vo.Start_Minute = ConvertInteger(tb.Rows[i]["Start_Minute"]);
                    vo.End_Hour = ConvertInteger(tb.Rows[i]["End_Hour"]);
                    vo.End_Minute = ConvertInteger(tb.Rows[i]["End_Minute"]);
                    vo.Duration = ConvertInteger(tb.Rows[i]["Duration"]);
                    vo.Room_Code = ConvertString(tb.Rows[i]["Room_Code"]);
                    vo.Teacher_Short_Name = ConvertString(tb.Rows[i]["Teacher_Short_Name"]);
                    vo.Is_Alternate_Week = ConvertString(tb.Rows[i]["Is_Alternate_Week"]);
                    vo.School_Year = ConvertInteger(tb.Rows[i]["School_Year"]);
                    vo.School_Level = ConvertString(tb.Rows[i]["School_Level"]);
                    vo.School_Session = ConvertString(tb.Rows[i]["School_Session"]);
                    vo.Class_Level = ConvertString(tb.Rows[i]["Class_Level"]);

                    voList[i] = vo;
                }

                return voList;
            }
        }

        /// <summary>
        /// Casts the cell to string and falls back to string.Empty when the cast fails. For
        /// example, "ABC" gives "ABC", DBNull.Value gives "", and a boxed 42 also gives "" because
        /// the cast does not convert. A null reference casts without error and is returned as null.
        /// </summary>
        private static string ConvertString(Object str)
        {
            string str_value = string.Empty;
            try
            {
                str_value = (string)str;
                return str_value;
            }
            catch
            {
            }
            return str_value;
        }

        /// <summary>
        /// Unboxes the cell as an int and returns 0 when that fails. The unbox succeeds only for a
        /// boxed Int32. For example, 7 stored as Int32 gives 7, but 7 stored as Int16 or Double
        /// gives 0, and so do DBNull.Value and null.
        /// </summary>
        private static int ConvertInteger(Object number)
        {
            int int_value = 0;

            try
            {
                int_value = (int)number;
                return int_value;
            }
            catch
            {
            }
            return int_value;
        }

        /// <summary>
        /// Follows the same pattern for doubles. Only a boxed Double unboxes, so a boxed int 5, a
        /// float 5.0f or DBNull all give 0.
        /// </summary>
        private static double ConvertDouble(Object number)
        {
            double double_value = 0;

            try
            {
                double_value = (double)number;
                return double_value;
            }
            catch
            {
            }
            return double_value;
        }
    }
}
