/*
 * The example: plays the host's part on the engine stand-in. It builds a small scene, steps
 * frames for about a second and prints what the scripts change, then downloads the asset bundle
 * URLs given on the command line as one queue.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using GOLib.Common;
using GOLib.DynamicResource;
using GOLib.Graphic;

namespace GOLib.Example {
	class Program {
		/// <summary>
		/// The scene is built before the first Engine.Step: each script gets Awake as it is added,
		/// but Start only runs in the first frame, so the first line printed shows only what Awake
		/// set.
		/// </summary>
		static void Main(string[] args) {
			// The name is how BillBoard finds the camera, and the MainCamera tag with a Camera
			// makes it Camera.main, whose 800 by 600 pixelRect GUIScale converts against.
			GameObject cameraObject = new GameObject { name = "Main Camera", tag = "MainCamera" };
			cameraObject.AddComponent<Camera>().pixelRect = new Rect(0, 0, 800, 600);
			cameraObject.transform.position = new Vector3(0, 5, -10);
			// Forward becomes (0, -0.45, 0.89) and right (1, 0, 0), so up is (0, 0.89, 0.45),
			// printed after the frames.
			cameraObject.transform.LookAt(new Vector3(0, 0, 0));

			GameObject quad = new GameObject { name = "Quad" };
			Renderer renderer = quad.AddComponent<Renderer>();
			renderer.sharedMaterial = new Material();
			quad.AddComponent<AnimatedTexture>();
			quad.AddComponent<BillBoard>();
			quad.AddComponent<SetRenderQueue>();
			Tag tag = quad.AddComponent<Tag>();
			tag.intValue = 7;
			tag.stringValue = "quad";

			GameObject target = new GameObject { name = "Target" };
			target.AddComponent<SpriteRenderer>().sortingOrder = 2;
			GameObject child = new GameObject { name = "Target child" };
			// Setting parent puts the child in the target's children, so GetComponentsInChildren
			// on the target also finds its order 5.
			child.transform.parent = target.transform;
			child.AddComponent<SpriteRenderer>().sortingOrder = 5;
			GameObject group = new GameObject { name = "Group" };
			SpriteRenderer own = group.AddComponent<SpriteRenderer>();
			SetSprite2DLayer layer = group.AddComponent<SetSprite2DLayer>();
			layer.target = target;

			// Reading renderer.material swaps the shared material for the renderer's own copy;
			// from then on both are one object, so later reads see what the scripts set.
			Console.WriteLine("texture scale " + renderer.material.mainTextureScale + ", render queue " + renderer.sharedMaterial.renderQueue);
			// Twenty frames of 0.05 s move the clock one second.
			for (int frame = 1; frame <= 20; frame++) {
				Engine.Step(0.05f);
				Console.WriteLine("frame " + frame + ": texture offset " + renderer.material.mainTextureOffset);
			}
			Console.WriteLine("quad up " + quad.transform.up + ", camera up " + cameraObject.transform.up);
			Console.WriteLine("render queue " + renderer.sharedMaterial.renderQueue);
			Tag read = quad.GetComponent<Tag>();
			Console.WriteLine("tag values: " + read.intValue + ", " + read.stringValue);

			Console.Write("sorting order " + own.sortingOrder);
			// Called by hand after the frames; the target's highest order is 5, from the child,
			// not the target's own 2.
			layer.ReadTargetMaxLayer();
			layer.SetCurrentNewLayer();
			Console.WriteLine(" -> " + own.sortingOrder + " above the target's max " + layer.targetMaxLayer);

			// Against 800 by 600 this gives (200, 300, 400, 150), and 200 px wide is 200 / 800 =
			// 0.25.
			Rect pixels = GUIScale.ConvertRectFromPercent(new Rect(0.25f, 0.5f, 0.5f, 0.25f));
			Console.WriteLine("GUI rect (0.25, 0.5, 0.5, 0.25) -> pixels (" + pixels.x + ", " + pixels.y + ", " + pixels.width + ", " + pixels.height + ")");
			Console.WriteLine("GUI width 200 px -> " + GUIScale.ConvertWidthToPercent(200));

			if (args.Length > 0) {
				DownloadQueue(args);
			}
		}

		static void DownloadQueue(string[] urls) {
			// The first static call creates the tool's GameObject, where its events are.
			AssetBundleTool.QueueEnabled = true;
			AssetBundleTool tool = GameObject.Find("AssetBundleManager").GetComponent<AssetBundleTool>();
			bool finished = false;
			tool.OnQueueStartDownload += (sender, url) => Console.WriteLine("queue start");
			tool.OnBundleStartDownload += (sender, url) => Console.WriteLine("bundle start: " + url);
			tool.OnBundleDownloading += (sender, url) => Console.WriteLine("downloading: " + url + " " + AssetBundleTool.CurrentProgress);
			tool.OnBundleFinishDownload += (sender, url) => Console.WriteLine("bundle finish: " + url);
			tool.OnQueueFinishDownload += (sender, url) => {
				Console.WriteLine("queue finish");
				finished = true;
			};

			// QueueEnabled was set first, since EnQueue drops URLs while the queue is off.
			foreach (string url in urls) {
				AssetBundleTool.EnQueue(url);
			}
			// The first URL leaves the queue at once; the rest follow one at a time as frames run.
			AssetBundleTool.StartHandleQueue();
			// At most 3000 frames; the 10 ms sleep gives the background download real time, and
			// the loop ends early once the queue-finish handler sets finished.
			for (int frame = 0; !finished && frame < 3000; frame++) {
				Engine.Step(0.02f);
				Thread.Sleep(10);
			}

			foreach (string url in urls) {
				string path = AssetBundleTool.GetDownloadedAssetBundlePath(url);
				// A failed download saves no file, so its URL prints missing.
				Console.WriteLine(url + " -> " + path + (File.Exists(path) ? ": " + new FileInfo(path).Length + " bytes" : ": missing"));
			}
		}
	}
}
