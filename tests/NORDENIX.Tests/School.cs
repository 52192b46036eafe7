using System.Data;
using NORDENIX.BLL;
using NORDENIX.BLL.Main;
using NORDENIX.BLL.Preparation;
using NORDENIX.BLL.StudentInformation;
using NORDENIX.BLL.StudentOptions;
using NORDENIX.COMMON;
using NORDENIX.MODEL.Main;
using NORDENIX.MODEL.Preparation;
using Xunit;

namespace NORDENIX.Tests
{
    /// <summary>A new data file from the template, opened as the main window opens one, holding a small school
    /// entered through the BLL's own insert and import calls: 7 students taking 2 of 5 subjects in 3 blocks; S7 takes
    /// the combined option 2Sci (first BIO1 with CHEM1, then CHEM1 with PHY1) before HIST1.</summary>
    public sealed class School : IDisposable
    {
        public static readonly string[] Subjects = { "BIO1", "CHEM1", "PHY1", "HIST1", "ECON1" };
        // Group, subject, block, capacity.
        public static readonly (string, string, string, short)[] Groups = { ("BIO1_1", "BIO1", "Block 1", 4), ("CHEM1_1", "CHEM1", "Block 2", 4),
            ("PHY1_1", "PHY1", "Block 3", 2), ("HIST1_1", "HIST1", "Block 3", 2), ("ECON1_1", "ECON1", "Block 1", 2), ("ECON1_2", "ECON1", "Block 2", 2) };
        // Student, then the subjects he chose, in priority order but for S7.
        public static readonly string[][] Choices = { new[] { "S1", "BIO1", "CHEM1", "ECON1" }, new[] { "S2", "BIO1", "PHY1", "HIST1" },
            new[] { "S3", "CHEM1", "ECON1", "BIO1" }, new[] { "S4", "PHY1", "ECON1", "CHEM1" }, new[] { "S5", "HIST1", "BIO1", "ECON1" },
            new[] { "S6", "ECON1", "CHEM1", "PHY1" }, new[] { "S7", "BIO1", "CHEM1", "PHY1", "HIST1" } };

        public readonly string Folder = Path.Combine(Path.GetTempPath(), "nordenix-" + Guid.NewGuid().ToString("N"));

        /// <summary>Makes and opens a data file with the given allocation method (0 overall ranking, 1 subject queue);
        /// combinations names the two combinations of 2Sci.</summary>
        public School(int allocationMethod = 0, params string[] combinations)
        {
            Configure();
            Directory.CreateDirectory(Folder);
            string path = Path.Combine(Folder, "school.nordenix");
            BaseBLL.NewDataBase(path, "secret", new Dictionary<string, string> { ["1000000001"] = "3", ["1000000002"] = "2", ["1000000004"] = allocationMethod.ToString() });
            BaseBLL.CurrentMainDataBasePathChanged += Opened;
            BaseBLL.CurrentMainDataBasePath = path;
            Fill(combinations.Length > 0 ? combinations : new[] { "(2Sci)BIO1+CHEM1", "(2Sci)CHEM1+PHY1" });
        }

        /// <summary>What the program's configuration sets before any database call: the Access engine's provider
        /// name, the encrypted connection string and the built template.</summary>
        public static void Configure()
        {
            BaseBLL.DBProviderName = "AccessEngine";
            BaseBLL.EncryptedConnectionString = new Cryptography().Encrypt("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=x;Persist Security Info=False");
            BaseBLL.TemplateMainDataBasePath = Path.Combine(Path.GetDirectoryName(typeof(BaseBLL).Assembly.Location), "Template.nordenix");
        }

        /// <summary>Stands for the main window's handler: the path setter raises the event unchecked.</summary>
        private static void Opened(string path)
        {
        }

        public void Dispose()
        {
            BaseBLL.CurrentMainDataBasePath = "";
            BaseBLL.CurrentMainDataBasePathChanged -= Opened;
            Directory.Delete(Folder, true);
        }

        /// <summary>Replaces the file's blocks by Block 1, Block 2, ... holding the given numbers of classes.</summary>
        public static void Blocks(params short[] classes)
        {
            BlockBLL blocks = new BlockBLL();
            blocks.DeleteAllBlocks();
            for (int i = 1; i <= classes.Length; i++)
                Assert.True(blocks.InsertBlock(new Block("Block " + i, "Block " + i, classes[i - 1])));
        }

        public static DataTable Table(string[] columns, params object[][] rows)
        {
            DataTable table = new DataTable();
            foreach (string column in columns)
                table.Columns.Add(column);
            foreach (object[] row in rows)
                table.Rows.Add(row);
            return table;
        }

        private static void Fill(string[] combinations)
        {
            Action<double> progress = p => { };
            new StudentParticularBLL().ImportStudentParticular(Table(new[] { "Student No.", "Student Name", "Gender", "Class", "Class No.", "Next Year Class", "Rank", "No. of Elective Subjects" },
                Choices.Select((c, i) => new object[] { c[0], "Student " + c[0], i % 2 == 0 ? "m" : "F", "3A", (i + 1).ToString(), "4A", (i + 1).ToString(), "2" }).ToArray()), progress);
            new ElectiveSubjectBLL().Import(Table(new[] { "Elective Subject Code", "Description", "Short Name", "MOI", "CloudSAMS Code", "Enable" },
                Subjects.Select(s => new object[] { s, "Subject " + s, s.Substring(0, s.Length - 1), "1", "0" + s, "Y" }).ToArray()), progress);
            OfferOptionBLL options = new OfferOptionBLL();
            Assert.True(options.UpdateOfferOptionsByOptionCode(Subjects.Append("2Sci").Select(s => { OfferOption o = options.GetOfferOptionByOptionCode(s); o.Offer = true; return o; }).ToList()));
            for (int i = 0; i < 2; i++)
            {
                Assert.True(new CombineOptionBLL().InsertCombineOption(new CombineOption(combinations[i], "2Sci", "Combination " + i, 2)));
                foreach (string subject in Subjects.Skip(i).Take(2))
                    Assert.True(new CombineOptionTreeBLL().InsertCombineOptionTree(new CombineOptionTree(combinations[i], subject)));
            }
            SubjectGroupBLL groups = new SubjectGroupBLL();
            foreach ((string code, string subject, string block, short capacity) in Groups)
                Assert.True(groups.InsertSubjectGroup(new SubjectGroup(code, subject, "", "Group " + code, capacity)));
            Assert.True(groups.UpdateSubjectGroups(Groups.ToDictionary(g => g.Item1, g => g.Item3)));
            // One column an option or combination, each holding the student's priority for it.
            new StudentSelectedOptionBLL().Import(Table(new[] { "Student No.", "2Sci" }.Concat(combinations).Concat(Subjects).ToArray(),
                Choices.Take(6).Select(c => new object[] { c[0], "", "", "" }.Concat(Subjects.Select(s => (object)(Array.IndexOf(c, s) > 0 ? Array.IndexOf(c, s).ToString() : ""))).ToArray())
                .Append(new object[] { "S7", "1", "1", "2", "", "", "", "2", "" }).ToArray()), progress);
        }
    }
}
