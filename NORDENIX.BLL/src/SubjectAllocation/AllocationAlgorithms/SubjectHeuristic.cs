namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    /// <summary>
    /// The flag HeuristicCalculator.sortedByAllocationPrediction takes: a class in a block the
    /// student has free keeps the student's other allocations fixed; a class that displaces another
    /// subject lets them all move.
    /// </summary>
    public enum SubjectHeuristic
    {
        FreePeriodSubject = 0,
        OtherSubject = 1
    }
}
