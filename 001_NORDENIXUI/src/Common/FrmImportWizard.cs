namespace NORDENIX.UI.Common
{
    /// <summary>
    /// Imports a CSV file through the BLL's Import call of the chosen data type.
    /// </summary>
    public partial class FrmImportWizard : BaseForm
    {
        public enum ImportDataType
        {
            StudentParticular,
            S3AcademicResult,
            ElectiveSubject,
            StudentSelectedOption,
            AllocationOrder,
            TimeBlock,
            AllocationResult,
            Timetable,
        }

        private readonly ImportDataType _importDataType;

        public FrmImportWizard(ImportDataType importDataType)
        {
            _importDataType = importDataType;
        }
    }
}
