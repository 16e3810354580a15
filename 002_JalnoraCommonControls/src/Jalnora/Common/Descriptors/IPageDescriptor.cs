/*
 * Describes a page by the sequence of property names it exposes for editing.
 */
using System.Collections;
using System.Collections.Generic;

namespace Jalnora.Common.Descriptors
{
    public interface IPageDescriptor
    {
        IEnumerable<string> PropertiesToEdit { get; }
    }
}
