using System;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Vallevan.Utils
{
    public class StringUtil
    {
        /// <summary>
        /// Replace a string with another in a passed string
        /// </summary>
        /// <param name="expression">String to search</param>
        /// <param name="replaced">String to replace</param>
        /// <param name="replacement">Replacement</param>
        /// <returns>New string</returns>
        public static string StringReplace(string expression, string replaced, string replacement)
        {
            return expression.Replace(replaced, replacement);
        }

        /// <summary>
        /// Tests a string with a regular expression
        /// </summary>
        /// <param name="svalue">String</param>
        /// <param name="expression">Regular expression</param>
        /// <returns>It matches or not</returns>
        public static bool RegExMatch(string svalue, string expression)
        {
            // Only the first match is checked against the whole string. Pattern "a|ab" on "ab"
            // first matches "a" and returns false.
            Match m = Regex.Match(svalue, expression);
            return (m.Success && m.Index == 0 && m.Length == svalue.Length);
        }
        
        /// <summary>
        /// Removes the trailing spaces from a string, when the object is a string
        /// We need an object to return also nulls
        /// </summary>
        /// <param name="o">Input string. Could be an object but not checked</param>
        /// <returns>New string with trailing spaces removed</returns>
        public static object ObjectStringRightTrim(object o)
        {
            // Only strings are trimmed. Other types, null and DBNull come back unchanged.
            if (o != null && o != Convert.DBNull)
            {
                String s = o as String;
                if (s != null) 
                {
                    return s.TrimEnd(new Char[] { ' ' });
                }
            }
            return o;
        }
        
        /// <summary>
        /// Removes the trailing spaces from a string
        /// The string can not be null
        /// </summary>
        /// <param name="s">Input string</param>
        /// <returns>New string with trailing spaces removed</returns>
        public static string RTrim(string s)
        {
            // Only spaces are removed. Tabs and line breaks stay.
            return s.TrimEnd(new Char[] { ' ' });
        }
        
        /// <summary>
        /// Removes a part of string, defident from the passed index and lenth, no error if
        /// the string is shorter
        /// </summary>
        /// <param name="strIn">String</param>
        /// <param name="first">Index of the part starting</param>
        /// <param name="len">Length of the part</param>
        /// <returns>Extracted substring</returns>
        public static string Substring(string strIn, int first, int len)
        {
            // first is 1-based. Example: ("abcdef", 3, 2) gives "cd". ("abc", 2, 10) clips len to
            // 2 and gives "bc".
            first--;
            try
            {
                if (strIn.Length <= first + len)
                {
                    len = strIn.Length - first;
                }
                return strIn.Substring(first, len);
            }
            catch
            {
                // A start outside the string, a first of 0 or a null string all give "".
                return "";
            }
        }
        
        /// <summary>
        /// Converts a number to a string
        /// </summary>
        /// <param name="value">Number</param>
        /// <param name="length">Length of the final string, padded until this length</param>
        /// <param name="decimalPlaces">Number of decimal places of the output string</param>
        /// <returns>Number as a string</returns>
        public static string Str(decimal value, int length, int decimalPlaces)
        {
            return Convert.ToString(value);
        }

        /// <summary>
        /// Compares two objects as if they are strings and uses collating rules for 
        /// the current culture
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool ObjectStringEquals(object a, object b)
        {
            String strA = a as String;
            String strB = b as String;
            if (strA != null && strB != null)
            {
                // Trailing spaces are ignored and case matters: "ab " equals "ab", but "AB" does
                // not.
                return String.Compare(strA.TrimEnd(new Char[] { ' ' }), strB.TrimEnd(new Char[] { ' ' }), false, CultureInfo.CurrentCulture) == 0;
            }
            else
            {
                // When either value is not a string, plain Equals is used, so a must not be null.
                return a.Equals(b);
            }
        }

        /// <summary>
        ///  Determines whether a string "str" matches specified pattern "ptrn"
        /// </summary>
        /// <param name="str">The string</param>
        /// <param name="ptrn">The pattern</param>
        /// <returns></returns>
        public static bool Like(string str, string ptrn)
        {
            int x;
            int i = 0;
            string p = "";
            char c = ' ';
            Regex re;
            Match m;

            for (x = ptrn.Length - 1; i <= x; i++)
            {
                c = ptrn[i];
                switch (c)
                {
                    // % becomes any run of characters and _ becomes one character. The characters
                    // listed are escaped to stand for themselves.
                    case '%':
                        p += ".*";
                        break;
                    case '^':
                    case '$':
                    case '.':
                    case '|':
                    case '#':
                    case '*':
                    case '+':
                    case '\\':
                    case ':':
                    case '~':
                    case '[':
                    case ']':
                    case '(':
                    case ')':
                    case '{':
                    case '}':
                    case '?':
                        p += "\\" + c;
                        break;
                    case '_':
                        p += ".";
                        break;
                    case '<':
                    case '>':
                    case '@':
                        p += "\\" + c;
                        break;
                    default:
                        p += c;
                        break;
                }
                
            }
            re = new Regex("^" + p + "\\z");
            m = re.Match(str);
            return m.Success;
        }

        /// <summary>
        /// Converts a string to a number (double)
        /// </summary>
        /// <param name="strNumber"></param>
        /// <returns></returns>
        public static double ToNumeric(string strNumber)
        {
            // Uses the current culture, unlike NumberUtil.Val. Invalid text throws
            // FormatException.
            return Convert.ToDouble(strNumber);
        }

        /// <summary>
        /// Pads a string at right with another string until a length
        /// </summary>
        /// <param name="strNumber"></param>
        /// <param name="length"></param>
        /// <param name="charFill"></param>
        /// <returns></returns>
        public static string PadRight(string strNumber, int length, string charFill)
        {
            // Only the first character of charFill is used, so it must not be empty. Longer
            // strings are not cut.
            return strNumber.PadRight(length, charFill[0]);
        }

        /// <summary>
        /// Pads an object representing a string at right with another string until a 
        /// length
        /// </summary>
        /// <param name="strNumber"></param>
        /// <param name="length"></param>
        /// <param name="charFill"></param>
        /// <returns></returns>
        public static object PadRight(object strNumber, int length, string charFill)
        {
            // Non-string objects are padded through ToString. null becomes DBNull, not null.
            if (strNumber != null && strNumber != Convert.DBNull)
            {
                return strNumber.ToString().PadRight(length, charFill[0]);
            }
            else
            {
                return Convert.DBNull;
            }
        }

        /// <summary>
        /// Pads a string at left with another string until a length
        /// </summary>
        /// <param name="strNumber"></param>
        /// <param name="length"></param>
        /// <param name="charFill"></param>
        /// <returns></returns>
        public static string PadLeft(string strNumber, int length, string charFill)
        {
            return strNumber.PadLeft(length, charFill[0]);
        }

        /// <summary>
        /// Pads an object representing a string at left with another string until a 
        /// length
        /// </summary>
        /// <param name="strNumber"></param>
        /// <param name="length"></param>
        /// <param name="charFill"></param>
        /// <returns></returns>
        public static object PadLeft(object strNumber, int length, string charFill)
        {
            if (strNumber != null && strNumber != Convert.DBNull)
            {
                return strNumber.ToString().PadLeft(length, charFill[0]);
            }
            else
            {
                return Convert.DBNull;
            }
        }

        /// <summary>
        /// Converts a string to uppercase
        /// </summary>
        /// <param name="strLow"></param>
        /// <returns></returns>
        public static string ToUpper(string strLow)
        {
            return strLow.ToUpper();
        }

        /// <summary>
        /// Sentence case: the first letter in uppercase and the rest in lowercase, e.g.
        /// "sALES team" becomes "Sales team"
        /// </summary>
        public static string ToSentenceCase(string str)
        {
            if (str.Length == 0)
                return str;
            return str.Substring(0, 1).ToUpper() + str.Substring(1).ToLower();
        }

        /// <summary>
        /// Searches a string value inside another from a start position
        /// </summary>
        /// <param name="sSource"></param>
        /// <param name="sValue"></param>
        /// <param name="nPos"></param>
        /// <returns></returns>
        public static int StringSearch(string sSource, string sValue, int nPos)
        {
            // nPos is 0-based, unlike Substring's 1-based first.
            return sSource.IndexOf(sValue, nPos);
        }

        /// <summary>
        /// Searches a string value inside another from a start position, from the
        /// end of the string
        /// </summary>
        /// <param name="sSource"></param>
        /// <param name="sValue"></param>
        /// <param name="nPos"></param>
        /// <returns></returns>
        public static int StringSearchRev(string sSource, string sValue, int nPos)
        {
            // The start is passed negated, so callers give it as a negative number: -5 searches
            // backward from index 5. A positive nPos throws ArgumentOutOfRangeException.
            return sSource.LastIndexOf(sValue, nPos * -1);
        }
    }
}
