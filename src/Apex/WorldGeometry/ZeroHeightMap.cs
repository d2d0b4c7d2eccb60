/*
 * An IHeightMap that covers nothing. Its bounds are empty at the origin and Contains is false
 * everywhere. Every sample reports -10000, and TrySampleHeight returns false.
 */
using UnityEngine;

namespace Apex.WorldGeometry
{
	public class ZeroHeightMap : IHeightMap
	{
		private Bounds _bounds = new Bounds( Vector3.zero, Vector3.zero );

		public Bounds bounds
		{
			get { return _bounds; }
		}
		
		public bool isGridBound
		{
			get { return false; }
		}

		public float granularity
		{
			get { return 0f; }
		}

		public float SampleHeight( Vector3 position )
		{
			return -10000f;
		}

		public bool TrySampleHeight( Vector3 position, out float height )
		{
			height = -10000f;
			return false;
		}

		public bool Contains( Vector3 pos )
		{
			return false;
		}
	}
}
