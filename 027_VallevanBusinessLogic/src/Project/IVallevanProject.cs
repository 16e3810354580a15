/*
 * Exposes whether output is split, and the names of both projects.
 */
namespace Vallevan.BusinessLogic.Project
{
    public interface IVallevanProject
    {
        bool IsMultipleProject
        { get;}

        string DataAdapterProjectName
        { get;}

        string DataSetProjectName
        { get;}

    }
}
