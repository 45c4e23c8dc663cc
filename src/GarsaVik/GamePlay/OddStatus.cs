/*
 * Fixed one-letter string codes for odds status: resolved, pending and cancelled.
 */
namespace GarsaVik.GamePlay
{
	public sealed class OddStatus
	{
		public const string RESOLVED = "R";
		public const string PENDING = "P";
		public const string CANCELLED = "C";
	}
}
