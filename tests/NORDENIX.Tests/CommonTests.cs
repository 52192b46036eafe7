/*
 * Checks three helpers from the common and resource libraries: message lookup by id with its
 * argument filled in, keyword filters over one DataTable column, and an encryption that gives the
 * same output each time and can be reversed. Each test builds its own input, so the tests share no
 * state.
 */
using System.Data;
using NORDENIX.COMMON;
using NORDENIX.RESOURCE;
using Xunit;

namespace NORDENIX.Tests
{
    public class CommonTests
    {
        [Fact]
        public void SystemMessageIsLookedUpByIdWithItsArgumentsFilledIn()
        {
            Assert.Equal("(E:0002)Name value cannot be null.", getMsg.getSysMsg("Sys0002", "Name"));
            // An id with no message comes back unchanged as the text, and its argument is dropped.
            Assert.Equal("NoSuchId", getMsg.getError("NoSuchId", "x"));
        }

        /// <summary>
        /// Four rows: two names containing "li", one empty string and one DBNull, so the filters
        /// meet both kinds of blank.
        /// </summary>
        private static DataTable Names()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            foreach (string name in new[] { "Alice", "", "Malik" })
                table.Rows.Add(name);
            table.Rows.Add(System.DBNull.Value);
            return table;
        }

        [Fact]
        public void RowFiltersTreatAnEmptyKeywordAsBlankAndOtherwiseMatchIgnoringCase()
        {
            // An empty keyword matches the empty and DBNull rows. Removing matches therefore
            // leaves Alice and Malik, and removing non-matches leaves the two blanks, so each call
            // keeps 2 rows.
            Assert.Equal(2, NORDENIXCommon.RemoveMatchSearchRows(Names(), "Name", "").Rows.Count);
            Assert.Equal(2, NORDENIXCommon.RemoveUnmatchSearchRows(Names(), "Name", "").Rows.Count);
            // The upper-case "LI" still keeps Alice and Malik, in their table order.
            DataTable kept = NORDENIXCommon.RemoveUnmatchSearchRows(Names(), "Name", "LI");
            Assert.Equal(new[] { "Alice", "Malik" }, new[] { kept.Rows[0]["Name"], kept.Rows[1]["Name"] });
            Assert.Equal(2, NORDENIXCommon.RemoveMatchSearchRows(Names(), "Name", "li").Rows.Count);
        }

        [Fact]
        public void PasswordEncryptedTwiceComparesEqualAndDecryptsBack()
        {
            Cryptography cryptography = new Cryptography();
            string stored = cryptography.Encrypt("secret");
            // A fresh instance gives the same ciphertext, so a typed password can be checked by
            // encrypting it and comparing. A change of case gives a different result.
            Assert.Equal(stored, new Cryptography().Encrypt("secret"));
            Assert.NotEqual(stored, cryptography.Encrypt("Secret"));
            Assert.Equal("secret", cryptography.Decrypt(stored));
        }
    }
}
