// Stand-in for the Access database engine (ACE OLE DB), part 2: turns the Access SQL the program sends
// into SQLite statements. Parameters ([@Name], @Name, ?) become @p0, @p1, ... in the order of Names.
using System.Text;
using System.Text.RegularExpressions;

namespace AccessEngine
{
    /// <summary>Translates Access SQL into SQLite; one instance per command, so its parameter slots add up.</summary>
    internal sealed class AccessSql
    {
        /// <summary>Access column and parameter types and the SQLite declared type each becomes.</summary>
        internal static readonly Dictionary<string, string> Types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Access functions and their SQLite form, by upper-case name; each gets its translated arguments.</summary>
        private static readonly Dictionary<string, Func<List<string>, string>> Functions = new Dictionary<string, Func<List<string>, string>>
        {
            ["IIF"] = a => "(CASE WHEN " + a[0] + " THEN " + a[1] + " ELSE " + a[2] + " END)",
            ["NZ"] = a => "IFNULL(" + a[0] + ", " + (a.Count > 1 ? a[1] : "''") + ")",
            ["LEN"] = a => "LENGTH(" + a[0] + ")",
            ["MID"] = a => "SUBSTR(" + string.Join(", ", a) + ")",
            ["LEFT"] = a => "SUBSTR(" + a[0] + ", 1, " + a[1] + ")",
            ["RIGHT"] = a => "SUBSTR(" + a[0] + ", -(" + a[1] + "))",
            ["UCASE"] = a => "UPPER(" + a[0] + ")",
            ["LCASE"] = a => "LOWER(" + a[0] + ")",
            ["CSTR"] = a => "CAST(" + a[0] + " AS TEXT)",
            ["CLNG"] = a => "CAST(" + a[0] + " AS INTEGER)",
            ["CINT"] = a => "CAST(" + a[0] + " AS INTEGER)",
            ["CDBL"] = a => "CAST(" + a[0] + " AS REAL)",
            ["VAL"] = a => "CAST(" + a[0] + " AS REAL)",
        };

        static AccessSql()
        {
            Map("TEXT", "TEXT CHAR VARCHAR CHARACTER STRING NCHAR NVARCHAR ALPHANUMERIC MEMO LONGTEXT LONGCHAR NOTE NTEXT");
            Map("INTEGER", "LONG INTEGER INT INTEGER4");
            Map("SMALLINT", "SHORT SMALLINT INTEGER2");
            Map("TINYINT", "BYTE TINYINT INTEGER1");
            Map("BIGINT", "BIGINT");
            Map("DOUBLE", "DOUBLE FLOAT FLOAT8 NUMBER IEEEDOUBLE");
            Map("REAL", "SINGLE REAL FLOAT4 IEEESINGLE");
            Map("DECIMAL", "CURRENCY MONEY DECIMAL NUMERIC");
            Map("BOOLEAN", "YESNO BIT LOGICAL LOGICAL1 BOOLEAN");
            Map("DATETIME", "DATETIME DATE TIME TIMESTAMP");
            Map("INTEGER PRIMARY KEY AUTOINCREMENT", "COUNTER AUTOINCREMENT IDENTITY");
        }

        private static void Map(string sqlite, string access)
        {
            foreach (string name in access.Split(' '))
                Types[name] = sqlite;
        }

        /// <summary>Parameter slots: declared names first, then each new name or ? in order of appearance.</summary>
        public readonly List<string> Names;

        public AccessSql(IEnumerable<string> declared)
        {
            Names = declared.Select(n => n.ToLowerInvariant()).ToList();
        }

