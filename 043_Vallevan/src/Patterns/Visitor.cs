using System;
using System.Reflection;

namespace Vallevan.Patterns
{
    /// <summary>
    /// Dispatches Visit(object) to the visitor's public Visit overload whose parameter type is
    /// closest to the visited object's type; an object with no such overload is skipped.
    /// </summary>
    public abstract class Visitor : IVisitor
    {
        public abstract void EnterVisitor(object visitable);

        public abstract void LeaveVisitor(object visitable);

        public void Visit(object visitable)
        {
            if (visitable == null)
                return;
            for (Type type = visitable.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                MethodInfo method = GetType().GetMethod("Visit", BindingFlags.Public | BindingFlags.Instance, null, new Type[] { type }, null);
                if (method != null && method.GetParameters()[0].ParameterType == type)
                {
                    method.Invoke(this, new object[] { visitable });
                    return;
                }
            }
        }
    }
}
