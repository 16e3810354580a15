using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

using Microsoft.VisualStudio.TextManager.Interop;

namespace ValleVan.TemplateProject.BufferSpecific
{
    public class BufferUtils
    {
        // -----------------------------------------------------------------------
        /// <summary>
        /// Obtiene la parte de la linea de la posición actual que esta con el cursor
        /// </summary>
        /// <param name="textView"></param>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static string GetTextBeforeCaret(IVsTextView textView, IVsTextLines buffer)
        {
            int iLine, iCol;
            string str;

            textView.GetCaretPos(out iLine, out iCol);

            buffer.GetLineText(iLine, 0, iLine, iCol, out str);

            return str;
        }        

        /// <summary>
        /// Obtiene la serie de tokens dentro del codigo separados por '.' de lo que esta antes del cursor.
        ///
        /// </summary>
        /// <param name="tokensInWord">ArrayList de strings con los tokens en la palabra que se pudieron recoger</param>
        /// <param name="view"></param>        
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static bool GetCurrentWord(out ArrayList tokensInWord, IVsTextView view, IVsTextLines buffer)
        {                      
            // The list is filled outermost-last: "a.b.c" before the caret yields c, b, a, because
            // the text is scanned from the caret backwards.
            tokensInWord = new ArrayList();                  
            
            if (view != null)
            {
                string allStr = GetTextBeforeCaret(view, buffer);
                                                
                char[] allChars = allStr.ToCharArray();

                int countPars = 0;
                StringBuilder builder = new StringBuilder();

                int i;
                int firstI = allChars.Length - 1;

                // A trailing '.' or space is skipped so the scan starts on the last real
                // character; "obj." gives the tokens of "obj" only.
                if (allStr.EndsWith("."))
                {                                        
                    firstI = allChars.Length - 2;
                }
                if (allStr.EndsWith(" "))
                {                    
                    firstI = allChars.Length - 2;                 
                }

                // countPars counts closing parentheses seen while walking left, so arguments
                // inside "f(x).y" are not gathered as name characters.
                for (i = firstI; i >= 0; i--)
                {
                    if (allChars[i] == ')')
                    {                        
                        countPars++;
                    }
                    else if (allChars[i] == '(')
                    {
                        // A '(' at the very first scanned position has no matching ')' to its
                        // right, so it leaves the count unchanged.
                        if (i < firstI)
                            countPars--;
                    }
                    else if ((allChars[i] == ' ') || (allChars[i] == '\t'))
                    {
                        // Whitespace inside parentheses, or before any name character is gathered,
                        // does not end the word.
                        if ((countPars > 0) || (builder.Length == 0))
                            continue;

                        tokensInWord.Add(builder.ToString());

                        builder.Remove(0, builder.Length);
                        
                        break;
                    }
                    else if (allChars[i] == '.')
                    {                        
                        // Each '.' outside parentheses closes a token, so "a..b" gives an empty
                        // token between the dots.
                        if (countPars > 0)
                            continue;
                        tokensInWord.Add(builder.ToString());

                        builder.Remove(0, builder.Length);                        
                    }
                    else if (countPars == 0)
                    {
                        // Comprobar que no entren caracteres raros
                        if (Char.IsLetterOrDigit(allChars[i])
                            || allChars[i] == '_' || allChars[i] == '<' || allChars[i] == '>')
                            builder.Insert(0, allChars[i]);
                    }
                }                           
                // Reaching the line start with pending characters means the word began at column
                // zero, so the last token is added here.
                if ((i == -1) && (builder.Length > 0))
                    tokensInWord.Add(builder.ToString());
                        
                // True only tells that a view was given; the list may still be empty.
                return true;
            }
            else
                return false;
        }                
    }
}
