namespace NORDENIX.MODEL.SubjectAllocation;

/// <summary>
/// Each allocation procedure should conformed to certain setting. This general for all elective subject allocation system.
/// </summary>
public enum AllocationAlgorithmOption { None = -1, OnePass = 1, TwoPass = 2, ThreePass = 3, AllocationOrder = 0 };
/// <summary>
/// None = -1 marks "not chosen", in the same way as AllocationAlgorithmOption.
/// The UI offers ByResult and Evenly only; the members from 3 on gate steps of the allocation worker.
/// </summary>
public enum AllocationDistributionOption { None = -1, ByResult = 1, Evenly = 2,
    Cost = 3, UntilFirstSuccess = 4, BalancedClassSize = 5, RoundRobin = 6, DistributeByLogic = 7, Equalized = 8, FairFirstChoiceFirst = 9, BalanceEnrolment = 10, by_capacity_desc = 11, by_student_distribution_score = 12 };
/// <summary>
/// Each separate subject allocation should have a backtracking log. Backtracking option is the final step
/// after allocation is finished, and it tries to find a better solution.
/// This is a general for all elective subject allocation system.
/// </summary>
public enum BacktrackingStatus
    {
        /// <summary>
        /// The values start at 10, not 0, so a default or unset int is not mistaken for a status.
        /// </summary>
        NotReady = 10, 
        Ready = 11,
        Complete = 12,
        CompleteNoImprovement = 13
    };
