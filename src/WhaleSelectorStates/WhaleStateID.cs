/*
 * Two state identifiers, idle and patrol, numbered 0 and 1.
 */
namespace WhaleSelectorStates
{
	public enum WhaleStateID
	{
		idle,
		patrol
	}
}
