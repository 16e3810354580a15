using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Vallevan.Layouts.AbstractRepresentation;

namespace Vallevan.Layouts
{
    /// <summary>
    /// Reads the layouts saved for a business component: form canvases keyed
    /// "&lt;LevelName&gt;:&lt;LayoutName&gt;" and grid layouts keyed by level name.
    /// </summary>
    public sealed class Loader
    {
        private Loader()
        {
        }

        /// <summary>
        /// The text is a Layouts element holding Canvas and Grid elements; each one's Name is its
        /// key. Entries are added to (or replace those in) the given dictionaries.
        /// </summary>
        public static void LoadLayoutsFromString(string layouts, ref Dictionary<string, LevelItem> levelItems, ref Dictionary<string, CanvasItem> canvasItems)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(LayoutsDocument));
            LayoutsDocument document;
            using (StringReader reader = new StringReader(layouts))
            {
                document = (LayoutsDocument)serializer.Deserialize(reader);
            }
            foreach (CanvasItem canvas in document.Canvases)
                canvasItems[canvas.Name] = canvas;
            foreach (LevelItem grid in document.Grids)
                levelItems[grid.Name] = grid;
        }
    }

    [XmlRoot("Layouts")]
    public class LayoutsDocument
    {
        private List<CanvasItem> canvases = new List<CanvasItem>();
        private List<LevelItem> grids = new List<LevelItem>();

        [XmlElement("Canvas")]
        public List<CanvasItem> Canvases
        {
            get { return canvases; }
        }

        [XmlElement("Grid")]
        public List<LevelItem> Grids
        {
            get { return grids; }
        }
    }
}
