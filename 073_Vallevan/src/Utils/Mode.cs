/*
 * Translates ADO.NET row states and three-letter mode codes into StatementType, with Select
 * covering display and any input that matches no case.
 */
using System.Data;

namespace Vallevan.Utils
{
    /// <summary>
    /// Maps row states and mode codes to statement types.
    /// </summary>
    public class Mode
    {
        public const StatementType Insert = StatementType.Insert;
        public const StatementType Update = StatementType.Update;
        public const StatementType Delete = StatementType.Delete;
        /// <summary>
        /// Display is a second name for Select, so code cannot tell a display request from the
        /// fallback value.
        /// </summary>
        public const StatementType Display = StatementType.Select;

        /// <summary>
        /// Unchanged and Detached rows reach the final return; a row after AcceptChanges, for
        /// example, gives Select.
        /// </summary>
        public static StatementType FromRowState(DataRowState state)
        {
            switch (state)
            {
                case DataRowState.Added: return StatementType.Insert;
                case DataRowState.Modified: return StatementType.Update;
                case DataRowState.Deleted: return StatementType.Delete;
            }

            return StatementType.Select;
        }

        /// <summary>
        /// Matching is exact and case-sensitive: "ins", "INSERT" or null all give Select.
        /// </summary>
        public static StatementType FromString(string s)
        {
            switch (s)
            {
                case "INS": return StatementType.Insert;
                case "UPD": return StatementType.Update;
                case "DLT": return StatementType.Delete;
                case "DSP": return StatementType.Select;
            }

            return StatementType.Select;
        }
    }
}
