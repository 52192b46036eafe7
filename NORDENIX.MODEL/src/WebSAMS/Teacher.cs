/*
 * Defines the three teacher columns and an entity that holds one teacher's values keyed by those
 * Field objects. TeacherFieldCollection creates the fields once in its private constructor and
 * exposes them through a readonly static Singleton. Teacher fills its dictionary from explicit
 * strings or from a DataRow via each field's GetData. It reads values back through an indexer that
 * returns null for any field it does not hold.
 */
using System.Collections.Generic;
using System.Data;

namespace NORDENIX.MODEL.WebSAMS
{
    public class TeacherFieldCollection : FieldCollection
    {
        public readonly Field TeacherCode;
        public readonly Field TeacherNameEng;
        public readonly Field TeacherNameChi;

        /// <summary>
        /// The table name is written out in each call rather than held in a shared variable, so
        /// renaming it means changing all three.
        /// </summary>
        private TeacherFieldCollection()
        {
            this.TeacherCode = new StringField("Teacher", "TeacherCode", "Teacher_Code",
                "Teacher Code", 4);
            this.TeacherNameEng = new StringField("Teacher", "TeacherNameEng", "Teacher_Name_ENG",
                "Teacher Name(English)",
                35);
            this.TeacherNameChi = new StringField("Teacher", "TeacherNameChi", "Teacher_Name_CHI",
                "Teacher Name(Chinese)",
                18);
        }

        /// <summary>
        /// Yields code, English name and Chinese name, in that order, on every enumeration.
        /// </summary>
        public override IEnumerable<Field> Enumerable
        {
            get
            {
                yield return this.TeacherCode;
                yield return this.TeacherNameEng;
                yield return this.TeacherNameChi;
            }
        }

        public static readonly TeacherFieldCollection Singleton = new TeacherFieldCollection();
    }

    public class Teacher : Entity
    {
        private readonly TeacherFieldCollection fields;
        private readonly Dictionary<Field, object> values;

        public Teacher(string teacherCode, string teacherNameEng, string teacherNameChi)
        {
            this.fields = TeacherFieldCollection.Singleton;
            this.values = new Dictionary<Field, object>();

            this.values[this.fields.TeacherCode] = teacherCode;
            this.values[this.fields.TeacherNameEng] = teacherNameEng;
            this.values[this.fields.TeacherNameChi] = teacherNameChi;
        }

        /// <summary>
        /// Each value comes from its field's own GetData, so the Field decides how the row's column
        /// is read.
        /// </summary>
        public Teacher(DataRow dataRow)
        {
            this.fields = TeacherFieldCollection.Singleton;
            this.values = new Dictionary<Field, object>();

            this.values[this.fields.TeacherCode] = this.fields.TeacherCode.GetData(dataRow);
            this.values[this.fields.TeacherNameEng] = this.fields.TeacherNameEng.GetData(dataRow);
            this.values[this.fields.TeacherNameChi] = this.fields.TeacherNameChi.GetData(dataRow);
        }

        public override FieldCollection Fields => this.TeacherFields;

        public TeacherFieldCollection TeacherFields => this.fields;

        /// <summary>
        /// A field from another collection, or any field a constructor did not set, returns null
        /// rather than throwing.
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
        /// Because of as, a missing or non-string value reads as null.
        /// </summary>
        public string TeacherCode => this[this.fields.TeacherCode] as string;

        public string TeacherNameEng => this[this.fields.TeacherNameEng] as string;

        public string TeacherNameChi => this[this.fields.TeacherNameChi] as string;
    }
}
