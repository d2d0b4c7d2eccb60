using UnityEngine;

namespace Apex.WorldGeometry
{
	/// <summary>
	/// this interface should be implemented by any kind of height-map like implementation.
	/// </summary>
	public interface IHeightMap
	{
		Bounds bounds { get; }
		bool isGridBound { get; }
		float granularity { get; }

		float SampleHeight( Vector3 position );
		/// <summary>
		/// Returns false when no height is found; ZeroHeightMap still sets height to -10000.
		/// </summary>
		bool TrySampleHeight( Vector3 position, out float height );
		bool Contains( Vector3 pos );
	}
}
