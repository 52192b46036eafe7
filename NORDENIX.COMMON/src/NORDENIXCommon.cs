/*
 * Static helpers: a culture-aware numeric check, integer and case-insensitive string min/max,
 * DataTable filters, row lookups, a file-lock probe and an RTF escaper for non-ASCII text. Each
 * DataTable filter works on a Copy() of the input table, so the caller's table is never changed.
 * Each filter collects the rows to drop in a first loop and removes them in a second, because
 * removing from Rows inside a foreach over Rows throws InvalidOperationException. No method holds
 * state between calls.
 */
using System;
using System.Data;
using System.Collections;
using System.IO;
using System.Data.OleDb;
using System.Globalization;
namespace NORDENIX.COMMON
{
    public class NORDENIXCommon
    {
        /// <summary>
        /// Parses with the current culture, so whether "1,5" counts as numeric depends on the
        /// thread's culture settings; the parsed value is thrown away.
        /// </summary>
        public static bool IsNumeric(string val, System.Globalization.NumberStyles NumberStyle)
        {
            Double result;
            return Double.TryParse(val, NumberStyle, System.Globalization.CultureInfo.CurrentCulture, out result);
        }

        /// <summary>
        /// On a tie value1 is returned.
        /// </summary>
        public static int Max(int value1, int value2)
        {
            if (value1 >= value2)
                return value1;
            else
                return value2;
        }

        /// <summary>
        /// On a tie value2 is returned, because value1 &lt; value2 is false.
        /// </summary>
        public static int Min(int value1, int value2)
        {
            if (value1 < value2)
                return value1;
            else
                return value2;
        }

        /// <summary>
        /// Both strings are lower-cased before comparing, so "abc" and "ABC" are equal and value2
        /// is returned.
        /// </summary>
        public static string MaxString(string value1, string value2)
        {
            if (value1.ToLower().CompareTo(value2.ToLower()) == 1)
                return value1;
            else
                return value2;
        }

        public static string MinString(string value1, string value2)
        {
            if (value1.ToLower().CompareTo(value2.ToLower()) == -1)
                return value1;
            else
                return value2;
        }

        /// <summary>
        /// A DBNull cell gives "" from ToString(), so rows with null values in colName are removed
        /// as well as empty-string ones.
        /// </summary>
        public static DataTable RemoveBlankFieldRows(DataTable cdataTable, string colName)
        {
            DataTable dataTable = cdataTable.Copy();
            ArrayList rowList = new ArrayList();
            foreach (DataRow dRow in dataTable.Rows)
            {
                if (dRow[colName].ToString() == "")
                {
                    rowList.Add(dRow);
                }
            }
            foreach (DataRow dRow in rowList)
            {
                dataTable.Rows.Remove(dRow);
            }
            return dataTable;
        }

        /// <summary>
        /// An empty keyword removes blank cells; any other keyword removes rows whose cell contains
        /// it, ignoring case, e.g. "ma" drops both "Math" and "Grammar".
        /// </summary>
        public static DataTable RemoveMatchSearchRows(DataTable cdataTable, string colName, string keyword)
        {
            DataTable dataTable = cdataTable.Copy();
            ArrayList rowList = new ArrayList();
            if (keyword.Length == 0)
            {
                foreach (DataRow dRow in dataTable.Rows)
                {
                    if (dRow[colName].ToString().Length == 0)
                    {
                        rowList.Add(dRow);
                    }
                }
            }
            else
            {
                foreach (DataRow dRow in dataTable.Rows)
                {
                    if (dRow[colName].ToString().ToUpper().Contains(keyword.ToUpper()))
                    {
                        rowList.Add(dRow);
                    }
                }
            }
            foreach (DataRow dRow in rowList)
            {
                dataTable.Rows.Remove(dRow);
            }
            return dataTable;
        }

        /// <summary>
        /// The inverse of RemoveMatchSearchRows: an empty keyword keeps only blank cells, otherwise
        /// only cells containing the keyword (ignoring case) survive.
        /// </summary>
        public static DataTable RemoveUnmatchSearchRows(DataTable cdataTable, string colName, string keyword)
        {
            DataTable dataTable = cdataTable.Copy();
            ArrayList rowList = new ArrayList();
            if (keyword.Length == 0)
            {
                foreach (DataRow dRow in dataTable.Rows)
                {
                    if (dRow[colName].ToString().Length != 0)
                    {
                        rowList.Add(dRow);
                    }
                }
            }
            else
            {
                foreach (DataRow dRow in dataTable.Rows)
                {
                    if (!dRow[colName].ToString().ToUpper().Contains(keyword.ToUpper()))
                    {
                        rowList.Add(dRow);
                    }
                }
            }
            foreach (DataRow dRow in rowList)
            {
                dataTable.Rows.Remove(dRow);
            }
            return dataTable;
        }

