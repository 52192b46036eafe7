/*
 * Describes one student: number, name, gender, current and next-year class, class number, rank, an
 * optional allocation order and a number of units. The two argument constructors turn null strings
 * into empty ones. The DataRow constructor reads only the columns the table has and leaves a
 * missing string field null. Instances sort by student number through CompareTo, and ToString
 * joins class, name and number for display.
 */
using System.Data;

namespace NORDENIX.MODEL.Preparation;

/// <summary>
/// Student particular such as an identifier
/// </summary>
public class StudentParticular : BaseModel, IComparable<StudentParticular>
{
    /// <summary>
    /// Constant for accessing fields in datarow
    /// </summary>
    public class Fields
    {
        /// <summary>
        /// These constants hold the same column names the DataRow constructor reads as literal
        /// strings, so a renamed column has to be changed in both places.
        /// </summary>
        public const string StudentNumber = "Student_Number";
        public const string StudentName = "Student_Name";
        public const string Gender = "Gender";
        public const string Class = "Class";
        public const string ClassNumber = "Class_Number";
        public const string NextYearClass = "Next_Year_Class";
        public const string Rank = "Rank";
        public const string AllocationOrder = "Allocation_Order";
        public const string NumberOfUnit = "Number_Of_Unit";
    }

    private string _studentNumber;
    private string _studentName;
    private Gender _gender;
    private string _class; // Actual existing class
    private string _classNumber;
    private string _nextYearClass;
    private int _rank;
    private string _score;
    /// <summary>
    /// Nullable so that "no allocation order" can be told apart from any number; the DataRow
    /// constructor stores null when the column is absent or the cell is DBNull.
    /// </summary>
    private int? _allocationOrder;
    private int _numberOfUnit;

