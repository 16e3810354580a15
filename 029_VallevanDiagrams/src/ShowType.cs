namespace Vallevan.Diagrams
{
    ///<summary>
    /// SubSupOrdinated : display the both super and subordinated processes.
    /// Subordinated : Display only the subordinated of the Process.
    /// Superordinated : Display only the superordinated of the Process.
    /// </summary>
    public enum ShowType { SubSupOrdinated, Subordinated, Superordinated, All }
}
