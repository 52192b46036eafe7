/*
 * Carries one combined option record made of two codes, a description and a subject count. The
 * values are either passed in directly or read from a DataRow whose column names the constructor
 * spells out. No member checks the values, so the codes and count are kept exactly as supplied.
 */
using System.Data;

namespace NORDENIX.MODEL.Preparation
{
    public class CombineOption : BaseModel
    {
        private string _combineOptionCode;
        private string _optionCode;
        private string _description;
        private int _subjectCount;

        public CombineOption()
        {
        }
        public CombineOption(string combineOptionCode, string optionCode, string description, int subjectCount)
        {
            _combineOptionCode = combineOptionCode;
            _optionCode = optionCode;
            _description = description;
            _subjectCount = subjectCount;
        }
        /// <summary>
        /// The string columns go through as string, so a DBNull or non-string cell becomes null
        /// rather than throwing.
        /// </summary>
        public CombineOption(DataRow dataRow)
        {
            _combineOptionCode = dataRow["Combine_Option_Code"] as string;
            _optionCode = dataRow["Option_Code"] as string;
            _description = dataRow["Description"] as string;
            // Convert.ToInt16 means the count must fit in a short before it is widened to int: a
            // value such as 40000 throws OverflowException, and a DBNull cell throws
            // InvalidCastException.
            _subjectCount = System.Convert.ToInt16(dataRow["Subject_Count"]);
        }
        public string CombineOptionCode
        {
            get
            {
                return _combineOptionCode;
            }
            set
            {
                _combineOptionCode = value;
            }
        }
        public string OptionCode
        {
            get
            {
                return _optionCode;
            }
            set
            {
                _optionCode = value;
            }
        }
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
        public int SubjectCount
        {
            get
            {
                return _subjectCount;
            }
            set
            {
                _subjectCount = value;
            }
        }
    }
}
