/*
 * Records one student's chosen combine option with its priority and an ID, built from arguments or
 * from a DataRow. The DataRow constructor reads all four columns without checking that they exist,
 * so the source table must supply each of them.
 */
using System.Data;

namespace NORDENIX.MODEL.Preference;

public class StudentSelectedCombineOption : BaseModel
{
    private int _selectedOptionID;
    private string _studentNumber;
    private string _combineOptionCode;
    private Int16 _prioritize;

    public StudentSelectedCombineOption() { }

    public StudentSelectedCombineOption(int selectedOptionID, string studentNumber, string combineOptionCode, Int16 prioritize)
    {
        _selectedOptionID = selectedOptionID;
        _studentNumber = studentNumber;
        _combineOptionCode = combineOptionCode;
        _prioritize = prioritize;
    }

    public StudentSelectedCombineOption(DataRow dataRow)
    {
        // The ID and Prioritize cells must convert to numbers (Prioritize within the Int16 range).
        // The two codes become null when their cell is DBNull or not a string.
        _selectedOptionID = Convert.ToInt32(dataRow["Selected_Option_ID"]);
        _studentNumber = dataRow["Student_Number"] as string;
        _combineOptionCode = dataRow["Combine_Option_Code"] as string;
        _prioritize = Convert.ToInt16(dataRow["Prioritize"]);
    }
    #region getter and setter

    public int SelectedOptionID
    {
        get { return _selectedOptionID; }
        set { _selectedOptionID = value; }
    }


    public string StudentNumber
    {
        get { return _studentNumber; }
        set { _studentNumber = value; }
    }

    public string CombineOptionCode
    {
        get { return _combineOptionCode; }
        set { _combineOptionCode = value; }
    }

    public Int16 Prioritize
    {
        get { return _prioritize; }
        set { _prioritize = value; }
    }
    #endregion
}
