using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GOLib.DynamicResource;
using UnityEngine;
using Xunit;

namespace GOLib.Tests {
	// Downloads go on as the host steps frames; the tool and its folder are shared by all tests.
	public class AssetBundleToolTests {
		/// <summary>
		/// A Guid per run, so bundle files and the persistent folder of one run never mix with
		/// another's.
		/// </summary>
		static readonly string source = Path.Combine(Path.GetTempPath(), "GOLib.Tests." + Guid.NewGuid());
		/// <summary>
		/// Static because the handlers hooked once in the static constructor append to it; the
		/// instance constructor replaces it before each test.
		/// </summary>
		static List<string> events;
		/// <summary>
		/// The last URL OnBundleDownloading reported; it is never reset, so a test compares it with
		/// its own URL.
		/// </summary>
		static string downloadingUrl;

		static AssetBundleToolTests() {
			// Read once, when a static call first creates the tool.
			Application.persistentDataPath = Path.Combine(source, "persistent");
			// The result is thrown away: the call only makes the tool exist, so that Find can
			// reach the AssetBundleManager object.
			AssetBundleTool.IsAssetBundleDownloaded("none");
			AssetBundleTool tool = GameObject.Find("AssetBundleManager").GetComponent<AssetBundleTool>();
			tool.OnBundleStartDownload += (sender, url) => events.Add("start " + url);
			tool.OnBundleDownloading += (sender, url) => downloadingUrl = url;
			tool.OnBundleFinishDownload += (sender, url) => events.Add("finish " + url);
			tool.OnQueueStartDownload += (sender, url) => events.Add("queue start");
			tool.OnQueueFinishDownload += (sender, url) => events.Add("queue finish");
		}

		public AssetBundleToolTests() {
			events = new List<string>();
		}

		static string Bundle(string name, params byte[] bytes) {
			Directory.CreateDirectory(source);
			string path = Path.Combine(source, name);
			File.WriteAllBytes(path, bytes);
			return new Uri(path).AbsoluteUri;
		}

		/// <summary>
		/// Up to 500 frames of 0.02 s, sleeping 5 ms each so the background download can progress;
		/// the final assert fails the test if the condition never came true.
		/// </summary>
		static void StepUntil(Func<bool> done) {
			for (int i = 0; i < 500 && !done(); i++) {
				Engine.Step(0.02f);
				Thread.Sleep(5);
			}
			Assert.True(done());
		}

		[Fact]
		public void DownloadSingleSavesALocalBundle() {
			string url = Bundle("single.bundle", 1, 2, 3);
			AssetBundleTool.DownloadSingle(url);
			StepUntil(() => events.Contains("finish " + url));
			// A single download raises only its own start and finish, no queue events.
			Assert.Equal(new[] { "start " + url, "finish " + url }, events);
			Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(AssetBundleTool.GetDownloadedAssetBundlePath(url)));
			Assert.True(AssetBundleTool.IsAssetBundleDownloaded(url));
		}

		[Fact]
		public void AFailedDownloadSavesNothingAndStillFinishes() {
			// The file is never written, so the download fails, yet start and finish are still
			// expected.
			string url = new Uri(Path.Combine(source, "missing.bundle")).AbsoluteUri;
			AssetBundleTool.DownloadSingle(url);
			StepUntil(() => events.Contains("finish " + url));
			Assert.Equal(new[] { "start " + url, "finish " + url }, events);
			Assert.False(AssetBundleTool.IsAssetBundleDownloaded(url));
		}

		[Fact]
		public void RemoteDownloadReportsItsProgress() {
			// Port 0 lets the system choose a free port, read back when the URL is built.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			SemaphoreSlim rest = new SemaphoreSlim(0);
			Task.Run(() => {
				// Sends half the body, then the rest once the test has seen the progress.
				using (TcpClient client = listener.AcceptTcpClient()) {
					NetworkStream stream = client.GetStream();
					StreamReader request = new StreamReader(stream);
					// Skips the request headers up to the blank line.
					while (!string.IsNullOrEmpty(request.ReadLine())) {
					}
					// Content-Length says 4 but only bytes 1 and 2 follow, so progress stays at 2
					// / 4 = 0.5 while the server waits.
					stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 4\r\n\r\n\u0001\u0002"));
					rest.Wait();
					stream.Write(new byte[] { 3, 4 });
				}
			});
			string url = "http://127.0.0.1:" + ((IPEndPoint) listener.LocalEndpoint).Port + "/remote.bundle";
			AssetBundleTool.DownloadSingle(url);
			StepUntil(() => downloadingUrl == url && AssetBundleTool.CurrentProgress == 0.5f);
			// Lets the server send bytes 3 and 4 and close, which ends the download.
			rest.Release();
			StepUntil(() => events.Contains("finish " + url));
			listener.Stop();
			Assert.Equal(new byte[] { 1, 2, 3, 4 }, File.ReadAllBytes(AssetBundleTool.GetDownloadedAssetBundlePath(url)));
		}

