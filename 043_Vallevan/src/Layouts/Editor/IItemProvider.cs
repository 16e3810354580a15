/*
 * Looks up a business-component Level or a layout LevelItem by name; the alias pins Level to the
 * business-component type.
 */
using Vallevan.AbstractRepresentation.BC;
using Vallevan.Layouts.AbstractRepresentation;
using Level = Vallevan.AbstractRepresentation.BC.Level;

namespace Vallevan.Layouts.Editor
{
    public interface IItemProvider
    {
        Level GetLevel(string name);

        LevelItem GetLevelItem(string name);
    }
}
