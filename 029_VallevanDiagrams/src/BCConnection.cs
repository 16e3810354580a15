/*
 * Registers a Netron connection type named "BC" that paints with RectangularPainter's inherited
 * behaviour unchanged.
 */
using Netron.GraphLib;
using Netron.GraphLib.Attributes;

namespace Vallevan.Diagrams
{
	[NetronGraphConnectionAttribute("BC",
		"A1BDE8D6-A95C-45ec-8081-A28E487F38A6",
		"Vallevan.Diagrams.BCConnection")]
	public class BCConnection:RectangularPainter
	{
        public BCConnection(Connection conn)
            : base(conn)
        {

        }
	}
}
