/*
 * Maps an object class to the matching concrete knowledge-base type and passes the model, id and
 * name to its constructor.
 */
using System;

namespace Jalnora.KnowledgeBase.Objects
{
    public class ObjectFactory
    {
        public static GxObject CreateObject ( GxModel model , GXClass cls , int id , string name )
        {
            switch(cls)
            {
                case GXClass.Transaction:
                    return new GXTransaction(model, id, name);
                case GXClass.Attribute:
                    return new GXAttribute(model, id, name);
                case GXClass.Table:
                    return new GXTable(model, id, name);
                case GXClass.Folder:
                    return new GXFolder(model, id, name);
                case GXClass.Domain:
                    return new GXDomain(model, id, name);
                case GXClass.SubtypeGroup:
                    return new GXSubtypeGroup(model, id, name);
                // Any class without a case here, including Model, ends in an ApplicationException
                // that names the class.
                default:
                    throw new ApplicationException(string.Format("Undefined type: {0}", cls));
            }
        }
    }
}
