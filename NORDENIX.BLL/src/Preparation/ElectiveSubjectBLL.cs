/*
 * Business logic for elective subjects, passing each read to ElectiveSubjectDAL with a fresh
 * Database from GetDataBase. Writes either run in their own transaction through
 * TransactionalAccessTemplateMethod, inherited from BaseBLL, or take a caller's database and
 * transaction so several writes can share one commit. Subjects whose DefinedBy is Client are
 * refused on single insert and single update by code. The WebSAMS import checks the incoming
 * subjects, expands each into four generated rows and passes that table to the DataTable import.
 * The DataTable import, in one transaction, removes rows whose Defined_by is "S" together with
 * their combine tree entries and offer options, inserts an offer option and an elective subject
 * for each row, and links every pair of codes that share a prefix.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.DAL.Preparation;
using NORDENIX.MODEL.Preparation;
using NORDENIX.MODEL.WebSAMS;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace NORDENIX.BLL.Preparation
{
    /// <summary>
    /// Adds caching, import and DefinedBy checks on top of the data access class, which holds the
    /// SQL.
    /// </summary>
    public class ElectiveSubjectBLL : BaseBLL
    {
        private ElectiveSubjectDAL _electiveSubjectDAL;
        private SortedList<string, ElectiveSubject> _sortedList;
        /// <summary>
        /// Placeholder codes already given out by GetImportedElectiveSubject, so the same
        /// placeholder is not matched twice; only that method reads or adds to it.
        /// </summary>
        private List<string> useSchoolCode;


        public ElectiveSubjectBLL()
        {
            _electiveSubjectDAL = new ElectiveSubjectDAL();
        }

        /// <summary>
        /// Loaded once for each instance on first access. Nothing in this class clears it, so later
        /// inserts, updates or deletes through this object do not show up in it.
        /// </summary>
        public SortedList<string, ElectiveSubject> SortedList
        {
            get
            {
                if (_sortedList == null)
                {
                    _sortedList = GetSortedList();
                }
                return _sortedList;
            }
        }

        /// <summary>
        /// Each call asks the DAL for a new Database; callers that need one transaction must pass
        /// the same Database and DbTransaction along themselves.
        /// </summary>
        protected override Database GetDataBase()
        {
            return _electiveSubjectDAL.CreateDB();
        }

        public DataTable GetElectiveSubjects()
        {
            return _electiveSubjectDAL.GetElectiveSubjects(GetDataBase());
        }

        public DataTable GetShortNames()
        {
            return _electiveSubjectDAL.GetShortNames(GetDataBase());
        }

        public ElectiveSubject GetElectiveSubjectByShortName(string shortName)
        {
            return _electiveSubjectDAL.GetElectiveSubjectByShortName(shortName, GetDataBase());
        }

        public ElectiveSubject GetElectiveSubjectByElectiveSubjectCode(string electiveSubjectCode)
        {
            return _electiveSubjectDAL.GetElectiveSubjectByElectiveSubjectCode(electiveSubjectCode, GetDataBase());
        }

        public DataTable GetOfferedElectiveSubjects()
        {
            return _electiveSubjectDAL.GetOfferedElectiveSubjects(GetDataBase());
        }

        public DataTable GetStudentElectiveSubjectReport()
        {
            return _electiveSubjectDAL.GetStudentElectiveSubjectReport(GetDataBase());
        }

        /// <summary>
        /// Refuses Client-defined subjects before any transaction is opened, throwing with code
        /// "Err0203"; other subjects are inserted in their own transaction.
        /// </summary>
        public bool InsertElectiveSubject(ElectiveSubject electiveSubject)
        {
            if (electiveSubject.DefinedBy == DefinedBy.Client)
            {
                throw new NORDENIXExclamationException("Err0203");
            }
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return _electiveSubjectDAL.InsertElectiveSubject(electiveSubject, database, dbTransaction);
            });
        }

        /// <summary>
        /// Joins the caller's transaction with no DefinedBy check; Import uses it for each
        /// generated row.
        /// </summary>
        public bool Insert(ElectiveSubject electiveSubject, Database database, DbTransaction dbTransaction)
        {
            return _electiveSubjectDAL.InsertElectiveSubject(electiveSubject, database, dbTransaction);
        }

        public bool UpdateElectiveSubject(ElectiveSubject electiveSubject)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return _electiveSubjectDAL.UpdateElectiveSubject(electiveSubject, database, dbTransaction);
            });
        }

        /// <summary>
        /// Reads the stored row by code, outside the update's transaction, and checks its DefinedBy
        /// rather than the incoming object's. A stored Client row makes it throw "Err0203" before
        /// anything is written.
        /// </summary>
        public bool UpdateElectiveSubjectByElectiveSubjectCode(ElectiveSubject electiveSubject)
        {
            var rt = _electiveSubjectDAL.GetElectiveSubjectByElectiveSubjectCode(electiveSubject.ElectiveSubjectCode, GetDataBase());
            if (rt.DefinedBy == DefinedBy.Client)
            {
                throw new NORDENIXExclamationException("Err0203");
            }

            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return _electiveSubjectDAL.UpdateElectiveSubjectByElectiveSubjectCode(electiveSubject, database, dbTransaction);
            });
        }

        /// <summary>
        /// Updates a batch in one transaction and stops at the first failure. Only codes that
        /// already exist with DefinedBy SchoolPlan are updated. A missing code or any other
        /// DefinedBy counts as a failure and the result is false.
        /// </summary>
        public bool UpdateElectiveSubjectsByElectiveSubjectCode(IEnumerable<ElectiveSubject> electiveSubjects)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                bool isSuccess = true;
                foreach (var electiveSubject in electiveSubjects)
                {
                    // Reads through the transaction's database but without the transaction object,
                    // so the DAL decides whether earlier updates in the batch are visible here.
                    var rt = _electiveSubjectDAL.GetElectiveSubjectByElectiveSubjectCode(electiveSubject.ElectiveSubjectCode, database);

                    if (rt != null && rt.DefinedBy == DefinedBy.SchoolPlan)
                    {
                       isSuccess = _electiveSubjectDAL.UpdateElectiveSubjectByElectiveSubjectCode(electiveSubject, database, dbTransaction);
                    }
                    else
                    {
                        isSuccess = false;
                    }
                    
                    if (!isSuccess)
                    {
                        break;
                    }
                }

                return isSuccess;
            });
        }

        /// <summary>
        /// Shares the caller's transaction and applies no DefinedBy check, unlike
        /// UpdateElectiveSubjectByElectiveSubjectCode.
        /// </summary>
        public bool Update(ElectiveSubject electiveSubject, Database database, DbTransaction dbTransaction)
        {
            return _electiveSubjectDAL.UpdateElectiveSubjectByElectiveSubjectCode(electiveSubject, database, dbTransaction);
        }

        /// <summary>
        /// Deletes only the elective subject row; combine tree entries and offer options are
        /// removed separately by the caller, as Import does.
        /// </summary>
        public bool Delete(string electiveSubjectCode, Database database, DbTransaction dbTransaction)
        {
            return _electiveSubjectDAL.DeleteElectiveSubject(electiveSubjectCode, database, dbTransaction);
        }
        
        public bool DeleteElectiveSubject(string electiveSubjectCode)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return _electiveSubjectDAL.DeleteElectiveSubject(electiveSubjectCode, database, dbTransaction);
            });
        }

        /// <summary>
        /// Keyed and ordered by ElectiveSubjectCode. SortedList.Add throws ArgumentException if two
        /// rows have the same code.
        /// </summary>
        public SortedList<string, ElectiveSubject> GetSortedList()
        {
            SortedList<string, ElectiveSubject> sortedList = new SortedList<string, ElectiveSubject>();
            foreach (DataRow row in GetElectiveSubjects().Rows)
            {
                ElectiveSubject electiveSubject = new ElectiveSubject(row);
                sortedList.Add(electiveSubject.ElectiveSubjectCode, electiveSubject);
            }
            return sortedList;
        }

        /// <summary>
        /// Replaces the "S" rows with the rows of dataTable. The table needs the columns Elective
        /// Subject Code, Description, Short Name, MOI, CloudSAMS Code and Enable. All writes happen
        /// in one transaction, and progress is reported as a percentage held below 100 until the
        /// commit.
        /// </summary>
        public void Import(DataTable dataTable, Action<double> reportProgressPcnt)
        {
            OfferOptionBLL offerOptionBLL = new OfferOptionBLL();
            CombineElectiveSubjectTreeBLL combineElectiveSubjectTreeBLL = new CombineElectiveSubjectTreeBLL();
            Dictionary<string, int> subjectToSeq = new Dictionary<string, int>();
            Dictionary<string, List<string>> combineSubjects = new Dictionary<string, List<string>>();
            int seq;

            // Reads existing subjects before the transaction opens, so the delete list and the
            // starting Seq are fixed from this snapshot.
            DataTable electiveSubjectsTable = GetElectiveSubjects();
            List<string> findToDelete = new List<string>();
            seq = -1;
            foreach(DataRow dr  in electiveSubjectsTable.Rows )
            {
                // Rows whose Defined_by is "S" are marked for deletion. Every other row adds its
                // Seq to the maximum, so new groups are numbered after them. For example, kept Seq
                // values 3 and 7 give a first new Seq of 8; with no kept rows, -1 becomes 0.
                if (dr["Defined_by"].ToString() == "S")
                {
                    findToDelete.Add(dr["Elective_Subject_Code"].ToString());
                }
                else
                {
                    seq = Math.Max(seq, (int)dr["Seq"]);
                }
            }
            seq++;

            foreach (DataRow row in dataTable.Rows)
            {
                // First pass over the input: groups codes by prefix and gives each new prefix the
                // next Seq. Rows with an empty code are skipped here and again in the insert loop.
                if (row["Elective Subject Code"] != null && row["Elective Subject Code"] != DBNull.Value && row["Elective Subject Code"].ToString().Length > 0)
                {
                    // The group key is the code without its last character, so "SB011" and "SB012"
                    // both fall under "SB01".
                    string subject = row["Elective Subject Code"].ToString().Substring(0, row["Elective Subject Code"].ToString().Length - 1);
                    if (!subjectToSeq.ContainsKey(subject))
                    {
                        subjectToSeq[subject] = seq;
                        seq++;
                    }

                    if (!combineSubjects.ContainsKey(subject))
                    {
                        combineSubjects[subject] = new List<string>();
                    }

                    combineSubjects[subject].Add(row["Elective Subject Code"].ToString());
                }
            }




            Database database = GetDataBase();
            {
                using (DbConnection connection = database.CreateConnection())
                {
                    connection.Open();
                    using (DbTransaction dbTransaction = connection.BeginTransaction())
                    {
                        try
                        {
                            // The progress total counts deletions plus every input row, blank ones
                            // included. With 3 deletions and 8 rows, the fifth step reports 5 / 11
                            // * 100 ≈ 45.5.
                            int rowCount = dataTable.Rows.Count + findToDelete.Count;
                            int count = 0;

                            // Only Type S offer options are in this map, keyed by elective subject
                            // code, so a subject with no such option skips the option delete.
                            SortedList<string, OfferOption> sortedListInSubjectCode = offerOptionBLL.GetSortedListInSubjectCode();


                            // Order per code: combine tree entries, then the matching offer
                            // option, then the subject itself.
                            foreach (string ts in findToDelete)
                            {
                                combineElectiveSubjectTreeBLL.Delete(ts, database, dbTransaction);

                                if (sortedListInSubjectCode.ContainsKey(ts))
                                {
                                    OfferOption option3 = sortedListInSubjectCode[ts];
                                    offerOptionBLL.Delete(option3.OptionCode, database, dbTransaction);
                                }
                                Delete(ts, database, dbTransaction);
                                count++;
                                reportProgressPcnt.Invoke(Math.Min(99, (double)(count) / rowCount * 100));
                            }


                            foreach (DataRow row in dataTable.Rows)
                            {
                                // Blank codes still advance the count, so the total reached
                                // matches rowCount.
                                if (row["Elective Subject Code"] == null || row["Elective Subject Code"] == DBNull.Value || row["Elective Subject Code"].ToString().Length == 0)
                                {
                                    count++;
                                    reportProgressPcnt.Invoke(Math.Min(99, (double)(count) / rowCount * 100));
                                    continue;
                                }
                                string electiveSubjectCode = row["Elective Subject Code"].ToString();
                                string description = row["Description"].ToString();
                                string shortName = row["Short Name"].ToString();
                                // Convert.ToChar throws unless the MOI value is exactly one
                                // character; that exception rolls back the whole import.
                                char moi = Convert.ToChar(row["MOI"]);
                                string cloudsamsCode = row["CloudSAMS Code"].ToString();
                                bool enable = row["Enable"].ToString() == "Y";

                                
                                // The offer option uses the elective subject code as its own
                                // option code, with type 'S' and offer set to false.
                                OfferOption option = new OfferOption(electiveSubjectCode, description, electiveSubjectCode, 'S', false, OrderAllocationAssignmentMethod.Delete);
                                offerOptionBLL.Insert(option, database, dbTransaction);

                                // Seq comes from the same prefix key as in the first pass, so
                                // every code in a group gets one Seq. With a starting seq of 8,
                                // "SB011" through "SB019" all get 8.
                                Insert(new ElectiveSubject(electiveSubjectCode, shortName, description, ElectiveSubjectType.N, moi, subjectToSeq[electiveSubjectCode.Substring(0, electiveSubjectCode.Length - 1)], cloudsamsCode, DefinedBy.SchoolPlan, enable), database, dbTransaction);



                                count++;
                                reportProgressPcnt.Invoke(Math.Min(99, (double)(count) / rowCount * 100));
                            }

                            // Links every ordered pair in each group, including each code with
                            // itself; a group of four codes gives 16 inserts.
                            foreach (var kv in combineSubjects)
                            {
                                var list = kv.Value;
                                foreach (string s1 in list)
                                {
                                    foreach (string s2 in list)
                                    {
                                        CombineElectiveSubjectTree combine = new CombineElectiveSubjectTree(s1, s2);
                                        combineElectiveSubjectTreeBLL.Insert(combine, database, dbTransaction);
                                    }
                                }

                            }

                            dbTransaction.Commit();
                        }
                        catch (Exception)
                        {
                            // Any exception undoes every delete and insert, and the final 100
                            // progress report is skipped.
                            dbTransaction.Rollback();
                            throw;
                        }
                    }
                }
            }
            // Sent only after a successful commit.
            reportProgressPcnt.Invoke(100);
        }

        /// <summary>
        /// Turns WebSAMS subjects into rows for the DataTable import. websamsSubjects is enumerated
        /// twice, once to validate and once to build rows, so it must give the same items both
        /// times. Every subject is validated before anything is written, so one bad subject stops
        /// the whole import.
        /// </summary>
        public void Import(IEnumerable<Subject> websamsSubjects, Action<double> reportProgressPcnt)
        {

            HashSet<string> websamsCodes = new HashSet<string>();


            // Collects WebSAMS codes already held by Client-defined subjects; an incoming subject
            // may not reuse one.
            foreach (DataRow row in GetElectiveSubjects().Rows)
            {
                var es = new ElectiveSubject(row);
                if (es.WebSAMSCode == "")
                {
                    continue;
                }

                if (es.DefinedBy == DefinedBy.Client)
                {
                    websamsCodes.Add(es.WebSAMSCode);
                }
            }

            // Generated codes start at "SB01" for each import, whatever Seq values are already
            // stored.
            int seq = 1;
            OfferOptionBLL offerOptionBLL = new OfferOptionBLL();
            NORDENIX.BLL.Main.SubjectGroupBLL subjectGroupBLL = new Main.SubjectGroupBLL();
            NORDENIX.BLL.StudentOptions.StudentSelectedOptionBLL studentSelectedOptionBLL = new StudentOptions.StudentSelectedOptionBLL();
            NORDENIX.BLL.StudentOptions.StudentSelectedCombineOptionBLL studentSelectedCombineOptionBLL = new StudentOptions.StudentSelectedCombineOptionBLL();
            List<string> code = new List<string>();
            // The checks run in a fixed order: code present, the four Chinese and English names
            // present, code starts with "#", code not held by a Client subject, code not repeated
            // in this import.
            foreach (Subject websamSubject in websamsSubjects)
            {
                if (websamSubject.SubjectCode == null || websamSubject.SubjectCode == "")
                {
                    throw new NORDENIXExclamationException("Err0206", "Subject_Code in the import file");
                }

                if (websamSubject.SubjectShortNameChi == null || websamSubject.SubjectShortNameChi == "")
                {
                    throw new NORDENIXExclamationException("Err0217", new string[] { "Subject_Short_Name_CHI", websamSubject.SubjectCode });
                }

                if (websamSubject.SubjectShortNameEng == null || websamSubject.SubjectShortNameEng == "")
                {
                    throw new NORDENIXExclamationException("Err0217", new string[] { "Subject_Short_Name_ENG", websamSubject.SubjectCode });
                }

                if (websamSubject.DescriptionChi == null || websamSubject.DescriptionChi == "")
                {
                    throw new NORDENIXExclamationException("Err0217", new string[] { "Description_CHI", websamSubject.SubjectCode});
                }

                if (websamSubject.DescriptionEng == null || websamSubject.DescriptionEng == "")
                {
                    throw new NORDENIXExclamationException("Err0217", new string[] { "Description_ENG", websamSubject.SubjectCode });
                }

                if (!websamSubject.SubjectCode.StartsWith("#"))
                {
                    throw new NORDENIXExclamationException("Err0206", "Subject_Code in the import file");
                }
                if (websamsCodes.Contains(websamSubject.SubjectCode))
                {
                    throw new NORDENIXExclamationException("Err0218", websamSubject.SubjectCode);
                }

                if (code.Contains(websamSubject.SubjectCode))
                {
                    throw new NORDENIXExclamationException("Err0028", new string[] { "Subject_Code", websamSubject.SubjectCode, "Academic Subject file" });

                }
                code.Add(websamSubject.SubjectCode);
            }

            // These four arrays are read by the same index. For each MOI code, isChanis chooses
            // the Chinese or English names, and the suffix arrays add text to the description and
            // the short name.
            char[] moiCodes = new char[] { '1', '2', '3', '9' };
            bool[] isChanis = new bool[] { true, false, true, false };
            string[] description_moi_suffix = new string[] { "", "", " (普通話)" , " (other language)"};
            string[] shortName_moi_suffix = new string[] { "", "", "*", "*" };

            // Column names must match what Import(DataTable, ...) reads.
            DataTable newDataTable = new DataTable();
            newDataTable.Columns.Add("Elective Subject Code");
            newDataTable.Columns.Add("Short Name");
            newDataTable.Columns.Add("Description");
            newDataTable.Columns.Add("MOI");
            newDataTable.Columns.Add("CloudSAMS Code");
            newDataTable.Columns.Add("Enable");

            // Each subject produces four rows. Subject number 1 gives SB011, SB012, SB013 and
            // SB019, all carrying its WebSAMS code in CloudSAMS Code.
            foreach (Subject websamSubject in websamsSubjects)
            {

                bool isAdded = false;
                for (int i = 0; i < moiCodes.Length; i++)
                {
                    string shortName, description;
                    if (isChanis[i])
                    {
                        shortName = websamSubject.SubjectShortNameChi + shortName_moi_suffix[i];
                        description = websamSubject.DescriptionChi + description_moi_suffix[i];
                    }
                    else
                    {
                        shortName = websamSubject.SubjectShortNameEng + shortName_moi_suffix[i];
                        description = websamSubject.DescriptionEng + description_moi_suffix[i];
                    }

                    DataRow newRow = newDataTable.NewRow();
                    // seq is padded to two digits, so seq 12 gives "SB12" before the MOI digit.
                    newRow["Elective Subject Code"] = "SB" + String.Format("{0:00}", seq) + moiCodes[i].ToString();
                    newRow["Short Name"] = shortName;
                    newRow["Description"] = description;
                    newRow["MOI"] = moiCodes[i];
                    newRow["CloudSAMS Code"] = websamSubject.SubjectCode;
                    newRow["Enable"] = "Y";
                    newDataTable.Rows.Add(newRow);
                    isAdded = true;
                }
                // Moves to the next number once per subject, so its four codes share one prefix
                // and later form one combine group.
                if (isAdded)
                {
                    seq++;
                }
            }

            // Hands over to the table import, which deletes the "S" rows and inserts these rows in
            // one transaction.
            Import(newDataTable, reportProgressPcnt);
        }

        /// <summary>
        /// Tries three matches in turn and returns the first hit, or null. First it matches the
        /// school code with its last character replaced by moi. Next it matches WebSAMS code and
        /// MOI. Last it takes an unused placeholder whose short name starts with either prefix or
        /// is empty.
        /// </summary>
        private ElectiveSubject GetImportedElectiveSubject(ElectiveSubject[] electiveSubList, Subject websamSubject, char moi, string shortName, string schoolSubjectCode)
        {
            string chiSchoolSubShortNameBegings = "校本";
            string engSchoolSubShortNameBegings = "SB";
            ElectiveSubject importedElectiveSubject = null;
            //match by School SubjectCode
            if (schoolSubjectCode.Length > 0)
            {
                for (int i = 0; i < electiveSubList.Length; i++)
                {
                    // For example, schoolSubjectCode "SB031" with moi '2' looks for "SB032".
                    if (electiveSubList[i].ElectiveSubjectCode.Equals(schoolSubjectCode.Substring(0, schoolSubjectCode.Length - 1) + (moi).ToString()))
                    {
                        importedElectiveSubject = electiveSubList[i];
                        break;
                    }
                }
            }
            //match by websamsCode
            if (importedElectiveSubject == null)
            {
                // MOI is compared as a string against moi.ToString().
                for (int i = 0; i < electiveSubList.Length; i++)
                {
                    if (electiveSubList[i].WebSAMSCode != null && electiveSubList[i].WebSAMSCode.Equals(websamSubject.SubjectCode))
                    {
                        if (electiveSubList[i].MOI.Equals((moi).ToString()))
                        {
                            importedElectiveSubject = electiveSubList[i];
                            break;
                        }
                    }
                }
            }


            //match with exists Placeholder
            string[] placeholderSubjectCodes = new string[] { "SB011", "SB021", "SB031", "SB041", "SB051", "SB061", "SB071", "SB081", "SB091", "SB101", "SB111", "SB121", "SB131", "SB141", "SB151", "SB161", "SB171", "SB181", "SB191", "SB201" };
            // Placeholders are tried in array order. Each one picked is recorded in useSchoolCode
            // so that a later call takes the next free one.
            if (importedElectiveSubject == null)
            {
                for (int i = 0; i < placeholderSubjectCodes.Length; i++)
                {
                    for (int j = 0; j < electiveSubList.Length; j++)
                    {
                        if (electiveSubList[j].ElectiveSubjectCode.Equals(placeholderSubjectCodes[i]) && !useSchoolCode.Contains(placeholderSubjectCodes[i]))
                        {
                            // A placeholder is taken only if its short name starts with either
                            // prefix or is null or empty.
                            if (electiveSubList[j].ShortName.StartsWith(chiSchoolSubShortNameBegings) || electiveSubList[j].ShortName.StartsWith(engSchoolSubShortNameBegings) || string.IsNullOrEmpty(electiveSubList[j].ShortName))
                            {
                                importedElectiveSubject = electiveSubList[j];
                                useSchoolCode.Add(placeholderSubjectCodes[i]);
                                break;
                            }
                        }
                    }
                    if (importedElectiveSubject != null)
                    {
                        break;
                    }
                }
            }

            return importedElectiveSubject;
        }
    }
}