        /// <summary>
        /// The cell's last character is dropped and the rest must equal keyword exactly, with case.
        /// With keyword "ENG1", "ENG1A" is kept, while "ENG1" becomes "ENG" and is removed.
        /// </summary>
        public static DataTable RemoveUnmatchSearchRowsByElectiveSubjectCode(DataTable cdataTable, string colName, string keyword)
        {
            DataTable dataTable = cdataTable.Copy();
            ArrayList rowList = new ArrayList();

            foreach (DataRow dRow in dataTable.Rows)
            {
                // Blank cells are removed here first, which also keeps Substring from being called
                // with a length of -1.
                if (dRow[colName].ToString().Length <= 0)
                {
                    rowList.Add(dRow);
                }
                else if (dRow[colName].ToString().Substring(0, dRow[colName].ToString().Length - 1) != keyword)
                {
                    rowList.Add(dRow);
                }
            }

            foreach (DataRow dRow in rowList)
            {
                dataTable.Rows.Remove(dRow);
            }
            return dataTable;
        }

        /// <summary>
        /// Keeps the first row for each distinct colName value and removes later repeats.
        /// </summary>
        public static DataTable RemoveDuplicateRows(DataTable cdataTable, string colName)
        {
            DataTable dataTable = cdataTable.Copy();
            Hashtable hTable = new Hashtable();
            ArrayList rowList = new ArrayList();
            foreach (DataRow dRow in dataTable.Rows)
            {
                try
                {
                    // Hashtable.Add throws on an existing key, and the catch marks that row as a
                    // duplicate. Keys compare by the boxed value's Equals, so "A" and "a" stay
                    // distinct, while every DBNull cell shares one key and only the first null row
                    // is kept.
                    hTable.Add(dRow[colName], string.Empty);
                }
                catch
                {
                    rowList.Add(dRow);
                }
            }
            foreach (DataRow dRow in rowList)
            {
                dataTable.Rows.Remove(dRow);
            }
            return dataTable;
        }
        /// <summary>
        /// Only the cell is upper-cased; keyword is compared exactly as passed. Rows whose cell
        /// sorts after keyword are removed, and equal cells stay.
        /// </summary>
        public static DataTable RemoveLargerRows(DataTable cdataTable, string colName, string keyword)
        {
            DataTable dataTable = cdataTable.Copy();
            ArrayList rowList = new ArrayList();

            foreach (DataRow dRow in dataTable.Rows)
            {
                if (dRow[colName].ToString().ToUpper().CompareTo(keyword) == 1)
                {
                    rowList.Add(dRow);
                }
            }
            foreach (DataRow dRow in rowList)
            {
                dataTable.Rows.Remove(dRow);
            }
            return dataTable;
        }
        /// <summary>
        /// Mirror of RemoveLargerRows: rows whose upper-cased cell sorts before keyword are
        /// removed, and equal cells stay.
        /// </summary>
        public static DataTable RemoveSmallerRows(DataTable cdataTable, string colName, string keyword)
        {
            DataTable dataTable = cdataTable.Copy();
            ArrayList rowList = new ArrayList();

            foreach (DataRow dRow in dataTable.Rows)
            {
                if (dRow[colName].ToString().ToUpper().CompareTo(keyword) == -1)
                {
                    rowList.Add(dRow);
                }
            }
            foreach (DataRow dRow in rowList)
            {
                dataTable.Rows.Remove(dRow);
            }
            return dataTable;
        }
        /// <summary>
        /// The returned row belongs to the copied table, not to cdataTable, and any DBNull cells
        /// are set to 0 only in that copy. An empty table throws at Rows[0]. With values 3, null,
        /// 7, the null becomes 0 and the row holding 7 is returned.
        /// </summary>
        public static DataRow GetMaxRow(DataTable cdataTable, string colName)
        {
            DataTable dataTable = cdataTable.Copy();
            DataRow retRow = dataTable.Rows[0];
            if (retRow[colName] == DBNull.Value)
                retRow[colName] = 0;

            for (int idx = 1; idx < dataTable.Rows.Count; idx++)
            {
                if (dataTable.Rows[idx][colName] == DBNull.Value)
                    dataTable.Rows[idx][colName] = 0;

                // Values must fit Int64 or Convert throws; on ties the earlier
                // row is kept.
                if (Convert.ToInt64(retRow[colName]) < Convert.ToInt64(dataTable.Rows[idx][colName]))
                    retRow = dataTable.Rows[idx];
            }
            return retRow;
        }

