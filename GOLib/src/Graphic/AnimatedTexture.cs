/* Animated texture on a material 
 * If you want to use a animated texture, must import a texture source
 * Simple paste AnimatedTexture.cs script on a GameObject which have
 * -- A material and the material could handle offset
 */
using UnityEngine;
using System.Collections;

namespace GOLib.Graphic {
	public class AnimatedTexture : MonoBehaviour {
		private Material material; // The material which render this script

		private int frameCounter = 0; // current frame
		private float singleLoop = 0.0f; // single frame time
		
		public int row = 4; // row number of source
		public int column = 4; // column number of source
		private int totalFrame = 0; // total frame of all animation animated
		public float loopTime = 0.64f; // time for all animation cycle

		private float rowOffset = 0.0f;
        private float columnOffset = 0.0f;

		// Use this for initialization
		void Awake () {
			material = GetComponent<Renderer>().material;
			// E.g. a 4x4 sheet sets the texture scale to 0.25 by 0.25, one cell.
			rowOffset = 1.0f / row;
			columnOffset = 1.0f / column;
			material.mainTextureScale = new Vector2 (columnOffset, rowOffset);
			totalFrame = row * column;
		}
	
		void Start () {

		}
	
		// Update is called once per frame
		void Update () {
			// A new PlayLoop starts every frame. Each one advances the counter once after the
			// per-frame delay of loopTime / totalFrame.
			singleLoop = loopTime / totalFrame;
			StartCoroutine ("PlayLoop", singleLoop);
		}

		// auto play one way loop
		IEnumerator PlayLoop(float delay) {
			yield return new WaitForSeconds (delay);
			// Wraps to frame 0 after the last frame. E.g. frame 5 with 4 columns is row 1, column
			// 1, x offset 0.25.
			frameCounter = (frameCounter + 1) % totalFrame;
			int rowNumber = frameCounter / column;
			int colNumber = frameCounter % column;
			material.mainTextureOffset = new Vector2 (columnOffset * colNumber, 1.0f - rowOffset * (rowNumber + 1));
			StopCoroutine ("PlayLoop");
		}

		// frame play one way
		IEnumerator Play(float delay) {
			yield return new WaitForSeconds (delay);
			if (frameCounter < totalFrame) {
				frameCounter++;
			}
			int i = frameCounter / column;
			int j = frameCounter % column;
			material.mainTextureOffset = new Vector2 (columnOffset * j, rowOffset * i);
			StopCoroutine ("PlayLoop");
		}
	}
}
