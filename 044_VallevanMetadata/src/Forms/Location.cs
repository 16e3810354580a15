/*
 * Holds layout data for generated controls. Location pairs a pixel position with a table cell, and
 * TablePoint gives cell coordinates, span and weights. Size is a mutable width and height that
 * converts implicitly to and from System.Drawing.Size. Location and TablePoint offer Clone, so a
 * caller can edit a copy without altering the shared original.
 */
using System;

namespace Vallevan.Metadata.Forms
{
    public class Location
    {
        #region Private Members
        /// <summary>
        /// By default the position is the origin and the cell is x 0, y 0, with a span of 1 by 1.
        /// </summary>
        Point m_XYLocation = new Point(0, 0);
        TablePoint m_TableLocation = new TablePoint(0, 0, 1, 1);
        #endregion
        #region Constructor

        public Location()
        {
        }

        /// <summary>
        /// The TablePoint is stored by reference, so later changes made through another reference
        /// show up here; use Clone for an independent copy.
        /// </summary>
        public Location(Point xyLocation, TablePoint tableLocation)
        {
            this.m_XYLocation = xyLocation;
            this.m_TableLocation = tableLocation;
        }
        #endregion
        #region Properties

        public Point XYLocation
        {
            get { return m_XYLocation; }
            set { m_XYLocation = value; }
        }

        public TablePoint TableLocation
        {
            get { return m_TableLocation; }
            set { m_TableLocation = value; }
        }
        #endregion
        #region Public Methods

        public Location Clone()
        {
            // Builds a fresh Location and replaces both defaults with clones, so the result shares
            // no TablePoint with this instance.
            Location l = new Location();
            l.TableLocation = this.m_TableLocation.Clone();
            l.XYLocation = this.m_XYLocation.Clone();
            return l;
        }
        #endregion

    }

    public class TablePoint
    {
        #region Private Members
        int m_X = 0;
        int m_Y = 0;
        int m_SpanX = 0;
        int m_SpanY = 0;
        /// <summary>
        /// Weights are set only through their properties; the constructor leaves them at 0.
        /// </summary>
        int m_WeightX = 0;
        int m_WeightY = 0;
        #endregion
        #region Constructor

        public TablePoint(int x, int y, int spanX, int spanY)
        {
            this.m_X = x;
            this.m_Y = y;
            this.m_SpanX = spanX;
            this.m_SpanY = spanY;
        }
        #endregion
        #region Properties

        public int X
        {
            get { return m_X; }
            set { m_X = value; }
        }

        public int Y
        {
            get { return m_Y; }
            set { m_Y = value; }
        }

        public int SpanX
        {
            get { return m_SpanX; }
            set { m_SpanX = value; }
        }

        public int SpanY
        {
            get { return m_SpanY; }
            set { m_SpanY = value; }
        }

        public int WeightY
        {
            get { return m_WeightY; }
            set { m_WeightY = value; }
        }

        public int WeightX
        {
            get { return m_WeightX; }
            set { m_WeightX = value; }
        }

        #endregion

        #region Public Methods

        public TablePoint Clone()
        {
            return new TablePoint(this.X, this.Y, this.SpanX, this.SpanY);
        }

        public override string ToString()
        {
            // Weights are not printed: a cell at 2,3 spanning 1 by 2 prints as [x: 2, y: 3, sx:1,
            // sy:2].
            return String.Format("[x: {0}, y: {1}, sx:{2}, sy:{3}]", this.X, this.Y, this.SpanX, this.SpanY);
        }
        #endregion
    }

    #region Description
	// size is a reference value
	#endregion
	public class Size
    {
        #region Private Members
        private int m_Width;
        private int m_Height;
        #endregion

        #region Constructor
        public Size(int width, int height)
        {
            this.m_Width = width;
            this.m_Height = height;
        }

        public Size() : this(0, 0) { }	
		#endregion

        /// <summary>
        /// Control types that measure with System.Drawing give their size as a copy.
        /// </summary>
        public static implicit operator Size(System.Drawing.Size size)
        {
            // Both conversions allocate a new object, so edits to the converted value never reach
            // the source.
            return new Size(size.Width, size.Height);
        }

        public static implicit operator System.Drawing.Size(Size size)
        {
            return new System.Drawing.Size(size.Width, size.Height);
        }

        #region Properties

        public int Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        public int Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }
        #endregion
    }

}