        /// <summary>
        /// Uses exact, case-sensitive string equality; with an empty keyword, null cells are
        /// counted too, since DBNull prints as "".
        /// </summary>
        public static int CountSpecificRows(DataTable dataTable, string colName, string keyword)
        {
            int count = 0;
            foreach (DataRow row in dataTable.Rows)
            {
                if (row[colName].ToString() == keyword)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Returns a 1-based position so that 0 can mean "not found"; a match in the first row
        /// returns 1.
        /// </summary>
        public static int GetRowIndex(DataTable dataTable, string header, string keyword)
        {
            for (int idx = 0; idx < dataTable.Rows.Count; idx++)
            {
                if (dataTable.Rows[idx][header].ToString() == keyword)
                    return idx + 1;
            }
            return 0;
        }

        /// <summary>
        /// Both columns must match in the same row; the result is 1-based as well, with 0 meaning
        /// no such row.
        /// </summary>
        public static int GetRowIndex(DataTable dataTable, string header1, string keyword1, string header2, string keyword2)
        {
            for (int idx = 0; idx < dataTable.Rows.Count; idx++)
            {
                if (dataTable.Rows[idx][header1].ToString() == keyword1 && dataTable.Rows[idx][header2].ToString() == keyword2)
                    return idx + 1;
            }
            return 0;
        }

        /// <summary>
        /// OpenOrCreate creates the file when it is missing, so probing a nonexistent path leaves
        /// an empty file behind. A lock held elsewhere surfaces as IOException and is reported as
        /// in use; other exception types, such as UnauthorizedAccessException, are not caught.
        /// </summary>
        public static bool CheckIfFileInUse(string path)
        {
            bool inUse = false;
            try
            {
                using (FileStream stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                {
                    inUse = !stream.CanWrite;
                }
            }
            catch (IOException)
            {
                inUse = true;
            }
            return inUse;
        }

        /// <summary>
        /// convert unicode char to general char in RTF (rich text format)
        /// e.g. “ -> \u8220? ( General double quotes)
        /// </summary>
        /// <param name="rtfUnicode">The string with unicode characters.</param>
        /// <returns></returns>
        public static string ConvertUnicodeForRTF(string rtfUnicode)
        {
            // Null input gives an empty string rather than an exception.
            if (rtfUnicode == null)
                return "";
            // Matches each UTF-16 code unit outside 0x00–0x7F, so each half of a surrogate pair is
            // escaped separately.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[^\x00-\x7F]");
            System.Text.RegularExpressions.MatchCollection matches = regex.Matches(rtfUnicode);
            if (matches.Count == 0)
                return rtfUnicode;

            // Convert over each and create new matched string to replace old
            // Not the most efficient, but it works for our purposes.
            for (int i = matches.Count - 1; i > -1; i--)
            {
                //each match at a time
                System.Text.RegularExpressions.Match match = matches[i];

                char c = match.Value[0];
                int charval = Convert.ToInt32(c);
                string toReplace;

                // Matches are handled from last to first, so each replacement, which makes the
                // string longer, leaves the Index of the earlier matches still valid.
                rtfUnicode = rtfUnicode.Remove(match.Index, 1);
                switch (c)
                {
                    case '’':
                        toReplace = @"\u" + charval.ToString() + "?";
                        break;
                    case '“':
                    case '”':
                        toReplace = @"\u" + charval.ToString() + "?";
                        break;
                    default:
                        toReplace = @"{\f1\u" + charval.ToString() + "?}";
                        break;
                }

                rtfUnicode = rtfUnicode.Insert(match.Index, toReplace);
            }
            return rtfUnicode;
        }
    }
}
