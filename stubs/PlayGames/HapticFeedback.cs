// Stand-in for the namespace CandyCoded.HapticFeedback (a haptics plugin), which src names only in a using line
// (GPGSIds.cs): a namespace needs one public type to be imported from this separate assembly.
namespace CandyCoded.HapticFeedback
{
	public static class HapticFeedback { }
}
