using System.Data;

namespace NORDENIX.MODEL.Preparation;

/// <summary>
/// Student academic performance.
/// </summary>
public class StudentForm3SubjectAcademicResult : BaseModel
{
    private string _studentNumber;
    private string _form3SubjectCode;
    private string _score;

    /// <summary>
    /// Constructor
    /// </summary>
    public StudentForm3SubjectAcademicResult() { }

    /// <summary>
    /// Assign the fields
    /// </summary>
    /// <param name="studentNumber"></param>
    /// <param name="form3SubjectCode"></param>
    /// <param name="score"></param>
    public StudentForm3SubjectAcademicResult(string studentNumber, string form3SubjectCode, string score)
    {
        _studentNumber = studentNumber;
        _form3SubjectCode = form3SubjectCode;
        _score = score;
    }

    /// <summary>
    /// Assign by datarow
    /// </summary>
    /// <param name="dataRow"></param>
    public StudentForm3SubjectAcademicResult(DataRow dataRow)
    {
        _studentNumber = dataRow["Student_Number"] as string;
        _form3SubjectCode = dataRow["Form3_Subject_Code"] as string;
        // Only a string cell is kept. DBNull or a numeric cell leaves the score null, so a numeric
        // score is never converted to text.
        if(dataRow["Score"].GetType() == typeof(string))
            _score = dataRow["Score"] as string;
        else
            _score = null;
    }
    #region getter and setter
    /// <summary>
    /// Getter/Setter - Student_Number
    /// </summary>
    public string StudentNumber
    {
        get { return _studentNumber; }
        set { _studentNumber = value; }
    }

    /// <summary>
    /// Getter/Setter - form3SubjectCode
    /// </summary>
    public string Form3SubjectCode
    {
        get { return _form3SubjectCode; }
        set { _form3SubjectCode = value; }
    }

    /// <summary>
    /// Getter / Setter - Score
    /// </summary>
    public string Score
    {
        get { return _score; }
        set { _score = value; }
    }
    #endregion
}
