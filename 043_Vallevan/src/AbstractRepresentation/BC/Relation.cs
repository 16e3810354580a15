namespace Vallevan.AbstractRepresentation.BC
{
    /// <summary>
    /// A relation from a business component to the one named TargetName. Kind 0: the target is
    /// subordinated to the component; 1: the target is superordinated to it; 5: many to many.
    /// </summary>
    public class Relation
    {
        private string targetName;
        private int kind;

        public Relation(string targetName, int kind)
        {
            this.targetName = targetName;
            this.kind = kind;
        }

        public string TargetName
        {
            get { return targetName; }
        }

        public int Kind
        {
            get { return kind; }
        }
    }
}
