// Stand-in for the Unity engine, which cannot run here: the platform and folders of the running
// program, and WWW, a download from disk (file://) or over HTTP in the background.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {
	public enum RuntimePlatform {
		WindowsEditor,
		OSXEditor,
		LinuxPlayer,
		Android,
		IPhonePlayer
	}

	// The stand-in plays the editor; the host may set each of these.
	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GOLib");
		public static string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
	}

	public class WWW : IDisposable {
		static readonly HttpClient client = new HttpClient();
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		long read = 0;
		long length = 0;
		volatile bool done = false;
		byte[] data = new byte[0];

		// Starts at once; error stays null on success, else it holds the HTTP status or the I/O
		// message.
		public WWW(string url) {
			Task.Run(() => Download(url));
		}

		public bool isDone {
			get { return done; }
		}

		public float progress {
			get { return done ? 1 : length > 0 ? (float) read / length : 0; }
		}

		public byte[] bytes {
			get { return data; }
		}

		public string error { get; private set; }

		public void Dispose() {
			cancel.Cancel();
		}

		async Task Download(string url) {
			try {
				Uri uri = new Uri(url);
				Stream source;
				if (uri.IsFile) {
					source = File.OpenRead(uri.LocalPath);
					length = source.Length;
				}
				else {
					HttpResponseMessage response = await client.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead, cancel.Token);
					if (!response.IsSuccessStatusCode) {
						error = (int) response.StatusCode + " " + response.ReasonPhrase;
						return;
					}
					length = response.Content.Headers.ContentLength ?? 0;
					source = await response.Content.ReadAsStreamAsync(cancel.Token);
				}
				using (source) {
					MemoryStream target = new MemoryStream();
					byte[] buffer = new byte[81920];
					int count;
					while ((count = await source.ReadAsync(buffer, cancel.Token)) > 0) {
						target.Write(buffer, 0, count);
						read += count;
					}
					data = target.ToArray();
				}
			}
			catch (Exception e) {
				error = e.Message;
			}
			finally {
				done = true;
			}
		}
	}
}
