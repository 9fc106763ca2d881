/*
 * Value type with an index, a seed, a uint array and a ready flag; copies of it share one array.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Hx.SocksHelper;

internal struct
StateBuffer
{
	private int index;
	private uint seed;
	private uint[] buffer;
	private bool ready;
}
