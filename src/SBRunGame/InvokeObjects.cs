namespace SBRunGame
{
	/// <summary>
	/// One pending delayed call. delay holds the seconds left.
	/// </summary>
	public class InvokeObjects
	{
		public NexusMonoBehaviour target;
		public string methodName;
		public float delay;
		public object[] args;
	}
}
