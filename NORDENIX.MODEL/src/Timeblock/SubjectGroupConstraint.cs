/*
 * Pairs two subject group codes with a single-character action as a plain settable record; nothing
 * here interprets the action or checks the codes.
 */
namespace NORDENIX.MODEL.Timeblock
{
    /// <summary>
    /// Contain information about subject group constraint.
    /// </summary>
    public class SubjectGroupConstraint : BaseModel
    {
        private string _subjectGroupCode1;
        private string _subjectGroupCode2;
        private char _action;

        public SubjectGroupConstraint()
        {
            
        }
        /// <summary>
        /// The action is stored as passed; the parameterless constructor leaves it as '\0' and both
        /// codes null until the setters run.
        /// </summary>
        public SubjectGroupConstraint(string subjectGroupCode1, string subjectGroupCode2, char action)
        {
            _subjectGroupCode1 = subjectGroupCode1;
            _subjectGroupCode2 = subjectGroupCode2;
            _action = action;
        }

        /// <summary>
        /// The two codes sit in separate properties with no ordering rule, so the same pair can
        /// appear with the codes swapped.
        /// </summary>
        public string SubjectGroupCode1
        {
            get
            {
                return _subjectGroupCode1;
            }
            set
            {
                _subjectGroupCode1 = value;
            }
        }

        public string SubjectGroupCode2
        {
            get
            {
                return _subjectGroupCode2;
            }
            set
            {
                _subjectGroupCode2 = value;
            }
        }

        public char Action
        {
            get
            {
                return _action;
            }
            set
            {
                _action = value;
            }
        }
    }
}
