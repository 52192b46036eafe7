/*
 * Manages time-block results, each of which maps subject group codes to block codes. It loads,
 * saves, updates and deletes them through TimeBlockResultDAL, validates and imports a table with
 * one column per block, and drives a native solver. The solver path needs a strict call order:
 * PrepareSolver writes the block, conflict, subject group, constraint and fixed CSV files into a
 * new temp folder kept in _dataFolder and loads them into the solver. GenerateNextSolution can
 * then be called repeatedly, each call reading a new design.csv, and FreeSolverMemory releases the
 * solver and deletes the folder. A subject group that is alone in its subject loses its "_1"
 * suffix on the way to the solver and regains it on the way back.
 */
using CsvHelper;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.DAL.Timeblock;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.Timeblock;
using NORDENIX.RESOURCE;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace NORDENIX.BLL.Timeblock
{
    public class GenerateTimeBlockBLL : BaseBLL
    {
        /// <summary>
        /// K: Block Code, V: Block
        /// </summary>
        private SortedList<string, Block> _block;

        /// <summary>
        /// K1: Block Code, K2: SubjectGroupCode, V: SubjectGroup
        /// </summary>
        private SortedList<string, SortedList<string, SubjectGroup>> _subjectGroupList;

        /// <summary>
        /// K: BlockCode, V: RepelIndex in that Block
        /// </summary>
        private Hashtable _blockRepelIndex;
        private DataTable _subjectToSubjectRepelIndex;

        #region BLL
        // Block BLL
        private BlockBLL _blockBLL;
        // subject group constraint
        private SubjectGroupConstraintBLL _subjectGroupConstraintBLL;
        // ElectiveSubject BLL
        private ElectiveSubjectBLL _electiveSubjectBLL;
        // Subject Group BLL
        private SubjectGroupBLL _subjectGroupBLL;
        // Student Allocation BLL
        private StudentAllocationResultBLL _studentAllocationResultBLL;
        #endregion
        #region DAL
        private TimeBlockResultDAL timeBlockResultDAL;
        #endregion DAL

        /// <summary>
        /// Temp folder of the current solver session; PrepareSolver sets it, and
        /// GenerateNextSolution and FreeSolverMemory read it.
        /// </summary>
        private string _dataFolder;

        /// <summary>
        /// Native solver entry points: CreateSolver takes the folder of CSV inputs, GenNextSolution
        /// returns 0 when it finds no further solution, and DeleteSolver releases the solver.
        /// </summary>
        [DllImport("NORDENIX.SolverDll.dll")]
        static extern void CreateSolver(string folder);
        [DllImport("NORDENIX.SolverDll.dll")]
        static extern int GenNextSolution();
        [DllImport("NORDENIX.SolverDll.dll")]
        static extern void DeleteSolver();

        /// <summary>
        /// Database of the result DAL, which QueryTimeBlockResults and DeleteAllTimeBlockResult
        /// pass to their read calls.
        /// </summary>
        protected override Database GetDataBase()
        {
            return timeBlockResultDAL.CreateDB();
        }
        public GenerateTimeBlockBLL()
        {
            this.timeBlockResultDAL = new TimeBlockResultDAL();

            this._block = new SortedList<string, Block>();
            this._subjectGroupList = new SortedList<string, SortedList<string, SubjectGroup>>();
            this._blockRepelIndex = new Hashtable();
            this._subjectToSubjectRepelIndex = new DataTable();

            this._blockBLL = new BlockBLL();
            this._electiveSubjectBLL = new ElectiveSubjectBLL();
            this._subjectGroupConstraintBLL = new SubjectGroupConstraintBLL();
            this._subjectGroupBLL = new SubjectGroupBLL();
            this._studentAllocationResultBLL = new StudentAllocationResultBLL();
        }

        public Dictionary<int, TimeBlockResult> QueryTimeBlockResults()
        {
            // Results are loaded first and keyed by Id, and assignment rows are then attached to
            // them by Block_Result_ID.
            DataTable dataTable = this.timeBlockResultDAL.GetBlockResults(GetDataBase());

            Dictionary<int, TimeBlockResult> results = new Dictionary<int, TimeBlockResult>();
            foreach (DataRow row in dataTable.Rows)
            {
                TimeBlockResult timeBlockResult = new TimeBlockResult(row);
                results[timeBlockResult.Id] = timeBlockResult;
            }

            DataTable assignmentsTable = this.timeBlockResultDAL.GetBlockAssignments(GetDataBase());
            foreach (DataRow row in assignmentsTable.Rows)
            {
                int id = int.Parse(row["Block_Result_ID"].ToString());
                // Assignment rows whose result id matches no loaded result are skipped rather than
                // raising an error.
                if (results.ContainsKey(id))
                {
                    string subjectGroupCode = row["Subject_Group_Code"].ToString();
                    string blockCode = row["Block_Code"].ToString();
                    // Pinned is parsed from its text form, so the column must render as True or
                    // False.
                    bool pinned = bool.Parse(row["Pinned"].ToString());

                    results[id].AddAssignment(subjectGroupCode, blockCode, pinned);
                }
            }

            return results;
        }

        public bool UpdateTimeResult(TimeBlockResult updatedResults)
        {
            // Only the result row is written here; its assignments stay as stored, unlike in
            // UpdateTimeAssignment.
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                return this.timeBlockResultDAL.UpdateBlockResult(updatedResults, database, dbTransaction);
            });
        }
        /// <summary>
        /// The delete and the re-insert run in one transaction, so a failed insert leaves the
        /// previous assignments in place.
        /// </summary>
        public bool UpdateTimeAssignment(TimeBlockResult updatedResults)
        {
            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                // Existing assignments are removed first so that the loop below inserts the
                // complete new set; if the delete fails, nothing is inserted.
                if (!this.timeBlockResultDAL.DeleteTimeBlockAssignment(updatedResults, database, dbTransaction))
                {
                    return false;
                }
                bool result = true;

                foreach (TimeBlockAssignment ass in updatedResults.Assignments)
                {
                    // Stops at the first failed insert, and the result row is updated only when
                    // every insert succeeded.
                    if (!this.timeBlockResultDAL.InsertBlockAssignment(ass, database, dbTransaction))
                    {
                        result = false;
                        break;
                    }
                }

                if (result)
                {
                    result = this.timeBlockResultDAL.UpdateBlockResult(updatedResults, database, dbTransaction);
                }

                return result;
            });
        }

        public bool CreateNewTimeBlockResults(TimeBlockResult results)
        {
            // No-op progress callback for callers that do not report progress.
            Action<double> none = delegate (double pcnt) { };
            return CreateNewTimeBlockResults(results, none);
        }
        public bool CreateNewTimeBlockResults(TimeBlockResult results, Action<double> reportProgressPcnt)
        {
            int processed = 0;
            // The result row counts as one step alongside each assignment: with 3 assignments,
            // total is 4 and progress runs 25, 50, 75, then min(99, 100) = 99.
            int total = results.Assignments.Count() + 1;

            // Insert Base Options
            bool succeeded = TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                bool result = this.timeBlockResultDAL.InsertBlockResult(results, database, dbTransaction);

                // Progress inside the transaction is capped at 99, so 100 is reported only after
                // the transaction has returned.
                reportProgressPcnt(Math.Min(99, ((double)++processed / total) * 100));

                if (result)
                {
                    foreach (TimeBlockAssignment assignment in results.Assignments)
                    {
                        if (!this.timeBlockResultDAL.InsertBlockAssignment(assignment, database, dbTransaction))
                        {
                            result = false;
                            break;
                        }

                        reportProgressPcnt(Math.Min(99, ((double)++processed / total) * 100));
                    }
                }

                return result;
            });

            // 100 is reported whether or not the save succeeded; the returned flag gives the
            // outcome.
            reportProgressPcnt(100);

            return succeeded;
        }

        public bool DeleteAllTimeBlockResult()
        {
            DataTable resultTable = this.timeBlockResultDAL.GetBlockResults(GetDataBase());

            bool hasSelected = false;

            foreach (DataRow row in resultTable.Rows)
            {
                if (new TimeBlockResult(row).Status == TimeBlockResult.ResultStatus.MarkAsConfirmed)
                {
                    hasSelected = true;
                }
            }

            // When any stored result has status MarkAsConfirmed, student allocation results are
            // deleted and every subject group's block code is reset first; these two calls run
            // outside the transaction below.
            if (hasSelected)
            {
                _studentAllocationResultBLL.DeleteAll(true, false);

                _subjectGroupBLL.UpdateAllSubjectGroupResetBlockCode();
            }

            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                // Assignments are deleted before results, and results only if that succeeded, so
                // no assignment row is left pointing at a removed result id.
                bool result = this.timeBlockResultDAL.DeleteAllTimeBlockAssignment(database, dbTransaction);
                if (result)
                {
                    result = this.timeBlockResultDAL.DeleteAllTimeBlockResult(database, dbTransaction);
                }
                return result;
            });
        }
        public bool DeleteTimeBlockResult(TimeBlockResult results)
        {
            // Same cleanup as in DeleteAllTimeBlockResult, but triggered only by the status of
            // this one result.
            if (results.Status == TimeBlockResult.ResultStatus.MarkAsConfirmed)
            {
                _studentAllocationResultBLL.DeleteAll(true, false);

                _subjectGroupBLL.UpdateAllSubjectGroupResetBlockCode();
            }

            return TransactionalAccessTemplateMethod(delegate (Database database, DbTransaction dbTransaction)
            {
                bool result = this.timeBlockResultDAL.DeleteTimeBlockAssignment(results, database, dbTransaction);
                if (result)
                {
                    result = this.timeBlockResultDAL.DeleteTimeBlockResult(results, database, dbTransaction);
                }
                return result;
            });
        }

        /// <summary>
        /// Validates an import table whose columns are named by block code and whose cells hold
        /// subject group codes; every block code from GetBlocks must be a column. It returns a map
        /// from zero-based row index to message, which is empty when nothing is wrong. A row keeps
        /// its first message, except that the two duplicate checks can replace one another's.
        /// </summary>
        public Dictionary<int, string> CheckImportError(DataTable dataTable)
        {
            Dictionary<int, string> errors = new Dictionary<int, string>();

            DataTable blocks = _blockBLL.GetBlocks();

            // Block Code to all subject groups in block
            Dictionary<string, HashSet<string>> blockToSubjects = new Dictionary<string, HashSet<string>>();

            // subject group to blockcode
            Dictionary<string, string> subjectToBlock = new Dictionary<string, string>();

            // Last row at which each subject group was seen; later checks use it to decide which
            // row an error is reported on.
            Dictionary<string, int> subjectToLineNum = new Dictionary<string, int>();

            foreach (DataRow blocksRow in blocks.Rows)
            {
                string blockCode = blocksRow["Block_Code"].ToString();
                blockToSubjects[blockCode] = new HashSet<string>();

                for (int row = 0; row < dataTable.Rows.Count; row++)
                {
                    DataRow dataRow = dataTable.Rows[row];
                    if (dataRow[blockCode].ToString() != "")
                    {
                        // A group already seen anywhere is flagged on the current row. When the
                        // earlier sighting was in the same block, the next check overwrites this
                        // with the same-block message; for example, PHY_1 in rows 0 and 2 of one
                        // block gives row 2 the same-block error.
                        if (subjectToLineNum.ContainsKey(dataRow[blockCode].ToString()))
                        {
                            errors[row] = getMsg.getError("Err0019", "Elective Subject Group in different blocks");
                        }

                        if (blockToSubjects[blockCode].Contains(dataRow[blockCode].ToString()))
                        {
                            errors[row] = getMsg.getError("Err0019", "Elective Subject Group in the same block");
                        }

                        blockToSubjects[blockCode].Add(dataRow[blockCode].ToString());
                        subjectToBlock[dataRow[blockCode].ToString()] = blockCode;
                        subjectToLineNum[dataRow[blockCode].ToString()] = row;
                    }
                }
            }

            foreach (DataRow blocksRow in blocks.Rows)
            {
                string blockCode = blocksRow["Block_Code"].ToString();

                // A block holding more distinct groups than its Number_Of_Classes flags every one
                // of those groups at its recorded row, unless that row already has an error; 5
                // groups in a 4-class block flag all 5 rows.
                if (blockToSubjects[blockCode].Count > Convert.ToInt16(blocksRow["Number_Of_Classes"]))
                {
                    foreach (string subject in blockToSubjects[blockCode])
                    {
                        int lineNum = subjectToLineNum[subject];
                        if (!errors.ContainsKey(lineNum))
                        {
                            errors[lineNum] = getMsg.getError("Err0412");
                        }
                    }
                }
            }

            // check subject group constraint
            DataTable subjectGroupTable = _subjectGroupBLL.GetSubjectGroups();
            DataTable subjectGroupConstraints = _subjectGroupConstraintBLL.GetSubjectGroupConstraints();
            subjectGroupConstraints.Select("Action = 'S'");
            foreach (DataRow constraints in subjectGroupConstraints.Rows)
            {
                string subjectGroup1 = constraints["Subject_Group_Code_1"].ToString();
                string subjectGroup2 = constraints["Subject_Group_Code_2"].ToString();

                // A constraint is checked only when both groups appear in the import: Action S
                // requires the same block, and D requires different blocks.
                if (subjectToBlock.ContainsKey(subjectGroup1) && subjectToBlock.ContainsKey(subjectGroup2))
                {
                    string block1 = subjectToBlock[subjectGroup1];
                    string block2 = subjectToBlock[subjectGroup2];
                    string errorMsg = "";
                    if (constraints["Action"].ToString() == "S" && !block1.Equals(block2))
                    {
                        // Descriptions are looked up for the message, so each constrained group
                        // code must exist in the subject group table.
                        string subjectGroup1Name = subjectGroupTable.Select("Subject_Group_Code = '" + subjectGroup1 + "'")[0]["Description"].ToString();
                        string subjectGroup2Name = subjectGroupTable.Select("Subject_Group_Code = '" + subjectGroup2 + "'")[0]["Description"].ToString();
                        errorMsg = getMsg.getError("Err0411", subjectGroup1Name, subjectGroup2Name);
                    }
                    else if (constraints["Action"].ToString() == "D" && block1.Equals(block2))
                    {
                        string subjectGroup1Name = subjectGroupTable.Select("Subject_Group_Code = '" + subjectGroup1 + "'")[0]["Description"].ToString();
                        string subjectGroup2Name = subjectGroupTable.Select("Subject_Group_Code = '" + subjectGroup2 + "'")[0]["Description"].ToString();
                        errorMsg = getMsg.getError("Err0409", subjectGroup1Name, subjectGroup2Name);
                    }

                    // A broken constraint is reported on both groups' rows, without replacing an
                    // earlier error on either row.
                    if (errorMsg != "")
                    {
                        int lineNum = subjectToLineNum[subjectGroup1];
                        if (!errors.ContainsKey(lineNum))
                        {
                            errors[lineNum] = errorMsg;
                        }

                        lineNum = subjectToLineNum[subjectGroup2];
                        if (!errors.ContainsKey(lineNum))
                        {
                            errors[lineNum] = errorMsg;
                        }
                    }
                }
            }

            return errors;
        }

        /// <summary>
        /// Builds a group→block map from the block columns and saves it as a new Imported result.
        /// It does no validation, and a group found in several columns keeps the block visited
        /// last.
        /// </summary>
        public void Import(DataTable dataTable, Action<double> reportProgressPcnt)
        {
            DataTable blocks = _blockBLL.GetBlocks();

            Dictionary<string, string> groupToBlock = new Dictionary<string, string>();
            foreach (DataRow blocksRow in blocks.Rows)
            {
                string blockCode = blocksRow["Block_Code"].ToString();

                for (int row = 0; row < dataTable.Rows.Count; row++)
                {
                    DataRow dataRow = dataTable.Rows[row];
                    if (dataRow[blockCode].ToString() != "")
                    {
                        groupToBlock[dataRow[blockCode].ToString()] = blockCode;
                    }
                }
            }

            Dictionary<int, TimeBlockResult> results = QueryTimeBlockResults();
            TimeBlockResult result = new TimeBlockResult();
            // The new Id is one above the highest stored Id, or 1 when none exist; with results 1,
            // 2 and 5 the import gets Id 6 and is named Combination 6.
            result.Id = (results.Count > 0 ? results.Keys.Max() : 0) + 1;
            result.Name = string.Format("Combination {0}", result.Id);

            foreach (string group in groupToBlock.Keys)
            {
                result.AddAssignment(group, groupToBlock[group], false);
            }

            result.Status = TimeBlockResult.ResultStatus.Imported;

            // A failed save is raised as an exception instead of being returned as false.
            if (!CreateNewTimeBlockResults(result, reportProgressPcnt))
            {
                throw new InvalidOperationException("The imported result could not be saved.");
            }
        }

        public void PrepareSolver(List<TimeBlockAssignment> fixedAssignment)
        {
            // Each preparation writes into a fresh GUID-named folder under the system temp path.
            _dataFolder = CreateUniqueTempDirectory();

            {
                DataTable blocks = _blockBLL.GetBlocks();
                // timeblock.csv has one row per block with its number of classes as the size.
                using (var writer = new StreamWriter(System.IO.Path.Combine(_dataFolder, "timeblock.csv")))
                {
                    var csv = new CsvWriter(writer, CultureInfo.InvariantCulture, false);

                    csv.WriteField("timeblock");
                    csv.WriteField("size");
                    csv.NextRecord();

                    foreach (DataRow row in blocks.Rows)
                    {
                        csv.WriteField(row["Block_Code"].ToString());
                        csv.WriteField(Convert.ToInt16(row["Number_Of_Classes"]));
                        csv.NextRecord();
                    }
                }
            }

            // The repel index table has a Subject column plus one column per elective subject;
            // each ordered pair of different subjects is written as one conflict row.
            DataTable repelIndexTable = _studentAllocationResultBLL.GetAllocationAlgorithmRunner().GetRepelIndexDataTable();
            Dictionary<string, int> index = new Dictionary<string, int>();
            using (var writer = new StreamWriter(System.IO.Path.Combine(_dataFolder, "conflict_matrix.csv")))
            {
                var csv = new CsvWriter(writer, CultureInfo.InvariantCulture, false);

                csv.WriteField("subjectgroup1");
                csv.WriteField("subjectgroup2");
                csv.WriteField("repelindex");
                csv.NextRecord();

                foreach (DataColumn dcol in repelIndexTable.Columns)
                {
                    if (dcol.ColumnName != "Subject")
                    {
                        // Seeds a zero total for every subject column, so the ordering below also
                        // covers subjects with no clashes.
                        index[dcol.ColumnName] = 0;
                    }
                }

                foreach (DataColumn dcol in repelIndexTable.Columns)
                {
                    if (dcol.ColumnName != "Subject")
                    {
                        // Each column's total sums that column's cells over every other subject's
                        // row; the cast requires the cells to hold boxed int values.
                        foreach (DataRow row in repelIndexTable.Rows)
                        {
                            if (row["Subject"].ToString() != dcol.ColumnName)
                            {
                                csv.WriteField(row["Subject"].ToString());
                                csv.WriteField(dcol.ColumnName);
                                csv.WriteField(row[dcol.ColumnName].ToString());
                                csv.NextRecord();

                                // total clashed with other subject
                                index[dcol.ColumnName] += (int)row[dcol.ColumnName];
                            }
                        }
                    }
                }
            }

            DataTable electiveSubjects = _electiveSubjectBLL.GetElectiveSubjects();

            Dictionary<string, int> cohortElectiveSubj = new Dictionary<string, int>();
            foreach (DataRow row in electiveSubjects.Rows)
            {
                // Seq of each elective subject, used as the tie-break in the ordering below.
                cohortElectiveSubj[row["Elective_Subject_Code"].ToString()] = (int)row["Seq"];
            }

            List<(int, int, string)> list = new List<(int, int, string)>();

            foreach (var elecsubj in index.Keys)
            {
                // Negating the total makes the ascending sort put the most-clashing subjects
                // first, with ties ordered by Seq and then by code: totals 12 and 5 become -12 and
                // -5, so the subject with 12 comes first. Every subject column must also exist in
                // the elective subject table, or the lookup throws.
                list.Add((-1 * index[elecsubj], cohortElectiveSubj[elecsubj], elecsubj));
            }

            list.Sort();

            Dictionary<string, string> subjCodes = new Dictionary<string, string>();
            using (var writer = new StreamWriter(System.IO.Path.Combine(_dataFolder, "subjectgroup.csv")))
            {
                var csv = new CsvWriter(writer, CultureInfo.InvariantCulture, false);

                csv.WriteField("subjectgroup");
                csv.WriteField("capacity");
                csv.WriteField("subject");
                csv.NextRecord();

                // Map from subject code to its subject groups; subjects with no entry are skipped.
                var sgbles = _subjectGroupBLL.GetDictionaryInSubjectCode();

                foreach (var item in list)
                {
                    if (sgbles.ContainsKey(item.Item3))
                    {
                        foreach (var sgble in sgbles[item.Item3])
                        {
                            // A subject with a single group is written under that group's code
                            // with "_1" removed, so PHY_1 becomes PHY; GenerateNextSolution adds
                            // "_1" back to codes without an underscore. subjCodes records the name
                            // under which each group was written.
                            subjCodes[sgble.SubjectGroupCode] = sgbles[item.Item3].Count == 1 ? sgble.SubjectGroupCode.Replace("_1", "") : sgble.SubjectGroupCode;
                            csv.WriteField(subjCodes[sgble.SubjectGroupCode]);
                            csv.WriteField(sgble.ClassCapacity);
                            csv.WriteField(item.Item3);
                            csv.NextRecord();
                        }
                    }
                }
            }

            using (var writer = new StreamWriter(System.IO.Path.Combine(_dataFolder, "constraint.csv")))
            {
                var csv = new CsvWriter(writer, CultureInfo.InvariantCulture, false);

                csv.WriteField("subjectgroup1");
                csv.WriteField("subjectgroup2");
                csv.WriteField("action");
                csv.NextRecord();
                foreach (DataRow row in _subjectGroupConstraintBLL.GetSubjectGroupConstraints().Rows)
                {
                    // Constraint groups are translated through subjCodes, so each one must have
                    // been written to subjectgroup.csv or the lookup throws; action D maps to
                    // Different and any other value to Same.
                    csv.WriteField(subjCodes[row["Subject_Group_Code_1"].ToString()]);
                    csv.WriteField(subjCodes[row["Subject_Group_Code_2"].ToString()]);
                    csv.WriteField((row["Action"].ToString() == "D" ? "Different" : "Same"));
                    csv.NextRecord();
                }
            }

            using (var writer = new StreamWriter(System.IO.Path.Combine(_dataFolder, "fixed.csv")))
            {
                var csv = new CsvWriter(writer, CultureInfo.InvariantCulture, false);

                csv.WriteField("subjectgroup");
                csv.WriteField("timeblock");
                csv.NextRecord();
                foreach (var row in fixedAssignment)
                {
                    // Fixed assignments use the same translated group names, with the block code
                    // unchanged.
                    csv.WriteField(subjCodes[row.SubjectGroupCode]);
                    csv.WriteField(row.BlockCode);
                    csv.NextRecord();
                }
            }

            // The solver is created only after all five files have been closed by their using
            // blocks.
            CreateSolver(this._dataFolder);
        }

        public Dictionary<string, string> GenerateNextSolution()
        {
            string resultFile = this._dataFolder + @"\design.csv";
            // The previous design.csv is removed first, so an old solution is never read as a new
            // one.
            File.Delete(resultFile);
            int res = GenNextSolution();
            if (res == 0)
            { // unsat
                return null;
            }

            // A non-zero return with no design file is also treated as no solution.
            if (!File.Exists(resultFile))
            {
                return null;
            }

            Dictionary<string, string> solutions = new Dictionary<string, string>();
            string[] data = File.ReadAllLines(resultFile);

            // The first line is a header; each later line is split on plain commas, with column 1
            // holding the block and column 2 the subject group.
            for (int i = 1; i < data.Length; i++)
            {
                string[] row = data[i].Split(',');
                string blockCode = row[1];
                string subjectGroupCode = row[2];
                // Restores the suffix dropped in PrepareSolver: PHY becomes PHY_1, while PHY_2 is
                // kept as is.
                if (!subjectGroupCode.Contains("_"))
                {
                    subjectGroupCode += "_1";
                }
                solutions[subjectGroupCode] = blockCode;
            }
            return solutions;
        }

        public void FreeSolverMemory()
        {
            // Errors from the native release are swallowed so that the temp folder is still
            // deleted.
            try
            {
                DeleteSolver();
            }
            catch (Exception)
            {
                // ignored
            }
            Directory.Delete(this._dataFolder, true);
        }

        private string CreateUniqueTempDirectory()
        {
            string randomlyNamedTempDir = Path.GetFullPath(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            Directory.CreateDirectory(randomlyNamedTempDir);
            return randomlyNamedTempDir;
        }

        /// <summary>
        /// create block
        /// </summary>
        public void CreateBlocks()
        {
        }

        /// <summary>
        /// Add a block
        /// </summary>
        /// <param name="blockModel">block model</param>
        public void CreateBlock(Block blockModel)
        {
            //if not contain the block
            if (!_block.ContainsKey(blockModel.BlockCode))
            {
                // A new block is registered in three collections at once: the block itself, a null
                // group list that assigSubjectGroup fills on first use, and a repel index of zero.
                // A code that is already present is ignored.
                _block.Add(blockModel.BlockCode, blockModel);

                //default set subject list to null
                _subjectGroupList.Add(blockModel.BlockCode, null);

                //set default repelindex to 0
                _blockRepelIndex.Add(blockModel.BlockCode, 0);
            }
        }
        private string getMinRepelIndexSubjectByBlock(Block block)
        {
            return string.Empty;
        }
        private string getMaxRepelIndexSubjectExceptBlock(Block block)
        {
            return string.Empty;
        }
        private string getMaxRepelSubject()
        {
            return string.Empty;
        }

        /// <summary>
        /// Generate block arrangement
        /// </summary>
        public void Generate()
        {
            SetupPreSetSubjectGroup();
            SetupSubjectConstraint();

            // get repel idx
            string selectSubject = getMaxRepelSubject();

            assigSubjectGroupIntoBlock(selectSubject);
        }

        private void assigSubjectGroupIntoBlock(string subjectCode)
        {
        }

        public void assignleftgroup()
        { }

        /// <summary>
        /// setup pre set subject group
        /// </summary>  
        public void SetupPreSetSubjectGroup()
        {
            //setup the constraint first
            SetupSubjectConstraint();

            //setup the split subject group
            SetupDividedSubjectGroup();
        }

        /// <summary>
        /// setup subject constraint
        /// </summary>
        public void SetupSubjectConstraint()
        {
            SetupDividedSubjectGroup();
        }

        /// <summary>
        /// setup divided subject group
        /// </summary>
        public void SetupDividedSubjectGroup()
        {
        }

        /// <summary>
        /// This function designed to add an subject group into block
        /// </summary>
        /// <param name="subjectGroupModel"></param>
        public void assigSubjectGroup(SubjectGroup subjectGroupModel)
        {
            // The group list of a new block is null, so a list is created before the first add.
            if (_subjectGroupList.ContainsKey(subjectGroupModel.BlockCode))
            {
                if (_subjectGroupList[subjectGroupModel.BlockCode] == null)
                {
                    _subjectGroupList[subjectGroupModel.BlockCode] = new SortedList<string, SubjectGroup>();
                }
                // SortedList.Add throws on a group code already in this block, and a group whose
                // block was never passed to CreateBlock is not stored.
                _subjectGroupList[subjectGroupModel.BlockCode].Add(subjectGroupModel.SubjectGroupCode, subjectGroupModel);
            }

            //setup subject constraint
            SetupSubjectConstraint();
        }
    }
}
