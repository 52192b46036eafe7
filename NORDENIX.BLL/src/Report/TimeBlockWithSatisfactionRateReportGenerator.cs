/*
 * Produces the data for the "Time Blocks with Satisfaction Rate" report: one source of
 * per-priority satisfaction rows with totals, one source of per-subject-group and per-block seat
 * rows, and a DataFileName parameter. Both row sets are C# iterators, so their queries run only
 * when the report enumerates them, and they run again on every enumeration. Satisfaction is worked
 * out by matching each student's allocated subject groups against that student's chosen options,
 * single or combined. Each allocated subject can satisfy at most one option.
 */
using Microsoft.Reporting.WinForms;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.BLL.StudentOptions;
using NORDENIX.BLL.SubjectAllocation;
using NORDENIX.MODEL.Preference;
using NORDENIX.MODEL.Preparation;
using System.Data;

namespace NORDENIX.BLL.Report
{
    public class TimeBlockWithSatisfactionRateReportGenerator : IReportGenerator
    {
        private StudentParticularBLL _studentParticularBLL;
        private StudentSelectedOptionBLL _studentSelectedOptionBLL;
        private StudentSelectedCombineOptionBLL _studentSelectedCombineOptionBLL;
        private CombineOptionBLL _combineOptionBLL;
        private CombineOptionTreeBLL _combineOptionTreeBLL;
        private OfferOptionBLL _offerOptionBLL;
        private StudentAllocationResultBLL _studentAllocationResultBLL;
        private SubjectGroupBLL _subjectGroupBLL;
        private ApplicationSettingBLL _applicationSettingBLL;
        /// <summary>
        /// This holds the two data sources. It is filled on the first DataSources access and reused
        /// after that.
        /// </summary>
        private List<ReportDataSource> _reportDataSource;

        public string ReportName { get { return "Time Blocks with Satisfaction Rate"; } }

        public string ReportPath { get { return "TimeBlocksWithSatisfactionRate"; } }
        /// <summary>
        /// The report takes no filters, so SetFilter ignores what it is given.
        /// </summary>
        public bool RequiredFiltering => false;
        public void SetFilter(IDictionary<string, string> filters) { }

        public IEnumerable<ReportDataSource> DataSources { get { return GenerateDataSources(); } }

        public IEnumerable<ReportParameter> ReportParameters { get { return GenerateReportParameters(); } }

        public TimeBlockWithSatisfactionRateReportGenerator()
        {
            _studentParticularBLL = new StudentParticularBLL();
            _studentSelectedOptionBLL = new StudentSelectedOptionBLL();
            _studentSelectedOptionBLL = new StudentSelectedOptionBLL();
            _studentSelectedCombineOptionBLL = new StudentSelectedCombineOptionBLL();
            _combineOptionBLL = new CombineOptionBLL();
            _combineOptionTreeBLL = new CombineOptionTreeBLL();
            _offerOptionBLL = new OfferOptionBLL();
            _studentAllocationResultBLL = new StudentAllocationResultBLL();
            _subjectGroupBLL = new SubjectGroupBLL();
            _applicationSettingBLL = new ApplicationSettingBLL();
            _reportDataSource = new List<ReportDataSource>();
        }

        private IEnumerable<ReportDataSource> GenerateDataSources()
        {
            // The list is filled only while empty, so repeated DataSources reads return the same
            // two sources.
            if (_reportDataSource.Count == 0)
            {
                // ReportViewer binds a data source by name, so these names must match the dataset
                // names in the report definition.
                _reportDataSource.Add(new ReportDataSource("NORDENIX_UI_Report_SatisfactionRate", GetSatisfactionRates()));
                _reportDataSource.Add(new ReportDataSource("NORDENIX_UI_Report_TimeBlock", GetTimeBlocks()));
            }
            return _reportDataSource;
        }

        private IEnumerable<ReportParameter> GenerateReportParameters()
        {
            // Only the file name of the current main database path is passed, not the directory.
            yield return new ReportParameter("DataFileName", Path.GetFileName(BaseBLL.CurrentMainDataBasePath));
        }

