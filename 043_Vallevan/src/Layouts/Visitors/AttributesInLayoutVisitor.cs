/*
 * Collects every BoundedItem passed to Visit into a list, in call order; entering and leaving an
 * object do nothing.
 */
using Vallevan.Layouts.AbstractRepresentation;
using Vallevan.Patterns;
using System.Collections.Generic;
using Vallevan.AbstractRepresentation.BC;

namespace Vallevan.Layouts.Visitors
{
    public class AttributesInLayoutVisitor : Visitor
    {
        private List<BoundedItem> attributes = new List<BoundedItem>();

        public List<BoundedItem> Attributes
        {
            get { return attributes; }
            // Setting replaces the list that later visits append to.
            set { attributes = value; }
        }

        public override void EnterVisitor(object visitable)
        {
        }

        public override void LeaveVisitor(object visitable)
        {
        }

        #region Visit methods
        /// <summary>
        /// A null item is skipped, and an item visited twice is added twice.
        /// </summary>
        public void Visit(BoundedItem item)
        {
            BoundedItem boundedItem = item as BoundedItem;
            if (boundedItem != null)
                attributes.Add(boundedItem);
        }

        #endregion Visit methods
    }
}
