/*
 * A serializable, ordered list of Transforms that starts empty rather than null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Extra
{

	[System.Serializable]
	public class Path
	{
		public List<Transform> PathPoints = new List<Transform>();
	}

}
