/*
 * Defines the single shared set of field descriptors for a student record: seven identity and
 * class fields, 26 rank fields read as integers, and 26 score fields read as strings. All
 * descriptors are created once in the private constructor behind the static Singleton and carry
 * the class name "Student", which with each short name forms the key Field uses for equality.
 * Enumerable lists the identity fields and then alternates rank and score pairs. The base
 * FieldCollection uses that order to build its short-name lookup and count on first access. Ranks
 * and Scores expose each group separately in numeric order.
 */
using System.Collections.Generic;

namespace NORDENIX.MODEL.WebSAMS
{
    /// <summary>
    /// This class provide a centralised reference to all fields of Student.
    /// </summary>
    public class StudentFieldCollection : FieldCollection
    {
        /// <summary>
        /// Declared as Field though built as StringField, so callers see only base members such as
        /// ShortName and GetData here, not Size.
        /// </summary>
        public readonly Field RegNumber;			// Reg_Number
        public readonly Field EngName;				// Student_Name_ENG
        public readonly Field ChiName;				// Student_Name_CHI
        public readonly Field Gender;				// Gender
        public readonly Field ClassName;			// Class_Name
        public readonly Field ClassNumber;			// Class_Number
        public readonly Field NextSchoolYearClassName;		// Next_School_Year_Class_Name

        /// <summary>
        /// IntegerField.GetValue returns 0 for a null or DBNull column and converts other
        /// IConvertible values with Convert.ToInt32. An empty rank therefore reads as 0, not null,
        /// unlike the score fields.
        /// </summary>
        public readonly IntegerField Rank1;	// Rank_ATA1
        public readonly IntegerField Rank2;	// Rank_ATA2
        public readonly IntegerField Rank3;	// Rank_ATA3
        public readonly IntegerField Rank4;	// Rank_ATA4
        public readonly IntegerField Rank5;	// Rank_ATA5
        public readonly IntegerField Rank6;	// Rank_ATA6
        public readonly IntegerField Rank7;	// Rank_ATA7
        public readonly IntegerField Rank8;	// Rank_ATA8
        public readonly IntegerField Rank9;	// Rank_ATA9
        public readonly IntegerField Rank10;	// Rank_ATA10
        public readonly IntegerField Rank11;	// Rank_ATA11
        public readonly IntegerField Rank12;	// Rank_ATA12
        public readonly IntegerField Rank13;	// Rank_ATA13
        public readonly IntegerField Rank14;	// Rank_ATA14
        public readonly IntegerField Rank15;	// Rank_ATA15
        public readonly IntegerField Rank16;	// Rank_ATA16
        public readonly IntegerField Rank17;	// Rank_ATA17
        public readonly IntegerField Rank18;	// Rank_ATA18
        public readonly IntegerField Rank19;	// Rank_ATA19
        public readonly IntegerField Rank20;	// Rank_ATA20
        public readonly IntegerField Rank21;	// Rank_ATA21
        public readonly IntegerField Rank22;	// Rank_ATA22
        public readonly IntegerField Rank23;	// Rank_ATA23
        public readonly IntegerField Rank24;	// Rank_ATA24
        public readonly IntegerField Rank25;	// Rank_ATA25
        public readonly IntegerField Rank26;	// Rank_ATA26

