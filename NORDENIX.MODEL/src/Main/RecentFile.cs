namespace NORDENIX.MODEL.Main;

/// <summary>
/// Each file is written in a single line with file location and date of last modified in file time format
/// </summary>
public class RecentFile
{
    /// <summary>
    /// Each instance serialises as "path|filetime" in ToString, which the two-argument constructor
    /// reads back.
    /// </summary>
    private string _file = "";
    private DateTime _modified_date_time = DateTime.Now;

    /// <summary>
    /// Constructor
    /// </summary>
    public RecentFile() { }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="file"></param>
    public RecentFile(string file)
    {
        _file = file;
        // For a file that does not exist, GetLastWriteTime returns a fixed early-date placeholder
        // instead of throwing.
        _modified_date_time = System.IO.File.GetLastWriteTime(file);
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="file"></param>
    /// <param name="modified_date_time_epoch"></param>
    public RecentFile(string file, long modified_date_time_epoch)
    {
        _file = file;
        // The value is a Windows file time (100 ns ticks since 1601 UTC), not a Unix epoch, and it
        // is converted to local time.
        _modified_date_time = DateTime.FromFileTime(modified_date_time_epoch);
    }

    /// <summary>
    /// Getter/Setter - file
    /// </summary>
    public string File
    {
        get { return _file; }
        set { _file = value; }
    }

    /// <summary>
    /// Getter/Setter - Last_Modified
    /// </summary>
    public DateTime Last_Modified
    {
        get { return _modified_date_time; }
        set { _modified_date_time = value; }
    }

    /// <summary>
    /// Convert to string
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        // ToFileTime throws for times before 1601, so a DateTime set through Last_Modified must
        // fall within the file-time range.
        long ticks = _modified_date_time.ToFileTime();
        return _file + "|" + ticks.ToString();
    }
}
