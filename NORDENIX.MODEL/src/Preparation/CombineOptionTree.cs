/*
 * Links one combined option code to one elective subject code, as a plain record built directly or
 * from a DataRow; nothing checks either code.
 */
using System.Data;

namespace NORDENIX.MODEL.Preparation
{
    public class CombineOptionTree : BaseModel
    {
        private string _combineOptionCode;
        private string _electiveSubjectCode;

        public CombineOptionTree()
        {
        }
        public CombineOptionTree(string combineOptionCode, string electiveSubjectCode)
        {
            _combineOptionCode = combineOptionCode;
            _electiveSubjectCode = electiveSubjectCode;
        }
        /// <summary>
        /// Both columns are read with as string, so a DBNull or non-string cell leaves the code
        /// null instead of throwing.
        /// </summary>
        public CombineOptionTree(DataRow dataRow)
        {
            _combineOptionCode = dataRow["Combine_Option_Code"] as string;
            _electiveSubjectCode = dataRow["Elective_Subject_Code"] as string;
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
        public string ElectiveSubjectCode
        {
            get
            {
                return _electiveSubjectCode;
            }
            set
            {
                _electiveSubjectCode = value;
            }
        }
    }
}
