using System.Collections.Generic;
using System.IO;
using System.Text;
using Ude;

namespace NORDENIX.UI.Common
{
    /// <summary>
    /// Wraps a Ude detector and maps its charset names onto .NET encodings that can be used for
    /// conversion.
    /// </summary>
    public class EncodingChecker
    {
        // Creates charset detector, see http://code.google.com/p/ude/
        private CharsetDetector cdet;

        public EncodingChecker()
        {
            cdet = new CharsetDetector();
        }

        /// <summary>
        /// Detects the character encoding for a file. Returns null if detection is unsuccessful.
        /// </summary>
        /// <param name="filename">The file name.</param>
        public Encoding DetectEncoding(string filename)
        {
            Encoding result = null;
            using (FileStream fs = File.OpenRead(filename))
            {
                // Feeds the stream and lets the detector do its job
                cdet.Reset();
                cdet.Feed(fs);
                // DataEnd must follow Feed so the detector settles on a final Charset; before that
                // Charset can still be null.
                cdet.DataEnd();
                // Gets the chardet name, ex: ASCII, windows-1251, utf-8
                if (cdet.Charset != null && KnownEncoding.ContainsKey(cdet.Charset))
                {
                    // Charset names not in KnownEncoding leave the result null, which callers
                    // treat as an undetectable file.
                    result = KnownEncoding[cdet.Charset];
                }
            }

            // Because the win-1252 and BIG5 encodings cannot be distinguished, assume it is BIG5
            if (result != null && cdet.Charset == "windows-1252")
            {
                // Read the file into a byte [].
                byte[] data;
                using ( FileStream sr = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    data = new byte[sr.Length];
                    sr.Read(data, 0, (int)sr.Length);
                }
                // Go through the bytes and if there are two high-order encodings in a row, assume BIG5
                int last = 0;
                bool found = false;
                // Every byte above 127 is stored as a pending lead byte, and a later byte
                // overwrites it. A byte of 0..127 combines with the pending lead into one value
                // and clears it.
                for (int i = 0; i < data.Length; ++i)
                {
                    // Calculate i'th + previous i'th
                    int value = 0;
                    if (0 <= data[i] && data[i] <= 127)
                    {
                        // low-order encoding found, calc 
                        value = last * 256 + data[i];
                        last = 0;
                    }
                    else
                    {
                        // high-order encoding
                        last = data[i];
                        continue;
                    }

                    // If high-high encoding found, it is BIG5
                    if (!(0 > value || value > 127))
                    {
                        // A value of 0..127 means there was no pending lead byte, so the byte is
                        // plain ASCII and proves nothing.
                        continue;
                    }

                    // For example, lead 0xA4 (164) followed by 0x40 (64) gives 164 * 256 + 64 =
                    // 42048, the lower bound of the first range. A BIG5 trail byte here is 0x40
                    // to 0x7E, so a space or digit after an accented letter proves nothing. One
                    // such pair anywhere switches the result to BIG5.
                    if (64 <= data[i] && data[i] <= 126 && ((42048 <= value && value <= 50814) || (51520 <= value && value <= 63957)))
                    {
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    // This override is reached only when Ude reported windows-1252; all other
                    // detections are returned unchanged.
                    result = Encoding.GetEncoding("BIG5");
                }
            }

            return result;
        }

        /// <summary>
        /// Converts the file to the target encoding in a temp file and returns its path.
        /// </summary>
        /// <param name="filename">The file name.</param>
        /// <param name="target">The target encoding.</param>
        public string ConvertEncoding(string filename, Encoding target)
        {
            // An undetectable file raises InvalidDataException before any temp file is made, so
            // nothing is left behind on that path.
            Encoding source = DetectEncoding(filename);
            if (source == null)
            {
                throw new InvalidDataException();
            }
            // The caller owns this temp file and must delete it; it is never removed here.
            string result = Path.GetTempFileName();
            // Read the raw bytes
            byte[] data;
            using (FileStream sr = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                data = new byte[sr.Length];
                sr.Read(data, 0, (int)sr.Length);
            }
            // Convert encodings
            byte[] encoded = Encoding.Convert(source, target, data);
            // Create string from bytes.  Has to do this because StreamWriter doesn't
            // support writing a byte array.
            string stringTarget = target.GetString(encoded);
            // The StreamWriter encodes the decoded text with the target encoding again, so the
            // file holds target-encoded bytes.
            using (StreamWriter sw = new StreamWriter(result, false, target))
            {
                // Write the string to a file.
                sw.Write(stringTarget);
            }

            return result;
        }

        /// <summary>
        /// Converts encoding result from Ude library to C# Encoding that actually usable here.
        /// </summary>
        private static Dictionary<string, Encoding> KnownEncoding = new Dictionary<string, Encoding>()
        {
            {"ASCII", Encoding.ASCII},
            {"Big5", Encoding.GetEncoding("BIG5")},
            {"UTF-8", Encoding.UTF8},
            {"UTF-16", Encoding.Unicode},
            {"UTF-16LE", Encoding.Unicode},
            {"UTF-16BE", new UnicodeEncoding(true, true)},
            {"windows-1252", Encoding.GetEncoding(1252)},
            {"windows-1251", Encoding.GetEncoding(1251)},   // Cyrillic
            {"windows-1253", Encoding.GetEncoding(1253)},   // Greek
            {"windows-1255", Encoding.GetEncoding(1255)},   // Hebrew
            {"ISO-8859-5", Encoding.GetEncoding(1251)},
            {"ISO-8859-7", Encoding.GetEncoding(1253)}
        };        
    }
}
