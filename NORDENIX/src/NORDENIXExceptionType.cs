using System;

namespace NORDENIX
{
    /// <summary>
    /// Type of object to display
    /// </summary>
    public enum NORDENIXExceptionType
    {
        /// <summary>
        /// Error - to Display the exception message, no exception message
        /// </summary>
        Error = 0,
        /// <summary>
        /// Exclamation = to display the exception message, no exception message
        /// </summary>
        Exclamation = 1,
        /// <summary>
        /// No Display of the exception message, no exception message
        /// </summary>
        None = 2,
        /// <summary>
        /// Names BaseForm shows with the warning, error and plain message box; Info has no exception yet
        /// </summary>
        Warning = Exclamation,
        Alert = Error,
        Info = 3
    }
}
