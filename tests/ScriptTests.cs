/*
 * Checks the graphic scripts by adding them to new GameObjects, stepping Engine frames of 0.1 s,
 * and reading back the material, transform and sorting values they set. Each test builds its own
 * objects, but none are ever removed, so scripts from earlier tests keep running in later tests'
 * frames.
 */
using GOLib.Graphic;
using UnityEngine;
using Xunit;

namespace GOLib.Tests {
	// Scripts run as the engine runs them: added to GameObjects, then stepped frame by frame.
	public class ScriptTests {
		static void Frames(int count) {
			for (int i = 0; i < count; i++) {
				Engine.Step(0.1f);
			}
		}

		static Renderer Quad(Material material) {
			Renderer renderer = new GameObject().AddComponent<Renderer>();
			renderer.sharedMaterial = material;
			return renderer;
		}

		/// <summary>
		/// Compares to three decimals, since the values come from float arithmetic.
		/// </summary>
		static void AssertVector(float x, float y, Vector2 actual) {
			Assert.Equal(x, actual.x, 3);
			Assert.Equal(y, actual.y, 3);
		}

		[Fact]
		public void AnimatedTextureStepsThroughTheDefaultSheetAndLoops() {
			Renderer renderer = Quad(new Material());
			renderer.gameObject.AddComponent<AnimatedTexture>();
			// The default sheet is 4 by 4, so one cell is a quarter each way; the scale is set
			// before any frame.
			AssertVector(0.25f, 0.25f, renderer.material.mainTextureScale);
			// A frame waits loopTime / 16 seconds, so one advances every second step.
			Frames(2);
			AssertVector(0.25f, 0.75f, renderer.material.mainTextureOffset);
			Frames(6);
			// Cell n sits at x = (n mod 4) * 0.25 and y = 0.75 - (n div 4) * 0.25; eight steps
			// give cell 4, (0, 0.5).
			AssertVector(0, 0.5f, renderer.material.mainTextureOffset);
			// 32 steps give 16 advances, one full loop, back to the first cell at (0, 0.75).
			Frames(24);
			AssertVector(0, 0.75f, renderer.material.mainTextureOffset);
		}

		[Fact]
		public void AnimatedTextureLandsOnTheCellsOfATwoRowSheet() {
			Renderer renderer = Quad(new Material());
			// The object is inactive while row and column are set, so Awake sees 2 by 4 and the
			// scale is (0.25, 0.5).
			renderer.gameObject.SetActive(false);
			AnimatedTexture animated = renderer.gameObject.AddComponent<AnimatedTexture>();
			animated.row = 2;
			animated.column = 4;
			renderer.gameObject.SetActive(true);
			AssertVector(0.25f, 0.5f, renderer.material.mainTextureScale);
			Frames(2);
			AssertVector(0.25f, 0.5f, renderer.material.mainTextureOffset);
			Frames(8);
			// Ten steps give cell 5, the second column of the bottom row: (0.25, 0).
			AssertVector(0.25f, 0, renderer.material.mainTextureOffset);
		}

		[Fact]
		public void BillBoardFindsTheCameraByNameAndTakesItsUp() {
			// Found by name alone, with no tag or Camera component.
			GameObject camera = new GameObject { name = "Main Camera" };
			camera.transform.position = new Vector3(0, 5, -10);
			camera.transform.LookAt(new Vector3(0, 0, 0));
			BillBoard board = new GameObject().AddComponent<BillBoard>();
			Frames(1);
			Assert.Same(camera.transform, board.cameraTransform);
			// The camera looks down at the object, and after a frame the object's up is the camera's.
			foreach (Vector3 up in new[] { camera.transform.up, board.transform.up }) {
				Assert.Equal(0, up.x, 3);
				Assert.Equal(0.894f, up.y, 3);
				Assert.Equal(0.447f, up.z, 3);
			}
		}

		[Fact]
		public void SetRenderQueueSetsTheSharedMaterialOnStart() {
			Material shared = new Material();
			Renderer first = Quad(shared), second = Quad(shared);
			first.gameObject.AddComponent<SetRenderQueue>().renderQueue = 3100;
			// The value is set after Awake and still unapplied before the first frame's Start.
			Assert.Equal(2000, shared.renderQueue);
			Frames(1);
			// Both renderers hold the same material, so the second sees 3100.
			Assert.Equal(3100, second.sharedMaterial.renderQueue);
			// Reading material gives the second renderer its own copy, leaving the first's shared
			// material at 3100.
			second.material.renderQueue = 1000;
			Assert.Equal(3100, first.sharedMaterial.renderQueue);
		}

		[Fact]
		public void SetSprite2DLayerLiftsOwnSpritesAboveTheTarget() {
			GameObject target = new GameObject();
			target.AddComponent<SpriteRenderer>().sortingOrder = 3;
			GameObject child = new GameObject();
			child.transform.parent = target.transform;
			child.AddComponent<SpriteRenderer>().sortingOrder = 5;
			GameObject group = new GameObject();
			SpriteRenderer own = group.AddComponent<SpriteRenderer>();
			own.sortingOrder = 1;
			SetSprite2DLayer layer = group.AddComponent<SetSprite2DLayer>();
			layer.target = target;
			layer.mutiply = 2;

			layer.ReadTargetMaxLayer();
			layer.SetCurrentNewLayer();
			// The maximum is 5 from the child, not the target's 3; with multiplier 2, own goes
			// from 1 to 12.
			Assert.Equal((5, 12), (layer.targetMaxLayer, own.sortingOrder));
			layer.SetCurrentNewLayer();
			// The result builds on the current order, so each call adds another 11: 12 becomes 23.
			Assert.Equal(23, own.sortingOrder);
		}

		[Fact]
		public void GUIScaleConvertsBetweenFractionsAndPixels() {
			GameObject camera = new GameObject { tag = "MainCamera" };
			camera.AddComponent<Camera>().pixelRect = new Rect(0, 0, 800, 600);
			Rect pixels = GUIScale.ConvertRectFromPercent(new Rect(0.25f, 0.5f, 0.5f, 0.25f));
			// Against 800 by 600: 0.25 * 800 = 200, 0.5 * 600 = 300, 0.5 * 800 = 400, 0.25 * 600 =
			// 150.
			Assert.Equal((200f, 300f, 400f, 150f), (pixels.x, pixels.y, pixels.width, pixels.height));
			Rect percent = GUIScale.ConvertRectToPercent(pixels);
			Assert.Equal((0.25f, 0.5f, 0.5f, 0.25f), (percent.x, percent.y, percent.width, percent.height));
			// 0.5 * 800 = 400 and 0.1 * 600 = 60; the other way, 200 / 800 = 0.25 and 300 / 600 =
			// 0.5.
			Assert.Equal((400f, 60f), (GUIScale.ConvertWidthFromPercent(0.5f), GUIScale.ConvertHeightFromPercent(0.1f)));
			Assert.Equal((0.25f, 0.5f), (GUIScale.ConvertWidthToPercent(200), GUIScale.ConvertHeightToPercent(300)));
		}
	}
}
