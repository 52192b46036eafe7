/*
 * Declares the 25 column definitions for timetable rows and shares them through a single instance.
 * The private constructor builds every field with the same table name. It uses IntegerField for
 * the seven day-order, length, time and duration values and StringField for the other eighteen.
 * Enumerable lists all 25 in declaration order, and other code reaches both the named fields and
 * the enumeration through Singleton.
 */
using System.Collections.Generic;

namespace NORDENIX.MODEL.WebSAMS
{
    public class TimetableFieldCollection : FieldCollection
    {
        /// <summary>
        /// Each column is a public readonly reference, so code can name a column directly instead
        /// of searching Enumerable, and the reference cannot be replaced after construction.
        /// </summary>
        public readonly Field DataSetName;
        public readonly Field SummerWinterIndicator;
        public readonly Field SubjectCode;
        public readonly Field SubjectShortNameENG;
        public readonly Field SubjectShortNameCHI;
        public readonly Field NORDENIXSubjectGroupCode;
        public readonly Field SubjectBlock;
        public readonly Field NORDENIXCombinedScienceCode;
        public readonly Field ClassName;
        public readonly Field DayNumber;
        public readonly Field DayOrder;
        public readonly Field TimetableElementType;
        public readonly Field ClassLength;
        public readonly Field StartHour;
        public readonly Field StartMinute;
        public readonly Field EndHour;
        public readonly Field EndMinute;
        public readonly Field Duration;
        public readonly Field RoomCode;
        public readonly Field TeacherShortName;
        public readonly Field IsAlternateWeek;
        public readonly Field SchoolYear;
        public readonly Field SchoolLevel;
        public readonly Field SchoolSession;
        public readonly Field ClassLevel;

        /// <summary>
        /// Private, so the static Singleton is the only instance and every reader shares the same
        /// Field objects.
        /// </summary>
        private TimetableFieldCollection()
        {
            var dataTable = "Timetable";

            // Several first name strings differ from their member names, for example SummerWinter
            // for SummerWinterIndicator and EngShortName for SubjectShortNameENG, so a search by
            // member name will not find those strings.
            this.DataSetName = new StringField(dataTable, "DataSetName", "Data_Set_Name", "Data Set Name", 10);
            this.SummerWinterIndicator = new StringField(dataTable, "SummerWinter", "Summer_Winter_Indicator", "Summer Winter Indicator", 1);
            this.SubjectCode = new StringField(dataTable, "SubjectCode", "Subject_Code", "Subject Code", 10);
            this.SubjectShortNameENG = new StringField(dataTable, "EngShortName", "Subject_Short_Name_ENG", "Subject Short Name English", 255);
            this.SubjectShortNameCHI = new StringField(dataTable, "ChiShortName", "Subject_Short_Name_CHI", "Subject Short Name Chinese", 255);
            this.NORDENIXSubjectGroupCode = new StringField(dataTable, "SubjectGroupCode", "NORDENIX_Subject_Group_Code", "NORDENIX Subject Group Code", 10);
            this.SubjectBlock = new StringField(dataTable, "SubjectBlock", "Subject_Block", "Subject Block", 10);
            this.NORDENIXCombinedScienceCode = new StringField(dataTable, "CombinedScienceCode", "NORDENIX_Combined_Science_Code",
                "NORDENIX Combined Science Code", 10);
            this.ClassName = new StringField(dataTable, "ClassName", "Class_Name", "Class Name", 10);
            // DayNumber is a StringField while DayOrder, just after it, is an IntegerField, so the
            // two day values come back as different types.
            this.DayNumber = new StringField(dataTable, "DayNumber", "Day_Number", "Day Number", 10);
            this.DayOrder = new IntegerField(dataTable, "DayOrder", "Day_Order", "Day Order", 4);
            this.TimetableElementType = new StringField(dataTable, "ElementType", "Timetable_Element_Type", "Timetable Element Type", 10);
            this.ClassLength = new IntegerField(dataTable, "ClassLength", "Class_Length", "Class Length", 4);
            // The start and end hour and minute are four separate integer fields; nothing here
            // combines them into a time or checks that the start is before the end.
            this.StartHour = new IntegerField(dataTable, "StartHour", "Start_Hour", "Start Hour", 4);
            this.StartMinute = new IntegerField(dataTable, "StartMinute", "Start_Minute", "Start Minute", 4);
            this.EndHour = new IntegerField(dataTable, "EndHour", "End_Hour", "End Hour", 4);
            this.EndMinute = new IntegerField(dataTable, "EndMinute", "End_Minute", "End Minute", 4);
            // Duration is its own column and is not computed from the start and end fields here,
            // so whether it agrees with them depends on the source data.
            this.Duration = new IntegerField(dataTable, "Duration", "Duration", "Duration", 4);
            this.RoomCode = new StringField(dataTable, "RoomCode", "Room_Code", "Room Code", 10);
            this.TeacherShortName = new StringField(dataTable, "TeacherShortName", "Teacher_Short_Name", "Teacher Short Name", 255);
            // IsAlternateWeek is a StringField rather than a boolean, so callers must interpret
            // its text themselves.
            this.IsAlternateWeek = new StringField(dataTable, "IsAlternateWeek", "Is_Alternate_Week", "Is Alternate Week", 1);
            this.SchoolYear = new StringField(dataTable, "SchoolYear", "School_Year", "School Year", 4);
            this.SchoolLevel = new StringField(dataTable, "SchoolLevel", "School_Level", "School Level", 1);
            this.SchoolSession = new StringField(dataTable, "SchoolSession", "School_Session", "School Session", 1);
            this.ClassLevel = new StringField(dataTable, "ClassLevel", "Class_Level", "Class Level", 2);
        }

        /// <summary>
        /// Yields all 25 fields in declaration order; a field added to the constructor but not here
        /// is skipped by anything that enumerates the collection.
        /// </summary>
        public override IEnumerable<Field> Enumerable
        {
            get
            {
                yield return this.DataSetName;
                yield return this.SummerWinterIndicator;
                yield return this.SubjectCode;
                yield return this.SubjectShortNameENG;
                yield return this.SubjectShortNameCHI;
                yield return this.NORDENIXSubjectGroupCode;
                yield return this.SubjectBlock;
                yield return this.NORDENIXCombinedScienceCode;
                yield return this.ClassName;
                yield return this.DayNumber;
                yield return this.DayOrder;
                yield return this.TimetableElementType;
                yield return this.ClassLength;
                yield return this.StartHour;
                yield return this.StartMinute;
                yield return this.EndHour;
                yield return this.EndMinute;
                yield return this.Duration;
                yield return this.RoomCode;
                yield return this.TeacherShortName;
                yield return this.IsAlternateWeek;
                yield return this.SchoolYear;
                yield return this.SchoolLevel;
                yield return this.SchoolSession;
                yield return this.ClassLevel;
            }
        }

        /// <summary>
        /// Created when the type is first used; every reader of Singleton gets this same instance
        /// and the same Field objects.
        /// </summary>
        public static TimetableFieldCollection Singleton = new TimetableFieldCollection();
    }
}
