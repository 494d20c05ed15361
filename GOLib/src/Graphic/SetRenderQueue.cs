/* 
 * Simple change the renderer's render queue
 * 
 */ 

using UnityEngine;

namespace GOLib.Graphic {
	public class SetRenderQueue : MonoBehaviour {
		public int renderQueue = 3000;

		void Start () {
			// sharedMaterial changes the queue for every renderer that uses this material.
			this.GetComponent<Renderer>().sharedMaterial.renderQueue = renderQueue;
		}
	}
}
