/*
 * Gives callers a single object for fetching school data and for handing over allocation results.
 * Each Retrieve method builds its arrays through the static DummyExternalDatabase methods on every
 * call, whichever way _simulationMode is set. The Upload methods return true. In simulation mode,
 * UploadStudentAllocationResult first runs three retrieves and drops their results. The classes
 * after ServiceAdapter are the field-only value objects that these methods pass around.
 */
using System.Data.OleDb;

namespace NORDENIX.WEBSERVICE
{
    /// <summary>
    /// An instance holds only a URL, a token string and the mode flag. The data lives in
    /// DummyExternalDatabase's static state, so separate instances read the same file.
    /// </summary>
    public class ServiceAdapter
    {
        private string _url = string.Empty;
        private string _authToken = "DUMMY-TOKEN";
        /// <summary>
        /// Starts false and no member of this class assigns it, so each if below takes its first
        /// branch.
        /// </summary>
        private bool _simulationMode = false;

        /// <summary>
        /// Can also be set through the second constructor. It defaults to an empty string.
        /// </summary>
        public string URL
        {
            get { return _url; }
            set { _url = value; }
        }

        public ServiceAdapter()
        {
        }

        public ServiceAdapter(string url)
        {
            this._url = url;
        }

        /// <summary>
        /// Returns true in both modes. The array is not inspected, so null or empty input also
        /// returns true.
        /// </summary>
        public bool UploadSubjectGroupTimeBlock(SubjectGroupTimeBlockVO[] voList)
        {
            if (!_simulationMode)
            {
                return true;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Returns true in both modes. The simulation branch first runs three retrieve calls, each
        /// a full database read. A failure in any of them throws out of this method rather than
        /// returning false.
        /// </summary>
        public bool UploadStudentAllocationResult(StudentAllocationResultVO[] voList)
        {
            if (!_simulationMode)
            {
                return true;
            }
            else
            {
                this.RetrieveStudentS3Result();
                this.RetrieveMasterTimetable();
                this.RetrieveSchoolDefinedSubject();
                return true;
            }
        }

        /// <summary>
        /// Returns a new array on each call, built from the TeacherInformation table. An empty
        /// table gives a zero-length array, and a database failure comes back as an exception.
        /// </summary>
        public TeacherInformationVO[] RetrieveTeacherInformaion()
        {
            if (!_simulationMode)
            {
                return DummyExternalDatabase.GetTeacherInformation();
            }
            else
            {
                return DummyExternalDatabase.GetTeacherInformation();
            }
        }

        public StudentParticularVO[] RetrieveStudentParticular()
        {
            if (!_simulationMode)
            {
                return DummyExternalDatabase.GetStudentParticular();
            }
            else
            {
                return DummyExternalDatabase.GetStudentParticular();
            }
        }

        /// <summary>
        /// Bundles two independent queries, results and subjects, into one object. They run one
        /// after the other, and their rows relate only through the Subject_Code that both types
        /// carry.
        /// </summary>
        public StudentS3ReturnResultVO RetrieveStudentS3Result()
        {
            if (!_simulationMode)
            {
                return new StudentS3ReturnResultVO()
                {
                    Result_List = DummyExternalDatabase.GetStudentS3ResultVO(),
                    Subject_List = DummyExternalDatabase.GetStudentS3SubjectVO()
                };
            }
            else
            {
                return new StudentS3ReturnResultVO()
                {
                    Result_List = DummyExternalDatabase.GetStudentS3ResultVO(),
                    Subject_List = DummyExternalDatabase.GetStudentS3SubjectVO()
                };
            }
        }

        public SchoolDefinedSubjectVO[] RetrieveSchoolDefinedSubject()
        {
            if (!_simulationMode)
            {
                return DummyExternalDatabase.GetSchoolDefinedSubject();
            }
            else
            {
                return DummyExternalDatabase.GetSchoolDefinedSubject();
            }
        }

        public MasterTimetableVO[] RetrieveMasterTimetable()
        {
            if (!_simulationMode)
            {
                return DummyExternalDatabase.GetMasterTimetable();
            }
            else
            {
                return DummyExternalDatabase.GetMasterTimetable();
            }
        }

        /// <summary>
        /// The EXTERNAL types share names with the local classes below, so the fully qualified
        /// names keep the two sets apart in these signatures.
        /// </summary>
        private NORDENIX.WEBSERVICE.EXTERNAL.SubjectGroupTimeBlockVO[] ConvertSubjectGroupTimeBlockVO(SubjectGroupTimeBlockVO[] voList)
        {
            return new NORDENIX.WEBSERVICE.EXTERNAL.SubjectGroupTimeBlockVO[0];
        }

        private NORDENIX.WEBSERVICE.EXTERNAL.StudentAllocationResultVO[] ConvertStudentAllocationResultVO(StudentAllocationResultVO[] voList)
        {
            return new NORDENIX.WEBSERVICE.EXTERNAL.StudentAllocationResultVO[0];
        }

        private TeacherInformationVO[] ConvertTeacherInformationVO(NORDENIX.WEBSERVICE.EXTERNAL.TeacherInformationVO[] voList)
        {
            return new TeacherInformationVO[0];
        }

        private StudentParticularVO[] ConvertStudentParticularVO(NORDENIX.WEBSERVICE.EXTERNAL.StudentParticularVO[] voList)
        {
            return new StudentParticularVO[0];
        }

        private StudentS3SubjectVO[] ConvertStudentS3SubjectVO(NORDENIX.WEBSERVICE.EXTERNAL.StudentS3SubjectVO[] voList)
        {
            return new StudentS3SubjectVO[0];
        }

        private StudentS3ResultVO[] ConvertStudentS3ResultVO(NORDENIX.WEBSERVICE.EXTERNAL.StudentS3ResultVO[] voList)
        {
            return new StudentS3ResultVO[0];
        }

        private SchoolDefinedSubjectVO[] ConvertSchoolDefinedSubjectVO(NORDENIX.WEBSERVICE.EXTERNAL.SchoolDefinedSubjectVO[] voList)
        {
            return new SchoolDefinedSubjectVO[0];
        }

        private MasterTimetableVO[] ConvertMasterTimetableVO(NORDENIX.WEBSERVICE.EXTERNAL.MasterTimetableVO[] voList)
        {
            return new MasterTimetableVO[0];
        }
    }

    /// <summary>
    /// Has the same field names and types as EXTERNAL.SubjectGroupTimeBlockVO, but as public fields
    /// instead of properties.
    /// </summary>
    public class SubjectGroupTimeBlockVO
    {
        public string Subject_Sub_Group_Code;
        public string Subject_Group_Code;
        public string Block_Description;
        public string Subject_Code;
        public int MOI;
        public string School_Year;
        public int School_Level;
        public int School_Session;
        public string Class_Level;
    }

    /// <summary>
    /// Carries the fields of SubjectGroupTimeBlockVO except Block_Description, plus Student_Number.
    /// </summary>
    public class StudentAllocationResultVO
    {
        public string Student_Number;
        public string Subject_Sub_Group_Code;
        public string Subject_Group_Code;
        public string Subject_Code;
        public int MOI;
        public string School_Year;
        public int School_Level;
        public int School_Session;
        public string Class_Level;
    }

    public class TeacherInformationVO
    {
        public string Teacher_Code;
        public string Teacher_Name_ENG;
        public string Teacher_Name_CHI;
    }

    /// <summary>
    /// Filled by DummyExternalDatabase.GetStudentParticular. A Rank field is 0, and a Score field
    /// empty, when its source cell was DBNull or held another type.
    /// </summary>
    public class StudentParticularVO
    {
        public string Reg_Number;
        public string Student_Name_ENG;
        public string Student_Name_CHI;
        public string Gender;
        public string Class_Name;
        public string Next_School_Year_Class_Name;

        public int Rank_ATA1;
        public int Rank_ATA2;
        public int Rank_ATA3;
        public int Rank_ATA4;
        public int Rank_ATA5;
        public int Rank_ATA6;
        public int Rank_ATA7;
        public int Rank_ATA8;
        public int Rank_ATA9;
        public int Rank_ATA10;
        public int Rank_ATA11;
        public int Rank_ATA12;
        public int Rank_ATA13;
        public int Rank_ATA14;
        public int Rank_ATA15;
        public int Rank_ATA16;
        public int Rank_ATA17;
        public int Rank_ATA18;
        public int Rank_ATA19;
        public int Rank_ATA20;
        public int Rank_ATA21;
        public int Rank_ATA22;
        public int Rank_ATA23;
        public int Rank_ATA24;
        public int Rank_ATA25;
        public int Rank_ATA26;

        public string Score_ATA1;
        public string Score_ATA2;
        public string Score_ATA3;
        public string Score_ATA4;
        public string Score_ATA5;
        public string Score_ATA6;
        public string Score_ATA7;
        public string Score_ATA8;
        public string Score_ATA9;
        public string Score_ATA10;
        public string Score_ATA11;
        public string Score_ATA12;
        public string Score_ATA13;
        public string Score_ATA14;
        public string Score_ATA15;
        public string Score_ATA16;
        public string Score_ATA17;
        public string Score_ATA18;
        public string Score_ATA19;
        public string Score_ATA20;
        public string Score_ATA21;
        public string Score_ATA22;
        public string Score_ATA23;
        public string Score_ATA24;
        public string Score_ATA25;
        public string Score_ATA26;
    }

    public class StudentS3SubjectVO
    {
        public string Subject_Code;
        public string Subject_Abbreviated_Name_ENG;
        public string Subject_Abbreviated_Name_CHI;
        public string Subject_Short_Name_ENG;
        public string Subject_Short_Name_CHI;
    }

    /// <summary>
    /// Carries Reg_Number, which StudentParticularVO also has, and Subject_Code, which
    /// StudentS3SubjectVO also has.
    /// </summary>
    public class StudentS3ResultVO
    {
        public string Reg_Number;
        public string Subject_Code;
        public string Score_ATA1;
        public string Score_ATA2;
        public string Score_ATA3;
        public string Score_ATA4;
        public string Score_ATA5;
        public string Score_ATA6;
        public string Score_ATA7;
        public string Score_ATA8;
        public string Score_ATA9;
        public string Score_ATA10;
        public string Score_ATA11;
        public string Score_ATA12;
        public string Score_ATA13;
        public string Score_ATA14;
        public string Score_ATA15;
        public string Score_ATA16;
        public string Score_ATA17;
        public string Score_ATA18;
        public string Score_ATA19;
        public string Score_ATA20;
        public string Score_ATA21;
        public string Score_ATA22;
        public string Score_ATA23;
        public string Score_ATA24;
        public string Score_ATA25;
        public string Score_ATA26;
    }

    /// <summary>
    /// When built by RetrieveStudentS3Result, both arrays are non-null, because the Get methods
    /// return zero-length arrays for empty tables.
    /// </summary>
    public class StudentS3ReturnResultVO
    {
        public StudentS3SubjectVO[] Subject_List;
        public StudentS3ResultVO[] Result_List;
    }

    public class SchoolDefinedSubjectVO
    {
        public string Subject_Code;
        public string Description_ENG;
        public string Description_CHI;
        public string Subject_Abbreviated_Name_ENG;
        public string Subject_Abbreviated_Name_CHI;
        public string Subject_Short_Name_ENG;
        public string Subject_Short_Name_CHI;
    }

    /// <summary>
    /// Its text and integer fields match exactly how GetMasterTimetable reads each column. Changing
    /// a field's type here means changing its Convert call there too.
    /// </summary>
    public class MasterTimetableVO
    {
        public string Data_Set_Name;
        public string Summer_Winter_Indicator;
        public string Subject_Code;
        public string Subject_Short_Name_ENG;
        public string Subject_Short_Name_CHI;
        public string NORDENIX_Subject_Group_Code;
        public string Subject_Block;
        public string NORDENIX_Combined_Science_Code;
        public string Class_Name;
        public string Day_Number;
        public int Day_Order;
        public string Timetable_Element_Type;
        public int Class_Length;
        public int Start_Hour;
        public int Start_Minute;
        public int End_Hour;
        public int End_Minute;
        public int Duration;
        public string Room_Code;
        public string Teacher_Short_Name;
        public string Is_Alternate_Week;
        public int School_Year;
        public string School_Level;
        public string School_Session;
        public string Class_Level;
    }
}