        /// <summary>
        /// Score columns are kept as text: StringField.GetValue returns null for DBNull and
        /// ToString for other values, so a blank score stays distinguishable from a zero.
        /// </summary>
        public readonly StringField Score1;   // Score_ATA1
        public readonly StringField Score2;   // Score_ATA2
        public readonly StringField Score3;   // Score_ATA3
        public readonly StringField Score4;   // Score_ATA4
        public readonly StringField Score5;   // Score_ATA5
        public readonly StringField Score6;   // Score_ATA6
        public readonly StringField Score7;   // Score_ATA7
        public readonly StringField Score8;   // Score_ATA8
        public readonly StringField Score9;   // Score_ATA9
        public readonly StringField Score10;   // Score_ATA10
        public readonly StringField Score11;   // Score_ATA11
        public readonly StringField Score12;   // Score_ATA12
        public readonly StringField Score13;   // Score_ATA13
        public readonly StringField Score14;   // Score_ATA14
        public readonly StringField Score15;   // Score_ATA15
        public readonly StringField Score16;   // Score_ATA16
        public readonly StringField Score17;   // Score_ATA17
        public readonly StringField Score18;   // Score_ATA18
        public readonly StringField Score19;   // Score_ATA19
        public readonly StringField Score20;   // Score_ATA20
        public readonly StringField Score21;   // Score_ATA21
        public readonly StringField Score22;   // Score_ATA22
        public readonly StringField Score23;   // Score_ATA23
        public readonly StringField Score24;   // Score_ATA24
        public readonly StringField Score25;   // Score_ATA25
        public readonly StringField Score26;   // Score_ATA26

