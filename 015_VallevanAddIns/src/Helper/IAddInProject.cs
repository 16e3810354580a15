/*
 * Declares a single method that hands an implementer a file name.
 */
namespace Vallevan.AddIns.Helper
{
    public interface IAddInProject
    {
        void SetAddinDefinitionFile(string fileName);
    }
}
