/*
 * IActionsService implementation; EditActions receives an accessor, an object class, a name and
 * the actions text.
 */
using Vallevan.Services;

namespace Vsip.CalviZo.Actions
{
    public class ActionsService : IActionsService
    {
        #region IActionsService Members

        public void EditActions(object kbAccessor, int objClass, string objName, string actions)
        {
            
        }
        #endregion
    }
}
