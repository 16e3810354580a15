/*
 * Represents one model of a knowledge base, identified by a numeric id, and owns the property
 * reader and writer bound to it. Paths for the model folder and its preferences file are derived
 * from the knowledge base's path. GetModifiedObjects scans every object of the model through a
 * lookup and keeps those flagged for generation.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Jalnora.Engine.Core.KnowledgeBase.Objects;
using Jalnora.KnowledgeBase.Collections;
using Jalnora.KnowledgeBase.Lookup;
using Jalnora.KnowledgeBase.Properties;

namespace Jalnora.KnowledgeBase.Objects
{
    [Serializable, XmlInclude(typeof(GxModel))]
    public class GxModel : IGxObject
    {
        /// <summary>
        /// The design model, which the lookups read objects from.
        /// </summary>
        public const int DEFAULT_MODEL = KnowledgeBase.DESIGN_MODEL;
        private PropertyLoader m_PropertyLoader;
        private PropertyManager m_PropertyManager;
        private KnowledgeBase m_KB;
        private int m_Id;
        private string m_Name;
        private string m_RelPath;
        private DateTime m_TblModified;
        private ModelType m_Type;

        /// <summary>
        /// The loader and manager are created here, so the PropertyLoader and PropertyManager
        /// properties are never null. Name, RelPath and Type stay at their defaults until assigned.
        /// </summary>
        public GxModel(KnowledgeBase kb, int modelId)
        {
            m_KB = kb;
            m_Id = modelId;
            InitializeLoaders();
            InitializeManagers();
        }

        private void InitializeLoaders()
        {
            m_PropertyLoader = new PropertyLoader(this);
        }
        private void InitializeManagers()
        {
            m_PropertyManager = new PropertyManager(this);
        }

        public PropertyLoader PropertyLoader
        {
            get { return m_PropertyLoader; }
        }
        public PropertyManager PropertyManager
        {
            get { return m_PropertyManager; }
        }
        public DateTime TableModified
        {
            get { return m_TblModified; }
            set { m_TblModified = value; }
        }
        public string RelPath
        {
            get { return m_RelPath; }
            set { m_RelPath = value; }
        }
        /// <summary>
        /// The file name embeds the model id; for model 3 this gives gxpref3.gmp inside the
        /// knowledge base folder.
        /// </summary>
        public string PreferencesFilePath
        {
            get { return Path.Combine(m_KB.Path, string.Format("gxpref{0}.gmp", Id)); }
        }
        public KnowledgeBase KB
        {
            get { return m_KB; }
            set { m_KB = value; }
        }
        /// <summary>
        /// Id has no setter; it is fixed by the constructor.
        /// </summary>
        public int Id
        {
            get { return m_Id; }
        }
        public GXClass GxClass
        {
            get { return GXClass.Model; }
        }
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        /// <summary>
        /// Path.Combine throws ArgumentNullException while RelPath has not been set.
        /// </summary>
        public string FullPath
        {
            get
            {
                return Path.Combine(m_KB.Path, RelPath);
                
            }
        }
        public ModelType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public override string ToString()
        {
            return this.Name;
        }
        /// <summary>
        /// Loads every object of this model and keeps only those whose ShouldGenerate is true, in
        /// lookup order. A new collection is returned on each call.
        /// </summary>
        public GxObjectCollection GetModifiedObjects()
        {
            GxObjectCollection list = new GxObjectCollection();
            GxObjectLookup lookup = new GxObjectLookup(KB, Id);
            GxObjectCollection all = lookup.GetAll();
            foreach (GxObject obj in all)
            {
                if (obj.ShouldGenerate)
                {
                    list.Add(obj);
                }
            }
            return list;
        }

        /// <summary>
        /// Design is the first member, so it is the default value of m_Type.
        /// </summary>
        public enum ModelType
        {
            Design, //de diseño
            Prototype, //para probar cosas
            Production, //produccion
            Backup,
        }
    }

}
