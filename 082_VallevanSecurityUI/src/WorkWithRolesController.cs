/*
 * Declares a controller type with no members of its own; whatever it does comes from the
 * Controller base class.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;

namespace Vallevan.Security.UI
{
    public class WorkWithRolesController : Controller  
    {
    }
}
