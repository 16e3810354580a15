/*
 * Offers inline autocompletion in a text box. After each edit it looks up option strings that
 * start with the typed text, fills in the first one and selects the completed tail; the Up and
 * Down keys then step through the other matches. The option provider supplies both the per-text
 * loading hook and the prefix lookup. The ignoreKey flag is shared between the key handlers and
 * the text handler, so Backspace, Delete and the control's own text replacement do not trigger a
 * new completion.
 */
using System;
using System.Windows.Forms;

namespace Jalnora.Common.Controls.Basic
{
    public class AutocompleteTextBox<T> : TextBox
    {
        private OptionProvider<T> optionProvider;
        /// <summary>
        /// True while Backspace or Delete is held down or while MatchItem rewrites the text;
        /// OnTextChanged then skips the lookup.
        /// </summary>
        private bool ignoreKey;
        private string[] lastItemMatching;
        private int lastItemSuggest;
        public AutocompleteTextBox(OptionProvider<T> provider)
        {
            this.optionProvider = provider;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            string text = this.Text;
            this.optionProvider.LoadItemsFor(text);
            // The provider compares upper-cased item strings against this value, so matching
            // ignores case.
            string checkSequence = text.ToUpper();
            if (checkSequence == "" || ignoreKey)
            {
                base.OnTextChanged(e);
                return;
            }
            string[] result;
            if (optionProvider.GetItems(checkSequence, out result))
            {
                lastItemMatching = result;
                lastItemSuggest = 0;
                MatchItem(result[0]);
            }
            else
            {
                lastItemMatching = null;
            }
            base.OnTextChanged(e);
        }

        private void MatchItem(string item)
        {
            // Keeps the typed part up to the caret and selects the rest of the item, so the next
            // keystroke overwrites the suggestion; typing "ab" against "Abcde" gives text "Abcde",
            // selection start 2 and length 3.
            string st = this.Text.Substring(0, this.SelectionStart);
            ignoreKey = true;
            this.Text = item;
            this.SelectionStart = st.Length;
            this.SelectionLength = item.Length - st.Length;
            ignoreKey = false;
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
            {
                this.ignoreKey = true;
            }
            if (e.KeyCode == Keys.Down)
            {
                // Down steps to the next match of the last lookup; the index is reset to the first
                // match whenever a new lookup finds matches.
                if (lastItemMatching != null && lastItemMatching.Length > lastItemSuggest + 1)
                {
                    lastItemSuggest++;
                    MatchItem(lastItemMatching[lastItemSuggest]);
                    e.Handled = true;                    
                } 
            }
            if (e.KeyCode == Keys.Up)
            {
                // The bounds check keeps Up from indexing below zero, and the counter only moves
                // while a previous match exists.
                if (lastItemMatching != null && lastItemMatching.Length > 0 && lastItemSuggest <= lastItemMatching.Length
                    && lastItemSuggest > 0)
                {
                    lastItemSuggest--;
                    MatchItem(lastItemMatching[lastItemSuggest]);
                    e.Handled = true;
                }
            }
            base.OnKeyDown(e);
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
            {
                ignoreKey = false;
            }
            base.OnKeyUp(e);
        }     
    }
}