        /// <summary>
        /// For each subject group this yields a row whose third field holds a label rather than a
        /// code, for example "Math A" with 28 allocated and capacity 30 gives "Math A (28/30)".
        /// </summary>
        public IEnumerable<TimeBlock> GetTimeBlocks()
        {
            DataTable subjectGroupDataTable = _subjectGroupBLL.GetSubjectGroups();
            Dictionary<string, int> totalAllocatedSeats = new Dictionary<string, int>();

            foreach (DataRow subjectGroupDataRow in subjectGroupDataTable.Rows)
            {
                int allocatedSeat = _studentAllocationResultBLL.GetStudentCountBySubjectGroupCode(subjectGroupDataRow["Subject_Group_Code"].ToString()!);
                string blockCode = subjectGroupDataRow["Block_Code"].ToString()!;

                yield return new TimeBlock(subjectGroupDataRow["Description"].ToString()!, blockCode, subjectGroupDataRow["Description"].ToString()! + " (" + allocatedSeat.ToString() + "/" + subjectGroupDataRow["Class_Capacity"].ToString() + ")");

                // Seats are summed per block code for the summary rows that follow.
                if (!totalAllocatedSeats.ContainsKey(blockCode))
                    totalAllocatedSeats[blockCode] = 0;

                totalAllocatedSeats[blockCode] += allocatedSeat;
            }

            // After all group rows, one row per block gives total seats against the student count,
            // for example groups of 28 and 25 in a block with 120 students gives "53/120".
            foreach (String block in totalAllocatedSeats.Keys)
                yield return new TimeBlock("Allocated Seats/No. of Student", block, totalAllocatedSeats[block].ToString() + "/" + _studentParticularBLL.SortedList.Count.ToString());
        }

