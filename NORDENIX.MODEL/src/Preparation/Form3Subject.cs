/*
 * Holds a Form 3 subject code, its description and an ordering sequence. The argument constructor
 * turns a null code into an empty string, and the Description setter does the same for a null
 * description. The DataRow constructor instead leaves the code or description null when its cell
 * is DBNull.
 */
using System.Data;

namespace NORDENIX.MODEL.Preparation;

/// <summary>
/// Form3Subject
/// </summary>
public class Form3Subject : BaseModel
{
    private string _form3SubjectCode;
    private string _description;
    private int _orderseq;

    /// <summary>
    /// Constructor
    /// </summary>
    public Form3Subject() { }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="form3SubjectCode"></param>
    /// <param name="description"></param>
    /// <param name="orderSeq"></param>
    public Form3Subject(string form3SubjectCode, string description, int orderSeq)
    {
        _form3SubjectCode = form3SubjectCode == null ? "" : form3SubjectCode;
        _description = description;
        _orderseq = orderSeq;
    }

    /// <summary>
    /// Assign by the datarow
    /// </summary>
    /// <param name="dataRow"></param>
    public Form3Subject(DataRow dataRow)
    {
        _form3SubjectCode = dataRow["Form3_Subject_Code"] as string;
        _description = dataRow["Description"] as string;
        // OrderSeq falls back to 0 when the column is absent or the cell is null or DBNull.
        // Otherwise the cell is unboxed straight to int, so it must hold a boxed Int32; a short or
        // long there throws InvalidCastException.
        _orderseq =
            !dataRow.Table.Columns.Contains("OrderSeq") || dataRow["OrderSeq"] == null || dataRow["OrderSeq"] == DBNull.Value ? 0 : (int) dataRow["OrderSeq"];
    }
    #region getter and setter
    /// <summary>
    /// Getter/Setter - form3Subject Form3_Subject_Code
    /// </summary>
    public string Form3SubjectCode
    {
        get { return _form3SubjectCode; }
        set { _form3SubjectCode = value; }
    }

    /// <summary>
    /// Getter/Setter - Description
    /// </summary>
    public string Description
    {
        get { return _description;}
        set { _description = value == null ? "" : value; }
    }
    public int OrderSeq
    {
        get { return _orderseq;}
        set { _orderseq = value; }
    }
    #endregion
}
