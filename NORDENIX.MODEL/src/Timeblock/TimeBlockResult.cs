/*
 * Holds one stored time block result. It keeps an id, a name, algorithm and distribution choices
 * stored as numeric strings, compulsory block text, an optional satisfaction rate and rating, a
 * status, and a list of subject group to block assignments. The DataRow constructor first runs the
 * parameterless one for defaults and an empty list, then overwrites the scalar fields. Assignments
 * are not read from the row; they are added afterwards through AddAssignment, which stamps each
 * with the current Id. The Get methods turn the stored strings and numbers into enum values,
 * display text and two-decimal percentage strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace NORDENIX.MODEL.Timeblock
{
    /// <summary>
    /// Describe the result of time block assignment.
    /// </summary>
    public class TimeBlockResult : BaseModel
    {
        private int _id;
        private string _name;
        private string _algorithmChoice;
        private string _groupDistribution;
        private string _compulsoryBlock;
        private double? _satisfactionRate;
        private double? _rating;
        private List<TimeBlockAssignment> _assignments;
        private ResultStatus _status;

        /// <summary>
        /// Kept separately from Status: it is derived from Status only when loading from a DataRow,
        /// and setting Status later does not update it.
        /// </summary>
        private bool isConfirmed;

        /// <summary>
        /// The explicit numbers are the stored form: the DataRow constructor casts the parsed
        /// Status column to this enum, and a number outside 0 to 4 still casts, giving an unnamed
        /// value rather than an error.
        /// </summary>
        public enum ResultStatus { NotReady = 0, Calculating = 1, ReadyToDisplay = 2, MarkAsConfirmed = 3, Imported = 4 };

        public TimeBlockResult()
        {
            Name = "";
            // Algorithm and distribution are held as the numeric enum value written as a string,
            // which is the same form GetAlgorithmChoice and GetSubjectGroupDistribution parse
            // back.
            AlgorithmChoice = ((int)SubjectAllocation.AllocationAlgorithmOption.None).ToString();
            SubjectGroupDistribution = ((int)SubjectAllocation.AllocationDistributionOption.None).ToString();
            CompulsoryBlock = "";
            SatisfactionRate = null;
            Rating = null;
            Status = ResultStatus.NotReady;
            _assignments = new List<TimeBlockAssignment>();
        }
        /// <summary>
        /// Chaining to this() guarantees the assignment list exists, since no column here fills it.
        /// </summary>
        public TimeBlockResult(DataRow dr) : this()
        {
            Id = Convert.ToInt32(dr["Block_Result_ID"]);
            Name = dr["Block_Result_Name"].ToString();
            AlgorithmChoice = dr["Algorithm_Choice"].ToString();
            SubjectGroupDistribution = dr["Subject_Group_Distribution"].ToString();
            CompulsoryBlock = dr["Compulsory_Block"].ToString();
            // The cast unboxes the cell, so it succeeds only when the column holds a double;
            // DBNull is checked first and becomes null.
            SatisfactionRate = dr["Satisfaction_Rate"] is DBNull ? null : (double?)dr["Satisfaction_Rate"];
            Rating = dr["Rating"] is DBNull ? null : (double?)dr["Rating"];
            // Status goes through ToString and int.Parse, so a DBNull cell gives an empty string
            // and throws FormatException.
            Status = (ResultStatus)(int.Parse(dr["Status"].ToString()));
            IsConfirmed = Status == ResultStatus.MarkAsConfirmed;
        }

        /// <summary>
        /// Get/set Block_Result_ID for the entry.
        /// </summary>
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// Get/set Block_Result_Name for the entry.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Get/set Algorithm_Choice for the entry.
        /// </summary>
        public string AlgorithmChoice
        {
            get
            {
                return _algorithmChoice;
            }
            set
            {
                _algorithmChoice = value;
            }
        }

        /// <summary>
        /// Get/set Subject_Group_Distribution for the entry.
        /// </summary>
        public string SubjectGroupDistribution
        {
            get
            {
                return _groupDistribution;
            }
            set
            {
                _groupDistribution = value;
            }
        }

        /// <summary>
        /// Get/set Compulsory_Block for the entry.
        /// </summary>
        public string CompulsoryBlock
        {
            get
            {
                return _compulsoryBlock;
            }
            set
            {
                _compulsoryBlock = value == null ? "" : value;
            }
        }

        /// <summary>
        /// Get/set Satisfaction_Rate for the entry.
        /// </summary>
        public double? SatisfactionRate
        {
            get
            {
                return _satisfactionRate;
            }
            set
            {
                _satisfactionRate = value;
            }
        }
        /// <summary>
        /// Get/set Rating for the entry.
        /// </summary>
        public double? Rating
        {
            get
            {
                return _rating;
            }
            set
            {
                _rating = value;
            }
        }

        /// <summary>
        /// Exposed as IEnumerable with no setter; ClearAssignment and AddAssignment are the members
        /// that change the list.
        /// </summary>
        public IEnumerable<TimeBlockAssignment> Assignments
        {
            get { return _assignments; }
        }

        public ResultStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        public bool IsConfirmed
        {
            get
            {
                return isConfirmed;
            }
            set
            {
                isConfirmed = value;
            }
        }

        public void ClearAssignment()
        {
            _assignments.Clear();
        }

        /// <summary>
        /// Each new assignment takes the Id at the time of the call, so Id must be set first for it
        /// to carry the right value; changing Id later leaves earlier assignments with the old one.
        /// </summary>
        public void AddAssignment(string _subjectGroupCode, string _blockCode, bool _pinned)
        {
            _assignments.Add(new TimeBlockAssignment(Id, _subjectGroupCode, _blockCode, _pinned));
        }

        public string GetFormattedSatisfactionRate()
        {
            if(SatisfactionRate.HasValue == false)
            {
                return "";
            }
            // Rounds half up to two decimals and appends a percent sign without scaling, so the
            // value is taken as already a percentage. For example, 87.456 gives 8745.6 + 0.5 =
            // 8746.1, which is floored to 8746, divided back to 87.46 and printed as 87.46%.
            // InvariantCulture keeps the dot as the decimal separator.
            return (Math.Floor(SatisfactionRate.Value * 100 + 0.50) / 100).ToString(
                "F2", CultureInfo.InvariantCulture) + "%";
        }

        public string GetFormattedRating()
        {
            if (Rating.HasValue == false)
            {
                return "";
            }
            // Uses the same rounding and percent suffix as the satisfaction rate; a null rating
            // gives an empty string.
            return (Math.Floor(Rating.Value * 100 + 0.50) / 100).ToString(
                "F2", CultureInfo.InvariantCulture) + "%";
        }

        public SubjectAllocation.AllocationAlgorithmOption GetAlgorithmChoice()
        {
            SubjectAllocation.AllocationAlgorithmOption choice;
            // Null, an empty string and a single dash all count as no choice.
            if (AlgorithmChoice == null || AlgorithmChoice == "-" || AlgorithmChoice == "")
            {
                choice = SubjectAllocation.AllocationAlgorithmOption.None;
            }
            else
            {
                try
                {
                    choice = (SubjectAllocation.AllocationAlgorithmOption)int.Parse(AlgorithmChoice);
                }
                catch (Exception)
                {
                    // Parse failures, such as text that is not a number or too large for int, fall
                    // back to None; an in-range number that names no member still casts and is
                    // returned as is.
                    choice = SubjectAllocation.AllocationAlgorithmOption.None;
                }
            }
            return choice;
        }

        public string GetAlgorithmChoiceShortName()
        {
            if (AlgorithmChoice == null || AlgorithmChoice == "-" || AlgorithmChoice == "")
            {
                return "";
            }
            // Unlike GetAlgorithmChoice, parsing here is not guarded, so a non-numeric string
            // throws FormatException.
            SubjectAllocation.AllocationAlgorithmOption allocationAlgorithmOption = (SubjectAllocation.AllocationAlgorithmOption)int.Parse(AlgorithmChoice);
            if (allocationAlgorithmOption == SubjectAllocation.AllocationAlgorithmOption.None)
            {
                return "";
            }
            // The message key is the prefix plus the enum member name, or the digits for an
            // unnamed value. Only the text before the first dash is kept, or the whole text if
            // there is no dash.
            return RESOURCE.getMsg.getSysMsg(
                "AllocationAlgorithmOption" + allocationAlgorithmOption.ToString()).Split('-')[0];
        }

        public string GetAlgorithmChoiceDesc()
        {
            if (AlgorithmChoice == null || AlgorithmChoice == "-" || AlgorithmChoice == "")
            {
                return "";
            }
            SubjectAllocation.AllocationAlgorithmOption allocationAlgorithmOption = (SubjectAllocation.AllocationAlgorithmOption)int.Parse(AlgorithmChoice);
            if (allocationAlgorithmOption == SubjectAllocation.AllocationAlgorithmOption.None)
            {
                return "";
            }
            // Returns the full message text under the same key that the short-name method splits.
            return RESOURCE.getMsg.getSysMsg(
                "AllocationAlgorithmOption" + allocationAlgorithmOption.ToString());
        }

        /// <summary>
        /// Follows the same empty, dash and parse-failure rules as GetAlgorithmChoice, applied to
        /// the distribution string.
        /// </summary>
        public SubjectAllocation.AllocationDistributionOption GetSubjectGroupDistribution()
        {
            SubjectAllocation.AllocationDistributionOption choice;
            if (SubjectGroupDistribution == null || SubjectGroupDistribution == "-" || SubjectGroupDistribution == "")
            {
                choice = SubjectAllocation.AllocationDistributionOption.None;
            }
            else
            {
                try
                {
                    choice = (SubjectAllocation.AllocationDistributionOption)int.Parse(SubjectGroupDistribution);
                }
                catch (Exception)
                {
                    choice = SubjectAllocation.AllocationDistributionOption.None;
                }
            }
            return choice;
        }

        public string GetSubjectGroupDistributionShortName()
        {
            if (SubjectGroupDistribution == null || SubjectGroupDistribution == "-" || SubjectGroupDistribution == "")
            {
                return "";
            }
            // As with the algorithm short name, an unparseable string throws here, and the key is
            // built from the distribution enum name.
            SubjectAllocation.AllocationDistributionOption allocationDistributionOption = (SubjectAllocation.AllocationDistributionOption)int.Parse(SubjectGroupDistribution);
            if (allocationDistributionOption == SubjectAllocation.AllocationDistributionOption.None)
            {
                return "";
            }
            return RESOURCE.getMsg.getSysMsg(
                "AllocationDistributionOption" + allocationDistributionOption.ToString()).Split('-')[0];
        }

        public string GetSubjectGroupDistributionDesc()
        {
            if (SubjectGroupDistribution == null || SubjectGroupDistribution == "-" || SubjectGroupDistribution == "")
            {
                return "";
            }
            SubjectAllocation.AllocationDistributionOption allocationDistributionOption = (SubjectAllocation.AllocationDistributionOption)int.Parse(SubjectGroupDistribution);
            if (allocationDistributionOption == SubjectAllocation.AllocationDistributionOption.None)
            {
                return "";
            }
            return RESOURCE.getMsg.getSysMsg(
                "AllocationDistributionOption" + allocationDistributionOption.ToString());
        }
    }
}
