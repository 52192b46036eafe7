namespace NORDENIX.UI.SubjectAllocation
{
    /// <summary>
    /// Stand-in for the page missing from the code: BaseForm names the type for its save
    /// reminder and the main window's menu opens it. Nothing on it can be edited.
    /// </summary>
    public class FrmMaintainStudentAllocationOrder : BaseForm
    {
        protected override bool IsInEditMode => false;
    }
}
