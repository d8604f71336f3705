namespace Carbon.Logger
{
	/// <summary> The run log: what the program did (logons, loads and saves, feeds). </summary>
	public class RunLogger : SimpleLog
	{
		public RunLogger() : base("runlog")
		{
		}
	}
}
