/*
 * Visitor contract: enter, visit and leave calls, each taking an untyped object.
 */
namespace Vallevan.Patterns
{
    public interface IVisitor
    {
        void EnterVisitor(object visitable);
        void Visit(object visitable);
        void LeaveVisitor(object visitable);
    }
}
