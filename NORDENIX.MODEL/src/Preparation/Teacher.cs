using System.Data;

namespace NORDENIX.MODEL.Preparation;

/// <summary>
/// Teacher
/// </summary>
public class Teacher : BaseModel
{
    private string _teacherNumber;
    private string _teacherName;

    /// <summary>
    /// Constructor
    /// </summary>
    public Teacher() { }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="teacherNumber"></param>
    /// <param name="teacherName"></param>
    public Teacher(string teacherNumber, string teacherName)
    {
        // The constructor and setters store "" for null, but the DataRow constructor can store
        // null from a DBNull cell.
        _teacherNumber = teacherNumber == null ? "" : teacherNumber;
        _teacherName = teacherName == null ? "" : teacherName;
    }

    /// <summary>
    /// Assign by the datarow
    /// </summary>
    /// <param name="dataRow"></param>
    public Teacher(DataRow dataRow)
    {
        _teacherNumber = dataRow["Teacher_Number"] as string;
        _teacherName = dataRow["Teacher_Name"] as string;
    }

    /// <summary>
    /// Getter/Setter - Teacher_Number
    /// </summary>
    public string TeacherNumber
    {
        get { return _teacherNumber; }
        set { _teacherNumber = value == null ? "" : value; }
    }

    /// <summary>
    /// Getter/Setter - Teacher_Name
    /// </summary>
    public string TeacherName
    {
        get { return _teacherName; }
        set { _teacherName = value == null ? "" : value; }
    }
}
