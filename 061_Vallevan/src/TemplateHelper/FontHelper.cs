/*
 * Parses a font description of the form "Family,size,..." into a System.Drawing.Font. The family
 * name, point size and style flags are each extracted from the same string by separate helpers and
 * passed to the Font constructor. Any failure in parsing or construction is rethrown as a general
 * Exception that wraps the original error.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace Vallevan.TemplateHelper
{
  /// <summary>
  /// FontHelper class.
  /// </summary>
  public class FontHelper
  {
    public static Font FontFromString(string stringToParse)
    {
      // Null or empty input returns null rather than throwing.
      if (string.IsNullOrEmpty(stringToParse)) return null;
      try
      {
        string familyName = FamilyName(stringToParse);
        float size = SizeInPoints(stringToParse);
        FontStyle style = GetFontStyle(stringToParse);
        return new Font(familyName, size, style);
      }
      catch (Exception ex)
      {
        // A missing comma makes FamilyName call Substring with -1. A size that cannot be parsed
        // becomes 0, which the Font constructor rejects. Both errors surface here as the inner
        // exception.
        throw new Exception("Cannot parse string", ex); 
      }
    }

    private static string FamilyName(string stringToParse)
    {
      // str is as follows:"Microsoft Sans Serif,8.25pt"       
      return stringToParse.Substring(0, stringToParse.IndexOf(","));
    }

    private static float SizeInPoints(string stringToParse)
    {
      // str is as follows:"Microsoft Sans Serif,8.25pt"       
      int currentPos = stringToParse.IndexOf(",");
      // The size runs from the first comma to the second comma, or to the end if there is no
      // second comma; for "Family,8.25pt,style=Bold" this takes "8.25pt".
      int lastPos = stringToParse.IndexOf(",", currentPos + 1);
      if (lastPos == -1) lastPos = stringToParse.Length;
      string sizeStr = stringToParse.Substring(currentPos + 1, lastPos - (currentPos + 1));
      // replace "pt" and parse for a double return value   
      sizeStr = sizeStr.Replace("pt", "");
      float retvalue = 0.0F;
      // Parsing uses the invariant culture, so "8.25" reads as 8.25 whatever the machine's locale.
      // Text that cannot be parsed yields 0.
      retvalue = (float.TryParse(sizeStr, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out retvalue)) ? float.Parse(sizeStr, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture) : 0.0F;
      return retvalue;
    }

    private static FontStyle GetFontStyle(string stringToParse)
    {
      FontStyle style = FontStyle.Regular;
      //Bold,Italic,Underline, or Strikeout
      if (stringToParse.IndexOf("Bold") != -1) style |= FontStyle.Bold;
      // Each style is a substring search over the whole string, family name included, and the
      // flags are OR-ed together, so "Bold, Italic" gives Bold | Italic.
      if (stringToParse.IndexOf("Italic") != -1) style |= FontStyle.Italic;
      if (stringToParse.IndexOf("Underline") != -1) style |= FontStyle.Underline;
      if (stringToParse.IndexOf("Strikeout") != -1) style |= FontStyle.Strikeout;
      return style;
    }
  }
}
