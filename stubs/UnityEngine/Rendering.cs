// Stand-in for the Unity engine, which cannot run here: cameras, renderers and materials hold the
// values that this project's scripts read and set; nothing is drawn.
namespace UnityEngine {
	public class Camera : Component {
		// Set by the host: the camera's area on the screen, in pixels.
		public Rect pixelRect { get; set; }

		// The first live camera on an object tagged "MainCamera", else null.
		public static Camera main {
			get {
				foreach (GameObject o in Engine.objects) {
					Camera camera = o.GetComponent<Camera>();
					if (o.tag == "MainCamera" && camera != null) {
						return camera;
					}
				}
				return null;
			}
		}
	}

	public class Renderer : Component {
		Material own;

		public Material sharedMaterial { get; set; }

		// This renderer's own copy of the shared material, made on first use; from then on it is
		// also what this renderer shares.
		public Material material {
			get {
				if (own != sharedMaterial) {
					own = new Material(sharedMaterial);
					sharedMaterial = own;
				}
				return own;
			}
		}
	}

	public class SpriteRenderer : Renderer {
		public int sortingOrder { get; set; }
	}

	public class Material : Object {
		public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);
		public Vector2 mainTextureOffset { get; set; }
		public int renderQueue { get; set; } = 2000;

		public Material() {
		}

		public Material(Material source) {
			name = source.name;
			mainTextureScale = source.mainTextureScale;
			mainTextureOffset = source.mainTextureOffset;
			renderQueue = source.renderQueue;
		}
	}
}
