// Stand-in for the namespace Stores, which src names only in a using line (AnalyticsDemo.cs): a namespace needs
// one public type to be imported from this separate assembly.
namespace Stores
{
	public class StoreKind { }
}
