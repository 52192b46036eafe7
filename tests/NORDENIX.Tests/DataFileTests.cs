/*
 * Reads the dummy school database through ServiceAdapter and checks values from each retrieval
 * call against what that file holds.
 */
using NORDENIX.WEBSERVICE;
using Xunit;

namespace NORDENIX.Tests
{
    /// <summary>The school administration system's data, read through the web service library from the dummy database file
    /// that the build puts beside it.</summary>
    public class DataFileTests
    {
        [Fact]
        public void ServiceAdapterReadsTheDummySchoolDatabase()
        {
            ServiceAdapter adapter = new ServiceAdapter();
            StudentParticularVO student = adapter.RetrieveStudentParticular().First(s => s.Reg_Number == "S0001");
            // Ranks compare as ints and scores as strings. The third rank comes back as 0 and the
            // third score as an empty string.
            Assert.Equal(new object[] { "黃家欣", "4A", 1, 2, 0, "88", "" }, new object[] { student.Student_Name_CHI, student.Next_School_Year_Class_Name, student.Rank_ATA1, student.Rank_ATA2, student.Rank_ATA3, student.Score_ATA1, student.Score_ATA3 });
            MasterTimetableVO lesson = adapter.RetrieveMasterTimetable().First(l => l.Day_Order == 1);
            Assert.Equal(new object[] { "BIO1_1", 8, 30, 40, 2025 }, new object[] { lesson.NORDENIX_Subject_Group_Code, lesson.Start_Hour, lesson.Start_Minute, lesson.Duration, lesson.School_Year });
            // The teacher list and the subject list of the S3 result each hold two entries in the
            // dummy file.
            Assert.Equal(2, adapter.RetrieveTeacherInformaion().Length);
            Assert.Equal(2, adapter.RetrieveStudentS3Result().Subject_List.Length);
            Assert.Equal("Sports Science", adapter.RetrieveSchoolDefinedSubject()[0].Description_ENG);
        }
    }
}
