/*
 * Holds a pair of elective subject codes, one a parent code and one a child code, as a plain
 * settable record with no validation. Unlike the other preparation models here, it has no DataRow
 * constructor, so callers fill it through the two-argument constructor or the setters.
 */
namespace NORDENIX.MODEL.Preparation
{
    public class CombineElectiveSubjectTree : BaseModel
    {
        private string _parentElectiveSubjectCode;
        private string _electiveSubjectCode;

        public CombineElectiveSubjectTree()
        {
        }
        public CombineElectiveSubjectTree(string parentElectiveSubjectCode, string electiveSubjectCode)
        {
            _parentElectiveSubjectCode = parentElectiveSubjectCode;
            _electiveSubjectCode = electiveSubjectCode;
        }
        public string ParentElectiveSubjectCode
        {
            get
            {
                return _parentElectiveSubjectCode;
            }
            set
            {
                _parentElectiveSubjectCode = value;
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
