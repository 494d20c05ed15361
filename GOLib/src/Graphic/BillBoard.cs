/*
 * Make the chioce gameobject *always* face to the camera
 */ 

using UnityEngine;

namespace GOLib.Graphic {
	public class BillBoard : MonoBehaviour {
		public Transform cameraTransform = null;
		public string autoFindObjectName = "Main Camera";
		
		// Use this for initialization
		void Start () {
			if (cameraTransform == null) {
				// Find returns null when no object has that name, and then .transform throws.
				cameraTransform = GameObject.Find(autoFindObjectName).transform;
			}
		}

		// Update is called once per frame
		void Update () {
			transform.LookAt (cameraTransform.position);
			// Copying the camera's up vector keeps the object's roll matched to the camera.
			transform.up = cameraTransform.rotation * Vector3.up;
		}
	}
}
