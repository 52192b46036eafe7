/*
 * Describes one subject group: its code, elective subject, block, description and class capacity,
 * filled from arguments or from a DataRow. In the DataRow path only Subject_Group_Code is
 * required; each other column is read only if the table has it. GetGroupNumber derives a number
 * from the code's trailing "_digits" suffix and falls back to 1 when the code has no such suffix.
 */
using System.Data;
using System.Text.RegularExpressions;

namespace NORDENIX.MODEL.Main;

public class SubjectGroup : BaseModel
{
    private string _subjectGroupCode;
    private string _electiveSubjectCode;
    private string _blockCode;
    private string _description;
    private Int16 _classCapacity;

    public SubjectGroup() { }

    /// <summary>
    /// Constructor
    /// 
    /// Retrieve a subject_group from the datarow selected from datatable in database. For detail, consult with the DB schema of TABLE Subject_Group.
    /// </summary>
    /// <param name="dataRow"></param>
    public SubjectGroup(DataRow dataRow)
    {
        // Read without a column check, so a table lacking Subject_Group_Code throws; a DBNull or
        // non-string cell becomes null through "as string".
        _subjectGroupCode = dataRow["Subject_Group_Code"] as string;
        if (dataRow.Table.Columns.Contains("Elective_Subject_Code"))
            _electiveSubjectCode = dataRow["Elective_Subject_Code"] as string;
        else _electiveSubjectCode = null;
        if (dataRow.Table.Columns.Contains("Block_Code"))
            _blockCode = dataRow["Block_Code"] as string;
        else _blockCode = null;
        if (dataRow.Table.Columns.Contains("Description"))
            _description = dataRow["Description"] as string;
        else _description = null;
        // A missing column gives capacity 0, while a present column must hold a value
        // Convert.ToInt16 accepts, that is, a number within -32768 to 32767.
        if (dataRow.Table.Columns.Contains("Class_Capacity"))
            _classCapacity = Convert.ToInt16(dataRow["Class_Capacity"]);
        else _classCapacity = 0;
    }

    public SubjectGroup(string subjectGroupCode, string electiveSubjectCode, string blockCode, string description,
                        Int16 classCapacity)
    {
        _subjectGroupCode = subjectGroupCode;
        _electiveSubjectCode = electiveSubjectCode;
        _blockCode = blockCode;
        _description = description;
        _classCapacity = classCapacity;
    }

    //Get the number part in the name like 4A4_1 will return 1
    public int GetGroupNumber()
    {
        // The pattern matches an underscore followed by digits at the very end of the code. For
        // "4A4_1" the match is "_1", dropping the underscore leaves "1", so the result is 1;
        // "4A4_12" gives 12. "4A4" has no match and keeps the default of 1.
        string inputString = @"_\d+$";
        MatchCollection matches = Regex.Matches(this.SubjectGroupCode, inputString);
        int groupNumber = 1;
        if (matches.Count > 0)
        {
            groupNumber = int.Parse(matches[0].Value.Replace("_", ""));
        }
        return groupNumber;
    }

    #region getter and setter
    /// <summary>
    /// Getter/Setter - Subject_Group_Code
    /// </summary>
    public string SubjectGroupCode
    {
        get { return _subjectGroupCode; }
        set { _subjectGroupCode = value; }
    }

    /// <summary>
    /// Getter/Setter - Elective_Subject_Code
    /// </summary>
    public string ElectiveSubjectCode
    {
        get { return _electiveSubjectCode; }
        set { _electiveSubjectCode = value; }
    }

    /// <summary>
    /// Getter/Setter - Block_Code
    /// </summary>
    public string BlockCode
    {
        get { return _blockCode; }
        set { _blockCode = value; }
    }

    /// <summary>
    /// Getter/Setter - Description
    /// </summary>
    public string Description
    {
        get { return _description; }
        set { _description = value; }
    }

    /// <summary>
    /// Getter/Setter - Class_Capacity
    /// </summary>
    public Int16 ClassCapacity
    {
        get { return _classCapacity; }
        set { _classCapacity = value; }
    }
    #endregion
}