        /// <summary>Splits SQL into tokens: one " " per run of blanks, 'strings' (Access "..." become '...'),
        /// [names], words, numbers and symbols.</summary>
        public static List<string> Tokenize(string sql)
        {
            List<string> tokens = new List<string>();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                int start = i++;
                if (char.IsWhiteSpace(c))
                {
                    while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++;
                    tokens.Add(" ");
                    continue;
                }
                if (c == '\'' || c == '"')
                {
                    StringBuilder text = new StringBuilder("'");
                    for (; i < sql.Length; i++)
                    {
                        // A doubled quote stands for one.
                        if (sql[i] == c && (i + 1 >= sql.Length || sql[i + 1] != c)) break;
                        if (sql[i] == c) i++;
                        text.Append(sql[i] == '\'' ? "''" : sql[i].ToString());
                    }
                    i++;
                    tokens.Add(text.Append('\'').ToString());
                    continue;
                }
                if (c == '[')
                    i = sql.IndexOf(']', i) + 1;
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '@')
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || (char.IsDigit(c) && sql[i] == '.'))) i++;
                else if (i < sql.Length && (c == '<' || c == '>') && (sql[i] == '=' || sql[i] == '>')) i++;
                if (i <= start) throw new ArgumentException("Unterminated [name] in: " + sql);
                tokens.Add(sql.Substring(start, i - start));
            }
            return tokens;
        }

        /// <summary>The SQLite statements for an Access statement (or several separated by ;).</summary>
        public List<string> Statements(string sql)
        {
            List<string> t = Tokenize(sql);
            List<string> result = new List<string>();
            int start = 0;
            for (int i = 0; i <= t.Count; i++)
            {
                if (i < t.Count && t[i] != ";") continue;
                if (Next(t, start - 1, i) < i) result.AddRange(Statement(t, start, i));
                start = i + 1;
            }
            return result;
        }

        private List<string> Statement(List<string> t, int from, int to)
        {
            int w0 = Next(t, from - 1, to), w1 = Next(t, w0, to);
            string first = Up(t, w0) + " " + Up(t, w1);
            if (first == "CREATE TABLE")
                return new List<string> { CreateTable(t, from, to) };
            if (first == "ALTER TABLE")
            {
                // ALTER TABLE t ADD [COLUMN] a TYPE, b TYPE: SQLite adds one column per statement.
                int add = Next(t, Next(t, w1, to), to), column = Next(t, add, to);
                if (Up(t, add) != "ADD" || Up(t, column) == "CONSTRAINT") return new List<string> { Expr(t, from, to) };
                string head = Expr(t, from, add) + "ADD COLUMN ";
                return Split(t, Up(t, column) == "COLUMN" ? column + 1 : add + 1, to).Select(c => head + Column(t, c.Item1, c.Item2, out _)).ToList();
            }
            if (Up(t, w0) == "UPDATE")
            {
                // SET t.a = …: SQLite takes the column name alone on the left.
                int set = w1;
                while (set < to && Up(t, set) != "SET") set = Next(t, set, to);
                foreach (Tuple<int, int> item in Split(t, set + 1, to))
                {
                    int table = Next(t, item.Item1 - 1, to), dot = Next(t, table, to), equals = Next(t, Next(t, dot, to), to);
                    if (equals < item.Item2 && t[dot] == "." && t[equals] == "=")
                        t[table] = t[dot] = " ";
                }
            }
            return new List<string> { Expr(t, from, to) };
        }

        /// <summary>CREATE TABLE with Access types: text columns compare without case, as in Access.</summary>
        private string CreateTable(List<string> t, int from, int to)
        {
            int open = t.IndexOf("(", from);
            int close = Close(t, open, to);
            string counter = null;
            List<string> parts = new List<string>();
            foreach (Tuple<int, int> def in Split(t, open + 1, close))
            {
                int w = Next(t, def.Item1 - 1, def.Item2);
                if (!new[] { "CONSTRAINT", "PRIMARY", "UNIQUE", "FOREIGN", "CHECK" }.Contains(Up(t, w)))
                {
                    parts.Add(Column(t, def.Item1, def.Item2, out string auto));
                    counter = counter ?? auto;
                    continue;
                }
                string constraint = Expr(t, def.Item1, def.Item2);
                // The AUTOINCREMENT column is already SQLite's INTEGER PRIMARY KEY.
                if (counter == null || !Regex.IsMatch(constraint, @"PRIMARY\s+KEY\s*\(\s*\[?" + Regex.Escape(counter) + @"\]?\s*\)", RegexOptions.IgnoreCase))
                    parts.Add(constraint);
            }
            return Expr(t, from, open) + "(" + string.Join(", ", parts) + ")" + Expr(t, close + 1, to);
        }

        /// <summary>One column definition "name TYPE[(n)] [constraints]" in SQLite; auto is its name when it
        /// is an AUTOINCREMENT column.</summary>
        private string Column(List<string> t, int from, int to, out string auto)
        {
            int name = Next(t, from - 1, to), type = Next(t, name, to), rest = Next(t, type, to);
            if (rest < to && t[rest] == "(") rest = Close(t, rest, to) + 1;
            string sqlite;
            if (!Types.TryGetValue(t.ElementAtOrDefault(type) ?? "", out sqlite)) sqlite = Expr(t, type, rest);
            if (sqlite == "TEXT") sqlite += " COLLATE NOCASE";
            string constraints = Regex.Replace(Expr(t, rest, to), @"\bWITH\s+COMP(RESSION)?\b", "", RegexOptions.IgnoreCase);
            auto = sqlite.EndsWith("AUTOINCREMENT") ? t[name].Trim('[', ']') : null;
            if (auto != null)
                constraints = Regex.Replace(constraints, @"(\bCONSTRAINT\s+\S+\s+)?\bPRIMARY\s+KEY\b", "", RegexOptions.IgnoreCase);
            return t[name] + " " + sqlite + " " + constraints.Trim();
        }

        /// <summary>Translates the tokens of an expression or a whole DML/SELECT statement.</summary>
        private string Expr(List<string> t, int from, int to)
        {
            StringBuilder sql = new StringBuilder();
            for (int i = from; i < to; i++)
            {
                string x = t[i], u = x.ToUpperInvariant();
                int n = Next(t, i, to);
                if (x == "?" || x.StartsWith("@") || x.StartsWith("[@"))
                    sql.Append("@p").Append(Slot(x));
                else if (x == "&")
                    sql.Append("||");
                else if (u == "TRUE" || u == "FALSE")
                    sql.Append(u == "TRUE" ? "1" : "0");
                else if (u == "DISTINCTROW")
                    sql.Append("DISTINCT");
                else if (u == "DELETE")
                {
                    // DELETE * FROM t / DELETE t.* FROM t
                    sql.Append("DELETE ");
                    while (n < to && Up(t, n) != "FROM") n = Next(t, n, to);
                    i = n - 1;
                }
                else if (u == "LIKE" && n < to && t[n].StartsWith("'"))
                {
                    sql.Append("LIKE ").Append(t[n].Replace('*', '%').Replace('?', '_'));
                    i = n;
                }
                else if (n < to && t[n] == "(" && Functions.TryGetValue(u, out Func<List<string>, string> function))
                {
                    int close = Close(t, n, to);
                    sql.Append(function(Split(t, n + 1, close).Select(a => Expr(t, a.Item1, a.Item2).Trim()).ToList()));
                    i = close;
                }
                else
                    sql.Append(x);
            }
            return sql.ToString();
        }

        private int Slot(string parameter)
        {
            string name = parameter.Trim('[', ']').ToLowerInvariant();
            int slot = name == "?" ? -1 : Names.IndexOf(name);
            if (slot >= 0) return slot;
            Names.Add(name);
            return Names.Count - 1;
        }

        /// <summary>The index of the next token after i that is not blank (or to).</summary>
        internal static int Next(List<string> t, int i, int to)
        {
            for (i++; i < to && t[i] == " "; i++) { }
            return i;
        }

        private static string Up(List<string> t, int i)
        {
            return i < t.Count ? t[i].ToUpperInvariant() : "";
        }

        /// <summary>The index of the ")" that closes the "(" at open.</summary>
        internal static int Close(List<string> t, int open, int to)
        {
            for (int depth = 0, i = open; i < to; i++)
                if (t[i] == "(") depth++;
                else if (t[i] == ")" && --depth == 0) return i;
            throw new ArgumentException("Missing ) in: " + string.Concat(t));
        }

        /// <summary>Ranges of the comma-separated items between from and to, outside parentheses.</summary>
        internal static List<Tuple<int, int>> Split(List<string> t, int from, int to)
        {
            List<Tuple<int, int>> items = new List<Tuple<int, int>>();
            int depth = 0, start = from;
            for (int i = from; i <= to; i++)
            {
                if (i < to && t[i] == "(") depth++;
                else if (i < to && t[i] == ")") depth--;
                else if (i == to || (depth == 0 && t[i] == ","))
                {
                    if (Next(t, start - 1, i) < i) items.Add(Tuple.Create(start, i));
                    start = i + 1;
                }
            }
            return items;
        }
    }
}
