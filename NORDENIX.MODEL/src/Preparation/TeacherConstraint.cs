using System.Data;

namespace NORDENIX.MODEL.Preparation;

/// <summary>
/// Teacher constraint - the qualified/capable teaching subject for a teacher
/// </summary>
public class TeacherConstraint : BaseModel
{
    private string _teacherNumber;
    private string _electiveSubjectCode;

    /// <summary>
    /// Constructor
    /// </summary>
    public TeacherConstraint() { }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="teacherNumber"></param>
    /// <param name="electiveSubjectCode"></param>
    public TeacherConstraint(string teacherNumber, string electiveSubjectCode)
    {
        _teacherNumber = teacherNumber;
        _electiveSubjectCode = electiveSubjectCode;
    }

    /// <summary>
    /// Assign by datarow
    /// </summary>
    /// <param name="dataRow"></param>
    public TeacherConstraint(DataRow dataRow)
    {
        // A DBNull cell becomes null through "as string". No check ties either code to an existing
        // teacher or subject.
        _teacherNumber = dataRow["Teacher_Number"] as string;
        _electiveSubjectCode = dataRow["Elective_Subject_Code"] as string;
    }
    #region getter and setter
    /// <summary>
    /// Getter/Setter - teacher number
    /// </summary>
    public string TeacherNumber
    {
        get { return _teacherNumber; }
        set { _teacherNumber = value; }
    }

    /// <summary>
    /// Getter/Setter - subject code
    /// </summary>
    public string ElectiveSubjectCode
    {
        get { return _electiveSubjectCode; }
        set { _electiveSubjectCode = value; }
    }
    #endregion
}
