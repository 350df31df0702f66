/*
 * Wraps ManualResetEvent.WaitOne with exitContext fixed to false, for a millisecond or TimeSpan
 * timeout.
 */
namespace UnityThreading
{
	using System.Threading;
	
	public static class WaitOneExtension
	{
		public static bool InterWaitOne(this ManualResetEvent that, int ms)
		{
			return that.WaitOne(ms, false);
		}

		public static bool InterWaitOne(this ManualResetEvent that, System.TimeSpan duration)
		{
			return that.WaitOne(duration, false);
		}
	}
}
