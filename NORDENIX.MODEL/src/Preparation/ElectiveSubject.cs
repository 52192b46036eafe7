using System.Data;

namespace NORDENIX.MODEL.Preparation;

/// <summary>
/// Elective Subject (New Senior Secondary elective subject instead of S4/S5/S6 selected subjects)
/// </summary>
public class ElectiveSubject : BaseModel
{
    private string _electiveSubjectCode;
    private string _shortName;      // 科目名称 E.g. Further Mathmatics简写
    private string _description;    // 科目描述
    private ElectiveSubjectType _type = ElectiveSubjectType.N;  // Type C: Compulsory elective subject. N: Normal elective subject
    private char _mOI;              // MOI E (English) or C (Chinese)
    private int _seq;               // 排列次序
    private string _websamsCode;    // webSAMS代码
    private DefinedBy _definedBy;
    private bool _enable;           // 判断是否启用该科目

    /// <summary>
    /// Constructor
    /// </summary>
    public ElectiveSubject() { }

    /// <summary>
    /// Assign the fields
    /// </summary>
    /// <param name="electiveSubjectCode"></param>
    /// <param name="shortName"></param>
    /// <param name="description"></param>
    /// <param name="type"></param>
    /// <param name="mOI"></param>
    /// <param name="seq"></param>
    /// <param name="websamsCode"></param>
    /// <param name="definedBy"></param>
    /// <param name="enable"></param>
    public ElectiveSubject(string electiveSubjectCode, string shortName, string description, ElectiveSubjectType type, char mOI, int seq,
                            string websamsCode, DefinedBy definedBy, bool enable)
    {
        // A null code or short name is stored as an empty string; the other text fields keep null
        // as passed.
        _electiveSubjectCode = electiveSubjectCode == null ? "" : electiveSubjectCode;
        _shortName = shortName == null ? "" : shortName;
        _description = description;
        _type = type;
        _mOI = mOI;
        _seq = seq;
        _websamsCode = websamsCode;
        _definedBy = definedBy;
        _enable = enable;
    }

    /// <summary>
    /// Assign the fields
    /// </summary>
    /// <param name="electiveSubjectCode"></param>
    /// <param name="shortName"></param>
    /// <param name="description"></param>
    /// <param name="type"></param> char
    /// <param name="mOI"></param>
    /// <param name="seq"></param>
    /// <param name="websamsCode"></param>
    /// <param name="definedBy"></param>
    /// <param name="enable"></param>
    public ElectiveSubject(string electiveSubjectCode, string shortName, string description, char type, char mOI, int seq,
                            string websamsCode, DefinedBy definedBy, bool enable)
    {
        _electiveSubjectCode = electiveSubjectCode;
        _shortName = shortName;
        _description = description;
        // Any type character other than 'N' or 'n' becomes Compulsory, including '\0'.
        if (char.ToUpper(type) == 'N') _type = ElectiveSubjectType.N;
        else _type = ElectiveSubjectType.C;
        _mOI = mOI;
        _seq = seq;
        _websamsCode = websamsCode;
        _definedBy = definedBy;
        _enable = enable;
    }

    /// <summary>
    /// Assign by the datarow
    /// </summary>
    /// <param name="dataRow"></param>
    public ElectiveSubject(DataRow dataRow)
    {
        _electiveSubjectCode = dataRow["Elective_Subject_Code"] as string;
        if (dataRow.Table.Columns.Contains("Short_Name"))
            _shortName = dataRow["Short_Name"] as string;
        else _shortName = null;
        if (dataRow.Table.Columns.Contains("Description"))
            _description = dataRow["Description"] as string;
        else _description = null;
        if (dataRow.Table.Columns.Contains("Type"))
        {
            // A Type column holding DBNull or an empty string fails here. When the column is
            // absent the field keeps its default of N.
            if (char.ToUpper((dataRow["Type"] as string)[0]) == 'N') _type = ElectiveSubjectType.N;
            else _type = ElectiveSubjectType.C;
        }
        // Reading the first character needs a non-empty string; DBNull or an empty value fails
        // instead of falling back to '\0'.
        if (dataRow.Table.Columns.Contains("MOI"))
            _mOI = (dataRow["MOI"] as string)[0];
        else _mOI = '\0';
        if (dataRow.Table.Columns.Contains("Seq"))
            _seq = Convert.ToInt32(dataRow["Seq"]);
        else _seq = 0;
        if (dataRow.Table.Columns.Contains("WebSAMS_Code")) _websamsCode = dataRow["WebSAMS_Code"] as string;
        else _websamsCode = null;
        // Any first letter other than S or s maps to E. A missing column defaults to S, not to E,
        // which is the enum's zero value.
        if (dataRow.Table.Columns.Contains("Defined_by"))
        {
            if (char.ToUpper((dataRow["Defined_by"] as string)[0]) == 'S') _definedBy = DefinedBy.S;
            else _definedBy = DefinedBy.E;
        }
        else _definedBy = DefinedBy.S;
        // A missing Enable column leaves the subject disabled.
        if (dataRow.Table.Columns.Contains("Enable"))
            _enable = Convert.ToBoolean(dataRow["Enable"]);
        else _enable = false;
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
    /// Getter/Setter - Short_Name
    /// </summary>
    public string ShortName
    {
        get { return _shortName; }
        // The setter maps null to an empty string, but the DataRow constructor can still leave
        // null here.
        set { _shortName = value == null ? "" : value; }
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
    /// Getter/Setter - Type of elective subject
    /// </summary>
    public ElectiveSubjectType Type
    {
        get { return _type; }
        set { _type = value; }
    }

    /// <summary>
    /// Getter/Setter - Type of elective subject in char
    /// </summary>
    public char TypeAsChar
    {
        get
        {
            // Every defined enum value gets its letter; '\0' is returned only for a value cast
            // from outside the enum.
            if (this.Type == ElectiveSubjectType.C) return 'C';
            else if (this.Type == ElectiveSubjectType.N) return 'N';
            else return '\0';
        }
    }

    /// <summary>
    /// Getter/Setter - MOI. E (English) or C (Chinese)
    /// </summary>
    public char MOI
    {
        get { return _mOI; }
        set { _mOI = value; }
    }

    /// <summary>
    /// Getter/Setter - Seq
    /// </summary>
    public int Seq
    {
        get { return _seq; }
        set { _seq = value; }
    }

    /// <summary>
    /// Getter/Setter - WebSAMS_Code
    /// </summary>
    public string WebSAMSCode
    {
        // Reads return an empty string even when the stored code is null.
        get { return (_websamsCode != null) ? _websamsCode : ""; }
        set { _websamsCode = value; }
    }

    /// <summary>
    /// Getter/Setter - Defined_by
    /// </summary>
    public DefinedBy DefinedBy
    {
        get { return _definedBy; }
        set { _definedBy = value; }
    }

    /// <summary>
    /// Getter/Setter - Enable
    /// </summary>
    public bool Enable
    {
        get { return _enable; }
        set { _enable = value; }
    }
}

/// <summary>
/// Enumerator for who defined the elective subject
/// </summary>
public enum DefinedBy { E = 0, S = 1, Client = E, School = S, SchoolPlan = S, Subject = S }

/// <summary>
/// Enumerator for elective subject type
/// </summary>
public enum ElectiveSubjectType { N = 0, C = 1 }
