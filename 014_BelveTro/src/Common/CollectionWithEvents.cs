using System.Collections;

namespace BelveTro.Common
{
	/// <summary>
	/// Adds no members; derived types use CollectionBase's protected List.
	/// </summary>
	public class CollectionWithEvents : CollectionBase
	{
	}
}
