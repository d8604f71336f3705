namespace Carbon.Classes
{
	/// <summary> A marked span of a text: StartIndex up to (not including) EndIndex. </summary>
	public class IndexModel
	{
		public int StartIndex { get; set; }
		public int EndIndex { get; set; }
	}
}