        /// <summary>
        /// The constructor is set to private, this is an singleton class.
        /// You cannot public new instance of this class directory.
        /// To retrieved a reference to StudentFieldCollection, please use StudentFieldCollection.Singleton
        /// </summary>
        private StudentFieldCollection()
        {
            // The short name "RegNo" differs from the column name Reg_Number, so the collection
            // indexer needs "RegNo"; the same holds for "NextYearClassName" below. Because the
            // class is "Student", these descriptors never equal the AcademicResult fields that
            // read the same columns.
            this.RegNumber = new StringField("Student", "RegNo", "Reg_Number", "Registration Number", 10);
            this.EngName = new StringField("Student", "EngName", "Student_Name_ENG", "English Name", 35);
            this.ChiName = new StringField("Student", "ChiName", "Student_Name_CHI", "Chinese Name", 18);
            this.Gender = new StringField("Student", "Gender", "Gender", "Gender", 1);
            this.ClassName = new StringField("Student", "ClassName", "Class_Name", "Class Name", 12);
            this.ClassNumber = new StringField("Student", "ClassNumber", "Class_Number", "Class Number", 10);
            this.NextSchoolYearClassName = new StringField("Student", "NextYearClassName", "Next_School_Year_Class_Name", "Next School Year Class Name", 12);

            // The IntegerField constructor stores this through Math.Abs, so -4 would also give 4,
            // and it sets Signed to true for every rank whatever is passed.
            int size = 4;
            this.Rank1 = new IntegerField("Student", "Rank_ATA1", "Rank_ATA1", "Rank ATA1", size);
            this.Rank2 = new IntegerField("Student", "Rank_ATA2", "Rank_ATA2", "Rank ATA2", size);
            this.Rank3 = new IntegerField("Student", "Rank_ATA3", "Rank_ATA3", "Rank ATA3", size);
            this.Rank4 = new IntegerField("Student", "Rank_ATA4", "Rank_ATA4", "Rank ATA4", size);
            this.Rank5 = new IntegerField("Student", "Rank_ATA5", "Rank_ATA5", "Rank ATA5", size);
            this.Rank6 = new IntegerField("Student", "Rank_ATA6", "Rank_ATA6", "Rank ATA6", size);
            this.Rank7 = new IntegerField("Student", "Rank_ATA7", "Rank_ATA7", "Rank ATA7", size);
            this.Rank8 = new IntegerField("Student", "Rank_ATA8", "Rank_ATA8", "Rank ATA8", size);
            this.Rank9 = new IntegerField("Student", "Rank_ATA9", "Rank_ATA9", "Rank ATA9", size);
            this.Rank10 = new IntegerField("Student", "Rank_ATA10", "Rank_ATA10", "Rank ATA10", size);
            this.Rank11 = new IntegerField("Student", "Rank_ATA11", "Rank_ATA11", "Rank ATA11", size);
            this.Rank12 = new IntegerField("Student", "Rank_ATA12", "Rank_ATA12", "Rank ATA12", size);
            this.Rank13 = new IntegerField("Student", "Rank_ATA13", "Rank_ATA13", "Rank ATA13", size);
            this.Rank14 = new IntegerField("Student", "Rank_ATA14", "Rank_ATA14", "Rank ATA14", size);
            this.Rank15 = new IntegerField("Student", "Rank_ATA15", "Rank_ATA15", "Rank ATA15", size);
            this.Rank16 = new IntegerField("Student", "Rank_ATA16", "Rank_ATA16", "Rank ATA16", size);
            this.Rank17 = new IntegerField("Student", "Rank_ATA17", "Rank_ATA17", "Rank ATA17", size);
            this.Rank18 = new IntegerField("Student", "Rank_ATA18", "Rank_ATA18", "Rank ATA18", size);
            this.Rank19 = new IntegerField("Student", "Rank_ATA19", "Rank_ATA19", "Rank ATA19", size);
            this.Rank20 = new IntegerField("Student", "Rank_ATA20", "Rank_ATA20", "Rank ATA20", size);
            this.Rank21 = new IntegerField("Student", "Rank_ATA21", "Rank_ATA21", "Rank ATA21", size);
            this.Rank22 = new IntegerField("Student", "Rank_ATA22", "Rank_ATA22", "Rank ATA22", size);
            this.Rank23 = new IntegerField("Student", "Rank_ATA23", "Rank_ATA23", "Rank ATA23", size);
            this.Rank24 = new IntegerField("Student", "Rank_ATA24", "Rank_ATA24", "Rank ATA24", size);
            this.Rank25 = new IntegerField("Student", "Rank_ATA25", "Rank_ATA25", "Rank ATA25", size);
            this.Rank26 = new IntegerField("Student", "Rank_ATA26", "Rank_ATA26", "Rank ATA26", size);

            // Scores here allow 5 characters, narrower than the 10 used by the AcademicResult
            // score fields for the same column names. Size is only stored; StringField.GetValue
            // does not cut values to it.
            int scoreSize = 5;
            this.Score1 = new StringField("Student", "Score_ATA1", "Score_ATA1", "Score ATA1", scoreSize);
            this.Score2 = new StringField("Student", "Score_ATA2", "Score_ATA2", "Score ATA2", scoreSize);
            this.Score3 = new StringField("Student", "Score_ATA3", "Score_ATA3", "Score ATA3", scoreSize);
            this.Score4 = new StringField("Student", "Score_ATA4", "Score_ATA4", "Score ATA4", scoreSize);
            this.Score5 = new StringField("Student", "Score_ATA5", "Score_ATA5", "Score ATA5", scoreSize);
            this.Score6 = new StringField("Student", "Score_ATA6", "Score_ATA6", "Score ATA6", scoreSize);
            this.Score7 = new StringField("Student", "Score_ATA7", "Score_ATA7", "Score ATA7", scoreSize);
            this.Score8 = new StringField("Student", "Score_ATA8", "Score_ATA8", "Score ATA8", scoreSize);
            this.Score9 = new StringField("Student", "Score_ATA9", "Score_ATA9", "Score ATA9", scoreSize);
            this.Score10 = new StringField("Student", "Score_ATA10", "Score_ATA10", "Score ATA10", scoreSize);
            this.Score11 = new StringField("Student", "Score_ATA11", "Score_ATA11", "Score ATA11", scoreSize);
            this.Score12 = new StringField("Student", "Score_ATA12", "Score_ATA12", "Score ATA12", scoreSize);
            this.Score13 = new StringField("Student", "Score_ATA13", "Score_ATA13", "Score ATA13", scoreSize);
            this.Score14 = new StringField("Student", "Score_ATA14", "Score_ATA14", "Score ATA14", scoreSize);
            this.Score15 = new StringField("Student", "Score_ATA15", "Score_ATA15", "Score ATA15", scoreSize);
            this.Score16 = new StringField("Student", "Score_ATA16", "Score_ATA16", "Score ATA16", scoreSize);
            this.Score17 = new StringField("Student", "Score_ATA17", "Score_ATA17", "Score ATA17", scoreSize);
            this.Score18 = new StringField("Student", "Score_ATA18", "Score_ATA18", "Score ATA18", scoreSize);
            this.Score19 = new StringField("Student", "Score_ATA19", "Score_ATA19", "Score ATA19", scoreSize);
            this.Score20 = new StringField("Student", "Score_ATA20", "Score_ATA20", "Score ATA20", scoreSize);
            this.Score21 = new StringField("Student", "Score_ATA21", "Score_ATA21", "Score ATA21", scoreSize);
            this.Score22 = new StringField("Student", "Score_ATA22", "Score_ATA22", "Score ATA22", scoreSize);
            this.Score23 = new StringField("Student", "Score_ATA23", "Score_ATA23", "Score ATA23", scoreSize);
            this.Score24 = new StringField("Student", "Score_ATA24", "Score_ATA24", "Score ATA24", scoreSize);
            this.Score25 = new StringField("Student", "Score_ATA25", "Score_ATA25", "Score ATA25", scoreSize);
            this.Score26 = new StringField("Student", "Score_ATA26", "Score_ATA26", "Score ATA26", scoreSize);
        }

