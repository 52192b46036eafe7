/*
 * Describes the fields of a per-subject academic result row and stores one result's values keyed
 * by those fields. AcademicResultFieldCollection builds one shared set of 28 StringField
 * descriptors, a registration number, a subject code and 26 scores, and yields them in a fixed
 * order. AcademicResult instances point at that shared collection and each keeps its own
 * Field-to-value dictionary. Values come in as explicit strings, as an enumerable of scores, or by
 * reading each field's column from a DataRow through Field.GetData. They go out through the Field
 * indexer, which the typed properties wrap. Because Field compares by Class and ShortName, any
 * Field with class "Academic Result" and a matching short name finds the same entry.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace NORDENIX.MODEL.WebSAMS
{
    /// <summary>
    /// This class provide a centralised reference to all fields of AcademicResult.
    /// </summary>
    public class AcademicResultFieldCollection : FieldCollection
    {
        /// <summary>
        /// These descriptors are readonly and assigned only in the private constructor, so every
        /// reader of Singleton shares the same instances.
        /// </summary>
        public readonly StringField RegNumber;
        public readonly StringField SubjectCode;
        public readonly StringField Score1;
        public readonly StringField Score2;
        public readonly StringField Score3;
        public readonly StringField Score4;
        public readonly StringField Score5;
        public readonly StringField Score6;
        public readonly StringField Score7;
        public readonly StringField Score8;
        public readonly StringField Score9;
        public readonly StringField Score10;
        public readonly StringField Score11;
        public readonly StringField Score12;
        public readonly StringField Score13;
        public readonly StringField Score14;
        public readonly StringField Score15;
        public readonly StringField Score16;
        public readonly StringField Score17;
        public readonly StringField Score18;
        public readonly StringField Score19;
        public readonly StringField Score20;
        public readonly StringField Score21;
        public readonly StringField Score22;
        public readonly StringField Score23;
        public readonly StringField Score24;
        public readonly StringField Score25;
        public readonly StringField Score26;

        /// <summary>
        /// The constructor is set to private, this is an singleton class.
        /// You cannot public new instance of this class directory.
        /// To retrieved a reference to AcademicResultFieldCollection, please use AcademicResultFieldCollection.Singleton
        /// </summary>

        private AcademicResultFieldCollection()
        {
            // Every descriptor gets this class name, which together with the short name (the
            // second argument) forms the key Field uses for equality and hashing. The third
            // argument is the DataRow column that GetData reads. Short names must be unique within
            // the collection, because FieldCollection builds its lookup with Dictionary.Add, which
            // throws on a duplicate key.
            string cLass = "Academic Result";
            this.RegNumber = new StringField(cLass, "RegNumber", "Reg_Number", "Reg Number", 10);
            this.SubjectCode = new StringField(cLass, "SubjectCode", "Subject_Code", "Subject Code", 10);
            // Score fields use the same text for short name and column name, so Score1 is found by
            // the lookup key "Score_ATA1" and read from the column Score_ATA1. Each score allows a
            // size of 10.
            this.Score1 = new StringField(cLass, "Score_ATA1", "Score_ATA1", "Score for ATA1", 10);
            this.Score2 = new StringField(cLass, "Score_ATA2", "Score_ATA2", "Score for ATA2", 10);
            this.Score3 = new StringField(cLass, "Score_ATA3", "Score_ATA3", "Score for ATA3", 10);
            this.Score4 = new StringField(cLass, "Score_ATA4", "Score_ATA4", "Score for ATA4", 10);
            this.Score5 = new StringField(cLass, "Score_ATA5", "Score_ATA5", "Score for ATA5", 10);
            this.Score6 = new StringField(cLass, "Score_ATA6", "Score_ATA6", "Score for ATA6", 10);
            this.Score7 = new StringField(cLass, "Score_ATA7", "Score_ATA7", "Score for ATA7", 10);
            this.Score8 = new StringField(cLass, "Score_ATA8", "Score_ATA8", "Score for ATA8", 10);
            this.Score9 = new StringField(cLass, "Score_ATA9", "Score_ATA9", "Score for ATA9", 10);
            this.Score10 = new StringField(cLass, "Score_ATA10", "Score_ATA10", "Score for ATA10", 10);
            this.Score11 = new StringField(cLass, "Score_ATA11", "Score_ATA11", "Score for ATA11", 10);
            this.Score12 = new StringField(cLass, "Score_ATA12", "Score_ATA12", "Score for ATA12", 10);
            this.Score13 = new StringField(cLass, "Score_ATA13", "Score_ATA13", "Score for ATA13", 10);
            this.Score14 = new StringField(cLass, "Score_ATA14", "Score_ATA14", "Score for ATA14", 10);
            this.Score15 = new StringField(cLass, "Score_ATA15", "Score_ATA15", "Score for ATA15", 10);
            this.Score16 = new StringField(cLass, "Score_ATA16", "Score_ATA16", "Score for ATA16", 10);
            this.Score17 = new StringField(cLass, "Score_ATA17", "Score_ATA17", "Score for ATA17", 10);
            this.Score18 = new StringField(cLass, "Score_ATA18", "Score_ATA18", "Score for ATA18", 10);
            this.Score19 = new StringField(cLass, "Score_ATA19", "Score_ATA19", "Score for ATA19", 10);
            this.Score20 = new StringField(cLass, "Score_ATA20", "Score_ATA20", "Score for ATA20", 10);
            this.Score21 = new StringField(cLass, "Score_ATA21", "Score_ATA21", "Score for ATA21", 10);
            this.Score22 = new StringField(cLass, "Score_ATA22", "Score_ATA22", "Score for ATA22", 10);
            this.Score23 = new StringField(cLass, "Score_ATA23", "Score_ATA23", "Score for ATA23", 10);
            this.Score24 = new StringField(cLass, "Score_ATA24", "Score_ATA24", "Score for ATA24", 10);
            this.Score25 = new StringField(cLass, "Score_ATA25", "Score_ATA25", "Score for ATA25", 10);
            this.Score26 = new StringField(cLass, "Score_ATA26", "Score_ATA26", "Score for ATA26", 10);
        }
        /// <summary>
        /// Yields the two identifying fields and then the 26 scores, 28 in all. That is the number
        /// FieldCollection.Count reports, and the sequence its short-name lookup is built from on
        /// first use.
        /// </summary>
        public override IEnumerable<Field> Enumerable
        {
            get
            {
                yield return this.RegNumber;
                yield return this.SubjectCode;
                // Reusing Scores keeps the score order here the same as the order the
                // enumerable-scores constructor uses.
                foreach (StringField score in this.Scores)
                    yield return score;
            }
        }

        /// <summary>
        /// Order matters: the AcademicResult constructor taking an IEnumerable&lt;string&gt; maps
        /// its n-th string to the n-th field yielded here, so reordering these lines would reassign
        /// incoming scores.
        /// </summary>
        public IEnumerable<StringField> Scores
        {
            get
            {
                yield return this.Score1;
                yield return this.Score2;
                yield return this.Score3;
                yield return this.Score4;
                yield return this.Score5;
                yield return this.Score6;
                yield return this.Score7;
                yield return this.Score8;
                yield return this.Score9;
                yield return this.Score10;
                yield return this.Score11;
                yield return this.Score12;
                yield return this.Score13;
                yield return this.Score14;
                yield return this.Score15;
                yield return this.Score16;
                yield return this.Score17;
                yield return this.Score18;
                yield return this.Score19;
                yield return this.Score20;
                yield return this.Score21;
                yield return this.Score22;
                yield return this.Score23;
                yield return this.Score24;
                yield return this.Score25;
                yield return this.Score26;
            }
        }

        /// <summary>
        /// Created during type initialization, before any AcademicResult constructor can read it.
        /// Every constructor except the copy constructor takes its descriptors from here.
        /// </summary>
        public static AcademicResultFieldCollection Singleton = new AcademicResultFieldCollection();
    }
    /// <summary>
    /// This class represents an academic result of a student in a subject.
    /// </summary>
    public class AcademicResult : Entity
    {
        /// <summary>
        /// Shared descriptor collection; the copy constructor copies this reference instead of
        /// reading Singleton.
        /// </summary>
        private AcademicResultFieldCollection fields;
        /// <summary>
        /// Per-instance values keyed by Field. A key that was never set reads back as null through
        /// the indexer rather than throwing.
        /// </summary>
        private Dictionary<Field, object> values;

        /// <summary>
        /// Contructor primarily for clone another AcademicResult instance
        /// </summary>
        /// <param name="academicResult">
        /// AcademicResult instance for clone
        /// </param>

        public AcademicResult(AcademicResult academicResult)
        {
            // The descriptors stay shared, but the values go into a new dictionary, so the two
            // instances never share one. The stored strings are the same references.
            this.fields = academicResult.fields;
            this.values = new Dictionary<Field, object>(academicResult.values);
        }
        /// <summary>
        /// Contructor primarily used for creating new AcademicResult instance. (with many fields)
        /// </summary>
        public AcademicResult(string regNumber
            , string subjectCode
            , IEnumerable<string> scores)
        {
            this.fields = AcademicResultFieldCollection.Singleton;
            this.values = new Dictionary<Field, object>();
            this.values[this.fields.RegNumber] = regNumber;
            this.values[this.fields.SubjectCode] = subjectCode;

            // Copies the 26 score descriptors into a list so each can be picked by position while
            // the incoming sequence is walked once.
            List<StringField> list = new List<StringField>(fields.Scores);
            int c = 0;
            foreach (string s in scores)
            {
                // Scores beyond the 26th are ignored, and with fewer strings the remaining score
                // fields get no entry and read as null. For example, three strings fill Score1 to
                // Score3 and Score4 returns null, while a 30-string sequence stops after Score26.
                if (c >= list.Count)
                    break;
                // The post-increment takes the current slot and then advances, so the first string
                // goes to list[0], which is Score1. A null string is stored as null.
                StringField sf = list[c++];
                this.values[sf] = s;
            }
        }
        /// <summary>
        /// All 28 fields receive an entry here, even when the argument is null. The enumerable
        /// constructor instead leaves unsupplied scores absent; both cases read back as null.
        /// </summary>
        public AcademicResult(string regNumber
            , string subjectCode
            , string score1
            , string score2
            , string score3
            , string score4
            , string score5
            , string score6
            , string score7
            , string score8
            , string score9
            , string score10
            , string score11
            , string score12
            , string score13
            , string score14
            , string score15
            , string score16
            , string score17
            , string score18
            , string score19
            , string score20
            , string score21
            , string score22
            , string score23
            , string score24
            , string score25
            , string score26)
        {
            this.fields = AcademicResultFieldCollection.Singleton;
            this.values = new Dictionary<Field, object>();
            this.values[this.fields.RegNumber] = regNumber;
            this.values[this.fields.SubjectCode] = subjectCode;
            this.values[this.fields.Score1] = score1;
            this.values[this.fields.Score2] = score2;
            this.values[this.fields.Score3] = score3;
            this.values[this.fields.Score4] = score4;
            this.values[this.fields.Score5] = score5;
            this.values[this.fields.Score6] = score6;
            this.values[this.fields.Score7] = score7;
            this.values[this.fields.Score8] = score8;
            this.values[this.fields.Score9] = score9;
            this.values[this.fields.Score10] = score10;
            this.values[this.fields.Score11] = score11;
            this.values[this.fields.Score12] = score12;
            this.values[this.fields.Score13] = score13;
            this.values[this.fields.Score14] = score14;
            this.values[this.fields.Score15] = score15;
            this.values[this.fields.Score16] = score16;
            this.values[this.fields.Score17] = score17;
            this.values[this.fields.Score18] = score18;
            this.values[this.fields.Score19] = score19;
            this.values[this.fields.Score20] = score20;
            this.values[this.fields.Score21] = score21;
            this.values[this.fields.Score22] = score22;
            this.values[this.fields.Score23] = score23;
            this.values[this.fields.Score24] = score24;
            this.values[this.fields.Score25] = score25;
            this.values[this.fields.Score26] = score26;
        }

        /// <summary>
        /// Contructor primarily used for populated AcademicResult instance from DataRow.
        /// </summary>
        /// <param name="dataRow">
        /// The DataRow which AcademicResult will be populated from
        /// </param>	
        public AcademicResult(DataRow dataRow)
        {
            // Each field reads its column through GetData, which indexes the row by the field's
            // column name. The row's table must therefore contain Reg_Number, Subject_Code and
            // every column from Score_ATA1 to Score_ATA26, or the DataRow indexer throws.
            // StringField.GetValue turns DBNull into null and a non-string value into its ToString
            // text, so a numeric score of 85 is stored as "85".
            this.fields = AcademicResultFieldCollection.Singleton;
            this.values = new Dictionary<Field, object>();
            this.values[this.fields.RegNumber] = this.fields.RegNumber.GetData(dataRow);
            this.values[this.fields.SubjectCode] = this.fields.SubjectCode.GetData(dataRow);
            // Covers all 26 score columns in Scores order; GetData dispatches to
            // StringField.GetValue even though the loop variable is typed as Field.
            foreach (Field field in this.fields.Scores)
                this.values[field] = field.GetData(dataRow);
        }
        /// <summary>
        /// Represents all fields associated with this AcademicResult.
        /// </summary>
        public override FieldCollection Fields
        {
            get
            {
                // Returns the same shared collection as AcademicResultFields, typed as the base
                // class so code working with any Entity can list fields or look them up by short
                // name.
                return AcademicResultFields;
            }
        }
        public AcademicResultFieldCollection AcademicResultFields
        {
            get
            {
                return this.fields;
            }
        }
        /// <summary>
        /// The lookup uses Field's IEquatable equality (Class plus ShortName) through the
        /// dictionary's default comparer, so a different Field object with the same class and short
        /// name also matches. A field from another collection, such as the Student score fields
        /// with class "Student", gets null.
        /// </summary>
        public override object this[Field field]
        {
            get
            {
                object value;
                if (this.values.TryGetValue(field, out value))
                    return value;
                return null;
            }
        }

        /// <summary>
        /// Typed accessors go through the indexer and cast with as, so a missing entry and a
        /// non-string value both give null instead of throwing.
        /// </summary>
        public string RegNumber => this[this.fields.RegNumber] as string;
        public string SubjectCode => this[this.fields.SubjectCode] as string;
        public string Score1 => this[this.fields.Score1] as string;
        public string Score2 => this[this.fields.Score2] as string;
        public string Score3 => this[this.fields.Score3] as string;
        public string Score4 => this[this.fields.Score4] as string;
        public string Score5 => this[this.fields.Score5] as string;
        public string Score6 => this[this.fields.Score6] as string;
        public string Score7 => this[this.fields.Score7] as string;
        public string Score8 => this[this.fields.Score8] as string;
        public string Score9 => this[this.fields.Score9] as string;
        public string Score10 => this[this.fields.Score10] as string;
        public string Score11 => this[this.fields.Score11] as string;
        public string Score12 => this[this.fields.Score12] as string;
        public string Score13 => this[this.fields.Score13] as string;
        public string Score14 => this[this.fields.Score14] as string;
        public string Score15 => this[this.fields.Score15] as string;
        public string Score16 => this[this.fields.Score16] as string;
        public string Score17 => this[this.fields.Score17] as string;
        public string Score18 => this[this.fields.Score18] as string;
        public string Score19 => this[this.fields.Score19] as string;
        public string Score20 => this[this.fields.Score20] as string;
        public string Score21 => this[this.fields.Score21] as string;
        public string Score22 => this[this.fields.Score22] as string;
        public string Score23 => this[this.fields.Score23] as string;
        public string Score24 => this[this.fields.Score24] as string;
        public string Score25 => this[this.fields.Score25] as string;
        public string Score26 => this[this.fields.Score26] as string;

    }
}
