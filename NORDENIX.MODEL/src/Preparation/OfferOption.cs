using System.Data;

namespace NORDENIX.MODEL.Preparation;

/// <summary>
/// Offer option (for each elective subject, this is the subject offered to the students in an Elective Subject Alloation system)
/// </summary>
public class OfferOption : BaseModel
{
    private string _optionCode;
    private string _description;
    private string _electiveSubjectCode;
    private OfferOptionType _type = OfferOptionType.S;
    private bool _offer;
    private OrderAllocationAssignmentMethod _rankBy;

    /// <summary>
    /// Constructor
    /// </summary>
    public OfferOption() { }

    /// <summary>
    /// Assign the fields
    /// </summary>
    /// <param name="optionCode"></param>
    /// <param name="description"></param>
    /// <param name="electiveSubjectCode"></param>
    /// <param name="type"></param> char
    /// <param name="offer"></param>
    /// <param name="rankBy"></param>
    public OfferOption(string optionCode, string description, string electiveSubjectCode, char type, bool offer,
                        OrderAllocationAssignmentMethod rankBy)
    {
        _optionCode = optionCode;
        _description = description;
        _electiveSubjectCode = electiveSubjectCode;
        // Only 'C' or 'c' gives a combined option; any other character gives a single subject.
        if (char.ToUpper(type) == 'C') _type = OfferOptionType.C;
        else _type = OfferOptionType.S;
        _offer = offer;
        _rankBy = rankBy;
    }

    /// <summary>
    /// Assign by datarow
    /// </summary>
    /// <param name="dataRow"></param>
    public OfferOption(DataRow dataRow)
    {
        _optionCode = dataRow["Option_Code"] as string;
        _description = dataRow["Description"] as string;
        _electiveSubjectCode = dataRow["Elective_Subject_Code"] as string;
        string s;
        // When Type is DBNull, "as string" gives null, so the row falls back to S; an empty string
        // fails on s[0].
        if ((s = dataRow["Type"] as string) != null && char.ToUpper(s[0]) == 'C') _type = OfferOptionType.C;
        else _type = OfferOptionType.S;
        _offer = Convert.ToBoolean(dataRow["Offer"]);
        if (dataRow.Table.Columns.Contains("RankBy"))
        {
            // The stored value is matched on its first digit: '2' gives ByOverallRanking, '3'
            // gives ByRandom, and anything else gives KeepExisting. An empty value, as from a
            // null cell, gives KeepExisting.
            if ((s = dataRow["RankBy"].ToString()).Length > 0 && char.ToUpper(s[0]) == '2')
                _rankBy = OrderAllocationAssignmentMethod.ByOverallRanking;
            else if (s.Length > 0 && char.ToUpper(s[0]) == '3')
                _rankBy = OrderAllocationAssignmentMethod.ByRandom;
            else
                _rankBy = OrderAllocationAssignmentMethod.KeepExisting;
        }
        else _rankBy = OrderAllocationAssignmentMethod.KeepExisting;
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
    /// Getter/Setter - Description
    /// </summary>
    public string Description
    {
        get { return _description; }
        set { _description = value; }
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
    /// Getter/Setter - Type
    /// </summary>
    public OfferOptionType Type
    {
        get { return _type; }
        set { _type = value; }
    }

    /// <summary>
    /// Getter/Setter - Offer (True: Join the allocation; False: Do not join)
    /// </summary>
    public bool Offer
    {
        get { return _offer; }
        set { _offer = value; }
    }

    /// <summary>
    /// Getter/Setter - Rank By
    /// </summary>
    public OrderAllocationAssignmentMethod RankBy
    {
        get { return _rankBy; }
        set { _rankBy = value; }
    }
}

/// <summary>
/// Enumerator for OfferOption
/// </summary>
public enum OfferOptionType { S, C }; // "Subject" or "Combined" subjects

/// <summary>
/// Enumerator for OrderAllocationAssignmentMethod
/// KeepExisting = 1: Keep the existing value
/// ByOverallRanking  = 2: Overall Ranking
/// ByRandom = 3: Random
/// Delete = 4: given to the options the subject import creates; their insert does not store it
/// </summary>
public enum OrderAllocationAssignmentMethod { KeepExisting = 1, ByOverallRanking = 2, ByRandom = 3, Delete = 4 }

/// <summary>
/// Helper
/// </summary>
public class OrderAllocationAssignmentMethodHelper
{
    /// <summary>
    /// The order must follow the enum values 1 to 3, because the helpers index this array with
    /// value - 1.
    /// </summary>
    private static readonly string[] Methods = new string[] { "Keep the existing value", "Overall Ranking", "Random" };

    /// <summary>
    /// Get a list of assignment method in string
    /// </summary>
    /// <returns></returns>
    public static string[] GetMethodList()
    {
        return Methods;
    }

    /// <summary>
    /// Get by the value of enumerator literal
    /// </summary>
    /// <param name="val"></param> int (enumerator literal)
    /// <returns></returns>
    public static string GetStringByInt(int val)
    {
        // Valid only for 1 to 3; for example 2 reads Methods[1], "Overall Ranking". Any other
        // value is out of range.
        return Methods[val - 1];
    }

    /// <summary>
    /// Get by the value of enumerator literal
    /// </summary>
    /// <param name="val"></param> String value
    /// <returns></returns>
    public static int GetIntByString(string val)
    {
        // Any text that does not match exactly, null included, maps to 3 (Random).
        if (val == "Keep the existing value") return 1;
        else if (val == "Overall Ranking") return 2;
        else return 3;
    }

    /// <summary>
    /// Get by the value of enumerator literal
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    public static OrderAllocationAssignmentMethod GetEnumByInt(int val)
    {
        // There is no range check, so an int outside 1 to 3 gives an undefined enum value.
        return (OrderAllocationAssignmentMethod)val;
    }
}
