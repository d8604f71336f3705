using System.Threading;

namespace Carbon.Helpers
{
	public static class ThreadHelper
	{
		/// <summary> The thread still runs and no abort has been asked for or done yet. </summary>
		public static bool NeedToAbortThread(Thread thread)
		{
			return thread != null && thread.IsAlive
				&& (thread.ThreadState & (ThreadState.AbortRequested | ThreadState.Aborted | ThreadState.Stopped | ThreadState.StopRequested)) == 0;
		}
	}
}