        public IEnumerable<SatisfactionRate> GetSatisfactionRates()
        {
            AllocationAlgorithmRunner allocationAlgorithmRunner = _studentAllocationResultBLL.GetAllocationAlgorithmRunner();
            // Allocation results are loaded into the runner before its overall rate and rating are
            // read at the end.
            allocationAlgorithmRunner.LoadAllocationResults(true);

            SortedList<int, int> assignSuccessCount = new SortedList<int, int>();
            SortedList<int, int> assignFailedCount = new SortedList<int, int>();
            int totalSubjectAssigned = 0;
            int totalNumberOfUnit = 0;
            int totalPriority = 0;

            List<string> allocatedElectiveSubjectCodes;
            HashSet<string> allocatedSubjGrpCodes;

            foreach (StudentParticular studentParticular in _studentParticularBLL.SortedList.Values)
            {
                totalNumberOfUnit += studentParticular.NumberOfUnit;
                allocatedElectiveSubjectCodes = new List<string>();
                // The allocated elective subject codes are kept as a list, so each allocated group
                // adds one entry even when two groups share a subject.
                foreach (string subjectGroupCode in _studentAllocationResultBLL.GetSubjectGroupCodesByStudent(studentParticular.StudentNumber))
                    allocatedElectiveSubjectCodes.Add(_subjectGroupBLL.SortedList[subjectGroupCode].ElectiveSubjectCode);
                totalSubjectAssigned += allocatedElectiveSubjectCodes.Count;

                // This set holds the elective subject codes already credited to an earlier option
                // of this student, which stops one allocated subject from satisfying two options.
                allocatedSubjGrpCodes = new HashSet<string>();
                foreach (StudentSelectedOption studentSelectedOption in _studentSelectedOptionBLL.DictionaryInStudentOrderByPriority[studentParticular.StudentNumber])
                {
                    totalPriority++;
                    OfferOption offerOption = _offerOptionBLL.SortedListInOptionCode[studentSelectedOption.OptionCode];
                    bool isAssigned = false;
                    // A single-subject option is satisfied when its subject was allocated and no
                    // earlier option has claimed it.
                    if (offerOption.Type == OfferOptionType.S)
                    {
                        if (!allocatedSubjGrpCodes.Contains(offerOption.ElectiveSubjectCode) && allocatedElectiveSubjectCodes.Contains(offerOption.ElectiveSubjectCode))
                        {
                            isAssigned = true;
                            allocatedSubjGrpCodes.Add(offerOption.ElectiveSubjectCode);
                        }
                    }
                    else if (offerOption.Type == OfferOptionType.C)
                    {
                        // The alternatives of a combined option are tried in turn. The first whose
                        // subjects are all allocated and unclaimed wins and claims every one of
                        // them; with no alternatives, isAssigned stays false.
                        foreach (StudentSelectedCombineOption studentSelectedCombineOption in _studentSelectedCombineOptionBLL.DictionaryInSelectedOptionOrderByPriority[studentSelectedOption.SelectedOptionID])
                        {
                            isAssigned = true;
                            foreach (string electiveSubjectCode in _combineOptionTreeBLL.DictionaryInCombineOption[studentSelectedCombineOption.CombineOptionCode])
                            {
                                if (allocatedSubjGrpCodes.Contains(electiveSubjectCode) || !allocatedElectiveSubjectCodes.Contains(electiveSubjectCode))
                                {
                                    isAssigned = false;
                                    break;
                                }
                            }
                            if (isAssigned)
                            {
                                foreach (string electiveSubjectCode in _combineOptionTreeBLL.DictionaryInCombineOption[studentSelectedCombineOption.CombineOptionCode])
                                    allocatedSubjGrpCodes.Add(electiveSubjectCode);
                                break;
                            }
                        }
                    }

                    //count
                    if (!assignSuccessCount.ContainsKey(studentSelectedOption.Prioritize))
                        assignSuccessCount[studentSelectedOption.Prioritize] = 0;
                    if (!assignFailedCount.ContainsKey(studentSelectedOption.Prioritize))
                        assignFailedCount[studentSelectedOption.Prioritize] = 0;


                    if (isAssigned)
                    {
                        assignSuccessCount[studentSelectedOption.Prioritize]++;
                    }
                    else
                    {
                        assignFailedCount[studentSelectedOption.Prioritize]++;
                    }
                }
            }

            // SortedList keys come out in ascending priority, and each rate is successes over all
            // attempts: 3 of 4 gives "75.00%".
            foreach (int preference in assignSuccessCount.Keys)
            {
                int successNumber = assignSuccessCount[preference];
                int failedNumber = assignFailedCount[preference];
                string percentage = "0";
                if (successNumber + failedNumber > 0)
                {
                    decimal percentageDecimal = decimal.Divide(successNumber, successNumber + failedNumber);
                    percentage = percentageDecimal.ToString("0.00%");
                }
                yield return new SatisfactionRate(preference.ToString(), successNumber.ToString(), failedNumber.ToString(), percentage);
            }

            // The total rows put their figure in the Assigned column and leave the rest blank.
            yield return new SatisfactionRate("Number of Subjects / Modules Allocated", totalSubjectAssigned.ToString(), "", "");
            yield return new SatisfactionRate("Number of Student Options of the Top Priorities", totalNumberOfUnit.ToString(), "", "");
            yield return new SatisfactionRate("Number of Subject Options Inputted", totalPriority.ToString(), "", "");

            // This row is skipped when students have no units, which avoids a division by zero;
            // for example 45 subjects over 50 units gives "90.00%".
            if (totalNumberOfUnit > 0)
            {
                decimal totalPercentage = decimal.Divide(totalSubjectAssigned, totalNumberOfUnit);
                yield return new SatisfactionRate("Overall Allocation Rate", totalPercentage.ToString("0.00%"), "", "");
            }

            decimal overallSatisfactionRate = allocationAlgorithmRunner.GetOverallSatisfactionRate();
            // The "0.00%" format multiplies by 100, so the runner's rate is a fraction here.
            yield return new SatisfactionRate("Average Satisfaction Rate (Top Priorities)", overallSatisfactionRate.ToString("0.00%"), "", "");
            decimal overalRating = allocationAlgorithmRunner.GetOverallRating();
            // The "%" is appended as text with no scaling, so a rating of 85.3 prints as "85.30%".
            yield return new SatisfactionRate("Average Satisfaction Rate (All Options)", overalRating.ToString("0.00") + "%", "", "");
        }

        /// <summary>
        /// A read-only report row; the third constructor argument is stored as SubjectGroupCode.
        /// </summary>
        public class TimeBlock
        {
            private string _subject;
            private string _block;
            private string _subjectGroupCode;

            public TimeBlock(string subject, string block, string subjectGroupCode)
            {
                _subject = subject;
                _block = block;
                _subjectGroupCode = subjectGroupCode;
            }
            public string Subject { get { return _subject; } }
            public string Block { get { return _block; } }
            public string SubjectGroupCode { get { return _subjectGroupCode; } }
        }

        /// <summary>
        /// Every column is a string, so the total rows can leave columns empty.
        /// </summary>
        public class SatisfactionRate
        {
            private string _preference;
            private string _assigned;
            private string _notAssigned;
            private string _percentage;

            public SatisfactionRate(string preference, string assigned, string notAssigned, string percentage)
            {
                _preference = preference;
                _assigned = assigned;
                _notAssigned = notAssigned;
                _percentage = percentage;
            }

            public string Preference { get { return _preference; } }
            public string Assigned { get { return _assigned; } }
            public string NotAssigned { get { return _notAssigned; } }
            public string Percentage { get { return _percentage; } }
        }
    }
}
