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
            // Estimates the character index by interpolation and then steps back to the start of
            // the line.
            int index24 = 0, index14 = 0, charLength, lineCount;
            // Lines at or below zero map to 0, and lines past the last one map to the text length.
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
                int index34 = 0;
                int index64 = 0;
                int index94 = 0;
                bool scanForward = true;
                int index104 = line;
                int index114 = 0;
                int index124 = lineCount;
                while (index64 != line)
                {
                    index104 = line - index64;
                    if (scanForward == true)
                    {
                        index24 = index34;
                        index14 = index64;
                        index114 = charLength - index24;
                        index124 = lineCount - index64;
                    }
                    else
                    {
                        charLength = index34;
                        lineCount = index64;
                        index114 = index34 - index24;
                        index124 = index64 - index14;
                    }
                    // A floor of 2 avoids division by zero when few lines remain.
                    if (index124 < 2) { index124 = 2; }
                    // Proportional guess: with 100 characters left over 10 lines and 3 lines to
                    // go, it moves 30 characters.
                    index94 = (index114 * index104) / index124;
                    // Forces a step of at least one character so the loop always moves.
                    if (index94 == 0)
                    {
                        if (scanForward == true) { index94 = 1; }
                        else { index94 = -1; }
                    }
                    index34 += index94;
                    index64 = this.GetLineFromCharIndex(index34);
                    scanForward = ((index64 < line) ? true : false);
                }
                // Walks back while still on the target line; the result is the character after the
                // last one of the previous line.
                for (; this.GetLineFromCharIndex(index34) == line; index34--) ;
                return index34 + 1;
            }
        }
    }
}