        /// <summary>
        /// Yields 59 fields: the seven identity fields, then Rank_ATA1, Score_ATA1, Rank_ATA2,
        /// Score_ATA2 and so on up to Score_ATA26.
        /// </summary>
        public override IEnumerable<Field> Enumerable
        {
            get
            {
                yield return this.RegNumber;
                yield return this.EngName;
                yield return this.ChiName;
                yield return this.Gender;
                yield return this.ClassName;
                yield return this.ClassNumber;
                yield return this.NextSchoolYearClassName;

                // The two enumerators are driven by hand so that one rank and one score can be
                // emitted per pass, which a single foreach over one sequence cannot do.
                IEnumerator<IntegerField> ranks = this.Ranks.GetEnumerator();
                IEnumerator<StringField> scores = this.Scores.GetEnumerator();
                bool rankMoveNext, scoreMoveNext;
                // Each pass advances both sequences, and the loop ends only after a pass in which
                // both are exhausted. With 26 ranks and 26 scores, pass 26 yields Rank26 and
                // Score26, and pass 27 finds both MoveNext calls false and stops. If one list were
                // longer, its extra items would still be yielded alone after the other ran out.
                do
                {
                    rankMoveNext = ranks.MoveNext();
                    if (rankMoveNext)
                        yield return ranks.Current;

                    // Advanced even after ranks has ended, so no score is skipped.
                    scoreMoveNext = scores.MoveNext();
                    if (scoreMoveNext)
                        yield return scores.Current;
                }
                while (rankMoveNext || scoreMoveNext);
            }
        }

        /// <summary>
        /// Ranks run from 1 to 26. Enumerable pairs the n-th rank with the n-th score, so this
        /// property and Scores must keep the same length and order to keep each rank next to its
        /// score.
        /// </summary>
        public IEnumerable<IntegerField> Ranks
        {
            get
            {
                yield return this.Rank1;
                yield return this.Rank2;
                yield return this.Rank3;
                yield return this.Rank4;
                yield return this.Rank5;
                yield return this.Rank6;
                yield return this.Rank7;
                yield return this.Rank8;
                yield return this.Rank9;
                yield return this.Rank10;
                yield return this.Rank11;
                yield return this.Rank12;
                yield return this.Rank13;
                yield return this.Rank14;
                yield return this.Rank15;
                yield return this.Rank16;
                yield return this.Rank17;
                yield return this.Rank18;
                yield return this.Rank19;
                yield return this.Rank20;
                yield return this.Rank21;
                yield return this.Rank22;
                yield return this.Rank23;
                yield return this.Rank24;
                yield return this.Rank25;
                yield return this.Rank26;
            }
        }

        /// <summary>
        /// Same numbering as Ranks. These score descriptors do not equal
        /// AcademicResultFieldCollection's score fields, even with the same short names, because
        /// their class differs.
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
        /// Initialized with the type, so all 59 descriptors exist before any code reads Singleton.
        /// The short-name dictionary in the base class is still built lazily, on the first indexer
        /// or Count call.
        /// </summary>
        public static StudentFieldCollection Singleton = new StudentFieldCollection();
    }
}
