using System.Collections.Generic;
using System.Data;

namespace NORDENIX.MODEL.WebSAMS
{
    /// <summary>
    /// This class provide a centralised reference to all fields of AcademicSubject.
    /// </summary>
    public class AcademicSubjectFieldCollection : FieldCollection
    {
        public readonly Field SubjectCode;
        public readonly Field SubjectAbbreviatedNameEng;
        public readonly Field SubjectAbbreviatedNameChi;
        public readonly Field SubjectShortNameEng;
        public readonly Field SubjectShortNameChi;

        /// <summary>
        /// The constructor is set to private, this is an singleton class.
        /// You cannot public new instance of this class directory.
        /// To retrieved a reference to AcademicSubjectFieldCollection, please use AcademicSubjectFieldCollection.Singleton
        /// </summary>
        private AcademicSubjectFieldCollection()
        {
            string cLass = "Subject";
            // The last argument is Size and is stored only. GetValue never truncates, so longer
            // values pass through unchanged.
            this.SubjectCode = new StringField(cLass, "SubjectCode", "Subject_Code", "Subject Code", 4);
            this.SubjectAbbreviatedNameEng = new StringField(cLass, "SubjectAbbrevNameEng", "Subject_Abbreviated_Name_ENG", "Subject Abbreviated Name(English)", 16);
            this.SubjectAbbreviatedNameChi = new StringField(cLass, "SubjectAbbrevNameChi", "Subject_Abbreviated_Name_CHI", "Subject Abbreviated Name(Chinese)", 48);
            this.SubjectShortNameEng = new StringField(cLass, "SubjectShortNameEng", "Subject_Short_Name_ENG", "Subject Short Name (English)", 4);
            this.SubjectShortNameChi = new StringField(cLass, "SubjectShortNameChi", "Subject_Short_Name_CHI", "Subject Short Name (Chinese)", 12);
        }

        /// <summary>
        /// Fixed order of the five subject fields. ShortNames and the string indexer follow it.
        /// </summary>
        public override IEnumerable<Field> Enumerable
        {
            get
            {
                yield return this.SubjectCode;
                yield return this.SubjectAbbreviatedNameEng;
                yield return this.SubjectAbbreviatedNameChi;
                yield return this.SubjectShortNameEng;
                yield return this.SubjectShortNameChi;
            }
        }

        /// <summary>
        /// Shared instance: all AcademicSubject objects key their values by these same Field
        /// objects.
        /// </summary>
        public static AcademicSubjectFieldCollection Singleton = new AcademicSubjectFieldCollection();
    }
    /// <summary>
    /// This class represents an academic subject.
    /// </summary>
    public class AcademicSubject : Entity
    {
        private AcademicSubjectFieldCollection fields;
        private Dictionary<Field, object> values;

        /// <summary>
        /// Contructor primarily for clone another AcademicSubject instance
        /// </summary>
        /// <param name="subject">
        /// AcademicSubject instance for clone
        /// </param>
        public AcademicSubject(AcademicSubject subject)
        {
            this.fields = subject.fields;
            // The clone copies the value map and shares the field collection, which never changes.
            this.values = new Dictionary<Field, object>(subject.values);
        }
        /// <summary>
        /// Contructor primarily used for populated AcademicSubject instance from DataRow.
        /// </summary>
        /// <param name="dataRow">
        /// The DataRow which AcademicSubject will be populated from
        /// </param>	
        public AcademicSubject(DataRow dataRow)
        {
            // Every column named below must exist in the row, or the indexer throws. DBNull
            // becomes null.
            this.fields = AcademicSubjectFieldCollection.Singleton;
            this.values = new Dictionary<Field, object>();
            this.values[this.fields.SubjectCode] = this.fields.SubjectCode.GetData(dataRow);
            this.values[this.fields.SubjectAbbreviatedNameEng] = this.fields.SubjectAbbreviatedNameEng.GetData(dataRow);
            this.values[this.fields.SubjectAbbreviatedNameChi] = this.fields.SubjectAbbreviatedNameChi.GetData(dataRow);
            this.values[this.fields.SubjectShortNameEng] = this.fields.SubjectShortNameEng.GetData(dataRow);
            this.values[this.fields.SubjectShortNameChi] = this.fields.SubjectShortNameChi.GetData(dataRow);


        }
        /// <summary>
        /// Contructor primarily used for creating new AcademicSubject instance. (with many fields)
        /// </summary>
        public AcademicSubject(string subjectCode
            , string subjectAbbreviatedNameEng
            , string subjectAbbreviatedNameChi
            , string subjectShortNameEng
            , string subjectShortNameChi)
        {
            this.fields = AcademicSubjectFieldCollection.Singleton;
            this.values = new Dictionary<Field, object>();
            this.values[this.fields.SubjectCode] = subjectCode;
            this.values[this.fields.SubjectAbbreviatedNameEng] = subjectAbbreviatedNameEng;
            this.values[this.fields.SubjectAbbreviatedNameChi] = subjectAbbreviatedNameChi;
            this.values[this.fields.SubjectShortNameEng] = subjectShortNameEng;
            this.values[this.fields.SubjectShortNameChi] = subjectShortNameChi;
        }
        /// <summary>
        /// Represents all fields associated with this AcademicSubject.
        /// </summary>
        public override FieldCollection Fields
        {
            get
            {
                return SubjectFields;
            }
        }
        public AcademicSubjectFieldCollection SubjectFields
        {
            get
            {
                return this.fields;
            }
        }
        public override object this[Field field]
        {
            get
            {
                object value;
                // Missing keys return null instead of throwing, which is why the typed properties
                // below never fail.
                if (this.values.TryGetValue(field, out value))
                    return value;
                return null;
            }
        }

        public string SubjectCode => this[this.fields.SubjectCode] as string;
        public string SubjectAbbreviatedNameEng => this[this.fields.SubjectAbbreviatedNameEng] as string;
        public string SubjectAbbreviatedNameChi => this[this.fields.SubjectAbbreviatedNameChi] as string;
        public string SubjectShortNameEng => this[this.fields.SubjectShortNameEng] as string;
        public string SubjectShortNameChi => this[this.fields.SubjectShortNameChi] as string;
    }
}