		[Fact]
		public void EnQueueDropsUrlsWhileTheQueueIsOff() {
			AssetBundleTool.QueueEnabled = false;
			AssetBundleTool.EnQueue(Bundle("dropped.bundle", 1));
			Assert.Empty(AssetBundleTool.DownloadQueue);
		}

		[Fact]
		public void QueueDownloadsOneAtATimeInOrder() {
			string first = Bundle("first.bundle", 1), second = Bundle("second.bundle", 2, 2);
			AssetBundleTool.QueueEnabled = true;
			AssetBundleTool.EnQueue(first);
			AssetBundleTool.EnQueue(second);
			AssetBundleTool.StartHandleQueue();
			// StartHandleQueue takes the first URL off the queue at once, leaving only the second.
			Assert.Equal(new[] { second }, AssetBundleTool.DownloadQueue);
			StepUntil(() => events.Contains("queue finish"));
			Assert.Equal(new[] { "queue start", "start " + first, "finish " + first, "start " + second, "finish " + second, "queue finish" }, events);
			Assert.Empty(AssetBundleTool.DownloadQueue);
			Assert.True(AssetBundleTool.IsAssetBundleDownloaded(first) && AssetBundleTool.IsAssetBundleDownloaded(second));
		}

		[Fact]
		public void SingleAndQueueDoNotRunAtOnce() {
			string single = Bundle("alone.bundle", 1), queued = Bundle("queued.bundle", 2), refused = Bundle("refused.bundle", 3);
			AssetBundleTool.QueueEnabled = true;
			AssetBundleTool.EnQueue(queued);
			AssetBundleTool.DownloadSingle(single);
			AssetBundleTool.StartHandleQueue();
			StepUntil(() => events.Contains("finish " + single));
			// Called again because the earlier call came while the single download ran; the
			// expected events have the queue start only after the single finishes.
			AssetBundleTool.StartHandleQueue();
			// Made while the queue runs, so it is refused: no events and no file.
			AssetBundleTool.DownloadSingle(refused);
			StepUntil(() => events.Contains("queue finish"));
			Assert.Equal(new[] { "start " + single, "finish " + single, "queue start", "start " + queued, "finish " + queued, "queue finish" }, events);
			Assert.False(AssetBundleTool.IsAssetBundleDownloaded(refused));
		}

		[Fact]
		public void EveryWayTheToolIsMadeGivesItAPlainFolder() {
			// The private static instance field holds the shared tool; it is saved here and put
			// back in finally.
			FieldInfo instance = typeof(AssetBundleTool).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
			object shared = instance.GetValue(null);
			string persistent = Application.persistentDataPath;
			try {
				// As if the app had just started on Android, where enabling the queue is the first call.
				instance.SetValue(null, null);
				Application.platform = RuntimePlatform.Android;
				Application.persistentDataPath = Path.Combine(source, "android");
				AssetBundleTool.QueueEnabled = true;
				AssetBundleTool.DownloadSingle(Bundle("android.bundle", 1));
				StepUntil(() => File.Exists(Path.Combine(source, "android", "AssetBundles", "android.bundle")));
			}
			finally {
				// A tool placed by hand takes the folder of the platform it wakes on.
				Application.platform = RuntimePlatform.WindowsEditor;
				Application.persistentDataPath = persistent;
				new GameObject().AddComponent<AssetBundleTool>();
				instance.SetValue(null, shared);
			}
			// With the folder restored, a.bundle maps to persistent/AssetBundles/a.bundle.
			Assert.Equal(Path.Combine(persistent, "AssetBundles", "a.bundle"), AssetBundleTool.GetDownloadedAssetBundlePath("a.bundle"));
		}

		[Fact]
		public void FileNameIsWhatFollowsTheLastSlash() {
			// With no slash the whole string is the name.
			Assert.Equal("c.bundle", AssetBundleTool.GetFileNameFromUrl("http://host/b/c.bundle"));
			Assert.Equal("c.bundle", AssetBundleTool.GetFileNameFromUrl("c.bundle"));
		}

		[Fact]
		public void FullPathFollowsThePlatform() {
			string data = Application.dataPath;
			try {
				Application.platform = RuntimePlatform.Android;
				// Each platform builds its own URL around dataPath: a jar URL into assets on
				// Android, Raw on iPhone, StreamingAssets in the OS X editor; LinuxPlayer gets no
				// path.
				Assert.Equal("jar:file://" + data + "!/assets/a.bundle", AssetBundleTool.GetAssetBundleFullPath("a.bundle"));
				Application.platform = RuntimePlatform.IPhonePlayer;
				Assert.Equal("file:///" + data + "/Raw/a.bundle", AssetBundleTool.GetAssetBundleFullPath("a.bundle"));
				Application.platform = RuntimePlatform.OSXEditor;
				Assert.Equal("file://" + data + "/StreamingAssets/a.bundle", AssetBundleTool.GetAssetBundleFullPath("a.bundle"));
				Application.platform = RuntimePlatform.LinuxPlayer;
				Assert.Equal("", AssetBundleTool.GetAssetBundleFullPath("a.bundle"));
			}
			finally {
				// Later tests expect the editor platform.
				Application.platform = RuntimePlatform.WindowsEditor;
			}
		}
	}
}
