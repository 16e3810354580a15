/*
 * Exposes the languages and project types an add-in configuration supports.
 */
using Jalnora.Template.Helper;

namespace Vallevan.AddIns.Helper
{
    public interface IVallevanAddInConfiguration
    {
        LanguageId Languages { get; }
        ProjectType ProjectTypes { get; }
    }
}