    #region constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public StudentParticular() { }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="studentNumber"></param>
    /// <param name="studentName"></param>
    /// <param name="gender"></param> String value "M" or "F"
    /// <param name="clas"></param>
    /// <param name="classNumber"></param>
    /// <param name="nextYearClass"></param>
    /// <param name="rank"></param>
    /// <param name="allocationOrder"></param>
    /// <param name="numberOfUnit"></param> 
    public StudentParticular(string studentNumber, string studentName, string gender, string clas, string classNumber,
                            string nextYearClass, int rank, int? allocationOrder, int numberOfUnit)
    {
        _studentNumber = studentNumber == null ? "" : studentNumber;
        _studentName = studentName == null ? "" : studentName;
        // Gender comes from the first character, compared case-insensitively: "m" or "Male" gives
        // M, and any other first letter, such as "F" or "X", gives F. The string must be
        // non-empty, since indexing [0] on null or "" throws.
        if (char.ToUpper(gender[0]) == 'M') _gender = Gender.M;
        else _gender = Gender.F;
        _class = clas == null ? "" : clas;
        _classNumber = classNumber == null ? "" : classNumber;
        _nextYearClass = nextYearClass == null ? "" : nextYearClass;
        _rank = rank;
        _allocationOrder = allocationOrder;
        _numberOfUnit = numberOfUnit;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="studentNumber"></param>
    /// <param name="studentName"></param>
    /// <param name="gender"></param>
    /// <param name="clas"></param>
    /// <param name="classNumber"></param>
    /// <param name="nextYearClass"></param>
    /// <param name="rank"></param>
    /// <param name="allocationOrder"></param>
    /// <param name="numberOfUnit"></param>
    public StudentParticular(string studentNumber, string studentName, Gender gender, string clas, string classNumber,
                            string nextYearClass, int rank, int? allocationOrder, int numberOfUnit)
    {
        _studentNumber = studentNumber == null ? "" : studentNumber;
        _studentName = studentName == null ? "" : studentName;
        _gender = gender;
        _class = clas == null ? "" : clas;
        _classNumber = classNumber == null ? "" : classNumber;
        _nextYearClass = nextYearClass == null ? "" : nextYearClass;
        _rank = rank;
        _allocationOrder = allocationOrder;
        _numberOfUnit = numberOfUnit;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="dataRow"></param>
    public StudentParticular(DataRow dataRow)
    {
        // The direct (string) cast requires the column to exist and to hold a string; a DBNull
        // cell throws InvalidCastException instead of becoming null.
        _studentNumber = (string)dataRow["Student_Number"];
        if (dataRow.Table.Columns.Contains("Student_Name")) _studentName = (string)dataRow["Student_Name"];
        else _studentName = null;
        // When the column is absent, _gender keeps its default, Gender.M, because M is the enum's
        // first member. A DBNull cell turns into "" through ToString, which has no first
        // character.
        if (dataRow.Table.Columns.Contains("Gender"))
        {
            if (char.ToUpper(dataRow["Gender"].ToString()[0]) == 'M') _gender = Gender.M;
            else _gender = Gender.F;
        }
        if (dataRow.Table.Columns.Contains("Class")) _class = (string)dataRow["Class"];
        else _class = null;
        if (dataRow.Table.Columns.Contains("Class_Number"))
        {
            // A DBNull cell gives "" but an absent column gives null, so an empty cell and a
            // missing column produce different values.
            if ((dataRow["Class_Number"]) == DBNull.Value) _classNumber = "";
            else _classNumber = (string)dataRow["Class_Number"];
        }
        else _classNumber = null;
        if (dataRow.Table.Columns.Contains("Next_Year_Class"))
        {
            if ((dataRow["Next_Year_Class"]) == DBNull.Value) _nextYearClass = "";
            else _nextYearClass = (string)dataRow["Next_Year_Class"];
        }
        else _nextYearClass = null;
        // Rank, Allocation_Order and Number_Of_Unit pass through Convert.ToInt16 before being
        // widened to int, so their stored values must lie within -32768 to 32767.
        if (dataRow.Table.Columns.Contains("Rank")) _rank = Convert.ToInt16(dataRow["Rank"]);
        else _rank = 0;
        if (dataRow.Table.Columns.Contains("Allocation_Order") &&
            dataRow["Allocation_Order"] != DBNull.Value)
            _allocationOrder = Convert.ToInt16(dataRow["Allocation_Order"]);
        else _allocationOrder = null;
        if (dataRow.Table.Columns.Contains("Number_Of_Unit"))
            _numberOfUnit = Convert.ToInt16(dataRow["Number_Of_Unit"]);
        else _numberOfUnit = 0;
    }
    #endregion

    #region getter and setter
    /// <summary>
    /// Getter/Setter - Student_Number
    /// </summary>
    public string StudentNumber
    {
        get { return _studentNumber; }
        // Setting null stores "" instead, which keeps StudentNumber non-null for CompareTo and
        // ToString.
        set { _studentNumber = value == null ? "" : value; }
    }

    /// <summary>
    /// Getter/Setter - Student_Name
    /// </summary>
    public string StudentName
    {
        get { return _studentName; }
        // The setter maps null to "", but the DataRow constructor can still leave the name null
        // when the Student_Name column is absent.
        set { _studentName = value == null ? "" : value; }
    }

    /// <summary>
    /// Getter/Setter - Gender
    /// </summary>
    public Gender Gender
    {
        get { return _gender; }
        set { _gender = value; }
    }

    /// <summary>
    /// Getter/Setter - Class
    /// </summary>
    public string Class
    {
        get { return _class; }
        set { _class = value; }
    }

    /// <summary>
    /// Getter/Setter - Class_Number
    /// </summary>
    public string ClassNumber
    {
        get { return _classNumber; }
        set { _classNumber = value; }
    }

    /// <summary>
    /// Getter/Setter - Next_Year_Class
    /// </summary>
    public string NextYearClass
    {
        get { return _nextYearClass; }
        set { _nextYearClass = value; }
    }

    /// <summary>
    /// Getter/Setter - Rank
    /// </summary>
    public int Rank
    {
        get { return _rank; }
        set { _rank = value; }
    }

    /// <summary>
    /// Getter/Setter - Allocation Order
    /// </summary>
    public int? AllocationOrder
    {
        get { return _allocationOrder; }
        set { _allocationOrder = value; }
    }

    /// <summary>
    /// Getter/Setter - Number Of Unit
    /// </summary>
    public int NumberOfUnit
    {
        get { return _numberOfUnit; }
        set { _numberOfUnit = value;}
    }

    /// <summary>
    /// Compare two object by student number
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public int CompareTo(StudentParticular other)
    {
        // Uses string.CompareTo, which is culture-sensitive, so the order follows the current
        // culture's rules and not raw character codes. This instance's StudentNumber and the other
        // argument must both be non-null.
        return StudentNumber.CompareTo(other.StudentNumber);
    }
    #endregion

    public override string ToString()
    {
        // For Class "4A", StudentName "N" and StudentNumber "S01" this gives "4A N (S01)". A null
        // field is joined as an empty string.
        return Class + " " + StudentName + " (" + StudentNumber + ")";
    }
}

/// <summary>
/// Enumerator for gender
/// </summary>
public enum Gender { M, F };
