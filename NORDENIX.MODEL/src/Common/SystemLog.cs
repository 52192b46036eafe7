using System.Data;

namespace NORDENIX.MODEL.Common;

/// <summary>
/// SystemLog
/// </summary>
public class SystemLog : BaseModel
{
    private Int64 _logID;
    private DateTime _logTime;
    private string _stepName;
    private string _parameter;
    private int _allocationCycle;
    private string _studentNumber;
    private string _subjectGroupCode;
    private int _subjectOption;
    private int _subjectSeq;
    private string _result;

    /// <summary>
    /// Constructor
    /// </summary>
    public SystemLog() { }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="logID"></param>
    /// <param name="logTime"></param>
    /// <param name="stepName"></param>
    /// <param name="parameter"></param>
    /// <param name="allocationCycle"></param>
    /// <param name="studentNumber"></param>
    /// <param name="subjectGroupCode"></param>
    /// <param name="subjectOption"></param>
    /// <param name="subjectSeq"></param>
    /// <param name="result"></param>
    public SystemLog(Int64 logID, DateTime logTime, string stepName, string parameter,
                     int allocationCycle, string studentNumber, string subjectGroupCode, int subjectOption,
                     int subjectSeq, string result)
    {
        _logID = logID;
        _logTime = logTime;
        _stepName = stepName;
        _parameter = parameter;
        _allocationCycle = allocationCycle;
        _studentNumber = studentNumber;
        _subjectGroupCode = subjectGroupCode;
        _subjectOption = subjectOption;
        _subjectSeq = subjectSeq;
        _result = result;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="dataRow"></param>
    public SystemLog(DataRow dataRow)
    {
        // Convert.ToInt32 throws for an id above Int32.MaxValue, even though the field is Int64.
        _logID = Convert.ToInt32(dataRow["LogID"]);
        _logTime = Convert.ToDateTime(dataRow["LogTime"]);
        // Convert.ToString turns DBNull into an empty string, so text columns never come back null
        // from a row.
        _stepName = Convert.ToString(dataRow["StepName"]);
        _parameter = Convert.ToString(dataRow["Parameter"]);
        // The numeric columns go through Convert.ToInt16 and must fit in -32768 to 32767. DBNull
        // in any of them fails.
        _allocationCycle = Convert.ToInt16(dataRow["AllocationCycle"]);
        _studentNumber = Convert.ToString(dataRow["StudentNumber"]);
        _subjectGroupCode = Convert.ToString(dataRow["SubjectGroupCode"]);
        _subjectOption = Convert.ToInt16(dataRow["SubjectOption"]);
        _subjectSeq = Convert.ToInt16(dataRow["SubjectSeq"]);
        _result = Convert.ToString(dataRow["Result"]);
    }

    /// <summary>
    /// Getter/Setter - LogID
    /// </summary>
    public Int64 LogID
    {
        get { return _logID; }
        set { _logID = value; }
    }

    /// <summary>
    /// Getter/Setter - LogTime
    /// </summary>
    public DateTime LogTime
    {
        get { return _logTime; }
        set { _logTime = value; }
    }

    /// <summary>
    /// Getter/Setter - StepName
    /// </summary>
    public string StepName
    {
        get { return _stepName; }
        set { _stepName = value; }
    }

    /// <summary>
    /// Getter/Setter - Parameter
    /// </summary>
    public string Parameter
    {
        get { return _parameter; }
        set { _parameter = value; }
    }

    /// <summary>
    /// Getter/Setter - AllocationCycle
    /// </summary>
    public int AllocationCycle
    {
        get { return _allocationCycle; }
        set { _allocationCycle = value; }
    }

    /// <summary>
    /// Getter/Setter - StudentNumber, indicating this log is about operations related with student.
    /// </summary>
    public string StudentNumber
    {
        get { return _studentNumber; }
        set { _studentNumber = value; }
    }

    /// <summary>
    /// Getter/Setter - SubjectGroupCode
    /// </summary>
    public string SubjectGroupCode
    {
        get { return _subjectGroupCode; }
        set { _subjectGroupCode = value; }
    }

    /// <summary>
    /// Getter/Setter - SubjectOption
    /// </summary>
    public int SubjectOption
    {
        get { return _subjectOption; }
        set { _subjectOption = value; }
    }

    /// <summary>
    /// Getter/Setter - SubjectSeq
    /// </summary>
    public int SubjectSeq
    {
        get { return _subjectSeq; }
        set { _subjectSeq = value; }
    }

    /// <summary>
    /// Getter/Setter - Result
    /// </summary>
    public string Result
    {
        get { return _result; }
        set { _result = value; }
    }
}
