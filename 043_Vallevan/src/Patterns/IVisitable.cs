/*
 * Objects that take an IVisitor through a single Accept method.
 */
namespace Vallevan.Patterns
{
    public interface IVisitable
    {
        void Accept(IVisitor visitor);

    }
}
