/*
 * Holds one setting as a key, a value and a description, built either from three strings or from a
 * DataRow. The DataRow path reads Setting_Key, Val and Description only when the row's table has
 * that column, and leaves the field null when it does not. A query that selects fewer columns can
 * therefore still build an object.
 */
using System.Data;

namespace NORDENIX.MODEL.Main;

/// <summary>
/// Application setting data model
/// </summary>
public class ApplicationSetting
{
    private string _settingKey;
    private string _value;
    private string _description;

    public ApplicationSetting() { }

    public ApplicationSetting(DataRow dataRow)
    {
        // Each read uses "as string", so a DBNull cell or a cell holding a non-string value also
        // gives null instead of throwing.
        if (dataRow.Table.Columns.Contains("Setting_Key"))
            _settingKey = dataRow["Setting_Key"] as string;
        else _settingKey = null;
        if (dataRow.Table.Columns.Contains("Val"))
            _value = dataRow["Val"] as string;
        else _value = null;
        if (dataRow.Table.Columns.Contains("Description"))
            _description = dataRow["Description"] as string;
        else _description = null;
    }

    public ApplicationSetting(string settingKey, string value, string description)
    {
        _settingKey = settingKey;
        _value = value;
        _description = description;
    }

    /// <summary>
    /// Getter/Setter - Setting_Key
    /// </summary>
    public string SettingKey
    {
        get { return _settingKey; }
        set { _settingKey = value; }
    }

    /// <summary>
    /// Getter/Setter - Value
    /// </summary>
    public string Value
    {
        get { return _value; }
        set { _value = value; }
    }

    /// <summary>
    /// Getter/Setter - Description
    /// </summary>
    public string Description
    {
        get { return _description; }
        set { _description = value; }
    }
}
