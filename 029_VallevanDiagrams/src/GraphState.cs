/*
 * Serializable holder for a diagram's view settings, its zoom level and whether tables are shown,
 * with neither value validated.
 */
using System;
using Netron.GraphLib;

namespace Vallevan.Diagrams
{
	[Serializable]
	public class GraphState
	{
        private bool showTables;
        private float zoom;

        public float ZoomLevel
        {
            get { return zoom; }
            set { zoom = value; }
        }

        public bool ShowTables
        {
            get { return showTables; }
            set { showTables = value; }
        }
	}
}
