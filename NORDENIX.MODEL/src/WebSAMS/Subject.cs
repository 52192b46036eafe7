/*
 * Defines the column set for subject records and an entity that stores one subject against it.
 * SubjectFieldCollection builds its seven StringField definitions once in a private constructor,
 * which only the static Singleton calls. It lists them in a fixed order through Enumerable.
 * Subject fills a private dictionary keyed by those shared Field objects, from a DataRow, from
 * explicit strings, or by copying another Subject. Its properties read back through an indexer
 * that returns null for absent fields.
 */
using System.Collections.Generic;
using System.Data;

namespace NORDENIX.MODEL.WebSAMS
{
    public class SubjectFieldCollection : FieldCollection
    {
        public readonly Field SubjectCode;
        public readonly Field DescriptionEng;
        public readonly Field DescriptionChi;
        public readonly Field SubjectAbbreviatedNameEng;
        public readonly Field SubjectAbbreviatedNameChi;
        public readonly Field SubjectShortNameEng;
        public readonly Field SubjectShortNameChi;

        /// <summary>
        /// Private, so Singleton is the only instance; every Subject keys its values by these same
        /// Field objects, which is what lets lookups on one subject use the fields taken from
        /// another.
        /// </summary>
        private SubjectFieldCollection()
        {
            // Every field is created with this one table name, followed by three name strings and
            // a number that are passed through unchanged.
            var dataTable = "Subject";

            this.SubjectCode = new StringField(dataTable, "SubjectCode", "Subject_Code", "Subject Code", 4);
            this.DescriptionEng = new StringField(dataTable, "DescriptionEng", "Description_ENG", "Description(English)",
                40);
            this.DescriptionChi = new StringField(dataTable, "DescriptionChi", "Description_CHI", "Description(Chinese)",
                96);
            // The first name string here is SubjectAbbrevNameEng, shorter than the member name, so
            // a search by member name will not find it.
            this.SubjectAbbreviatedNameEng = new StringField(dataTable, "SubjectAbbrevNameEng", "Subject_Abbreviated_Name_ENG", "Subject Abbreviated Name(English)",
                16);
            this.SubjectAbbreviatedNameChi = new StringField(dataTable, "SubjectAbbrevNameChi", "Subject_Abbreviated_Name_CHI", "Subject Abbreviated Name(Chinese)",
                48);
            this.SubjectShortNameEng = new StringField(dataTable, "SubjectShortNameEng", "Subject_Short_Name_ENG", "Subject Short Name (English)",
                4);
            this.SubjectShortNameChi = new StringField(dataTable, "SubjectShortNameChi", "Subject_Short_Name_CHI", "Subject Short Name (Chinese)",
                12);
        }

        /// <summary>
        /// Yields the seven fields in declaration order on each enumeration, so callers that walk
        /// all columns see them in this order; a new field must be added both here and in the
        /// constructor.
        /// </summary>
        public override IEnumerable<Field> Enumerable
        {
            get
            {
                yield return this.SubjectCode;
                yield return this.DescriptionEng;
                yield return this.DescriptionChi;
                yield return this.SubjectAbbreviatedNameEng;
                yield return this.SubjectAbbreviatedNameChi;
                yield return this.SubjectShortNameEng;
                yield return this.SubjectShortNameChi;
            }
        }

        /// <summary>
        /// Initialized when the type is first used, so every Subject that reads it shares one set
        /// of Field objects.
        /// </summary>
        public static SubjectFieldCollection Singleton = new SubjectFieldCollection();
    }

    public class Subject : Entity
    {
        private readonly SubjectFieldCollection fields;
        private readonly Dictionary<Field, object> values;

        /// <summary>
        /// Copies the entries into a new dictionary but keeps the same field collection; the stored
        /// strings are shared, and because strings are immutable neither copy can change them.
        /// </summary>
        public Subject(Subject subject)
        {
            this.fields = subject.fields;
            this.values = new Dictionary<Field, object>(subject.values);
        }

        /// <summary>
        /// Each of the seven values is read through its field's own GetData, so converting the
        /// row's columns is left to the Field.
        /// </summary>
        public Subject(DataRow dataRow)
        {
            this.fields = SubjectFieldCollection.Singleton;
            this.values = new Dictionary<Field, object>();

            this.values[this.fields.SubjectCode] = this.fields.SubjectCode.GetData(dataRow);
            this.values[this.fields.DescriptionEng] = this.fields.DescriptionEng.GetData(dataRow);
            this.values[this.fields.DescriptionChi] = this.fields.DescriptionChi.GetData(dataRow);
            this.values[this.fields.SubjectAbbreviatedNameEng] = this.fields.SubjectAbbreviatedNameEng.GetData(dataRow);
            this.values[this.fields.SubjectAbbreviatedNameChi] = this.fields.SubjectAbbreviatedNameChi.GetData(dataRow);
            this.values[this.fields.SubjectShortNameEng] = this.fields.SubjectShortNameEng.GetData(dataRow);
            this.values[this.fields.SubjectShortNameChi] = this.fields.SubjectShortNameChi.GetData(dataRow);
        }

        /// <summary>
        /// Values are stored by key, so the order of these assignments, which differs from both the
        /// parameter and declaration order, does not affect lookups.
        /// </summary>
        public Subject(string subjectCode,
            string descriptionEng, string descriptionChi, string subjectAbbreviatedNameEng, string subjectAbbreviatedNameChi, string subjectShortNameEng, string subjectShortNameChi)
        {
            this.fields = SubjectFieldCollection.Singleton;
            this.values = new Dictionary<Field, object>();

            this.values[this.fields.SubjectCode] = subjectCode;
            this.values[this.fields.SubjectAbbreviatedNameEng] = subjectAbbreviatedNameEng;
            this.values[this.fields.SubjectAbbreviatedNameChi] = subjectAbbreviatedNameChi;
            this.values[this.fields.DescriptionEng] = descriptionEng;
            this.values[this.fields.DescriptionChi] = descriptionChi;
            this.values[this.fields.SubjectShortNameEng] = subjectShortNameEng;
            this.values[this.fields.SubjectShortNameChi] = subjectShortNameChi;
        }

        public override FieldCollection Fields => this.SubjectFields;

        public SubjectFieldCollection SubjectFields => this.fields;

        /// <summary>
        /// A field not held in the dictionary, such as one from another collection, returns null
        /// instead of throwing.
        /// </summary>
        public override object this[Field field]
        {
            get
            {
                if (this.values.TryGetValue(field, out var value))
                    return value;
                else
                    return null;
            }
        }

        /// <summary>
        /// as string turns an absent or non-string value into null.
        /// </summary>
        public string SubjectCode => this[this.fields.SubjectCode] as string;

        public string SubjectAbbreviatedNameEng => this[this.fields.SubjectAbbreviatedNameEng] as string;

        public string SubjectAbbreviatedNameChi => this[this.fields.SubjectAbbreviatedNameChi] as string;

        public string DescriptionEng => this[this.fields.DescriptionEng] as string;

        public string DescriptionChi => this[this.fields.DescriptionChi] as string;

        public string SubjectShortNameEng => this[this.fields.SubjectShortNameEng] as string;

        public string SubjectShortNameChi => this[this.fields.SubjectShortNameChi] as string;
    }
}
