namespace NORDENIX.RESOURCE.Constants
{
    /// <summary>
    /// Ids of ErrMessage entries, for the NORDENIX exceptions.
    /// </summary>
    public static class ErrorCode
    {
        public const string Err0007 = "Err0007";
        public const string Err0521 = "Err0521";
        public const string Err100412 = "Err100412";
    }
}
