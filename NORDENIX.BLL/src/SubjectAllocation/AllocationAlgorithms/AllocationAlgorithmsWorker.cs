/*
 * Allocates students to subject classes and records what happened. Run picks overall-ranking or
 * subject-ranking allocation, then may run full backtracking. On the subject-ranking path,
 * SubjectRankingAllocation makes repeated passes over the subjects. In each pass,
 * SelectStudentsToSubject hands each subject's ranked students to AllocateClassToStudent. That
 * method fills a spare unit, hands a conflict to TryReplaceConflictingSubjects, fills a missing
 * compulsory block through TryAllocateCompulsoryBlock, or withdraws a lower-ranked allocation, and
 * any subject that loses a student is queued. All steps edit the shared Student, Subject and Block
 * collections in place, and optional logging fills an in-memory table, CSV-style snapshot files
 * and system log entries.
 */
using NORDENIX.BLL.Common;
using NORDENIX.DAL.Common;
using NORDENIX.MODEL.Common;
using NORDENIX.MODEL.SubjectAllocation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using static NORDENIX.BLL.Main.ApplicationSettingBLL;

namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    public partial class AllocationAlgorithmsWorker
    {
        #region Attributes and properties
        /// <summary>
        /// Students whose allocations and choices the methods here read and change in place; only
        /// those with OnAllocationList set are offered seats by the subject-ranking passes.
        /// </summary>
        private StudentCollection studentCollection;
        public StudentCollection StudentCollection
        {
            get { return this.studentCollection; }
            set { studentCollection = value; }
        }
        /// <summary>
        /// Subjects to allocate; SubjectRankingAllocation orders them by class count, and
        /// TakeSnapShot adds one DataTable column per subject code, so codes must be distinct
        /// column names.
        /// </summary>
        private SubjectCollection subjectCollection;
        public SubjectCollection SubjectCollection
        {
            get { return this.subjectCollection; }
            set { subjectCollection = value; }
        }
        /// <summary>
        /// Blocks of the timetable; the number of compulsory blocks and of all blocks decides when
        /// a student is restricted and when the compulsory-block paths are tried.
        /// </summary>
        private BlockCollection blockCollection;
        public BlockCollection BlockCollection
        {
            get { return this.blockCollection; }
            set { blockCollection = value; }
        }

        private int _subjectSeq = 0;
        public int SubjectSeq
        {
            get { return _subjectSeq; }
            set { _subjectSeq = value; }
        }

        private int _totalAllocation = 0;
        public int TotalAllcoation
        {
            get { return _totalAllocation; }
            set { _totalAllocation = value; }
        }

        private int _currentAllocation = 0;
        public int CurrentAllocation
        {
            get { return _currentAllocation; }
            set { _currentAllocation = value; }
        }

        private int _cycleCount = 0;
        public int CycleCount
        {
            get { return _cycleCount; }
            set { _cycleCount = value; }
        }

        /// <summary>
        /// Defaults to true. When false, the Log* helpers add no rows and SaveFormattedLog and
        /// SaveFormattedSnapShot write no file; LogMsg depends on debugLog and fileLog instead.
        /// </summary>
        private bool logging = true;
        public bool Logging
        {
            get { return this.logging; }
            set { logging = value; }
        }
        /// <summary>
        /// Created on first access with nine untyped columns, which DataTable makes string columns;
        /// the formatter casts every cell to string, so each row sets every column, as every Log*
        /// helper does.
        /// </summary>
        private DataTable logDatatable = null;
        private DataTable LogDataTable
        {
            get
            {
                if (logDatatable == null)
                {
                    logDatatable = new DataTable("Log");
                    logDatatable.Columns.Add("Time");
                    logDatatable.Columns.Add("Event");
                    logDatatable.Columns.Add("Student");
                    logDatatable.Columns.Add("StudName");
                    logDatatable.Columns.Add("StudClass");
                    logDatatable.Columns.Add("Choice");
                    logDatatable.Columns.Add("Withdraw");
                    logDatatable.Columns.Add("FineTuning1");
                    logDatatable.Columns.Add("FineTuning2");
                }
                return logDatatable;
            }
        }

        /// <summary>
        /// Set once by the constructor; Run reads it to choose overall-ranking or subject-ranking
        /// allocation.
        /// </summary>
        private AllocationMethodType _allocationMethod;

        private int twoPassAllocationLoopingThreshold = 7;
        public int TwoPassAllocationLoopingThreshold
        {
            get { return twoPassAllocationLoopingThreshold; }
            set { twoPassAllocationLoopingThreshold = value; }
        }
        private int fineTuningLoopingThreshold = 10;
        public int FineTuningLoopingThreshold
        {
            get { return fineTuningLoopingThreshold; }
            set { fineTuningLoopingThreshold = value; }
        }

        /// <summary>
        /// Joins the padded columns in both formatted outputs, so the files are comma-separated yet
        /// stay aligned when read as plain text.
        /// </summary>
        public string Separator
        {
            get { return ","; }
        }
        #endregion

        #region Constructor
        public AllocationAlgorithmsWorker(AllocationMethodType _allocationMethod)
        {
            this._allocationMethod = _allocationMethod;
        }
        #endregion

        #region Algorithms' logs

        /// <summary>
        /// Each Log* helper appends one row only when Logging is on, stamping the time to the
        /// millisecond; the earmark and allocation helpers differ only in the Event text and leave
        /// the Withdraw and fine-tuning columns empty.
        /// </summary>
        private void LogEarmarkSuccess(Student student, Choice choice)
        {
            if (Logging)
            {
                DataRow dr = LogDataTable.NewRow();
                dr["Time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff");
                dr["Event"] = "Earmark Success";
                dr["Student"] = student.Number;
                dr["StudName"] = student.Name;
                dr["StudClass"] = student.Class;
                dr["Choice"] = choice.ToString();
                dr["Withdraw"] = "";
                dr["FineTuning1"] = "";
                dr["FineTuning2"] = "";
                LogDataTable.Rows.Add(dr);
            }
        }
        private void LogEarmarkFailed(Student student, Choice choice)
        {
            if (Logging)
            {
                DataRow dr = LogDataTable.NewRow();
                dr["Time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff");
                dr["Event"] = "Earmark failed";
                dr["Student"] = student.Number;
                dr["StudName"] = student.Name;
                dr["StudClass"] = student.Class;
                dr["Choice"] = choice.ToString();
                dr["Withdraw"] = "";
                dr["FineTuning1"] = "";
                dr["FineTuning2"] = "";
                LogDataTable.Rows.Add(dr);
            }
        }
        private void LogAllocationSuccess(Student student, Choice choice)
        {
            if (Logging)
            {
                DataRow dr = LogDataTable.NewRow();
                dr["Time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff");
                dr["Event"] = "Allocation Success";
                dr["Student"] = student.Number;
                dr["StudName"] = student.Name;
                dr["StudClass"] = student.Class;
                dr["Choice"] = choice.ToString();
                dr["Withdraw"] = "";
                dr["FineTuning1"] = "";
                dr["FineTuning2"] = "";
                LogDataTable.Rows.Add(dr);
            }
        }
        /// <summary>
        /// The reason is put in parentheses after the event name, e.g. reason "full" gives
        /// "Allocation Failed (full)".
        /// </summary>
        private void LogAllocationFailed(Student student, Choice choice, string reason)
        {
            if (Logging)
            {
                DataRow dr = LogDataTable.NewRow();
                dr["Time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff");
                dr["Event"] = "Allocation Failed (" + reason + ")";
                dr["Student"] = student.Number;
                dr["StudName"] = student.Name;
                dr["StudClass"] = student.Class;
                dr["Choice"] = choice.ToString();
                dr["Withdraw"] = "";
                dr["FineTuning1"] = "";
                dr["FineTuning2"] = "";
                LogDataTable.Rows.Add(dr);
            }
        }
        /// <summary>
        /// Used for fine-tuning steps: allocMsg goes into the Choice column and withdrawMsg into
        /// the Withdraw column, both empty by default.
        /// </summary>
        private void LogFineTuningResults(Student student, string evt, string allocMsg = "", string withdrawMsg = "")
        {
            if (Logging)
            {
                DataRow dr = LogDataTable.NewRow();
                dr["Time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff");
                dr["Event"] = evt;
                dr["Student"] = student.Number;
                dr["StudName"] = student.Name;
                dr["StudClass"] = student.Class;
                dr["Choice"] = allocMsg;
                dr["Withdraw"] = withdrawMsg;
                dr["FineTuning1"] = "";
                dr["FineTuning2"] = "";
                LogDataTable.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Writes LogDataTable as an aligned text table: each column is padded to the longest of
        /// its header and cells, columns are joined by Separator, and the writer is flushed but not
        /// closed.
        /// </summary>
        public void FormatLogDataTable(TextWriter textWriter)
        {
            DataColumn dcTime     = LogDataTable.Columns["Time"];
            DataColumn dcEvent    = LogDataTable.Columns["Event"];
            DataColumn dcStudent  = LogDataTable.Columns["Student"];
            DataColumn dcStudname = LogDataTable.Columns["StudName"];
            DataColumn dcStudclass = LogDataTable.Columns["StudClass"];
            DataColumn dcChoice = LogDataTable.Columns["Choice"];
            DataColumn dcWithdraw = LogDataTable.Columns["Withdraw"];
            DataColumn dcFineTuning1 = LogDataTable.Columns["FineTuning1"];
            DataColumn dcFineTuning2 = LogDataTable.Columns["FineTuning2"];

            // Each width starts at the header length and grows to the longest cell; Time ends at
            // least 23 wide, the length of the timestamp format the Log* helpers use.
            int maxTime = dcTime.ColumnName.Length;
            foreach (DataRow r1 in LogDataTable.Rows)
                maxTime = Math.Max(maxTime, ((string)r1[dcTime]).Length);
            int maxEvent = dcEvent.ColumnName.Length;
            foreach (DataRow r1 in LogDataTable.Rows)
                maxEvent = Math.Max(maxEvent, ((string)r1[dcEvent]).Length);
            int maxStudent = dcStudent.ColumnName.Length;
            foreach (DataRow r1 in LogDataTable.Rows)
                maxStudent = Math.Max(maxStudent, ((string)r1[dcStudent]).Length);
            int maxStudname = dcStudname.ColumnName.Length;
            foreach (DataRow r1 in LogDataTable.Rows)
                maxStudname = Math.Max(maxStudname, ((string)r1[dcStudname]).Length);
            int maxStudclass = dcStudclass.ColumnName.Length;
            foreach (DataRow r1 in LogDataTable.Rows)
                maxStudclass = Math.Max(maxStudclass, ((string)r1[dcStudclass]).Length);
            int maxChoice = dcChoice.ColumnName.Length;
            foreach (DataRow r1 in LogDataTable.Rows)
                maxChoice = Math.Max(maxChoice, ((string)r1[dcChoice]).Length);
            int maxWithdraw = dcWithdraw.ColumnName.Length;
            foreach (DataRow r1 in LogDataTable.Rows)
                maxWithdraw = Math.Max(maxWithdraw, ((string)r1[dcWithdraw]).Length);
            int maxFineTuning1 = dcFineTuning1.ColumnName.Length;
            foreach (DataRow r1 in LogDataTable.Rows)
                maxFineTuning1 = Math.Max(maxFineTuning1, ((string)r1[dcFineTuning1]).Length);
            int maxFineTuning2 = dcFineTuning2.ColumnName.Length;
            foreach (DataRow r1 in LogDataTable.Rows)
                maxFineTuning2 = Math.Max(maxFineTuning2, ((string)r1[dcFineTuning2]).Length);


            //write column names:
            textWriter.Write(dcTime.ColumnName.PadRight(maxTime));
            textWriter.Write(Separator);
            textWriter.Write(dcEvent.ColumnName.PadRight(maxEvent));
            textWriter.Write(Separator);
            textWriter.Write(dcStudent.ColumnName.PadRight(maxStudent));
            textWriter.Write(Separator);
            textWriter.Write(dcStudname.ColumnName.PadRight(maxStudname));
            textWriter.Write(Separator);
            textWriter.Write(dcStudclass.ColumnName.PadRight(maxStudclass));
            textWriter.Write(Separator);
            textWriter.Write(dcChoice.ColumnName.PadRight(maxChoice));
            textWriter.Write(Separator);
            textWriter.Write(dcWithdraw.ColumnName.PadRight(maxWithdraw));
            textWriter.Write(Separator);
            textWriter.Write(dcFineTuning1.ColumnName.PadRight(maxFineTuning1));
            textWriter.Write(Separator);
            textWriter.Write(dcFineTuning2.ColumnName.PadRight(maxFineTuning2));
            textWriter.WriteLine();

            //dump the data
            foreach (DataRow dr in LogDataTable.Rows)
            {
                // Rows are written in the order they were logged; PadRight only lengthens, so no
                // cell is cut.
                textWriter.Write(((string)dr[dcTime]).PadRight(maxTime));
                textWriter.Write(Separator);
                textWriter.Write(((string)dr[dcEvent]).PadRight(maxEvent));
                textWriter.Write(Separator);
                textWriter.Write(((string)dr[dcStudent]).PadRight(maxStudent));
                textWriter.Write(Separator);
                textWriter.Write(((string)dr[dcStudname]).PadRight(maxStudname));
                textWriter.Write(Separator);
                textWriter.Write(((string)dr[dcStudclass]).PadRight(maxStudclass));
                textWriter.Write(Separator);
                textWriter.Write(((string)dr[dcChoice]).PadRight(maxChoice));
                textWriter.Write(Separator);
                textWriter.Write(((string)dr[dcWithdraw]).PadRight(maxWithdraw));
                textWriter.Write(Separator);
                textWriter.Write(((string)dr[dcFineTuning1]).PadRight(maxFineTuning1));
                textWriter.Write(Separator);
                textWriter.Write(((string)dr[dcFineTuning2]).PadRight(maxFineTuning2));
                textWriter.WriteLine();
            }
            textWriter.Flush();
        }

        /// <summary>
        /// Creates or truncates the file at path and writes the whole log gathered so far, so
        /// repeated calls with one path leave the latest full log.
        /// </summary>
        public void SaveFormattedLog(string path)
        {
            if (Logging)
                using (StreamWriter writer = new StreamWriter(new FileStream(path, FileMode.Create)))
                    FormatLogDataTable(writer);
        }

        /// <summary>
        /// Builds a grid with one row per student in allocation order and one column per subject
        /// code, describing the student's standing in each subject from their choices.
        /// </summary>
        private DataTable TakeSnapShot()
        {
            DataTable dataTable = new DataTable("Student");
            DataColumn colNumber = dataTable.Columns.Add("Number");
            foreach (Subject curSubj in this.SubjectCollection)
            {
                dataTable.Columns.Add(curSubj.Code);
            }
            foreach (Student student in this.StudentCollection.OrderByAllocationOrder)
            {
                DataRow dr = dataTable.NewRow();
                dr[colNumber] = student.Number;
                foreach (Subject curSubj in this.SubjectCollection)
                {
                    Choice curChoice = null;
                    bool earmarked = false;
                    bool allocated = false;
                    // Choices are scanned by priority, so the first choice naming the subject sets
                    // the priority shown, while earmarked and allocated are set if any choice
                    // naming it has them.
                    foreach (Choice choice in student.ChoicesOrderByPrioriry)
                    {
                        if (choice.Subjects.Contains(curSubj))
                        {
                            if (curChoice == null)
                                curChoice = choice;
                            if (choice.Earmarked)
                                earmarked = true;
                            if (choice.Allocated)
                                allocated = true;
                        }
                    }
                    // No choice names this subject, so the cell stays empty.
                    if (curChoice == null)
                        dr[curSubj.Code] = "";
                    else
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(curChoice.Priority.ToString());
                        // The priority gets two characters on each side: priority 2 gives "<*2*>"
                        // when allocated and earmarked, "< 2 >" when only allocated, " *2* " when
                        // only earmarked and "  2  " otherwise.
                        if (allocated && earmarked)
                        {
                            sb.Insert(0, "<*").Append("*>");
                        }
                        else if (allocated)
                        {
                            sb.Insert(0, "< ").Append(" >");
                        }
                        else if (earmarked)
                        {
                            sb.Insert(0, " *").Append("* ");
                        }
                        else
                        {
                            sb.Insert(0, "  ").Append("  ");
                        }
                        dr[curSubj.Code] = sb.ToString();
                    }
                }
                dataTable.Rows.Add(dr);
            }
            return dataTable;
        }

        /// <summary>
        /// Writes a snapshot grid as text; Number gets its own width, all subject columns share one
        /// width so the grid lines up, and a Separator precedes each subject column.
        /// </summary>
        public void FormatSnapShot(DataTable dataTable, TextWriter textWriter)
        {
            DataColumn colNumber = dataTable.Columns["Number"];
            // Starts at 6, the length of the header text, and grows to the longest student number.
            int maxNumberLength = "Number".Length;
            foreach (DataRow dr in dataTable.Rows)
                maxNumberLength = Math.Max(maxNumberLength, ((string)dr[colNumber]).Length);
            // One shared width for all subject columns: the longest subject code or cell, e.g.
            // four-letter codes with cells like "< 2 >" give 5.
            int maxOtherColumnLength = 0;
            foreach (DataColumn column in dataTable.Columns)
                if (column != colNumber)
                    maxOtherColumnLength = Math.Max(maxOtherColumnLength, column.ColumnName.Length);
            foreach (DataRow dr in dataTable.Rows)
            {
                foreach (DataColumn column in dataTable.Columns)
                    if (column != colNumber)
                        maxOtherColumnLength = Math.Max(maxOtherColumnLength, ((string)dr[column]).Length);
            }

            //write column names:
            textWriter.Write(colNumber.ColumnName.PadRight(maxNumberLength));
            foreach (DataColumn column in dataTable.Columns)
                if (column != colNumber)
                    textWriter.Write(Separator + column.ColumnName.PadRight(maxOtherColumnLength));
            textWriter.WriteLine();

            //dump the data
            foreach (DataRow dr in dataTable.Rows)
            {
                textWriter.Write(((string)dr[colNumber]).PadRight(maxNumberLength));
                foreach (DataColumn column in dataTable.Columns)
                    if (column != colNumber)
                        textWriter.Write(Separator + ((string)dr[column]).PadRight(maxOtherColumnLength));
                textWriter.WriteLine();
            }
            textWriter.Flush();
        }

        /// <summary>
        /// Takes a fresh snapshot and writes it to path, replacing any file there; when Logging is
        /// off, neither the snapshot nor the file is made.
        /// </summary>
        public void SaveFormattedSnapShot(string path)
        {
            if (Logging)
                using (StreamWriter writer = new StreamWriter(new FileStream(path, FileMode.Create)))
                    FormatSnapShot(TakeSnapShot(), writer);
        }

        /// <summary>
        /// Stores one SystemLog entry through systemLogBLL when debugLog or fileLog is set. In
        /// debug mode with a pause event, it then blocks the allocation thread until another thread
        /// signals; an AutoResetEvent releases one wait per signal, so each debug message needs its
        /// own signal.
        /// </summary>
        private void LogMsg(AutoResetEvent allocationPauseEvent, SystemLogBLL systemLogBLL, bool debugLog, bool fileLog,
                            string _stepName, int _cycleCount, string _studentNumber = "", string _subjectGroupCode = "", int _priority = -1, int _subjectSeq = -1, string _results = "")
        {
            SystemLog systemLog = new SystemLog();

            if (debugLog || fileLog)
            {
                systemLog.StepName = _stepName;
                systemLog.Parameter = "";
                systemLog.LogTime = DateTime.Now;
                systemLog.AllocationCycle = _cycleCount;
                systemLog.StudentNumber = _studentNumber;
                systemLog.SubjectGroupCode = _subjectGroupCode;
                // _priority and _subjectSeq stay -1 for steps not tied to a particular choice.
                systemLog.SubjectOption = _priority;
                systemLog.SubjectSeq = _subjectSeq;
                systemLog.Result = _results;

                systemLogBLL.InsertSystemLog(systemLog);
            }

            if (debugLog && !(allocationPauseEvent == null))
                allocationPauseEvent.WaitOne();
        }
        #endregion

        #region Main Methods

        /// <summary>
        /// Runs the approach chosen by the constructor's method. Only when runBacktracking is set
        /// and distribution is UntilFirstSuccess does it report 99 with the "backtracking" state
        /// and run full backtracking on the result. The algorithm option reaches only the
        /// overall-ranking path.
        /// </summary>
        public void Run(IsStopping isStopping, AllocationAlgorithmOption algorithmOption, AllocationDistributionOption distributionOption, BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent, bool runBacktracking, SystemLogBLL systemLogBLL, bool debugLog, bool fileLog)
        {
            if (this._allocationMethod == AllocationMethodType.ByOverallRanking)
            {
                OverallRankingAllocation(isStopping, algorithmOption, distributionOption, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog);
            }
            else
            {
                SubjectRankingAllocation(isStopping, distributionOption, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog);
            }
            if (runBacktracking && (distributionOption == AllocationDistributionOption.UntilFirstSuccess))
            {
                backWorker.ReportProgress(99, "backtracking");
                RunFullBacktracking(isStopping, backWorker, allocationPauseEvent, systemLogBLL, debugLog, fileLog);
            }
        }

        #region Subject-based allocation
        /// <summary>
        /// Offers each subject's seats to its ranked students one subject at a time, and repeats
        /// whole passes while a pass displaces some student from a subject; progress goes to
        /// backWorker and ends at 100.
        /// </summary>
        public void SubjectRankingAllocation(IsStopping isStopping, AllocationDistributionOption distributionOption, BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent, SystemLogBLL systemLogBLL, bool debugLog, bool fileLog)
        {
            string path = "";
            // With Logging on, snapshots and the log go into a new folder beside the executing
            // assembly, named from the current time to ten-millionths of a second; otherwise path
            // stays empty and the save calls write nothing.
            if (Logging)
            {
                path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                path = Path.Combine(path, "Log" + DateTime.Now.ToString("yyyyMMddHHmmssfffffff"));
                Directory.CreateDirectory(path);
            }
            int subjectCount = SubjectCollection.OrderBySubjectSeq.Count();

            // Only numbers of students on the allocation list are offered seats; other students
            // keep what they hold.
            HashSet<string> studentList = new HashSet<string>();
            foreach (Student student in StudentCollection)
            {
                if (student.OnAllocationList)
                    studentList.Add(student.Number);
                // A student whose unit count is at most the number of compulsory blocks is
                // restricted before allocation, whether or not they are on the list.
                if (student.NumberOfUnit <= BlockCollection.CompulsoryBlocks.Count)
                    student.RestrictAllocation();
            }
            // With nobody to allocate, progress jumps to 100 and the subject passes are skipped.
            if (studentList.Count == 0)
            {
                backWorker.ReportProgress(100);
                return;
            }

            List<Subject> subjectList = new List<Subject>();

            // Subjects are ordered by number of classes, then by AllocationOrder, so a subject
            // with 1 class is served before one with 3; the Subject itself is compared only when
            // both numbers tie.
            List<(int, int, Subject)> byClassSize = new List<(int, int, Subject)>();
            foreach (Subject subject in SubjectCollection.OrderBySubjectSeq)
            {
                byClassSize.Add((subject.Classes.Count, subject.AllocationOrder, subject));
            }
            byClassSize.Sort();
            foreach ((int,int, Subject) a in byClassSize)
            {
                subjectList.Add(a.Item3);
            }
            // Subjects off the allocation list get each class's capacity set to its current
            // allocation count, e.g. capacity 25 with 18 allocations becomes 18, leaving no spare
            // capacity.
            foreach (Subject subject in SubjectCollection.OrderBySubjectSeq)
            {
                if (!subject.OnAllocationList)
                {
                    foreach (Class @class in subject.Classes)
                    {
                        @class.Capacity = @class.Allocations.Count;
                    }
                }
            }

            Dictionary<string, decimal> destinationPerClassesInc = new Dictionary<string, decimal>();
            int nIteration = 1;
            while (true)
            {
                // Each pass calls ResetLastAllocatOrder on every subject before
                // SelectStudentsToSubject compares ranks against LastAllocatOrder.
                foreach (Subject subject in subjectList)
                {
                    subject.ResetLastAllocatOrder();
                }
                int nIterationArg = 0;
                bool success = false;

                // NumberOfLoop only scales the progress figure; it does not limit the number of
                // passes.
                int NumberOfLoop = 5;
                success = false;

                nIterationArg = 0;
                success = false;
                // nIterationArg counts subjects within this pass and restarts at 0 each pass; it
                // labels the log steps and snapshot files.
                foreach (Subject curSubj in subjectList)
                {

                    LogMsg(allocationPauseEvent, systemLogBLL, debugLog, fileLog, "Iteration " + Convert.ToString(nIterationArg) + " Begins",
                        nIterationArg);

                    // The pass counts as productive if any subject reports that some student gave
                    // up an allocation onto a queue.
                    if (SelectStudentsToSubject(curSubj, studentList, distributionOption, isStopping, backWorker,
                                                                        allocationPauseEvent, nIterationArg,
                                                                        systemLogBLL, debugLog, fileLog))
                        success = true;

                    // Snapshot files are named by position in the pass, so a later pass overwrites
                    // the earlier files; Log.csv is rewritten whole each time.
                    SaveFormattedSnapShot(Path.Combine(path, "AfterIteration" + nIterationArg.ToString() + ".csv"));
                    SaveFormattedLog(Path.Combine(path, "Log.csv"));

                    LogMsg(allocationPauseEvent, systemLogBLL, debugLog, fileLog, "Iteration " + Convert.ToString(nIterationArg) + " Ends",
                        nIterationArg);

                    nIterationArg++;
                    // A stop request is checked after each subject and ends the pass early; the
                    // check below then ends the outer loop too.
                    if (isStopping.Invoke())
                        break;
                }

                // Progress is (pass + 1) × 20 capped at 99: pass 1 reports 40, pass 2 reports 60,
                // and pass 4 and later report 99.
                backWorker.ReportProgress(Math.Min(99, (int)((nIteration + 1) * 100.0 / NumberOfLoop)));

                // The outer loop repeats until one full pass over every subject leaves nothing
                // newly queued, and it also ends after a stop request.
                if (success is false || isStopping.Invoke())
                    break;

                nIteration++;
            }

            backWorker.ReportProgress(100);
        }



        /// <summary>
        /// Walks curSubj's students in allocation order and tries to give each listed student a
        /// class, until capacity is reached. Returns true when any attempt queued a subject,
        /// meaning an earlier allocation was given up. The LastAllocatOrder watermark stays on the
        /// subject between calls within a pass.
        /// </summary>
        public bool SelectStudentsToSubject(Subject curSubj, HashSet<string> studentList,
                                AllocationDistributionOption distributionOption, IsStopping isStopping, BackgroundWorker backWorker, AutoResetEvent allocationPauseEvent, int nIteration,
                                SystemLogBLL systemLogBLL, bool debugLog, bool fileLog)
        {
            // A subject without classes has nothing to offer.
            if (curSubj.Classes.Count == 0)
                return false;

            // Bundles the run options so the nested helpers can log and fine-tune without passing
            // each option separately.
            LogArgs lg = new LogArgs();

            lg.distributionOption = distributionOption;
            lg.isStopping = isStopping;
            lg.allocationPauseEvent = allocationPauseEvent;
            lg.nIteration = nIteration;
            lg.systemLogBLL = systemLogBLL;
            lg.debugLog = debugLog;
            lg.fileLog = fileLog;
            lg.backWorker = backWorker;

            bool success = false;
            int allocated = 0;
            LogMsg(allocationPauseEvent, systemLogBLL, debugLog, fileLog, "Allocate " + curSubj.Code + " Begins",
                        nIteration, "", curSubj.Code);

            foreach (KeyValuePair<AllocationOrder, (Student, Choice)> kvp in curSubj.StudentsInAllocationOrder)
            {
                // allocated counts students in this call whose queue held curSubj; the walk stops
                // once seated students plus that count equal total capacity, e.g. capacity 30 with
                // 28 seated and 2 counted here.
                if (curSubj.TotalCapacity == curSubj.SeatedStudentCount + allocated)
                    break;

                // A fresh queue per student, so success and allocated reflect only this student's
                // attempt.
                Queue<Subject> subjQueue = new Queue<Subject>();
                // Only keys at or past the watermark are handled, and the watermark moves to each
                // handled key; entries ranked below the last handled one are skipped.
                if (kvp.Key >= curSubj.LastAllocatOrder)
                {
                    curSubj.LastAllocatOrder = kvp.Key;
                    (Student student, Choice choice) = kvp.Value;

                    // The watermark has already moved past this entry, so an unlisted student's
                    // entry is not revisited in this pass.
                    if (!studentList.Contains(student.Number))
                        continue;

                    AllocateClassToStudent(student, curSubj, choice, subjQueue, lg);

                    if (subjQueue.Count > 0)
                        success = true;

                    if (subjQueue.Contains(curSubj))
                        allocated++;
                }
            }
            LogMsg(allocationPauseEvent, systemLogBLL, debugLog, fileLog, "Allocate " + curSubj.Code + " Ends",
                        nIteration, "", curSubj.Code);
            return success;
        }

        /// <summary>
        /// Tries to give student a class of curSubj for the choice. It stops when no class has a
        /// seat or the subject is held, gates a student holding nothing through
        /// ShouldAcceptSubject, and hands a conflict to TryReplaceConflictingSubjects. Otherwise it
        /// tries to fill a missing compulsory block, then swaps out allocations whose Priority is
        /// at least curSubj's, or fills a spare unit. The subject of any allocation finally given
        /// up is enqueued on subjQueue.
        /// </summary>
        private void AllocateClassToStudent(Student student, Subject curSubj, Choice choice, Queue<Subject> subjQueue, LogArgs lg)
        {
            if (curSubj.GetClassWithSeatAvailable().Count() == 0)
            {
                return;
            }
            if (student.IsSubjectAllocated(curSubj))
            {
                return;
            }
            Allocation origConflicted = null;
            bool studentWithoutAllocation = true;
            Dictionary<Block, Allocation> blkAllocation = new Dictionary<Block, Allocation>();
            List<(Priority, Allocation)> allocationByPriority = new List<(Priority, Allocation)>();

            // Indexes allocations by block and collects (priority, allocation) pairs; an
            // allocation without a choice takes the priority of the choice found for its class, or
            // Priority.MinValue if there is none.
            foreach (Allocation allocation in student.Allocations)
            {
                blkAllocation[allocation.Class.Block] = allocation;
                if (allocation.Choice != null)
                {
                    allocationByPriority.Add((allocation.Choice.Priority, allocation));
                }
                else
                {
                    Choice cc = student.GetChoiceByClass(allocation.Class);
                    if (cc != null)
                        allocationByPriority.Add((cc.Priority, allocation));
                    else
                        allocationByPriority.Add((Priority.MinValue, allocation));
                }

                // If several allocations conflict with curSubj, the last one seen is kept.
                if (curSubj.IsConflictedWith(allocation.Class.Subject))
                    origConflicted = allocation;

                // Stays true only if no allocation is in a subject that has classes, which
                // includes a student with no allocations.
                if (allocation.Class.Subject.Classes.Count > 0)
                    studentWithoutAllocation = false;
            }
            if (studentWithoutAllocation)
            {
                if (!ShouldAcceptSubject(student, curSubj, choice, blkAllocation))
                    return;
            }

            // A conflict is handled entirely by TryReplaceConflictingSubjects, and none of the
            // steps below run.
            if (origConflicted != null)
            {
                TryReplaceConflictingSubjects(student, curSubj, choice, origConflicted, blkAllocation, subjQueue, lg);
                return;
            }

            //the student cannot be allocated with rejecting one of the most recent allocation, and the block (of the class) to be allocated to the student is compulsory...
            if (this.BlockCollection.CompulsoryBlocks.Count > 0)
            if (!student.RestrictToCompulsory)
            if (student.NumberOfUnit < this.BlockCollection.Count)
            if (student.Allocations.Count == student.NumberOfUnit)
            if (choice.HasCompulsoryBlock())
            {
                // The compulsory path runs only while some compulsory block is still free for the
                // student; if TryAllocateCompulsoryBlock fails, the general swap below is still
                // tried.
                bool hasUnsatisfiedCompulsoryBlock = false;
                foreach (Block block in this.BlockCollection.CompulsoryBlocks)
                    if (!student.IsBlockAllocated(block))
                        hasUnsatisfiedCompulsoryBlock = true;
                if (hasUnsatisfiedCompulsoryBlock)
                    if (TryAllocateCompulsoryBlock(student, curSubj, choice, blkAllocation, allocationByPriority, subjQueue, lg))
                        return;
            }

            // Sorting then reversing orders allocations by descending Priority value, so the
            // largest value is tried first; ties fall back on comparing the allocations.
            allocationByPriority.Sort();
            allocationByPriority.Reverse();
            List<Allocation> allocations = new List<Allocation>();
            foreach ((_, var alloc) in allocationByPriority)
                allocations.Add(alloc);

            bool success = false;
            Allocation latestAddedClass = null;

            foreach (Allocation allocationFromMostRecent in allocations)
            {
                // Fixed allocations are never withdrawn, and nothing is swapped unless the student
                // has a choice for curSubj.
                if (!allocationFromMostRecent.isFixed)
                    if (student.GetChoiceBySubject(curSubj) != null)
                    {
                        // Only allocations with their own choice and a Priority value at least
                        // that of curSubj's choice are candidates, e.g. with curSubj at 2,
                        // allocations at 2 or 3 are tried but one at 1 is kept.
                        if (allocationFromMostRecent.Choice is null)
                            continue;
                        if (allocationFromMostRecent.Choice.Priority < student.GetChoiceBySubject(curSubj).Priority) 
                            continue;

                        // Giving up a class in a compulsory block may leave that block empty; the
                        // flag permits this only when the student has fewer units than blocks and
                        // all units are used.
                        bool allowNotEnoughBlocks = false;
                        if (allocationFromMostRecent.Class.Block.IsCompulsory)
                            if (student.NumberOfUnit < this.BlockCollection.Count) 
                                if (student.Allocations.Count == student.NumberOfUnit) 
                                    allowNotEnoughBlocks = true;
                        // Withdrawing first frees a unit; on success the withdrawn allocation is
                        // remembered for requeueing and the loop stops.
                        student.Withdraw(allocationFromMostRecent.Choice);
                        if (TryAllocateSubjectGroup(student, curSubj, choice, subjQueue, lg, allowNotEnoughBlocks))
                        {
                            success = true;
                            latestAddedClass = allocationFromMostRecent;
                            break;
                        }
                        else
                        {
                            // On failure the withdrawn choice goes back into the same single class
                            // with its original SubjectSeq before the next candidate is tried.
                            student.Allocate(allocationFromMostRecent.Choice, new List<Class>() { allocationFromMostRecent.Class }, allocationFromMostRecent.SubjectSeq);
                        }
                    }
            }

            // With no swap made, a spare unit lets the subject be added outright; latestAddedClass
            // stays null, so nothing is enqueued.
            if (!success)
                if (student.Allocations.Count < student.NumberOfUnit)
                    if (TryAllocateSubjectGroup(student, curSubj, choice, subjQueue, lg, false))
                        success = true;

            if (success)
            {
                // After a swap, priorities are rebuilt from the current allocations to judge the
                // result.
                if (latestAddedClass != null)
                {
                    allocationByPriority.Clear();
                    foreach (Allocation allocation in student.Allocations)
                    {
                        if (allocation.Choice != null)
                        {
                            allocationByPriority.Add((allocation.Choice.Priority, allocation));
                        }
                        else
                        {
                            Choice cc = student.GetChoiceByClass(allocation.Class);
                            if (cc != null)
                                allocationByPriority.Add((cc.Priority, allocation));
                            else
                                allocationByPriority.Add((Priority.MinValue, allocation));
                        }
                    }
                    allocationByPriority.Sort();
                    allocationByPriority.Reverse();
                    allocations.Clear();
                    foreach ((_, var alloc) in allocationByPriority)
                        allocations.Add(alloc);

                    // The follow-up runs when the swap left the student short of units, or when
                    // the largest remaining Priority value exceeds the withdrawn one, e.g. 2
                    // withdrawn while 3 is still held.
                    if (student.Allocations.Count < student.NumberOfUnit
                        || allocations[0].Choice.Priority > latestAddedClass.Choice.Priority
                        ) //failed to allocate future choice, fine tune to get theformer subject
                    {
                        foreach (Allocation allocation in student.Allocations)
                        {

                        }
                        // When short of units, the withdrawn subject is re-added if possible; then
                        // nothing was lost and nothing is enqueued.
                        if (student.Allocations.Count < student.NumberOfUnit)
                        {
                            if (TryAllocateSubjectGroup(student, latestAddedClass.Class.Subject, latestAddedClass.Choice, subjQueue, lg, false))
                                latestAddedClass = null;
                        }
                        else
                        {

                            // Otherwise the allocation with the largest Priority value is given up
                            // and FineTuneX tries to bring back the withdrawn choice; on success
                            // the newly given-up allocation is requeued instead, on failure it is
                            // restored.
                            Allocation lowestPriorityAllocation = allocations[0];
                            student.Withdraw(lowestPriorityAllocation.Choice);
                            if (FineTuneX(student, latestAddedClass.Choice, lg.backWorker, lg.allocationPauseEvent, lg.systemLogBLL, lg.debugLog, lg.fileLog, true, lg.distributionOption))
                            {
                                latestAddedClass = lowestPriorityAllocation;
                            }
                            else
                            {
                                student.Allocate(lowestPriorityAllocation.Choice, new List<Class>() { lowestPriorityAllocation.Class }, lowestPriorityAllocation.SubjectSeq);
                            }
                        }
                    }
                }
            }
            // The subject that lost this student is queued once; SelectStudentsToSubject reads the
            // queue to detect displacement.
            if (latestAddedClass != null)
                if (!subjQueue.Contains(latestAddedClass.Class.Subject))
                    subjQueue.Enqueue(latestAddedClass.Class.Subject);

        }

        /// <summary>
        /// Frees a unit for a missing compulsory block by giving up one non-compulsory allocation,
        /// largest Priority value first, and reports whether curSubj's choice was then allocated.
        /// RestrictToCompulsory is set once candidates exist and cleared before the final return;
        /// meanwhile the compulsory branch in AllocateClassToStudent stays closed for this student.
        /// </summary>
        private bool TryAllocateCompulsoryBlock(Student student, Subject curSubj, Choice choice, Dictionary<Block, Allocation> blkAllocation, List<(Priority, Allocation)> allocationByPriority, Queue<Subject> subjQueue, LogArgs lg)
        {
            allocationByPriority.Sort();
            allocationByPriority.Reverse();
            List<Allocation> allocations = new List<Allocation>();

            // The caller's list is sorted in place, and the caller sorts it again afterwards;
            // classes in compulsory blocks are never offered up here.
            foreach ((_, var alloc) in allocationByPriority)
                if (!alloc.Class.Block.IsCompulsory)
                    allocations.Add(alloc);

            // Nothing outside compulsory blocks can be given up, so the caller goes on to its
            // general swap.
            if (allocations.Count == 0)
                return false;

            student.RestrictToCompulsory = true;

            bool success = false;
            Allocation latestAddedClass = null;

            // Unlike the general swap, no priority bound applies and allowNotEnoughBlocks is
            // always true; a failed attempt restores the withdrawn class with its SubjectSeq.
            foreach (Allocation allocationFromMostRecent in allocations)
            {
                if (!allocationFromMostRecent.isFixed)
                    if (student.GetChoiceBySubject(curSubj) != null)
                    {
                        student.Withdraw(allocationFromMostRecent.Choice);
                        if (TryAllocateSubjectGroup(student, curSubj, choice, subjQueue, lg, true))
                        {
                            success = true;
                            latestAddedClass = allocationFromMostRecent;
                            break;
                        }
                        else
                        {
                            student.Allocate(allocationFromMostRecent.Choice, new List<Class>() { allocationFromMostRecent.Class }, allocationFromMostRecent.SubjectSeq);
                        }
                    }
            }

            // As in AllocateClassToStudent, the subject of the given-up allocation is enqueued
            // once.
            if (latestAddedClass != null)
                if (!subjQueue.Contains(latestAddedClass.Class.Subject))
                    subjQueue.Enqueue(latestAddedClass.Class.Subject);

            student.RestrictToCompulsory = false;
            return success;
        }
        #endregion
        #endregion
    }
}
