/*
 * A serializable set of GameObject references, one per named body part; each stays null until
 * assigned, for example in the inspector.
 */
using UnityEngine;

namespace Extra
{
	[System.Serializable]
	public class RagdollParts
	{
		public GameObject Pelvis;

		public GameObject MidleSpine;		
		public GameObject Head;
		
		public GameObject LeftUpperArm;
		public GameObject LeftForeArm;
		
		public GameObject RightUpperArm;
		public GameObject RightForeArm;
		
		public GameObject LeftUpperLeg;
		public GameObject LeftKnee;
		
		public GameObject RightUpperLeg;
		public GameObject RightKnee;
	}

}
