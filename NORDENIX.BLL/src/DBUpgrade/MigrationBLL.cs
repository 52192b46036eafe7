/*
 * Upgrades an older database into a fresh copy of the application's template database, moving each
 * area of data from the source file into the new destination file. MigrateDataBase runs the steps
 * in a fixed order, and later steps depend on earlier ones. The elective subject step fills
 * existingSubjectCodes, which the subject group step reads. That step fills
 * existingSubjectGroupCodes, which the constraint and allocation steps read. The student option
 * steps read rows already written to the destination. Each step commits its own transaction
 * through TransactionalAccessTemplateMethod, so a later failure does not undo the steps already
 * committed.
 */
using NORDENIX.DAL;
using NORDENIX.DAL.Main;
using NORDENIX.DAL.Preparation;
using NORDENIX.DAL.StudentInformation;
using NORDENIX.DAL.StudentOptions;
using NORDENIX.DAL.SubjectAllocation;
using NORDENIX.DAL.Timeblock;
using NORDENIX.DAL.Timetable;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.Preference;
using NORDENIX.MODEL.Preparation;
using NORDENIX.MODEL.SubjectAllocation;
using NORDENIX.MODEL.Timeblock;
using NORDENIX.MODEL.Timetable;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace NORDENIX.BLL.DBUpgrade
{
    public class MigrationBLL
    {
        /// <summary>
        /// Unit of work run inside one open transaction; returning false makes the wrapper roll
        /// back and throw.
        /// </summary>
        public delegate bool TransactionalAccessTemplateMethodAction(Database database,DbTransaction dbTransaction);

        private ApplicationSettingDAL applicationSettingDAL;
        private StudentParticularDAL studentParticularDAL;
        private Form3SubjectDAL form3SubjectDAL;
        private StudentForm3SubjectAcademicResultDAL studentForm3SubjectAcademicResultDAL;
        private ElectiveSubjectDAL electiveSubjectDAL;
        private OfferOptionDAL offerOptionDAL;
        private CombineElectiveSubjectTreeDAL combineElectiveSubjectTreeDAL;
        private CombineOptionDAL combineOptionDAL;
        private CombineOptionTreeDAL combineOptionTreeDAL;
        private SubjectGroupDAL subjectGroupDAL;
        private TimeBlockResultDAL timeBlockResultDAL;
        private SubjectGroupConstraintDAL subjectGroupConstraintDAL;
        private StudentSelectedOptionDAL studentSelectedOptionDAL;
        private StudentSelectedCombineOptionDAL studentSelectedCombineOptionDAL;
        private BlockDAL blockDAL;
        private StudentAllocationResultDAL studentAllocationResultDAL;
        private TimetableHeaderDAL timetableHeaderDAL;
        private TimetableDetailDAL timetableDetailDAL;

        /// <summary>
        /// Codes of elective subjects that exist in the destination after the elective subject
        /// step, whether template-defined or imported. Nothing clears this set, so it keeps growing
        /// if MigrateDataBase runs more than once on the same instance.
        /// </summary>
        private HashSet<string> existingSubjectCodes;
        /// <summary>
        /// Codes of subject groups copied into the destination; filled only by MigrateSubjectGroup
        /// and read by the constraint and allocation steps.
        /// </summary>
        private HashSet<string> existingSubjectGroupCodes;
        /// <summary>
        /// Lookup used by ConvertOptCode to rewrite each '+'-separated part of a combine option
        /// code; only these keys can be converted.
        /// </summary>
        private Dictionary<string, string> codeMap;

        public MigrationBLL()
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
            studentAllocationResultDAL = new StudentAllocationResultDAL();
            timetableHeaderDAL = new TimetableHeaderDAL();
            timetableDetailDAL = new TimetableDetailDAL();

            existingSubjectCodes = new HashSet<string>();
            existingSubjectGroupCodes = new HashSet<string>();
            codeMap = new Dictionary<string, string>();

            // Dictionary.Add throws on a repeated key, so each code may appear only once here.
            codeMap.Add("B1", "BIO1");
            codeMap.Add("B2", "BIO2");
            codeMap.Add("B3", "BIO3");
            codeMap.Add("B9", "BIO9");
            codeMap.Add("BC1", "C&B1");
            codeMap.Add("BC2", "C&B2");
            codeMap.Add("BC3", "C&B3");
            codeMap.Add("BC9", "C&B9");
            codeMap.Add("BP1", "P&B1");
            codeMap.Add("BP2", "P&B2");
            codeMap.Add("BP3", "P&B3");
            codeMap.Add("BP9", "P&B9");
            codeMap.Add("C1", "CHEM1");
            codeMap.Add("C2", "CHEM2");
            codeMap.Add("C3", "CHEM3");
            codeMap.Add("C9", "CHEM9");
            codeMap.Add("CP1", "P&C1");
            codeMap.Add("CP2", "P&C2");
            codeMap.Add("CP3", "P&C3");
            codeMap.Add("CP9", "P&C9");
            codeMap.Add("P1", "PHY1");
            codeMap.Add("P2", "PHY2");
            codeMap.Add("P3", "PHY3");
            codeMap.Add("P9", "PHY9");
        }

        /// <summary>
        /// Runs the full upgrade into destPath. allocateMethod is stored under setting key
        /// "1000000004", and reportProgressPcnt is called once after each of the twelve steps with
        /// step/12*100 (for example 25 after the third step). Any exception from a step propagates
        /// and stops the remaining steps.
        /// </summary>
        public void MigrateDataBase(string sourcePath, string destPath, string password, int allocateMethod, Action<double> reportProgressPcnt)
        {

            // Step 0: Prepare data source

            // Copy the base database in the application folder to the specified location
            BaseDAL.CopyDataBase(BaseDAL.TemplateMainDataBasePath,destPath);

            // Get source database and destination database
            Database source = BaseDAL.CreateDB(sourcePath);


            // Step 1: General Data

            // Move Application Setting tuples to destination database
            Dictionary<string, string> defaultAppSetting = new Dictionary<string, string>();
            // The settings read below only ever match "1000000001", "1000000002" or "DBVersion",
            // so this value is never overwritten by the source.
            defaultAppSetting["1000000004"] = allocateMethod.ToString();
            // Stays empty when the source has no DBVersion row, and the "Upgrade" setting below is
            // then stored with an empty value.
            string version = "";
            using (DbConnection connection = source.CreateConnection())
            {
                connection.Open();
                // The transaction is only used for reading and is never committed; nothing is
                // written to the source.
                using (DbTransaction transaction = connection.BeginTransaction())
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        // Get application setting tuples
                        command.CommandText = string.Format("select Setting_Key, Val from Application_Setting where (Setting_Key = \"1000000001\" or Setting_Key = \"1000000002\" or Setting_Key = \"DBVersion\")");
                        command.Transaction = transaction;
                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                string key = reader.GetValue(0).ToString();
                                // The version is kept apart from the settings passed to
                                // NewDataBase and is recorded separately as the "Upgrade" setting.
                                if(key == "DBVersion")
                                {
                                    version = reader.GetValue(1).ToString();
                                    continue;
                                }
                                defaultAppSetting[key] = reader.GetValue(1).ToString();
                            }
                        }
                    }
                }
                connection.Close();
            }
            // Builds the destination from the copied template, seeded with the collected settings,
            // before any migrate step opens it.
            BaseDAL.NewDataBase(destPath, password, defaultAppSetting);
            Database dest = BaseDAL.CreateDB(destPath);
            ApplicationSetting appSetting = new ApplicationSetting();
            appSetting.SettingKey = "Upgrade";
            appSetting.Value = version;
            appSetting.Description = "Pervious NORDENIX version";
            applicationSettingDAL.Insert(appSetting,dest);
            reportProgressPcnt.Invoke((double)1/12 * 100);

            // Step 2: Student information
            MigrateStudentParticular(source,dest);
            reportProgressPcnt.Invoke((double)2 / 12 * 100);

            MigrateStudentForm3Subject(source, dest);
            reportProgressPcnt.Invoke((double)3 / 12 * 100);

            MigrateStudentForm3SubjectAcademicResults(source, dest);
            reportProgressPcnt.Invoke((double)4 / 12 * 100);


            // Step 3: Union data from imported database and default database

            MigrateElectiveSubjectOption(source, dest);
            reportProgressPcnt.Invoke((double)5 / 12 * 100);

            MigrateSubjectGroup(source, dest);
            reportProgressPcnt.Invoke((double)6 / 12 * 100);

            MigrateSubjectGroupConstraint(source, dest);
            reportProgressPcnt.Invoke((double)7 / 12 * 100);


            // Step 4: Student Options

            MigrateStudentOption(source, dest);
            reportProgressPcnt.Invoke((double)8 / 12 * 100);

            MigrateStudentCombineOption(source, dest);
            reportProgressPcnt.Invoke((double)9 / 12 * 100);


            // Step 5: Subject Allocation & Time Block
            MigrateBlock(source, dest);
            reportProgressPcnt.Invoke((double)10 / 12 * 100);

            MigrateStudentAllocation(source, dest);
            reportProgressPcnt.Invoke((double)11 / 12 * 100);


            // Step 6: Generation
            MigrateTimetable(source,dest);
            reportProgressPcnt.Invoke((double)12 / 12 * 100);
        }

        /// <summary>
        /// Copies every student particular row; one failed insert rolls back all of them.
        /// </summary>
        private void MigrateStudentParticular(Database source, Database dest)
        {
            DataTable studentParticulars = studentParticularDAL.GetStudentParticulars(source);
            TransactionalAccessTemplateMethod(dest, delegate (Database database, DbTransaction dbTransaction)
            {
                foreach(DataRow record in studentParticulars.Rows)
                {
                    StudentParticular studentParticular = new StudentParticular(record);
                    if (!studentParticularDAL.InsertStudentParticular(studentParticular, database, dbTransaction))
                    {
                        return false;
                    }
                }
                return true;
            }
            );
        }

        /// <summary>
        /// Copies Form 3 subjects and renumbers OrderSeq as 1, 2, 3… in the order the source
        /// returns them, discarding the source's own sequence.
        /// </summary>
        private void MigrateStudentForm3Subject(Database source, Database dest)
        {
            DataTable form3Subjects = form3SubjectDAL.GetForm3Subjects(source);
            TransactionalAccessTemplateMethod(dest, delegate (Database database, DbTransaction dbTransaction)
            {
                int seq = 1;
                foreach (DataRow record in form3Subjects.Rows)
                {
                    Form3Subject form3Subject = new Form3Subject(record);
                    form3Subject.OrderSeq = seq++;
                    if (!form3SubjectDAL.Insert(form3Subject, database, dbTransaction))
                    {
                        return false;
                    }
                }
                return true;
            }
            );
        }

        /// <summary>
        /// Copies every academic result row as is; a failed insert rolls back the whole set.
        /// </summary>
        private void MigrateStudentForm3SubjectAcademicResults(Database source, Database dest)
        {
            DataTable studentForm3SubjectAcademicResults = studentForm3SubjectAcademicResultDAL.GetStudentForm3SubjectAcademicResults(source);
            TransactionalAccessTemplateMethod(dest, delegate (Database database, DbTransaction dbTransaction)
            {
                foreach (DataRow record in studentForm3SubjectAcademicResults.Rows)
                {
                    StudentForm3SubjectAcademicResult studentForm3SubjectAcademicResult = new StudentForm3SubjectAcademicResult(record);
                    if (!studentForm3SubjectAcademicResultDAL.Insert(studentForm3SubjectAcademicResult, database, dbTransaction))
                    {
                        return false;
                    }
                }
                return true;
            }
            );
        }

        /// <summary>
        /// Merges elective subjects, offer options, subject trees and combine options from the
        /// source into the template's own subjects, which are the destination rows with Defined_by
        /// 'E'. Subjects are grouped by their code minus the last character, so "BC1" and "BC2"
        /// both share the group "BC". A subject's group gets a Seq after the template's subjects.
        /// Every imported code is added to existingSubjectCodes for the later steps.
        /// </summary>
        private void MigrateElectiveSubjectOption(Database source, Database dest)
        {
            DataTable ebdDestElectiveSubjects = electiveSubjectDAL.GetElectiveSubjects(dest);
            Dictionary<string, DataRow> ebdDefined = new Dictionary<string, DataRow>();

            // Select the ebd-defined subject code and insert to existing subject
            int new_seq = 0;
            // new_seq ends above every template Seq. For Seq values 5 then 2 it goes max(0,5)+1 =
            // 6, then max(6,2)+1 = 7, so it also grows by one for each template row.
            foreach (DataRow record in ebdDestElectiveSubjects.Select("Defined_by = 'E'"))
            {
                existingSubjectCodes.Add(record["Elective_Subject_Code"].ToString());
                ebdDefined[record["Elective_Subject_Code"].ToString()] = record;
                new_seq = Math.Max((new_seq),Convert.ToInt32(record["Seq"].ToString()))+1;
            }

            DataTable destOfferOptionAndElectiveSubjects = offerOptionDAL.GetOfferOptionAndElectiveSubjects(source);
            Dictionary<string, DataRow> importedSubjects = new Dictionary<string, DataRow>();
            Dictionary<string, int> selectedSubject = new Dictionary<string, int>();

            foreach (DataRow record in destOfferOptionAndElectiveSubjects.Rows)
            {
                // First pass: a subject is imported only if the source offers it, its offer option
                // is not of type "C", and the template does not already define it. Each group gets
                // the next sequence number the first time one of its codes is seen.
                if (Convert.ToBoolean(record["Offer"]) && record["Offer_Option.Type"].ToString() != "C")
                {
                    string subject = record["Elective_Subject.Elective_Subject_Code"].ToString();
                    if (!ebdDefined.ContainsKey(subject))
                    {
                        importedSubjects[subject] = record;
                        existingSubjectCodes.Add(subject);
                        // Substring(0, Length - 1) throws on an empty subject code.
                        if (!selectedSubject.ContainsKey(subject.Substring(0, subject.Length - 1)))
                        {
                            selectedSubject[subject.Substring(0, subject.Length - 1)] = new_seq;
                            new_seq++;
                        }
                    }
                }
            }

            // Second pass: also pulls in unoffered non-"C" subjects whose group was picked above.
            // Unlike the first pass, this pass does not exclude template-defined codes.
            foreach (DataRow record in destOfferOptionAndElectiveSubjects.Rows)
            {
                if (record["Offer_Option.Type"].ToString() != "C")
                {
                    string subject = record["Elective_Subject.Elective_Subject_Code"].ToString();
                    if (!importedSubjects.ContainsKey(subject) && selectedSubject.ContainsKey(subject.Substring(0, subject.Length - 1)))
                    {
                        importedSubjects[subject] = record;
                        existingSubjectCodes.Add(subject);
                    }
                }
            }

            // Swaps each joined row for the source's plain elective subject row with the same
            // code. Codes without such a row keep the joined row.
            foreach (DataRow record in electiveSubjectDAL.GetElectiveSubjects(source).Rows)
            {
                string subject = record["Elective_Subject_Code"].ToString();
                if (importedSubjects.ContainsKey(subject))
                {
                    importedSubjects[subject] = record;
                }
            }

            TransactionalAccessTemplateMethod(dest, delegate (Database database, DbTransaction dbTransaction)
            {
                foreach (DataRow record in importedSubjects.Values)
                {
                    ElectiveSubject electiveSubject = new ElectiveSubject(record);
                    electiveSubject.DefinedBy = DefinedBy.Subject;
                    // Every imported code got a group sequence in one of the passes above, so this
                    // lookup normally finds a Seq.
                    if (selectedSubject.ContainsKey(electiveSubject.ElectiveSubjectCode.Substring(0, electiveSubject.ElectiveSubjectCode.Length - 1)))
                    {
                        electiveSubject.Seq = selectedSubject[electiveSubject.ElectiveSubjectCode.Substring(0, electiveSubject.ElectiveSubjectCode.Length - 1)];
                    }
                    electiveSubject.Enable = true;
                    if (!electiveSubjectDAL.InsertElectiveSubject(electiveSubject, database, dbTransaction))
                    {
                        return false;
                    }
                }
                return true;
            }
            );

            // Keeps offer options of type "C" plus those for template or imported subjects. Rows
            // are keyed by subject code, so a later source row with the same code replaces an
            // earlier one.
            DataTable destOfferOptions = offerOptionDAL.GetOfferOptions(source);
            Dictionary<string,DataRow> offeredSubjects = new Dictionary<string, DataRow>();

            foreach (DataRow record in destOfferOptions.Rows)
            {
                string subject = record["Elective_Subject_Code"].ToString();
                if (record["Type"].ToString() == "C" || ebdDefined.ContainsKey(subject) || importedSubjects.ContainsKey(subject))
                {
                    offeredSubjects[subject] = record;
                }
            }

            TransactionalAccessTemplateMethod(dest, delegate (Database database, DbTransaction dbTransaction)
            {
                foreach (var kvp in offeredSubjects)
                {
                    DataRow record = kvp.Value;
                    OfferOption offerOption = new OfferOption(record);

                    // Type "C" options and options for template subjects are updated in place;
                    // options for imported subjects are inserted as new rows.
                    if (ebdDefined.ContainsKey(kvp.Key) || record["Type"].ToString() == "C")
                    {
                        if(!offerOptionDAL.UpdateOfferOption(offerOption,database, dbTransaction))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (!offerOptionDAL.InsertOfferOption(offerOption, database, dbTransaction))
                        {
                            return false;
                        }
                    }

                }
                return true;
            }
            );

            // Only include the tree which was not generated by NORDENIX
            // The rest are generated by us using Elective Subject Option file
            DataTable dest_combineElectiveSubjectTrees = combineElectiveSubjectTreeDAL.GetCombineElectiveSubjectTrees(source);
            List<DataRow> tree_records = new List<DataRow>();
            // Tree links between two template subjects are skipped, as the comment above says.
            // Other links are kept only when both ends are known and at least one end is imported;
            // any link touching an unknown subject is dropped.
            foreach(DataRow record in dest_combineElectiveSubjectTrees.Rows)
            {
                string subject = record["Elective_Subject_Code"].ToString();
                string subject_parent = record["Parent_Elective_Subject_Code"].ToString();
                if (ebdDefined.ContainsKey(subject) && ebdDefined.ContainsKey(subject_parent))
                {
                    continue;
                }
                if(importedSubjects.ContainsKey(subject) && importedSubjects.ContainsKey(subject_parent) || ebdDefined.ContainsKey(subject) && importedSubjects.ContainsKey(subject_parent) || importedSubjects.ContainsKey(subject) && ebdDefined.ContainsKey(subject_parent))
                {
                    tree_records.Add(record);
                }
            }

            TransactionalAccessTemplateMethod(dest, delegate (Database database, DbTransaction dbTransaction)
            {
                foreach (DataRow record in tree_records)
                {
                    string subject = record["Elective_Subject_Code"].ToString();
                    CombineElectiveSubjectTree combineElectiveSubjectTree = new CombineElectiveSubjectTree(record["Parent_Elective_Subject_Code"].ToString(), subject);
                    if (!combineElectiveSubjectTreeDAL.InsertCombineElectiveSubjectTree(combineElectiveSubjectTree, database, dbTransaction))
                    {
                        return false;
                    }
                }
                return true;
            }
            );

            // Keep the combine options that contain an imported subject, with their existing subjects only
            DataTable srcCombineOptionTrees = combineOptionTreeDAL.GetCombineOptionTrees(source);
            Dictionary<string, List<DataRow>> newCombinedOptionList = new Dictionary<string, List<DataRow>>();
            // First pass marks every combine option that contains at least one imported subject,
            // with an empty subject list.
            foreach (DataRow combineOptionTree in srcCombineOptionTrees.Rows)
            {
                string subject = combineOptionTree["Elective_Subject_Code"].ToString();
                if (importedSubjects.ContainsKey(subject))
                {
                    newCombinedOptionList[combineOptionTree["Combine_Option_Code"].ToString()] = new List<DataRow>();
                }
            }

            // Second pass fills each marked option's list with its subjects that exist in the
            // destination. An option whose subjects are all unknown keeps an empty list.
            foreach (DataRow combineOptionTree in srcCombineOptionTrees.Rows)
            {
                string subject = combineOptionTree["Elective_Subject_Code"].ToString();
                string combineOption = combineOptionTree["Combine_Option_Code"].ToString();
                if (!newCombinedOptionList.ContainsKey(combineOption))
                {
                    continue;
                }
                if (ebdDefined.ContainsKey(subject) || importedSubjects.ContainsKey(subject))
                {
                    newCombinedOptionList[combineOption].Add(combineOptionTree);
                }
            }

            // Looks up the header rows of the marked combine options.
            DataTable srcCombineOptions = combineOptionDAL.GetCombineOptions(source);
            Dictionary<string, DataRow> newCombinedOptions = new Dictionary<string, DataRow>();
            foreach (DataRow record in srcCombineOptions.Rows)
            {
                string combineOption = record["Combine_Option_Code"].ToString();
                if (newCombinedOptionList.ContainsKey(combineOption))
                {
                    newCombinedOptions[combineOption] = record;
                }
            }

            TransactionalAccessTemplateMethod(dest, delegate (Database database, DbTransaction dbTransaction)
            {
                foreach (string key in newCombinedOptionList.Keys)
                {
                    // Throws KeyNotFoundException if a marked option code has no header row in the
                    // source, which rolls back this transaction and aborts the migration.
                    CombineOption combineOption = new CombineOption(newCombinedOptions[key]);
                    combineOption.CombineOptionCode = ConvertOptCode(combineOption.CombineOptionCode);
                    // SubjectCount is recounted from the kept subjects. Options left with no
                    // subjects are not inserted, and their empty lists add no tree rows below.
                    combineOption.SubjectCount = newCombinedOptionList[key].Count;
                    if (combineOption.SubjectCount != 0 && !combineOptionDAL.InsertCombineOption(combineOption, database, dbTransaction))
                    {
                        return false;
                    }
                }
                return true;
            }
            );

            // Tree rows are written in a separate transaction after their option headers have been
            // committed, with codes converted the same way so they match the inserted headers.
            TransactionalAccessTemplateMethod(dest, delegate (Database database, DbTransaction dbTransaction)
            {
                foreach (string key in newCombinedOptionList.Keys)
                {
                    foreach (DataRow record in newCombinedOptionList[key])
                    {
                        CombineOptionTree combineOptionTree = new CombineOptionTree(record);
                        combineOptionTree.CombineOptionCode = ConvertOptCode(combineOptionTree.CombineOptionCode);
                        if (!combineOptionTreeDAL.InsertCombineOptionTree(combineOptionTree, database, dbTransaction))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            );
        }

        /// <summary>
        /// Rewrites a '+'-joined code part by part through codeMap and adds the "(2Sci)" prefix.
        /// For example, "BC1+P2" becomes "(2Sci)C&amp;B1+PHY2". Any part missing from codeMap
        /// throws KeyNotFoundException.
        /// </summary>
        private string ConvertOptCode(string oldOptCode)
        {
            var splits = oldOptCode.Split('+');
            List<string> newSubjectList = new List<string>();
            foreach (var s in splits)
            {
                newSubjectList.Add(codeMap[s]);
            }
            return "(2Sci)" + string.Join("+", newSubjectList);
        }

        /// <summary>
        /// Copies the subject groups whose subject survived the elective subject step and records
        /// their codes. It then writes one confirmed block result, Id 1 named "Combination 1",
        /// holding each migrated group's source block code. Groups with an empty Block_Code get no
        /// assignment.
        /// </summary>
        private void MigrateSubjectGroup(Database source, Database dest)
        {
            DataTable srcSubjectGroups = subjectGroupDAL.GetSubjectGroups(source);
            TransactionalAccessTemplateMethod(dest, delegate (Database database, DbTransaction dbTransaction)
            {
                foreach (DataRow record in srcSubjectGroups.Rows)
                {
                    SubjectGroup s = new SubjectGroup(record);
                    // Groups of subjects that were not migrated are dropped, and their codes stay
                    // out of existingSubjectGroupCodes, so their constraints and allocations are
                    // dropped later too.
                    if(existingSubjectCodes.Contains(s.ElectiveSubjectCode))
                    {
                        existingSubjectGroupCodes.Add(s.SubjectGroupCode);
                        if (!subjectGroupDAL.InsertSubjectGroup(s, database, dbTransaction))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            );

            // The block result is created even when no group has a block code, in which case it
            // holds no assignments.
            TimeBlockResult tbResult = new TimeBlockResult();
            tbResult.Id = 1;
            tbResult.Name = $"Combination {tbResult.Id}";
            tbResult.Status = TimeBlockResult.ResultStatus.MarkAsConfirmed;
            tbResult.IsConfirmed = true;
            // The result row is inserted before its assignments inside the same transaction, so
            // all of them commit or roll back together.
            TransactionalAccessTemplateMethod(dest, delegate (Database database, DbTransaction dbTransaction)
            {   
                if(!timeBlockResultDAL.InsertBlockResult(tbResult, database, dbTransaction))
                {
                    return false;
                }
                foreach (DataRow record in srcSubjectGroups.Rows)
                {
                    if(record["Block_Code"].ToString() == "")
                    {
                        continue;
                    }
                    if (!existingSubjectCodes.Contains(record["Elective_Subject_Code"].ToString()))
                    {
                        continue;
                    }
                    TimeBlockAssignment tb = new TimeBlockAssignment();
                    tb.BlockResultID = tbResult.Id;
                    tb.SubjectGroupCode = record["Subject_Group_Code"].ToString();
                    tb.BlockCode = record["Block_Code"].ToString();
                    tb.Pinned = false;
                    // Assignments use the source group code unchanged and are never pinned.
                    if (!timeBlockResultDAL.InsertBlockAssignment(tb,database,dbTransaction))
                    {
                        return false;
                    }
                }
                return true;
            }
            );
        }

        /// <summary>
        /// Copies constraints only when both subject groups were migrated.
        /// </summary>
        private void MigrateSubjectGroupConstraint(Database source, Database dest)
        {
            DataTable srcSubjectGroupConstraints = subjectGroupConstraintDAL.GetSubjectGroupConstraints(source);
            TransactionalAccessTemplateMethod(dest, delegate (Database database, DbTransaction dbTransaction)
            {
                foreach (DataRow record in srcSubjectGroupConstraints.Rows)
                {
                    SubjectGroupConstraint sgConstraint = new SubjectGroupConstraint(
                        record["Subject_Group_Code_1"].ToString(), 
                        record["Subject_Group_Code_2"].ToString(), 
                        record["Action"].ToString()[0]);
                    if(existingSubjectGroupCodes.Contains(sgConstraint.SubjectGroupCode1) && existingSubjectGroupCodes.Contains(sgConstraint.SubjectGroupCode2))
                    {
                        // The insert result is ignored and the delegate always returns true, so a
                        // failed insert does not roll back the other constraints.
                        subjectGroupConstraintDAL.InsertSubjectGroupConstraint(sgConstraint, database, dbTransaction);
                    }
                }
                return true;
            }
            );
        }

        /// <summary>
        /// Keeps only student selections whose option code exists among the destination's offer
        /// options. Those options were written by the elective subject step, so this must run after
        /// it.
        /// </summary>
        private void MigrateStudentOption(Database source, Database dest)
        {
            // Filter the elective subject option, subject not exist in that option should be deleted
            HashSet<string> allOptions = new HashSet<string>();
            foreach (DataRow option in offerOptionDAL.GetOfferOptions(dest).Rows)
            {
                allOptions.Add(option["Option_Code"].ToString());
            }

            DataTable studentSelectedOptions = studentSelectedOptionDAL.GetStudentSelectedOptions(source);
            TransactionalAccessTemplateMethod(dest, delegate (Database database, DbTransaction dbTransaction)
            {
                foreach (DataRow record in studentSelectedOptions.Rows)
                {
                    StudentSelectedOption s = new StudentSelectedOption(record);
                    if (allOptions.Contains(s.OptionCode) && !studentSelectedOptionDAL.InsertStudentSelectedOption(s, database, dbTransaction))
                    {
                        return false;
                    }
                }
                return true;
            }
            );
        }

        /// <summary>
        /// Copies students' combine option choices. Each choice is relinked to the student's
        /// selected option id for the destination's first type "C" offer option, which the previous
        /// step wrote. The combine option code is converted before it is checked against the
        /// destination's combine options.
        /// </summary>
        private void MigrateStudentCombineOption(Database source, Database dest)
        {

            HashSet<string> allCOptions = new HashSet<string>();
            foreach (DataRow cOpt in combineOptionDAL.GetCombineOptions(dest).Rows)
            {
                allCOptions.Add(cOpt["Combine_Option_Code"].ToString());
            }

            var mOpts = offerOptionDAL.GetOfferOptions(dest);
            // Stays empty if the destination has no type "C" offer option, and then no student
            // gets an id below.
            string mOptsCode = "";
            foreach (DataRow mOpt in mOpts.Rows)
            {
                if (mOpt["Type"].ToString() == "C")
                {
                    mOptsCode = mOpt["Option_Code"].ToString();
                    break;
                }
            }

            DataTable studentSelectedOptions = studentSelectedOptionDAL.GetStudentSelectedOptions(dest);
            Dictionary<string, int> combineSelectedOptionID = new Dictionary<string, int>();
            foreach(DataRow record in studentSelectedOptions.Rows)
            {
                if (record["Option_Code"].ToString() == mOptsCode)
                {
                    // Convert.ToInt16 throws for ids outside the 16-bit range. A later row for the
                    // same student replaces an earlier one.
                    combineSelectedOptionID[record["Student_Number"].ToString()] = Convert.ToInt16(record["Selected_Option_Id"].ToString());
                }
            }

            DataTable studentSelectedCombineOptions = studentSelectedCombineOptionDAL.GetStudentSelectedCombineOptions(source);
            TransactionalAccessTemplateMethod(dest, delegate (Database database, DbTransaction dbTransaction)
            {
                foreach (DataRow record in studentSelectedCombineOptions.Rows)
                {
                    StudentSelectedCombineOption studentSelectedCombineOption = new StudentSelectedCombineOption(record);
                    // Throws KeyNotFoundException for a student with no matching selection, which
                    // rolls back this step and stops the migration.
                    studentSelectedCombineOption.SelectedOptionID = combineSelectedOptionID[studentSelectedCombineOption.StudentNumber];
                    studentSelectedCombineOption.CombineOptionCode = ConvertOptCode(studentSelectedCombineOption.CombineOptionCode);

                    // Choices whose converted code was not kept as a combine option are skipped
                    // without error.
                    if (allCOptions.Contains(studentSelectedCombineOption.CombineOptionCode) && !studentSelectedCombineOptionDAL.Insert(studentSelectedCombineOption, database, dbTransaction))
                    {
                        return false;
                    }
                }
                return true;
            }
            );
        }

        /// <summary>
        /// Replaces the destination's blocks with the source's. The delete runs inside the same
        /// transaction as the inserts, so a failed insert also restores the deleted blocks.
        /// </summary>
        private void MigrateBlock(Database source, Database dest)
        {
            DataTable blocks = blockDAL.GetBlocks(source);
            TransactionalAccessTemplateMethod(dest, delegate (Database database, DbTransaction dbTransaction)
            {
                // Delete all block before migrate to prevent insertion error
                blockDAL.DeleteAllBlocks(database,dbTransaction);
                foreach (DataRow record in blocks.Rows)
                {
                    Block block = new Block(record);
                    if (!blockDAL.InsertBlock(block, database, dbTransaction))
                    {
                        return false;
                    }
                }
                return true;
            }
            );
        }

        /// <summary>
        /// Copies allocation results for migrated subject groups only. A missing "Fixed" column is
        /// added first so the result constructor can read it. The added column holds DBNull for
        /// every row.
        /// </summary>
        private void MigrateStudentAllocation(Database source, Database dest)
        {
            DataTable studentAllocations = studentAllocationResultDAL.GetStudentAllocationResults(source);
            if (!studentAllocations.Columns.Contains("Fixed"))
            {
                studentAllocations.Columns.Add("Fixed", typeof(bool));
            }
            TransactionalAccessTemplateMethod(dest, delegate (Database database, DbTransaction dbTransaction)
            {
                foreach (DataRow record in studentAllocations.Rows)
                {
                    StudentAllocationResult allocationResult = new StudentAllocationResult(record);

                    // Allocations for dropped subject groups are skipped without failing the step.
                    if(existingSubjectGroupCodes.Contains(allocationResult.SubjectGroupCode) && !studentAllocationResultDAL.Insert(allocationResult,database,dbTransaction))
                    {
                        return false;
                    }
                }
                return true;
            }
            );
        }

        /// <summary>
        /// Copies timetable headers by id, then their details, each set in its own transaction. The
        /// headers are committed before any detail row is written.
        /// </summary>
        private void MigrateTimetable(Database source, Database dest)
        {
            DataTable timetableHeades = timetableHeaderDAL.GetTimetableHeaders(source);
            TransactionalAccessTemplateMethod(dest, delegate (Database database, DbTransaction dbTransaction)
            {
                foreach (DataRow record in timetableHeades.Rows)
                {
                    if (!timetableHeaderDAL.Insert(record["TimeTable_ID"].ToString(), database, dbTransaction))
                    {
                        return false;
                    }
                }
                return true;
            }
            );

            DataTable timetableDetails = timetableDetailDAL.GetTimetableDetails(source);
            TransactionalAccessTemplateMethod(dest, delegate (Database database, DbTransaction dbTransaction)
            {
                foreach (DataRow record in timetableDetails.Rows)
                {
                    TimetableDetail timetableDetail = new TimetableDetail(record);
                    if (!timetableDetailDAL.Insert(timetableDetail, database, dbTransaction))
                    {
                        return false;
                    }
                }
                return true;
            }
            );
        }

        /// <summary>
        /// Runs an action on a new connection and transaction of the given database and commits
        /// only if it returns true. A false result is turned into an exception, so it takes the
        /// same path as a thrown one: the transaction is rolled back and the exception propagates
        /// to the caller.
        /// </summary>
        private void TransactionalAccessTemplateMethod(Database database, TransactionalAccessTemplateMethodAction action)
        {
            using(DbConnection connection = database.CreateConnection())
            {
                connection.Open();
                using(DbTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        // The action receives the database and this transaction; its DAL calls
                        // must pass the transaction along to take part in the commit or rollback.
                        if (!action(database, transaction))
                        {
                            throw new Exception();
                        }
                        transaction.Commit();
                    } catch(Exception ex)
                    {
                        transaction.Rollback();
                        throw ex;
                    }
                }
            }

        }
    }
}
