/*
 * Static string helpers. GetDescription turns identifiers into spaced text, and ParseType splits a
 * declaration such as "decimal(10.2)" into a name, a length and a number of decimals.
 */
using System;
using System.Text;

namespace Jalnora.Common.Helpers.Strings
{
    public class Format
    {
        private Format()
        { }

        /// <summary>
        /// Obtains the description replacing underscores with spaces and
        /// inserting spaces where the letter case changes
        /// </summary>
        /// <param name="text">string to format</param>
        /// <returns>formatted string</returns>
        public static string GetDescription(string text)
        {
            // Null text throws here; empty text returns an empty string.
            if (text.Length == 0)
            {
                return "";
            }

            StringBuilder result = new StringBuilder();
            string temp = text.Replace('_', ' ');

            // The spaces are inserted into result, while ch stays an unmodified copy that is only
            // read.
            result.Append(temp);

            char[] ch = temp.ToCharArray();
            int len = ch.Length - 1;
            bool currentCharIsUpper = Char.IsUpper(ch[len]);
            bool switchedCase = false;
            bool spaceAdded = false;
            // Walks backwards from the second-to-last character down to index 1, comparing each
            // character's case with the next one. Inserting from the end keeps result's lower
            // indices aligned with ch. For "XMLFile", a space goes before 'F', giving "XML File".
            // spaceAdded skips a switch right after an insertion, so "fooBar" gets only "foo Bar".
            // Index 0 is never compared, so "aB" stays unchanged.
            for (int i = len - 1; i > 0; i--)
            {
                // 2° rule - iT => i T
                switchedCase = (Char.IsUpper(ch[i]) != currentCharIsUpper);
                currentCharIsUpper = Char.IsUpper(ch[i]);
                if (switchedCase)
                {
                    if (!spaceAdded)
                    {
                        result.Insert(i, ' ');
                        spaceAdded = true;
                    }
                    else
                    {
                        spaceAdded = false;
                    }
                }
                else
                {
                    spaceAdded = false;
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// All three outputs are set first, so on failure type keeps text while length and decimals
        /// stay -1 or are partly parsed.
        /// </summary>
        public static bool ParseType(string text, out string type, out int length, out int decimals)
        {
            type = text;
            length = -1;
            decimals = -1;

            try
            {
                // If there is no '(' or it sits at index 0, type stays unchanged and both sizes
                // stay -1. For "decimal(10.2)", pos is 7 and temp is "10.2", giving length 10,
                // decimals 2 and type "decimal".
                int pos = text.IndexOf("(");
                if (pos > 0)
                {
                    string temp = type.Substring(pos + 1).Replace(")", "");
                    string[] parameters = temp.Split('.');
                    // Split always returns at least one element, so "varchar()" reaches
                    // int.Parse("") and the method returns false.
                    if (parameters.Length > 0)
                    {
                        length = int.Parse(parameters[0]);
                    }

                    if (parameters.Length > 1)
                    {
                        decimals = int.Parse(parameters[1]);
                    }

                    type = type.Substring(0, pos);
                }

                return true;
            }
            catch
            {
                // Also catches a null text, because IndexOf throws inside the try.
                return false;
            }
        }
    }
}
