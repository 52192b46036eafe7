/*
 * Copies a database at one schema level into a freshly created database at a newer level, and also
 * answers version questions about the database named at construction. UpdateDataBase reads the
 * source settings, builds the destination, then runs the Migrate steps in a fixed order. The order
 * matters because the steps share state: the subject codes and group codes that earlier steps
 * insert decide which rows later steps keep. Each step reads its rows from the source first, then
 * writes them inside its own destination transaction through TransactionalAccessTemplateMethod.
 * Option codes from the source are rewritten by ConvertOptCode using the codeMap table built in
 * InitDAL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

using Microsoft.Practices.EnterpriseLibrary.Data;

using NORDENIX.DAL.DBUpgrade;
using NORDENIX.DAL.Main;
using NORDENIX.DAL.StudentInformation;
using NORDENIX.DAL.Preparation;
using NORDENIX.DAL.Timeblock;
using NORDENIX.DAL.Timetable;
using NORDENIX.DAL.StudentOptions;
using NORDENIX.DAL.SubjectAllocation;


namespace NORDENIX.BLL.DBUpgrade
{
    /// <summary>
    /// Connection handling comes from BaseBLL through GetDataBase, which points at the
    /// constructor's file. The migration itself works on the explicit source and destination paths
    /// given to UpdateDataBase.
    /// </summary>
    public class Database1_2BLL : BaseBLL
    {
        /// <summary>
        /// Data access object for the file passed to the constructor; used by the version and
        /// parameter methods and by GetDataBase.
        /// </summary>
        Database1_2DAL _DatabaseUpdateDAL;
        string filename;

        /// <summary>
        /// Per-table data access objects, created fresh by InitDAL on each UpdateDataBase call and
        /// shared by the Migrate methods.
        /// </summary>
        ApplicationSettingDAL applicationSettingDAL;
        StudentParticularDAL studentParticularDAL;
        Form3SubjectDAL form3SubjectDAL;
        StudentForm3SubjectAcademicResultDAL studentForm3SubjectAcademicResultDAL;
        ElectiveSubjectDAL electiveSubjectDAL;
        OfferOptionDAL offerOptionDAL;
        CombineElectiveSubjectTreeDAL combineElectiveSubjectTreeDAL;
        CombineOptionDAL combineOptionDAL;
        CombineOptionTreeDAL combineOptionTreeDAL;
        SubjectGroupDAL subjectGroupDAL;
        TimeBlockResultDAL timeBlockResultDAL;
        SubjectGroupConstraintDAL subjectGroupConstraintDAL;
        StudentSelectedOptionDAL studentSelectedOptionDAL;
        StudentSelectedCombineOptionDAL studentSelectedCombineOptionDAL;
        BlockDAL blockDAL;
        StudentAllocationOrderDAL studentAllocationOrderDAL;
        StudentAllocationResultDAL studentAllocationResultDAL;
        TimetableHeaderDAL timetableHeaderDAL;
        TimetableDetailDAL timetableDetailDAL;

        /// <summary>
        /// Elective subject codes present in the destination: those the new database already
        /// defines, plus those the migration imports. Filled by MigrateElectiveSubjectOption and
        /// read by MigrateSubjectGroup.
        /// </summary>
        HashSet<string> existingSubjectCodes;
        /// <summary>
        /// Codes of subject groups actually inserted. Read by the constraint and allocation steps
        /// to drop rows that refer to groups that were not migrated.
        /// </summary>
        HashSet<string> existingSubjectGroupCodes;

        /// <summary>
        /// Maps each '+'-separated piece of an old combined option code to its new spelling, for
        /// ConvertOptCode.
        /// </summary>
        Dictionary<string, string> codeMap;

        /// <summary>
        /// Version window for this upgrade. RequireUpgrade treats the minimum as inclusive and the
        /// maximum as exclusive; CheckDBVersion hands both to the DAL.
        /// </summary>
        public const decimal MinSupportVersion = 1.41m;
        public const decimal MaxSupportVersion = 1.42m;

        /// <summary>
        /// The default empty filename is passed straight to Database1_2DAL; UpdateDataBase does not
        /// use this file.
        /// </summary>
        public Database1_2BLL(string filename = "")
        {
            this.filename = filename;
            _DatabaseUpdateDAL = new Database1_2DAL(filename);
        }

        /// <summary>
        /// Database for the constructor's file; each call asks the DAL to create it again.
        /// </summary>
        protected override Database GetDataBase()
        {
            return _DatabaseUpdateDAL.CreateDB();
        }

        /// <summary>
        /// Source settings are captured before the destination exists because NewDataBase needs
        /// them. The Migrate calls must keep this order: subject groups need the subject codes,
        /// combined selections need the plain selections already written, and allocations need the
        /// group codes. Each step commits on its own, so a step that throws leaves the earlier
        /// steps committed in the destination. Progress goes out as k·100/14 after step k, for
        /// example 7.14 after the first and 92.86 after the thirteenth, then exactly 100 at the
        /// end.
        /// </summary>
        public void UpdateDataBase(string sourcePath, string destPath, string password, Action<double> reportProgressPcnt)
        {
            InitDAL();

            // open source database
            Database source = NORDENIX.DAL.BaseDAL.CreateDB(sourcePath);
            // Every Application_Setting row except DBVersion is copied into the new database. If
            // keys repeat, the last value read wins.
            Dictionary<string, string> settings = new Dictionary<string, string>();
            // Stays empty if the source has no DBVersion row; the empty value is still written
            // under the Upgrade key.
            string prevV = "";
            using (DbConnection conn = source.CreateConnection())
            {
                conn.Open();

                using (DbTransaction transaction = conn.BeginTransaction())
                {
                    using (DbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = String.Format("select Setting_Key, Val from Application_Setting");
                        cmd.Transaction = transaction;
                        using (DbDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                string key = reader.GetValue(0).ToString();

                                // DBVersion is held back so the new database keeps its own version
                                // and the old one is saved separately below.
                                if (key == "DBVersion")
                                {
                                    prevV = reader.GetValue(1).ToString();
                                } else
                                {
                                    settings[key] = reader.GetValue(1).ToString();
                                }
                            }
                        }
                    }
                }

                conn.Close();
            }


            // create a new database
            NORDENIX.DAL.BaseDAL.NewDataBase(destPath, password, settings);

            // Fourteen progress slices: the settings insert plus twelve migrations each report
            // one, and MigrateTimetable finishes by jumping to 100.
            double totalSteps = 14;

            // The destination is opened only after NewDataBase has created its file.
            Database dest = NORDENIX.DAL.BaseDAL.CreateDB(destPath);

            // Records the source version in the new database under the key Upgrade.
            NORDENIX.MODEL.Main.ApplicationSetting appSetting = new NORDENIX.MODEL.Main.ApplicationSetting();
            appSetting.SettingKey = "Upgrade";
            appSetting.Value = prevV;
            appSetting.Description = "Pervious NORDENIX version";
            applicationSettingDAL.Insert(appSetting, dest);
            reportProgressPcnt(100 / totalSteps);

            // student particulars
            MigrateStudentParticular(source, dest);
            reportProgressPcnt(200 / totalSteps);

            // form3 subjects and results
            MigrateStudentForm3Subject(source, dest);

            reportProgressPcnt(300 / totalSteps);
            MigrateStudentForm3SubjectAcademicResults(source, dest);
            reportProgressPcnt(400 / totalSteps);

            // offer option, then add elective subjects
            MigrateElectiveSubjectOption(source, dest);
            reportProgressPcnt(500 / totalSteps);

            // subject groups
            MigrateSubjectGroup(source, dest);
            reportProgressPcnt(600 / totalSteps);
            MigrateSubjectGroupConstraint(source, dest);
            reportProgressPcnt(700 / totalSteps);

            // student options
            MigrateStudentOption(source, dest);
            reportProgressPcnt(800 / totalSteps);

            MigrateStudentCombineOption(source, dest);
            reportProgressPcnt(900 / totalSteps);

            // blocks
            MigrateBlock(source, dest);
            reportProgressPcnt(1000 / totalSteps);

            // time block
            MigrateTimeBlockCombination(source, dest);
            reportProgressPcnt(1100 / totalSteps);

            // student allocation
            MigrateStudentAllocationOrder(source, dest);
            reportProgressPcnt(1200 / totalSteps);

            MigrateStudentAllocation(source, dest);
            reportProgressPcnt(1300 / totalSteps);

            // timetable
            MigrateTimetable(source, dest);

            // Reported after the timetable step in place of 1400/14, which would equal the same
            // 100.
            reportProgressPcnt(100);
        }


        /// <summary>
        /// Must run before any Migrate method. It also empties the shared sets so a second
        /// UpdateDataBase call does not reuse codes from an earlier run.
        /// </summary>
        private void InitDAL()
        {
            applicationSettingDAL = new ApplicationSettingDAL();
            studentParticularDAL = new StudentParticularDAL();
            form3SubjectDAL = new Form3SubjectDAL();
            studentForm3SubjectAcademicResultDAL = new StudentForm3SubjectAcademicResultDAL();
            electiveSubjectDAL = new ElectiveSubjectDAL();
            offerOptionDAL = new OfferOptionDAL();
            combineElectiveSubjectTreeDAL = new CombineElectiveSubjectTreeDAL();
            combineOptionDAL = new CombineOptionDAL();
            combineOptionTreeDAL = new CombineOptionTreeDAL();
            subjectGroupDAL = new SubjectGroupDAL();
            timeBlockResultDAL = new TimeBlockResultDAL();
            subjectGroupConstraintDAL = new SubjectGroupConstraintDAL();
            studentSelectedOptionDAL = new StudentSelectedOptionDAL();
            studentSelectedCombineOptionDAL = new StudentSelectedCombineOptionDAL();
            blockDAL = new BlockDAL();
            studentAllocationOrderDAL = new StudentAllocationOrderDAL();
            studentAllocationResultDAL = new StudentAllocationResultDAL();
            timetableHeaderDAL = new TimetableHeaderDAL();
            timetableDetailDAL = new TimetableDetailDAL();

            // Both sets start empty and are filled only while migrating electives and subject
            // groups.
            existingSubjectCodes = new HashSet<string>();
            existingSubjectGroupCodes = new HashSet<string>();

            // With this table, ConvertOptCode turns "B1+C2" into "(2Sci)BIO1+CHEM2".
            codeMap = new Dictionary<string, string>();

            codeMap["B1"] = "BIO1";
            codeMap["B2"] = "BIO2";
            codeMap["B3"] = "BIO3";
            codeMap["B9"] = "BIO9";
            codeMap["BC1"] = "C&B1";
            codeMap["BC2"] = "C&B2";
            codeMap["BC3"] = "C&B3";
            codeMap["BC9"] = "C&B9";
            codeMap["BP1"] = "P&B1";
            codeMap["BP2"] = "P&B2";
            codeMap["BP3"] = "P&B3";
            codeMap["BP9"] = "P&B9";
            codeMap["C1"] = "CHEM1";
            codeMap["C2"] = "CHEM2";
            codeMap["C3"] = "CHEM3";
            codeMap["C9"] = "CHEM9";
            codeMap["CP1"] = "P&C1";
            codeMap["CP2"] = "P&C2";
            codeMap["CP3"] = "P&C3";
            codeMap["CP9"] = "P&C9";
            codeMap["P1"] = "PHY1";
            codeMap["P2"] = "PHY2";
            codeMap["P3"] = "PHY3";
            codeMap["P9"] = "PHY9";
        }

        /// <summary>
        /// Copies every student particular unchanged. The first insert that returns false rolls
        /// back all rows of this step.
        /// </summary>
        private void MigrateStudentParticular(Database source, Database dest)
        {
            DataTable stuParticulars = studentParticularDAL.GetStudentParticulars(source);

            // The whole source table is loaded before the destination transaction opens, so the
            // two databases are never read and written at the same moment.
            TransactionalAccessTemplateMethod(dest, delegate (Database database, DbTransaction dbTransaction)
            {
                foreach (DataRow drv in stuParticulars.Rows)
                {
                    NORDENIX.MODEL.Preparation.StudentParticular sp = new NORDENIX.MODEL.Preparation.StudentParticular(drv);
                    if (!studentParticularDAL.InsertStudentParticular(sp, database, dbTransaction))
                    {
                        return false;
                    }
                }
                return true;
            });
        }

        /// <summary>
        /// Copies Form 3 subjects and renumbers OrderSeq 1, 2, 3… in the order the source rows come
        /// back, replacing any source ordering.
        /// </summary>
        private void MigrateStudentForm3Subject(Database source, Database dest)
        {
            DataTable form3Subjects = form3SubjectDAL.GetForm3Subjects(source);
            TransactionalAccessTemplateMethod(dest,
                delegate (Database database, DbTransaction dbTransaction)
                {
                    // The counter lives inside the delegate, so each invocation numbers from 1.
                    int seq = 1;
                    foreach (DataRow drv in form3Subjects.Rows)
                    {
                        NORDENIX.MODEL.Preparation.Form3Subject f3s = new NORDENIX.MODEL.Preparation.Form3Subject(drv);
                        f3s.OrderSeq = seq++;
                        if (!form3SubjectDAL.Insert(f3s, database, dbTransaction))
                        {
                            return false;
                        }
                    }
                    return true;
                });
        }

        /// <summary>
        /// Copies every Form 3 academic result row as read, with no filtering.
        /// </summary>
        private void MigrateStudentForm3SubjectAcademicResults(Database source, Database dest)
        {
            DataTable stuResults = studentForm3SubjectAcademicResultDAL.GetStudentForm3SubjectAcademicResults(source);
            TransactionalAccessTemplateMethod(dest,
                delegate (Database database, DbTransaction dbTransaction)
                {
                    foreach (DataRow drv in stuResults.Rows)
                    {
                        NORDENIX.MODEL.Preparation.StudentForm3SubjectAcademicResult result = new NORDENIX.MODEL.Preparation.StudentForm3SubjectAcademicResult(drv);
                        if (!studentForm3SubjectAcademicResultDAL.Insert(result, database, dbTransaction))
                        {
                            return false;
                        }
                    }
                    return true;
                });
        }


        /// <summary>
        /// Combines subjects the new database already defines with the source's school-chosen
        /// subjects, then carries over offer options, subject combinations, combined options and
        /// their trees. Only rows whose subjects end up in the destination are kept. A code's
        /// "family" is the code without its last character, so "B1" and "B2" share family "B".
        /// Every code used here needs at least one character, because Substring(0, Length - 1) is
        /// applied to it.
        /// </summary>
        private void MigrateElectiveSubjectOption(Database source, Database dest)
        {
            // Read from the destination: the rows already present in the newly created database.
            DataTable stuElective = electiveSubjectDAL.GetElectiveSubjects(dest);

            // first get EBD-defined elective subjects
            Dictionary<string, DataRow> ebdDefined = new Dictionary<string, DataRow>();

            // After the loop, maxSeq is past every predefined Seq. Example: Seq 3 then 5 gives
            // Max(0,3)+1 = 4, then Max(4,5)+1 = 6, so imported families start at 6.
            int maxSeq = 0;
            foreach (DataRow drv in stuElective.Select("Defined_by = 'E'"))
            {
                existingSubjectCodes.Add(drv["Elective_Subject_Code"].ToString());
                ebdDefined[drv["Elective_Subject_Code"].ToString()] = drv;
                maxSeq = Math.Max(maxSeq, Convert.ToInt32(drv["Seq"].ToString())) + 1;
            }

            DataTable stuOfferOption = offerOptionDAL.GetOfferOptionAndElectiveSubjects(source);

            Dictionary<string, DataRow> importedSubjects = new Dictionary<string, DataRow>();
            Dictionary<string, int> selectedSubject = new Dictionary<string, int>();

            // First pass: each offered, non-combined option whose subject is not predefined is
            // imported. The first time a family is seen, it gets the next sequence number.
            foreach (DataRow drv in stuOfferOption.Rows)
            {
                if (Convert.ToBoolean(drv["Offer"]) && drv["Offer_Option.Type"].ToString() != "C")
                {
                    string electiveCode = drv["Elective_Subject.Elective_Subject_Code"].ToString();
                    if (!ebdDefined.ContainsKey(electiveCode))
                    {
                        importedSubjects[electiveCode] = drv;
                        existingSubjectCodes.Add(electiveCode);
                        // Families share one Seq, so "B1" and "B2" both take the number given when
                        // "B" was first seen.
                        if (!selectedSubject.ContainsKey(electiveCode.Substring(0, electiveCode.Length - 1)))
                        {
                            selectedSubject[electiveCode.Substring(0, electiveCode.Length - 1)] = maxSeq++;
                        }
                    }
                }
            }

            // if an elective subject is offered only as part of a combined option, we still need to import it 
            foreach (DataRow drv in stuOfferOption.Rows)
            {
                // Second pass: picks up non-combined subjects from a family already selected in
                // the first pass, even when that subject itself was not offered.
                if (drv["Offer_Option.Type"].ToString() != "C")
                {
                    string electiveCode = drv["Elective_Subject.Elective_Subject_Code"].ToString();
                    // ContainsKey skips subjects the first pass already took, so their joined row
                    // is not replaced here.
                    if (!importedSubjects.ContainsKey(electiveCode) && selectedSubject.ContainsKey(electiveCode.Substring(0, electiveCode.Length - 1)))
                    {
                        importedSubjects[electiveCode] = drv;
                        existingSubjectCodes.Add(electiveCode);
                    }
                }
            }


            // need to update elective subjects defined from edb with subjects from nordenix
            foreach (DataRow drv in electiveSubjectDAL.GetElectiveSubjects(source).Rows)
            {
                // Swaps each imported subject's joined offer-option row for its own row from the
                // source elective subject table, which is the row ElectiveSubject is built from
                // below.
                string code = drv["Elective_Subject_Code"].ToString();
                if (importedSubjects.ContainsKey(code))
                {
                    importedSubjects[code] = drv;
                }
            }

            // Imported subjects are written as school-defined and enabled. Each Seq is looked up
            // by family, and every family was added to selectedSubject when its subjects were
            // imported.
            TransactionalAccessTemplateMethod(dest,
                delegate (Database database, DbTransaction dbTransaction)
                {
                    foreach (DataRow drv in importedSubjects.Values)
                    {
                        NORDENIX.MODEL.Preparation.ElectiveSubject es = new NORDENIX.MODEL.Preparation.ElectiveSubject(drv);
                        es.DefinedBy = MODEL.Preparation.DefinedBy.School;
                        // The family key is cut from the model's code the same way it was cut from
                        // the row's code above.
                        es.Seq = selectedSubject[es.ElectiveSubjectCode.Substring(0, es.ElectiveSubjectCode.Length - 1)];
                        es.Enable = true;
                        if (!electiveSubjectDAL.InsertElectiveSubject(es, database, dbTransaction))
                        {
                            return false;
                        }
                    }
                    return true;
                });


            // Keyed by Elective_Subject_Code, so if a code has several source rows, the last one
            // read is kept.
            DataTable allOffers = offerOptionDAL.GetOfferOptions(source);
            Dictionary<string, DataRow> offeredSubjects = new Dictionary<string, DataRow>();
            foreach (DataRow drv in allOffers.Rows)
            {
                string opCode = drv["Elective_Subject_Code"].ToString();
                // Combined-type options are always kept; other options only when their subject is
                // predefined or imported.
                if (drv["Type"].ToString() == "C" || ebdDefined.ContainsKey(opCode) || importedSubjects.ContainsKey(opCode))
                {
                    offeredSubjects[opCode] = drv;
                }
            }


            TransactionalAccessTemplateMethod(dest,
                delegate (Database database, DbTransaction dbTransaction)
                {
                    foreach (string opCode in offeredSubjects.Keys)
                    {
                        DataRow drv = offeredSubjects[opCode];
                        NORDENIX.MODEL.Preparation.OfferOption oo = new NORDENIX.MODEL.Preparation.OfferOption(drv);
                        // Predefined subjects and combined options are updated in place, assuming
                        // the new database already has them. Options for imported subjects are new
                        // and are inserted.
                        if (ebdDefined.ContainsKey(opCode) || drv["Type"].ToString() == "C")
                        {
                            // update
                            if (!offerOptionDAL.UpdateOfferOption(oo, database, dbTransaction))
                            {
                                return false;
                            }
                        } else
                        {
                            // insert
                            if (!offerOptionDAL.InsertOfferOption(oo, database, dbTransaction))
                            {
                                return false;
                            }
                        }
                    }
                    return true;
                });


            // then subject combination
            DataTable allCombinedTree = combineElectiveSubjectTreeDAL.GetCombineElectiveSubjectTrees(source);
            // A combination edge is kept when both ends are known in the destination and at least
            // one end is imported. Edges between two predefined subjects are skipped because the
            // destination already holds them.
            List<DataRow> tree_records = new List<DataRow>();
            foreach (DataRow drv in allCombinedTree.Rows)
            {
                string subject = drv["Elective_Subject_Code"].ToString();
                string parent = drv["Parent_Elective_Subject_Code"].ToString();
                if (!ebdDefined.ContainsKey(subject) || !ebdDefined.ContainsKey(parent))
                {
                    if ((importedSubjects.ContainsKey(subject) && importedSubjects.ContainsKey(parent)) ||
                        (ebdDefined.ContainsKey(subject) && importedSubjects.ContainsKey(parent)) ||
                        (importedSubjects.ContainsKey(subject) && ebdDefined.ContainsKey(parent)))
                    {
                        tree_records.Add(drv);
                    }

                }
            }

            TransactionalAccessTemplateMethod(dest,
                delegate (Database database, DbTransaction dbTransaction)
                {
                    foreach (DataRow drv in tree_records)
                    {
                        string elective_code = drv["Elective_Subject_Code"].ToString();
                        NORDENIX.MODEL.Preparation.CombineElectiveSubjectTree cst = new NORDENIX.MODEL.Preparation.CombineElectiveSubjectTree(drv["Parent_Elective_Subject_Code"].ToString(), elective_code);

                        if (!combineElectiveSubjectTreeDAL.InsertCombineElectiveSubjectTree(cst, database, dbTransaction))
                        {
                            return false;
                        }
                    };
                    return true;
                });

            // then combined option tree
            DataTable allCombinedOptionTree = combineOptionTreeDAL.GetCombineOptionTrees(source);

            // A combined option qualifies if any of its tree rows names an imported subject. Each
            // qualifying code starts with an empty member list.
            Dictionary<string, List<DataRow>> newCombinedOptionList = new Dictionary<string, List<DataRow>>();
            foreach (DataRow drv in allCombinedOptionTree.Rows)
            {
                string es = drv["Elective_Subject_Code"].ToString();
                if (importedSubjects.ContainsKey(es))
                {
                    newCombinedOptionList[drv["Combine_Option_Code"].ToString()] = new List<DataRow>();
                }
            }

            // Second pass fills each qualifying option with those of its tree rows whose subject
            // is predefined or imported.
            foreach (DataRow drv in allCombinedOptionTree.Rows) {

                string elective = drv["Elective_Subject_Code"].ToString();
                string cOpCode = drv["Combine_Option_Code"].ToString();
                if (newCombinedOptionList.ContainsKey(cOpCode))
                {
                    if (ebdDefined.ContainsKey(elective) || importedSubjects.ContainsKey(elective))
                    {
                        newCombinedOptionList[cOpCode].Add(drv);
                    }
                }
            }

            // Looks up the source header row for each qualifying combined option. The indexer at
            // InsertCombineOption throws if a qualifying code has no header.
            DataTable allCombinedOptions = combineOptionDAL.GetCombineOptions(source);

            Dictionary<string, DataRow> newCombinedOptions = new Dictionary<string, DataRow>();
            foreach (DataRow drv in allCombinedOptions.Rows)
            {
                string cOpCode = drv["Combine_Option_Code"].ToString();
                if (newCombinedOptionList.ContainsKey(cOpCode))
                {
                    newCombinedOptions[cOpCode] = drv;
                }
            }

            // Headers are inserted before tree rows, and in a separate transaction, so the tree
            // step can rely on them.
            TransactionalAccessTemplateMethod(dest,
                delegate (Database database, DbTransaction dbTransaction)
                {
                    foreach (string opCode in newCombinedOptionList.Keys)
                    {
                        NORDENIX.MODEL.Preparation.CombineOption co = new NORDENIX.MODEL.Preparation.CombineOption(newCombinedOptions[opCode]);
                        // Codes are stored in the new "(2Sci)…" form. Student selections are
                        // rewritten the same way later, so the two still match.
                        co.CombineOptionCode = ConvertOptCode(co.CombineOptionCode);
                        co.SubjectCount = newCombinedOptionList[opCode].Count;
                        // SubjectCount is the number of member rows kept, not the source value. A
                        // count of zero skips the header.
                        if (co.SubjectCount == 0)
                        {
                            continue;
                        }
                        if (!combineOptionDAL.InsertCombineOption(co, database, dbTransaction))
                        {
                            return false;
                        }
                    }
                    return true;
                });

            // Writes every kept member row under its converted option code.
            TransactionalAccessTemplateMethod(dest,
                delegate (Database database, DbTransaction dbTransaction)
                {
                    foreach (string opCode in newCombinedOptionList.Keys)
                    {
                        foreach (DataRow drv in newCombinedOptionList[opCode])
                        {
                            NORDENIX.MODEL.Preparation.CombineOptionTree cot = new NORDENIX.MODEL.Preparation.CombineOptionTree(drv);
                            cot.CombineOptionCode = ConvertOptCode(cot.CombineOptionCode);
                            if (!combineOptionTreeDAL.InsertCombineOptionTree(cot, database, dbTransaction))
                            {
                                return false;
                            }
                        }
                    }
                    return true;
                });
        }

        /// <summary>
        /// Rewrites "X+Y" as "(2Sci)" followed by each piece mapped through codeMap and joined by
        /// '+'. Codes that already start with the prefix are returned unchanged, so calling it
        /// twice gives the same result.
        /// </summary>
        private string ConvertOptCode(string oldOptCode)
        {
            // new combined option codes start with "(2Sci)", so we can distinguish them
            if (oldOptCode.StartsWith("(2Sci)"))
                return oldOptCode;
            // Example: "BC1+P2" splits into "BC1" and "P2" and becomes "(2Sci)C&B1+PHY2".
            string[] pieces = oldOptCode.Split('+');
            List<string> newCodes = new List<string>();
            foreach (string piece in pieces)
            {
                // The dictionary indexer throws KeyNotFoundException for a piece that is not in
                // codeMap, and the exception fails the surrounding transaction.
                newCodes.Add(codeMap[piece]);
            }
            return "(2Sci)" + String.Join("+", newCodes);
        }

        /// <summary>
        /// Copies only subject groups whose elective subject exists in the destination, and records
        /// their codes for the later steps. It must follow MigrateElectiveSubjectOption, or
        /// existingSubjectCodes is empty and no group is copied.
        /// </summary>
        private void MigrateSubjectGroup(Database source, Database dest)
        {
            DataTable subjectGroups = subjectGroupDAL.GetSubjectGroups(source);
            TransactionalAccessTemplateMethod(dest,
                delegate (Database database, DbTransaction dbTransaction)
                {
                    foreach (DataRow drv in subjectGroups.Rows)
                    {
                        NORDENIX.MODEL.Main.SubjectGroup sg = new NORDENIX.MODEL.Main.SubjectGroup(drv);
                        // A group code is recorded before its insert. A failed insert throws away
                        // the whole step, and the method then throws as well.
                        if (existingSubjectCodes.Contains(sg.ElectiveSubjectCode))
                        {
                            existingSubjectGroupCodes.Add(sg.SubjectGroupCode);
                            if (!subjectGroupDAL.InsertSubjectGroup(sg, database, dbTransaction))
                            {
                                return false;
                            }
                        }
                    }
                    return true;
                });

        }

        /// <summary>
        /// Copies constraints between two groups only when both groups were migrated. Action is
        /// reduced to its first character.
        /// </summary>
        private void MigrateSubjectGroupConstraint(Database source, Database dest)
        {
            DataTable subjectGroupConstraints = subjectGroupConstraintDAL.GetSubjectGroupConstraints(source);
            TransactionalAccessTemplateMethod(dest,
                delegate (Database database, DbTransaction dbTransaction)
                {
                    foreach (DataRow drv in subjectGroupConstraints.Rows)
                    {
                        NORDENIX.MODEL.Timeblock.SubjectGroupConstraint sgc = new NORDENIX.MODEL.Timeblock.SubjectGroupConstraint(
                            drv["Subject_Group_Code_1"].ToString(),
                            drv["Subject_Group_Code_2"].ToString(),
                            drv["Action"].ToString()[0]
                        );
                        // The insert's boolean result is ignored, so this step always commits
                        // whatever was inserted.
                        if (existingSubjectGroupCodes.Contains(sgc.SubjectGroupCode1) && existingSubjectGroupCodes.Contains(sgc.SubjectGroupCode2))
                        {
                            subjectGroupConstraintDAL.InsertSubjectGroupConstraint(sgc, database, dbTransaction);
                        }
                    }
                    return true;
                });
        }

        /// <summary>
        /// Keeps a student's option selection only if the option code exists in the destination
        /// after the offer-option step.
        /// </summary>
        private void MigrateStudentOption(Database source, Database dest)
        {

            HashSet<string> allOptions = new HashSet<string>();
            // Read from the destination, so it includes predefined options as well as those just
            // inserted or updated.
            DataTable allOfferOptions = offerOptionDAL.GetOfferOptions(dest);
            foreach (DataRow drv in allOfferOptions.Rows)
            {
                allOptions.Add(drv["Option_Code"].ToString());
            }

            DataTable stuSelectedOption = studentSelectedOptionDAL.GetStudentSelectedOptions(source);
            TransactionalAccessTemplateMethod(dest,
                delegate (Database database, DbTransaction dbTransaction)
                {
                    foreach (DataRow drv in stuSelectedOption.Rows)
                    {
                        NORDENIX.MODEL.Preference.StudentSelectedOption option = new NORDENIX.MODEL.Preference.StudentSelectedOption(drv);
                        if (allOptions.Contains(option.OptionCode))
                        {
                            if (!studentSelectedOptionDAL.InsertStudentSelectedOption(option, database, dbTransaction))
                            {
                                return false;
                            }
                        }
                    }
                    return true;
                });
        }

        /// <summary>
        /// Attaches each student's combined-subject choices to that student's selection of the
        /// combined option in the destination. It therefore depends on MigrateStudentOption having
        /// run first.
        /// </summary>
        private void MigrateStudentCombineOption(Database source, Database dest)
        {

            HashSet<string> allCOptions = new HashSet<string>();
            // Destination combined options, already in the converted "(2Sci)…" form.
            DataTable allCombineOptions = combineOptionDAL.GetCombineOptions(dest);
            foreach (DataRow drv in allCombineOptions.Rows)
            {
                allCOptions.Add(drv["Combine_Option_Code"].ToString());
            }


            // Takes the first option of type "C" in the destination. If none exists, combinedOp
            // stays empty and no selection ids are collected.
            DataTable stuOptionAll = offerOptionDAL.GetOfferOptions(dest);
            string combinedOp = "";

            foreach (DataRow drv in stuOptionAll.Rows)
            {
                if (drv["Type"].ToString() == "C")
                {
                    combinedOp = drv["Option_Code"].ToString();
                    break;
                }
            }

            // Maps student number to the Selected_Option_Id assigned in the destination. A
            // repeated student keeps the last id read.
            DataTable stuOptionByType = studentSelectedOptionDAL.GetStudentSelectedOptions(dest);
            Dictionary<string, int> combineSelectedOptionID = new Dictionary<string, int>();
            foreach (DataRow drv in stuOptionByType.Rows)
            {
                if (drv["Option_Code"].ToString() == combinedOp)
                {
                    // The id is parsed as a 16-bit integer and then widened to int.
                    combineSelectedOptionID[drv["Student_Number"].ToString()] = (int)Convert.ToInt16(drv["Selected_Option_Id"].ToString());
                }
            }

            DataTable stuCOption = studentSelectedCombineOptionDAL.GetStudentSelectedCombineOptions(source);
            TransactionalAccessTemplateMethod(dest,
                delegate (Database database, DbTransaction dbTransaction)
                {
                    foreach (DataRow drv in stuCOption.Rows)
                    {
                        NORDENIX.MODEL.Preference.StudentSelectedCombineOption sco = new NORDENIX.MODEL.Preference.StudentSelectedCombineOption(drv);
                        // The indexer throws if the student has no destination selection of the
                        // combined option, which rolls back this step.
                        sco.SelectedOptionID = combineSelectedOptionID[sco.StudentNumber];
                        sco.CombineOptionCode = ConvertOptCode(sco.CombineOptionCode);
                        // Compared after conversion, so old-form source codes match the converted
                        // destination codes.
                        if (allCOptions.Contains(sco.CombineOptionCode))
                        {
                            if (!studentSelectedCombineOptionDAL.Insert(sco, database, dbTransaction))
                            {
                                return false;
                            }
                        }
                    }
                    return true;
                });
        }

        /// <summary>
        /// Replaces the destination's block list with the source's. The delete and the inserts
        /// share one transaction, so a failed insert also brings back the deleted blocks.
        /// </summary>
        private void MigrateBlock(Database source, Database dest)
        {
            DataTable blocks = blockDAL.GetBlocks(source);

            TransactionalAccessTemplateMethod(dest,
                delegate (Database database, DbTransaction dbTransaction)
                {
                    blockDAL.DeleteAllBlocks(database, dbTransaction);
                    foreach (DataRow drv in blocks.Rows)
                    {
                        NORDENIX.MODEL.Main.Block b = new NORDENIX.MODEL.Main.Block(drv);
                        if (!blockDAL.InsertBlock(b, database, dbTransaction))
                        {
                            return false;
                        }
                    }
                    return true;
                });
        }

        /// <summary>
        /// Copies time-block results, then their assignments, in two separate transactions;
        /// assignments are written only after the results commit.
        /// </summary>
        private void MigrateTimeBlockCombination(Database source, Database dest)
        {
            DataTable resultHeadersDT = timeBlockResultDAL.GetBlockResults(source);
            TransactionalAccessTemplateMethod(dest,
                delegate (Database database, DbTransaction dbTransaction)
                {
                    foreach (DataRow drv in resultHeadersDT.Rows)
                    {
                        // Values that do not start with "Block" are treated as one block per
                        // character. Example: "12H" becomes "Block 1,Block 2,Block H", and an
                        // empty value stays empty.
                        string comp = drv["Compulsory_Block"].ToString();
                        if (!comp.StartsWith("Block"))
                        {
                            // 1,2,3,4,H,V
                            List<string> parts = new List<string>();
                            foreach (char c in comp)
                            {
                                parts.Add("Block " + c);
                            }
                            // The change is made to the in-memory source row only, before
                            // TimeBlockResult reads it.
                            drv["Compulsory_Block"] = String.Join(",", parts);
                        }
                        MODEL.Timeblock.TimeBlockResult tbr = new MODEL.Timeblock.TimeBlockResult(drv);
                        if (!timeBlockResultDAL.InsertBlockResult(tbr, database, dbTransaction))
                        {
                            return false;
                        }
                    }
                    return true;
                });

            // Assignments are copied unchanged, without checking them against the results.
            DataTable assignmentsDT = timeBlockResultDAL.GetBlockAssignments(source);
            TransactionalAccessTemplateMethod(dest,
                delegate (Database database, DbTransaction dbTransaction)
                {
                    foreach (DataRow drv in assignmentsDT.Rows)
                    {
                        NORDENIX.MODEL.Timeblock.TimeBlockAssignment tba = new NORDENIX.MODEL.Timeblock.TimeBlockAssignment(drv);
                        if (!timeBlockResultDAL.InsertBlockAssignment(tba, database, dbTransaction))
                        {
                            return false;
                        }
                    }
                    return true;
                });
        }

        /// <summary>
        /// Copies every allocation-order-by-option row as read.
        /// </summary>
        private void MigrateStudentAllocationOrder(Database source, Database dest)
        {
            DataTable allocationOrdersByOption = studentAllocationOrderDAL.GetStudentAllocationOrderByOption(source);
            TransactionalAccessTemplateMethod(dest,
                delegate (Database database, DbTransaction dbTransaction)
                {
                    foreach (DataRow drv in allocationOrdersByOption.Rows)
                    {
                        NORDENIX.MODEL.SubjectAllocation.StudentAllocationOrderByOption byOption = new NORDENIX.MODEL.SubjectAllocation.StudentAllocationOrderByOption(drv);
                        if (!studentAllocationOrderDAL.Insert(byOption, database, dbTransaction))
                        {
                            return false;
                        }
                    }
                    return true;
                });
        }

        /// <summary>
        /// Copies allocation results only for subject groups that MigrateSubjectGroup inserted.
        /// </summary>
        private void MigrateStudentAllocation(Database source, Database dest)
        {
            DataTable allocationResults = studentAllocationResultDAL.GetStudentAllocationResults(source);

            // add the missing column Fixed
            if (!allocationResults.Columns.Contains("Fixed"))
            {
                // When the source lacks Fixed, the added column holds DBNull in every row, so
                // StudentAllocationResult can still read the column.
                allocationResults.Columns.Add("Fixed", typeof(Boolean));
            }
            TransactionalAccessTemplateMethod(dest,
                delegate (Database database, DbTransaction dbTransaction)
                {
                    foreach (DataRow drv in allocationResults.Rows)
                    {
                        NORDENIX.MODEL.SubjectAllocation.StudentAllocationResult sar = new NORDENIX.MODEL.SubjectAllocation.StudentAllocationResult(drv);

                        // Results pointing at groups that were not migrated are dropped.
                        if (existingSubjectGroupCodes.Contains(sar.SubjectGroupCode))
                        {
                            if (!studentAllocationResultDAL.Insert(sar, database, dbTransaction))
                            {
                                return false;
                            }
                        }
                    }
                    return true;
                });
        }

        /// <summary>
        /// Copies timetable headers by ID, then details, in two transactions; details are written
        /// only after the headers commit.
        /// </summary>
        private void MigrateTimetable(Database source, Database dest)
        {
            // headers
            DataTable timetableHeaders = timetableHeaderDAL.GetTimetableHeaders(source);
            TransactionalAccessTemplateMethod(dest,
                delegate (Database database, DbTransaction dbTransaction)
                {
                    foreach (DataRow drv in timetableHeaders.Rows)
                    {
                        // Only the TimeTable_ID value of each header row is passed on.
                        if (!timetableHeaderDAL.Insert(drv["TimeTable_ID"].ToString(), database, dbTransaction))
                        {
                            return false;
                        }
                    }
                    return true;
                });

            // detail records
            DataTable timetableDetails = timetableDetailDAL.GetTimetableDetails(source);
            // Every source detail row is copied; none are filtered.
            TransactionalAccessTemplateMethod(dest,
                delegate (Database database, DbTransaction dbTransaction)
                {
                    foreach (DataRow drv in timetableDetails.Rows)
                    {
                        NORDENIX.MODEL.Timetable.TimetableDetail td = new NORDENIX.MODEL.Timetable.TimetableDetail(drv);
                        if (!timetableDetailDAL.Insert(td, database, dbTransaction))
                        {
                            return false;
                        }
                    }
                    return true;
                });


        }


        /// <summary>
        /// Contract for each migration step: return true to commit the step, false to roll it back.
        /// </summary>
        public delegate bool TransactionalAccessTemplateMethodAction(Database database, DbTransaction dbTransaction);
        /// <summary>
        /// Opens a new connection and transaction for each step, so steps commit independently. The
        /// action must use the given transaction so that its writes belong to this unit of work.
        /// </summary>
        private void TransactionalAccessTemplateMethod(Database database, TransactionalAccessTemplateMethodAction action)
        {
            using (DbConnection conn = database.CreateConnection())
            {

                conn.Open();

                using (DbTransaction transaction = conn.BeginTransaction())
                {
                    try
                    {
                        // A false result is turned into an exception so it takes the same rollback
                        // path as a thrown error.
                        if (!action.Invoke(database, transaction))
                        {
                            throw (new Exception());
                        }
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Rolls back, then rethrows, so the caller sees the step fail and later
                        // steps do not run.
                        transaction.Rollback();
                        throw (ex);
                    }
                }
            }
        }


        /****************** below are "new methods for DB upgrading to V1.42
         * 
         * 
         */

        public bool CheckDBVersion(decimal minVer=MinSupportVersion, decimal maxVer=MaxSupportVersion)
        {
            // The check against the version range runs on the constructor's file.
            return _DatabaseUpdateDAL.CheckDBVersion(GetDataBase(), minVer, maxVer);
        }


        /// <summary>
        /// Example: stored version 1.41 or 1.415 returns true, while 1.42 or 1.40 returns false.
        /// </summary>
        public bool RequireUpgrade()
        {
            // it requires upgrading if the current DB version is above or equal to 1.41 but below 1.42
            decimal ver = _DatabaseUpdateDAL.GetDBVersion(this.GetDataBase());
            // Lower bound inclusive, upper bound exclusive.
            return ver >= MinSupportVersion && ver < MaxSupportVersion;
        }

        /// <summary>
        /// Writes the given version into the constructor's database through the DAL and returns the
        /// DAL's success flag.
        /// </summary>
        public bool UpdateDBVersion(decimal dbVer)
        {
            return _DatabaseUpdateDAL.UpdateDBVersion(this.GetDataBase(), dbVer);
        }

        /// <summary>
        /// Runs the DAL's parameter additions on the constructor's database and returns its success
        /// flag.
        /// </summary>
        public bool AddParameters()
        {
            return _DatabaseUpdateDAL.AddParameters(this.GetDataBase());
        }
    }
}
