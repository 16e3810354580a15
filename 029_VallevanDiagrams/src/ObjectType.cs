/*
 * Object kinds for diagram shapes; TableShape reports Table, whose value is seven.
 */
using Netron.GraphLib;

namespace Vallevan.Diagrams
{
	public enum ObjectType{BusinessComponent=0, Table=7
	}
}
