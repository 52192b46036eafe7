namespace NORDENIX.RESOURCE.Constants
{
    /// <summary>
    /// Ids of SysMessage entries, for BaseForm.ShowMessageBox.
    /// </summary>
    public static class InformationCode
    {
        public const string Sys0502 = "Sys0502";
        public const string Sys0509 = "Sys0509";
    }
}
