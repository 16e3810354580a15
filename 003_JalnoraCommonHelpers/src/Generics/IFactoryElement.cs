namespace Jalnora.Common.Helpers.Generics
{
    public interface IFactoryElement
    {
        object New();
    }
}
