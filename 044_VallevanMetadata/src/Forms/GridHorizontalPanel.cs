using System.Windows.Forms;


namespace Vallevan.Metadata.Forms
{
    /// <summary>
    ///  Specialized panel to be used with grids. In case of grids, panels play a particular role, since both
    /// container and containee are on the same vertical plan
    /// 
    /// </summary>
    public class GridHorizontalPanel : HorizontalPanel
    {
        /// <summary>
        /// Both constructors only forward to the base panel; nothing grid-specific is set up here.
        /// </summary>
        public GridHorizontalPanel(string name, Container tabColumn)
            : base(name, tabColumn)
        {
        }

        public GridHorizontalPanel(Container container)
            : base(container)
        {
        }


        /// <summary>
        /// This one is of some importance: it determines the object that will managed the operations
        /// on this container's children: creating, deletiong
        /// </summary>
        public override LayoutManagerType LayoutManagerType
        {
            get
            {
                // Always flow layout, whatever the base panel reports, because inside a grid this
                // panel shares its children's vertical level.
                return LayoutManagerType.FlowLayoutManager;
            }
        }

      
    }
}
