/*
 * Checks a numeric trial activation code against a value built from a CAD version and a
 * fingerprint, and formats and length-checks typed codes. CheckKey computes the expected value
 * with GetKey, reads the typed code with ParseKey, and requires them to be equal.
 */
using System.Linq;
using System.Text;

namespace SelroLia.Licensing.Utils;

internal static class TrialActivationUtils
    {
        private static readonly int KeyCharCount = 10;

        private static uint GetKey(string cadVersion, string fingerPrint)
        {
            uint key = 0x24D9E167;
            // A version starting with "17" uses another seed; a null version keeps the default.
            if (cadVersion?.StartsWith("17") == true)
            {
                key = 0x24D7E157;
            }

            var high = false;
            if (fingerPrint != null)
                foreach (var ch in fingerPrint)
                {
                    // Odd-placed characters are XORed into the low bits and even-placed ones
                    // shifted 16 bits up; a null fingerprint leaves the seed unchanged.
                    high = !high;
                    if (!high)
                    {
                        key ^= (uint)ch << 16;
                    }
                    else
                    {
                        key ^= ch;
                    }
                }

            return key;
        }

        private static string GetValidCharsOnly(string str)
        {
            return str.Replace(" ", "").Replace("-", "").Replace(".", "");
        }

        private static uint ParseKey(string key)
        {
            // Text that will not parse, such as letters or a number too large for uint, yields 0.
            uint.TryParse(GetValidCharsOnly(key), out var result);
            return result;
        }

        public static string FormatKeyString(string str)
        {
            StringBuilder strBuilder = new StringBuilder();
            int digitsCount = 0;
            foreach (char ch in str.Where(char.IsDigit))
            {
                strBuilder.Append(ch);
                digitsCount++;
                // Non-digits are dropped; "1234567890" becomes "1234-567-890", and "1234" loses
                // its trailing dash.
                if (digitsCount == 4 || digitsCount == 7)
                {
                    strBuilder.Append('-');
                }
            }

            return strBuilder.ToString().Trim('-');
        }

        public static bool IsKeyComplete(string str)
        {
            // Only spaces, dashes and dots are removed, so other characters still count toward the
            // ten.
            return GetValidCharsOnly(str).Length >= KeyCharCount;
        }

        public static bool CheckKey(string cadVersion, string fingerPrint, string key)
        {
            return GetKey(cadVersion, fingerPrint) == ParseKey(key);
        }
    }
