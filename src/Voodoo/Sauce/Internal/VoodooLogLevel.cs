/*
 * Log verbosity levels, with ERROR as zero and DEBUG as two.
 */
using UnityEngine;

namespace Voodoo.Sauce.Internal
{
	public enum VoodooLogLevel
	{
		ERROR,
		WARNING,
		DEBUG
	}
}
