/*
 * Set a layer for some sprites what you want
 * with a specific layer target
 */ 
using UnityEngine;

namespace GOLib.Graphic {
	public class SetSprite2DLayer : MonoBehaviour {
		public GameObject target;
		public int targetMaxLayer = 0; // Target which you want to set layer
		public int mutiply = 1;

		// Use this for initialization
		void Start () {
		}
	
		// Update is called once per frame
		void Update () {
		
		}

		[ContextMenu("ReadTargetMaxLayer")] 
		public void ReadTargetMaxLayer() {

			// Includes the target and active children only. Index 0 requires at least one
			// SpriteRenderer.
			SpriteRenderer[] targetSprites = target.GetComponentsInChildren<SpriteRenderer>();
			int max = targetSprites[0].sortingOrder;
			foreach (SpriteRenderer r in targetSprites) {
				if (r.sortingOrder > max) {
					max = r.sortingOrder;
				}
			}
			targetMaxLayer = max;
		}

		[ContextMenu("SetCurrentNewLayer")] 
		public void SetCurrentNewLayer() {
			SpriteRenderer[] currentSprites = this.GetComponentsInChildren<SpriteRenderer> ();
			foreach (SpriteRenderer r in currentSprites) {
				// Adds to the current order, so each call shifts again. E.g. max 5 and mutiply 1
				// add 6 per call.
				r.sortingOrder += targetMaxLayer * mutiply + 1;
			}
		}
	}
}
