/*
 * Declares a parameterless callback that answers whether work should stop.
 */
namespace NORDENIX.BLL.SubjectAllocation
{
    public delegate bool IsStopping();
}
