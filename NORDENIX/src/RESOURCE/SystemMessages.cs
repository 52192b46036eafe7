/*
 * Keeps a fixed set of message templates as static instances, each holding one composite format
 * string. Callers pick an instance and pass values to GetMessageParameters, which fills {0}, {1}
 * in order with string.Format.
 */
namespace NORDENIX.RESOURCE
{
    /// <summary>
    /// Debug texts of the subject allocation; GetMessageParameters fills in the placeholders.
    /// </summary>
    public sealed class SystemMessages
    {
        public static readonly SystemMessages CONFLICTED_WITH_ALLOCATED_SUBJECT = new SystemMessages("Subject {0} conflicts with an allocated subject.");
        public static readonly SystemMessages SUBJECT_HAS_NO_SEAT_AVAIL = new SystemMessages("Subject {0} has no seat available.");
        public static readonly SystemMessages SUBJECT_WITH_SAME_BLOCK = new SystemMessages("Subject {0} is in the same block as another class of the choice of student {1}.");
        public static readonly SystemMessages SUBJECT_WITH_SAME_BLOCK_WITH_ALLOCATED_SUBJECT = new SystemMessages("Subject {0} is in the same block as an allocated subject of student {1}.");
        public static readonly SystemMessages STUDENT_NEED_ONLY_COMPULSORY_BLOCK = new SystemMessages("Student {0} may take classes in compulsory blocks only.");
        public static readonly SystemMessages COMPULSORY_BLOCK_FOUND = new SystemMessages("A compulsory block is found for student {0}.");
        public static readonly SystemMessages COMPULSORY_BLOCK_NOT_AVAIL = new SystemMessages("No compulsory block is available for student {0}.");

        private readonly string _message;

        /// <summary>
        /// Private, so the static fields above are the only instances.
        /// </summary>
        private SystemMessages(string message)
        {
            _message = message;
        }

        /// <summary>
        /// Arguments fill placeholders by position: SUBJECT_WITH_SAME_BLOCK with ("MATH1", 42)
        /// gives "Subject MATH1 is in the same block as another class of the choice of student
        /// 42."; fewer values than placeholders makes string.Format throw FormatException.
        /// </summary>
        public string GetMessageParameters(params object[] args)
        {
            return string.Format(_message, args);
        }
    }
}
