/*
 * Answers property lookups for a single object. It reads all of that object's rows from the
 * ObjProp table at once, filtered by model, class and id, and then serves later lookups from a
 * dictionary keyed by property id.
 */
using System.Collections.Generic;
using Jalnora.Engine.Core.KnowledgeBase.Objects;
using Jalnora.KnowledgeBase;
using Jalnora.KnowledgeBase.Objects;
using Jalnora.KnowledgeBase.Properties;

namespace Jalnora.Engine.Core.KnowledgeBase.Properties
{
    /// <summary>
    /// Obtiene todas las propiedades de un objeto en una sola query.
    /// </summary>
    public class ObjectPropertyLoader
    {
        private GxObject obj;
        Dictionary<string, string> properties = new Dictionary<string, string>();

        public ObjectPropertyLoader(GxObject obj)
        {
            this.obj = obj;
        }

        public bool GetProperty(string name, out string value)
        {
            value = "";
            // The table is read only while the dictionary is empty, so an object with no stored
            // properties is queried again on every call.
            if (properties.Count == 0)
            {
                using (KnowledgeBaseQuery dr = obj.KB.ExecuteQuery(
                    string.Format("SELECT * FROM ObjProp WHERE MdlId={0} AND ObjCls={1} AND ObjId={2}",
                    obj.Model.Id,(int)obj.GxClass,obj.Id)))
                {
                    while (dr.Read())
                    {
                        // A later row with a PropId already seen overwrites the earlier value.
                        properties[(string)dr["PropId"]] = (string)dr["PropValue"];
                    }
                }
            }
            // On a miss, TryGetValue sets value to null, replacing the empty string assigned
            // above.
            return properties.TryGetValue(name, out value);
        }
    }
}
