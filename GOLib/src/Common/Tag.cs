/*
 * Simple attach the tag could handle
 * Attach some data value to your unity GameObject
 * If the instantiate the template prefab
 * It's tag could be handled as context value
 */
using UnityEngine;

namespace GOLib.Common {
	/// <summary>
	/// Holds loose values of several types on a GameObject. Nothing in this component reads or
	/// checks them.
	/// </summary>
	public class Tag : MonoBehaviour {
		public float floatValue = 0.0f;
		public int intValue = 0;
		public bool boolValue = false;
		public string stringValue = null;
		public Object UnityObjectValue = null;
		public object SystemObjectValue = null;
		public Object[] UnityObjectValues = null;
		public object[] SystemObjectValues = null;

		// Use this for initialization
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {
		
		}
	}
}
