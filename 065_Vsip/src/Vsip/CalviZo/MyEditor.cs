/*
 * Extends RichTextBox with a lookup from a line number to the index of that line's first
 * character. GetCharIndexOfLine searches by interpolation. It estimates a step from the characters
 * and lines left in the current span and asks GetLineFromCharIndex where that step lands. It moves
 * forward while short and backward after overshooting until it hits the target line, then walks
 * back to that line's start.
 */
namespace Vsip.CalviZo {
    using System.Windows.Forms;

    public class MyEditor : RichTextBox
    {
        public MyEditor()
        {
        }

        //
        // Summary:
        //     Gets the index of the character that is at the given line number.
        //
        // Parameters:
        //   line:
        //     The zero-based line number of the line to search.
        //
        // Returns:
        //     The character index of the first character on the given line.
        public int GetCharIndexOfLine(int line)
        {
            int spanStartChar = 0, spanStartLine = 0, charLength, lineCount;
            // A line of zero or below gives 0, and a line past the last line gives the text
            // length.
            if (line <= 0)
            {
                return 0;
            }
            else
            {
                charLength = this.Text.Length;
                lineCount = this.GetLineFromCharIndex(charLength);
                if (line > lineCount)
                {
                    return charLength;
                }
                int charIndex = 0;
                int charLine = 0;
                int charStep = 0;
                bool scanForward = true;
                int linesToGo = line;
                int spanChars = 0;
                int spanLines = lineCount;
                while (charLine != line)
                {
                    linesToGo = line - charLine;
                    if (scanForward == true)
                    {
                        spanStartChar = charIndex;
                        spanStartLine = charLine;
                        spanChars = charLength - spanStartChar;
                        spanLines = lineCount - charLine;
                    }
                    else
                    {
                        // After an overshoot the span's end shrinks to the current position, and
                        // linesToGo is negative, so the step points backward.
                        charLength = charIndex;
                        lineCount = charLine;
                        spanChars = charIndex - spanStartChar;
                        spanLines = charLine - spanStartLine;
                    }
                    if (spanLines < 2) { spanLines = 2; }
                    // For example, starting at 0 with 1000 characters over 10 lines and 3 lines to
                    // go, the step is 1000*3/10 = 300; spanLines is floored at 2.
                    charStep = (spanChars * linesToGo) / spanLines;
                    if (charStep == 0)
                    {
                        // A zero step is forced to one character in the current direction, so
                        // every pass moves.
                        if (scanForward == true) { charStep = 1; }
                        else { charStep = -1; }
                    }
                    charIndex += charStep;
                    charLine = this.GetLineFromCharIndex(charIndex);
                    scanForward = ((charLine < line) ? true : false);
                }
                // Steps back until the line changes, so charIndex + 1 is the first character of
                // the target line.
                for (; this.GetLineFromCharIndex(charIndex) == line; charIndex--) ;
                return charIndex + 1;
            }
        }
    }
}
