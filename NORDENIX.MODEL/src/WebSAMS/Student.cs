/*
 * Holds one student record as a map from shared Field objects to values, with typed accessors on
 * top. Each instance takes its field definitions from StudentFieldCollection.Singleton, or from
 * the student it copies, and fills a private dictionary in a constructor. The dictionary is filled
 * from a DataRow through each field's GetData, from a sequence of RankScore pairs, or from
 * explicit arguments. Nothing in the class changes the dictionary after construction. Every
 * property reads through the indexer, which returns null for an absent field, and then casts or
 * converts that value; IsNullRecord uses the string properties to detect blank rows.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace NORDENIX.MODEL.WebSAMS
{
    public class Student : Entity
    {
        private readonly StudentFieldCollection fields;
        /// <summary>
        /// Keyed by Field objects from the shared collection, so a value can only be read back with
        /// the same Field that stored it; a field that was never stored reads as null through the
        /// indexer.
        /// </summary>
        private readonly Dictionary<Field, object> values;

        /// <summary>
        /// Shares the same field collection but copies the entries into a new dictionary, so the
        /// two students hold separate dictionaries while the value objects themselves are shared. A
        /// null student throws NullReferenceException as soon as its fields are read.
        /// </summary>
        public Student(Student student)
        {
            this.fields = student.fields;
            this.values = new Dictionary<Field, object>(student.values);
        }

        public Student(DataRow dataRow)
        {
            // Each value is read through that field's own GetData, so how a column is found in the
            // row and converted is decided by the Field, not here.
            this.fields = StudentFieldCollection.Singleton;
            this.values = new Dictionary<Field, object>();
            
            this.values[this.fields.RegNumber] = this.fields.RegNumber.GetData(dataRow);
            this.values[this.fields.EngName] = this.fields.EngName.GetData(dataRow);
            this.values[this.fields.ChiName] = this.fields.ChiName.GetData(dataRow);
            this.values[this.fields.Gender] = this.fields.Gender.GetData(dataRow);
            this.values[this.fields.ClassName] = this.fields.ClassName.GetData(dataRow);
            this.values[this.fields.ClassNumber] = this.fields.ClassNumber.GetData(dataRow);
            this.values[this.fields.NextSchoolYearClassName] = this.fields.NextSchoolYearClassName.GetData(dataRow);

            // The indexer assignment overwrites instead of throwing, so a field that appears
            // twice, or in both Ranks and Scores, keeps the value from its last read.
            foreach (var rf in this.fields.Ranks)
                this.values[rf] = rf.GetData(dataRow);
            foreach (var sf in this.fields.Scores)
                this.values[sf] = sf.GetData(dataRow);
        }

        /// <summary>
        /// Builds a student from explicit strings plus an ordered sequence of rank/score pairs that
        /// are matched to rank and score fields by position; a null rankScores throws when the loop
        /// starts.
        /// </summary>
        public Student(string regNumber, string engName, string chiName, string gender, string className, string classNumber, string nextSchoolYearClassName, IEnumerable<RankScore> rankScores)
        {
            this.fields = StudentFieldCollection.Singleton;
            this.values = new Dictionary<Field, object>();

            this.values[this.fields.RegNumber] = regNumber;
            this.values[this.fields.EngName] = engName;
            this.values[this.fields.ChiName] = chiName;
            this.values[this.fields.Gender] = gender;
            this.values[this.fields.ClassName] = className;
            this.values[this.fields.ClassNumber] = classNumber;
            this.values[this.fields.NextSchoolYearClassName] = nextSchoolYearClassName;

            // Ranks and Scores are copied into lists so the loop can reach the field at a given
            // index; each is enumerated once here.
            var rankFields = new List<Field>();
            foreach (var rf in this.fields.Ranks)
                rankFields.Add(rf);

            var scoreFields = new List<Field>();
            foreach (var sf in this.fields.Scores)
                scoreFields.Add(sf);

            // Pairs the i-th RankScore with the i-th rank field and the i-th score field, stopping
            // when rankScores runs out or either field list is exhausted. The break and the return
            // both end the constructor, because nothing follows the loop. For example, with three
            // pairs and longer field lists, only the first three rank and score fields are stored.
            // Any later rank field then reads as 0 (Convert.ToInt32 of null) and any later score
            // field reads as null. Pairs beyond the field counts are ignored.
            int index = 0;
            foreach(var rs in rankScores)
            {
                if (index >= rankFields.Count)
                    break;
                if (index >= scoreFields.Count)
                    return;
                this.values[rankFields[index]] = rs.Rank;
                this.values[scoreFields[index]] = rs.Score;
                ++index;
            }
        }

        /// <summary>
        /// Sets every fixed field and all 26 numbered rank/score pairs directly, so every numbered
        /// field is present, unlike the sequence constructor. Ranks are stored as boxed ints and
        /// scores as strings, which may be null.
        /// </summary>
        public Student(string regNumber, string engName, string chiName, string gender, string className, string classNumber,
            string nextSchoolYearClassName,
            int rank1, string score1,
            int rank2, string score2,
            int rank3, string score3,
            int rank4, string score4,
            int rank5, string score5,
            int rank6, string score6,
            int rank7, string score7,
            int rank8, string score8,
            int rank9, string score9,
            int rank10, string score10,
            int rank11, string score11,
            int rank12, string score12,
            int rank13, string score13,
            int rank14, string score14,
            int rank15, string score15,
            int rank16, string score16,
            int rank17, string score17,
            int rank18, string score18,
            int rank19, string score19,
            int rank20, string score20,
            int rank21, string score21,
            int rank22, string score22,
            int rank23, string score23,
            int rank24, string score24,
            int rank25, string score25,
            int rank26, string score26
            )
        {
            this.fields = StudentFieldCollection.Singleton;
            this.values = new Dictionary<Field, object>();
            
            this.values[this.fields.RegNumber] = regNumber;
            this.values[this.fields.EngName] = engName;
            this.values[this.fields.ChiName] = chiName;
            this.values[this.fields.Gender] = gender;
            this.values[this.fields.ClassName] = className;
            this.values[this.fields.ClassNumber] = classNumber;
            this.values[this.fields.NextSchoolYearClassName] = nextSchoolYearClassName;

            this.values[this.fields.Rank1] = rank1;
            this.values[this.fields.Score1] = score1;
            this.values[this.fields.Rank2] = rank2;
            this.values[this.fields.Score2] = score2;
            this.values[this.fields.Rank3] = rank3;
            this.values[this.fields.Score3] = score3;
            this.values[this.fields.Rank4] = rank4;
            this.values[this.fields.Score4] = score4;
            this.values[this.fields.Rank5] = rank5;
            this.values[this.fields.Score5] = score5;
            this.values[this.fields.Rank6] = rank6;
            this.values[this.fields.Score6] = score6;
            this.values[this.fields.Rank7] = rank7;
            this.values[this.fields.Score7] = score7;
            this.values[this.fields.Rank8] = rank8;
            this.values[this.fields.Score8] = score8;
            this.values[this.fields.Rank9] = rank9;
            this.values[this.fields.Score9] = score9;
            this.values[this.fields.Rank10] = rank10;
            this.values[this.fields.Score10] = score10;
            this.values[this.fields.Rank11] = rank11;
            this.values[this.fields.Score11] = score11;
            this.values[this.fields.Rank12] = rank12;
            this.values[this.fields.Score12] = score12;
            this.values[this.fields.Rank13] = rank13;
            this.values[this.fields.Score13] = score13;
            this.values[this.fields.Rank14] = rank14;
            this.values[this.fields.Score14] = score14;
            this.values[this.fields.Rank15] = rank15;
            this.values[this.fields.Score15] = score15;
            this.values[this.fields.Rank16] = rank16;
            this.values[this.fields.Score16] = score16;
            this.values[this.fields.Rank17] = rank17;
            this.values[this.fields.Score17] = score17;
            this.values[this.fields.Rank18] = rank18;
            this.values[this.fields.Score18] = score18;
            this.values[this.fields.Rank19] = rank19;
            this.values[this.fields.Score19] = score19;
            this.values[this.fields.Rank20] = rank20;
            this.values[this.fields.Score20] = score20;
            this.values[this.fields.Rank21] = rank21;
            this.values[this.fields.Score21] = score21;
            this.values[this.fields.Rank22] = rank22;
            this.values[this.fields.Score22] = score22;
            this.values[this.fields.Rank23] = rank23;
            this.values[this.fields.Score23] = score23;
            this.values[this.fields.Rank24] = rank24;
            this.values[this.fields.Score24] = score24;
            this.values[this.fields.Rank25] = rank25;
            this.values[this.fields.Score25] = score25;
            this.values[this.fields.Rank26] = rank26;
            this.values[this.fields.Score26] = score26;
        }

        /// <summary>
        /// Exposes the same collection under the base type, so code working through Entity sees the
        /// student's field definitions.
        /// </summary>
        public override FieldCollection Fields => this.StudentFields;

        public StudentFieldCollection StudentFields => this.fields;

        /// <summary>
        /// Returns null instead of throwing KeyNotFoundException when the field was never stored,
        /// and the typed properties rely on this; a null field argument still throws
        /// ArgumentNullException from TryGetValue.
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
        /// as string turns an absent value, or a stored value that is not a string, into null
        /// rather than throwing.
        /// </summary>
        public string RegNumber => this[this.fields.RegNumber] as string;

        public string EngName => this[this.fields.EngName] as string;

        public string ChiName => this[this.fields.ChiName] as string;

        public string Gender => this[this.fields.Gender] as string;

        public string ClassName => this[this.fields.ClassName] as string;

        public string ClassNumber => this[this.fields.ClassNumber] as string;

        public string NextSchoolYearClassName => this[this.fields.NextSchoolYearClassName] as string;

        /// <summary>
        /// Convert.ToInt32 unboxes a stored int, parses a numeric string, and turns an absent field
        /// (null) into 0, so a missing rank reads the same as a rank of 0; a non-numeric string
        /// throws FormatException.
        /// </summary>
        public int Rank1 => Convert.ToInt32(this[this.fields.Rank1]);

        public int Rank2 => Convert.ToInt32(this[this.fields.Rank2]);

        public int Rank3 => Convert.ToInt32(this[this.fields.Rank3]);

        public int Rank4 => Convert.ToInt32(this[this.fields.Rank4]);

        public int Rank5 => Convert.ToInt32(this[this.fields.Rank5]);

        public int Rank6 => Convert.ToInt32(this[this.fields.Rank6]);

        public int Rank7 => Convert.ToInt32(this[this.fields.Rank7]);

        public int Rank8 => Convert.ToInt32(this[this.fields.Rank8]);

        public int Rank9 => Convert.ToInt32(this[this.fields.Rank9]);

        public int Rank10 => Convert.ToInt32(this[this.fields.Rank10]);

        public int Rank11 => Convert.ToInt32(this[this.fields.Rank11]);

        public int Rank12 => Convert.ToInt32(this[this.fields.Rank12]);

        public int Rank13 => Convert.ToInt32(this[this.fields.Rank13]);

        public int Rank14 => Convert.ToInt32(this[this.fields.Rank14]);

        public int Rank15 => Convert.ToInt32(this[this.fields.Rank15]);

        public int Rank16 => Convert.ToInt32(this[this.fields.Rank16]);

        public int Rank17 => Convert.ToInt32(this[this.fields.Rank17]);

        public int Rank18 => Convert.ToInt32(this[this.fields.Rank18]);

        public int Rank19 => Convert.ToInt32(this[this.fields.Rank19]);

        public int Rank20 => Convert.ToInt32(this[this.fields.Rank20]);

        public int Rank21 => Convert.ToInt32(this[this.fields.Rank21]);

        public int Rank22 => Convert.ToInt32(this[this.fields.Rank22]);

        public int Rank23 => Convert.ToInt32(this[this.fields.Rank23]);

        public int Rank24 => Convert.ToInt32(this[this.fields.Rank24]);

        public int Rank25 => Convert.ToInt32(this[this.fields.Rank25]);

        public int Rank26 => Convert.ToInt32(this[this.fields.Rank26]);
        /// <summary>
        /// Scores stay as strings and are never parsed, so the text stored for them reaches callers
        /// unchanged; absent or non-string values read as null.
        /// </summary>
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

        /// <summary>
        /// Returns true only when RegNumber is null, empty or whitespace and the six other text
        /// fields are all null or empty; ranks and scores are not checked. Only RegNumber is
        /// trimmed. A RegNumber of "  " with every other field null gives true, but the same row
        /// with EngName " " gives false.
        /// </summary>
        public bool IsNullRecord()
        {
            // IsNullOrEmpty is tested first, so Trim is never called on a null RegNumber.
            if (string.IsNullOrEmpty(this.RegNumber) || this.RegNumber.Trim().Length == 0)
            {
                if (string.IsNullOrEmpty(this.ChiName) && string.IsNullOrEmpty(this.EngName) && string.IsNullOrEmpty(this.ClassName) && string.IsNullOrEmpty(this.ClassNumber) && string.IsNullOrEmpty(this.Gender) && string.IsNullOrEmpty(this.NextSchoolYearClassName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Immutable pair consumed by the sequence constructor; its position in the sequence, not
        /// anything inside it, decides which rank and score fields it fills.
        /// </summary>
        public class RankScore
        {
            public readonly int Rank;
            public readonly string Score;

            public RankScore(int rank, string score)
            {
                this.Rank = rank;
                this.Score = score;
            }
        }
    }
}
