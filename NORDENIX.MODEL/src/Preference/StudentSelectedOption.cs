using System.Data;

namespace NORDENIX.MODEL.Preference;

/// <summary>
/// Each student's selected preferred subject option
/// </summary>
public class StudentSelectedOption : BaseModel
{
    private int _selectedOptionID;
    private string _studentNumber;
    private string _optionCode;
    private Int16 _prioritize;
    /// <summary>
    /// Constructor
    /// </summary>
    public StudentSelectedOption() { }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="selectedOptionID"></param>
    /// <param name="studentNumber"></param>
    /// <param name="optionCode"></param>
    /// <param name="prioritize"></param>
    public StudentSelectedOption(int selectedOptionID, string studentNumber, string optionCode, Int16 prioritize)
    {
        _selectedOptionID = selectedOptionID;
        _studentNumber = studentNumber;
        _optionCode = optionCode;
        _prioritize = prioritize;
    }

    /// <summary>
    /// Assign by the dataRow
    /// </summary>
    /// <param name="dataRow"></param>
    public StudentSelectedOption(DataRow dataRow)
    {
        // A DBNull in Selected_Option_ID or Prioritize fails to convert. Prioritize must fit in
        // Int16.
        _selectedOptionID = Convert.ToInt32(dataRow["Selected_Option_ID"]);
        _studentNumber = dataRow["Student_Number"] as string;
        _optionCode = dataRow["Option_Code"] as string;
        _prioritize = Convert.ToInt16(dataRow["Prioritize"]);
    }
    #region getter and setter
    /// <summary>
    /// Getter/Setter - Selected_Option_ID
    /// </summary>
    public int SelectedOptionID
    {
        get { return _selectedOptionID; }
        set { _selectedOptionID = value; }
    }

    /// <summary>
    /// Getter/Setter - Student_Number
    /// </summary>
    public string StudentNumber
    {
        get { return _studentNumber; }
        set { _studentNumber = value; }
    }

    /// <summary>
    /// Getter/Setter - Option_Code
    /// </summary>
    public string OptionCode
    {
        get { return _optionCode; }
        set { _optionCode = value; }
    }

    /// <summary>
    /// Getter/Setter - Priority
    /// </summary>
    public Int16 Priority
    {
        // Priority and Prioritize both read and write the same field, so setting one changes the
        // other.
        get { return _prioritize; }
        set { _prioritize = value; }
    }
    public Int16 Prioritize
    {
        get { return _prioritize; }
        set { _prioritize = value; }
    }
    #endregion
}
