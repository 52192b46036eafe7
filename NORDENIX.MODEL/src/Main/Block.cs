using System.Data;

namespace NORDENIX.MODEL.Main;

/// <summary>
/// Block
/// </summary>
public class Block : BaseModel
{
    private string _blockCode;
    private string _description;
    private Int16 _numberOfClasses;

    /// <summary>
    /// Constructor
    /// </summary>
    public Block() { }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="dataRow"></param>
    public Block(DataRow dataRow)
    {
        _blockCode = dataRow["Block_Code"] as string;
        _description = dataRow["Description"] as string;
        // A DBNull class count fails to convert, and the count must fit in Int16.
        _numberOfClasses = Convert.ToInt16(dataRow["Number_Of_Classes"]);
    }

    public Block(string blockCode, string description, Int16 numberOfClasses)
    {
        _blockCode = blockCode;
        _description = description;
        _numberOfClasses = numberOfClasses;
    }

    #region getter and setter
    /// <summary>
    /// Getter/Setter - block code 
    /// </summary>
    public string BlockCode
    {
        get { return _blockCode; }
        set { _blockCode = value; }
    }

    /// <summary>
    /// Getter/Setter -  description
    /// </summary>
    public string Description
    {
        get { return _description; }
        set { _description = value; }
    }

    /// <summary>
    /// Getter/Setter - number of classes for this block
    /// </summary>
    public Int16 NumberOfClasses
    {
        get { return _numberOfClasses; }
        set { _numberOfClasses = value; }
    }
    #endregion
}
