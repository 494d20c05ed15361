using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace GOLib.DynamicResource {
	/*
	 * Provide a simple interface to download the assetbundle
	 * These assets could be local or remote
	 * Supported platform(normal) : iOS, Android, Editor
	 * 
	 * Features and general rules
	 * 1. All asset will be downloaded to persistenDataPath
	 * 2. Could support single or queue download (tips:Build a stage handler)
	 * 3. Handle the single priority, if there is single downloading
	 *    Queue downloading can not start until the single download finished
	 * 4. Friendly callback
	 * 5. Helper method, like : GetAssetBundleFullPath
	 * 
	 * How to use
	 * 1. Add asset bundle url 
	 *    If ur using single download
	 *    e.g. AssetBundleTool.DownloadSingle(url)
	 *    
	 *    Otherwise if ur using queue download
	 *    e.g. AssetBundleTool.EnQueue(url1)
	 *	   e.g. AssetBundleTool.EnQueue(url2)
	 *    
	 * 2. Add callback listener
	 */
	public class AssetBundleTool : MonoBehaviour {
		// this single instance
		static AssetBundleTool instance = null;
	
		// Force asset bundle folder and fixed
		static string ASSETBUNDLE_FOLDER = string.Empty;
		
		// Asset bundle path is entire path, not start with http://
		// All handled the platform
		static string ASSETBUNDLE_DOWNLOAD_PATH = string.Empty;

		// Download queue
		Queue<string> downloadQueue = new Queue<string>();
		
		// Queue flag, if the queue is enabled
		bool queueEnabled = false;
		
		// Downloading single
		bool singleDownloading = false;
		
		// Downloading queue
		bool queueDownloading = false;
		
		// Current downloading url
		string currentUrl = null;
		
		// Current finish download progress (0 ~ 1)
		float currentProgress = 0;
		
		// Current WWW instance
		WWW currentWWW = null;

		// Event, this callback send when start to unity3d assetbundle
		public event Action<AssetBundleTool,string> OnBundleStartDownload;
		
		// Event, this callback send when finish to unity3d assetbundle
		public event Action<AssetBundleTool,string> OnBundleFinishDownload;

		// Event, this callback send when downloading to unity3d assetbundle
		public event Action<AssetBundleTool,string> OnBundleDownloading;

		// Event, this callback send when start to download the queue
		public event Action<AssetBundleTool,string> OnQueueStartDownload;

		// Event, this callback send when download the queue is finished
		public event Action<AssetBundleTool,string> OnQueueFinishDownload;

#region Public methods
		// Current finish download progress (0 ~ 1)
		public static float CurrentProgress {
			get {
				CheckInstance();
				return instance.currentProgress;
			}
		}
		
		// Current download queue, you only could watch it but not change it
		public static Queue<string> DownloadQueue {
			get {
				CheckInstance();
				// Returns the queue object itself, so changes made through it reach the tool.
				return instance.downloadQueue;
			}
		}
		
		// Control download queue switch
		public static bool QueueEnabled {
			set {
				// While false, EnQueue drops URLs without notice. The default is false.
				CheckInstance();
				instance.queueEnabled = value;
			}
			get {
				CheckInstance();
				return instance.queueEnabled;
			}
		}

		static void CheckInstance() {
			// Creates the tool on first use. Its Awake sets the paths, as for a component placed by hand.
			if (instance == null) {
				GameObject ins = new GameObject();
				ins.name = "AssetBundleManager";
				instance = ins.AddComponent<AssetBundleTool>();
			}
		}
		
		static void InitializeGlobalValues() {
			ASSETBUNDLE_FOLDER = "AssetBundles";
			
			if (Application.platform == RuntimePlatform.Android) {
				ASSETBUNDLE_DOWNLOAD_PATH = Application.persistentDataPath + "/" + ASSETBUNDLE_FOLDER + "/";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				ASSETBUNDLE_DOWNLOAD_PATH = Application.persistentDataPath + "/" + ASSETBUNDLE_FOLDER + "/";
			}
			else if (Application.platform == RuntimePlatform.WindowsEditor || 
			         Application.platform == RuntimePlatform.OSXEditor) {
				ASSETBUNDLE_DOWNLOAD_PATH = Application.persistentDataPath + "/" + ASSETBUNDLE_FOLDER + "/";
			}
			else {
				ASSETBUNDLE_DOWNLOAD_PATH = "Not handled platform";
			}
		}
		
		/// <summary>
		/// Determines if is asset bundle downloaded the specified url.
		/// </summary>
		/// <returns><c>true</c> if is asset bundle downloaded the specified url; otherwise, <c>false</c>.</returns>
		/// <param name="url">URL.</param>
		public static bool IsAssetBundleDownloaded(string url) {
			CheckInstance();
			
			return File.Exists(GetDownloadedAssetBundlePath(url));
		}
		
		/// <summary>
		/// Gets the downloaded asset bundle path
		/// If not handle this, the path will be http://uri or file://uri
		/// which can not be used for loading local asset bundle with WWW
		/// </summary>
		/// <returns>The downloaded asset bundle path.</returns>
		/// <param name="url">URL.</param>
		public static string GetDownloadedAssetBundlePath(string url) {
			CheckInstance();
			return ASSETBUNDLE_DOWNLOAD_PATH + GetFileNameFromUrl(url);
		}
		
		/// <summary>
		/// Gets the name of the file name from URL.
		/// </summary>
		/// <returns>The file name from URL.</returns>
		/// <param name="url">URL.</param>
		public static string GetFileNameFromUrl(string url) {
			// Keeps the text after the last '/'. E.g. "a/b/c.bundle" gives "c.bundle". With no
			// '/', LastIndexOf is -1 and the whole string is kept. A trailing '/' gives an empty
			// name.
			return url.Substring(url.LastIndexOf('/') + 1);
		}

		public static void DownloadSingle(string url) {
			CheckInstance();
			
			// Only a running queue blocks a single download.
			if (instance.queueDownloading) {
				Debug.Log("There is a Queue downloading at now! Try again later.");
				return;
			}
			
			instance.singleDownloading = true;
			instance.currentUrl = url;

			if (!Directory.Exists(ASSETBUNDLE_DOWNLOAD_PATH)) {
				Directory.CreateDirectory(ASSETBUNDLE_DOWNLOAD_PATH);
			}
			
			// The start event fires before the coroutine begins.
			if (instance.OnBundleStartDownload != null) {
				instance.OnBundleStartDownload(instance, url);
			}
			
			instance.StartCoroutine("DoDownloadSingleAssetBundle",url);
		}
		
		/// <summary>
		/// Adds the asset bundle url to the download queue
		/// </summary>
		/// <param name="url">URL.</param>
		public static void EnQueue(string url) {
			CheckInstance();
			
			if (instance.queueEnabled) {
				instance.downloadQueue.Enqueue(url);
			}
		}
		
		/// <summary>
		/// Starts to download the queue.
		/// </summary>
		public static void StartHandleQueue() {
			CheckInstance();
			
			if (instance.singleDownloading) {
				Debug.Log("There is a Single downloading at now! Try again later.");
				return;
			}
			
			if (instance.queueDownloading) {
				Debug.Log("There is a Queue downloading at now! Try again later.");
				return;
			}
			
			// With an empty queue this event still fires, but no bundle event or queue-finish
			// event follows.
			if (instance.OnQueueStartDownload != null) {
				instance.OnQueueStartDownload(instance, null);
			}
			
			instance.HandleNextInQueue();
		}
		
		/// <summary>
		/// Gets the asset bundle full path.
		/// </summary>
		/// <returns>The asset bundle full path.</returns>
		/// <param name="relativeFileName">Relative file name.</param>
		public static string GetAssetBundleFullPath(string relativeFileName) {
			string result = string.Empty;
	
			if (Application.platform == RuntimePlatform.Android) {
				// Points into the streaming assets shipped with the app, inside the package jar on
				// Android. Other platforms get an empty string.
				result = string.Format("jar:file://{0}!/assets/{1}", Application.dataPath, relativeFileName);
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				result = string.Format("file:///{0}/Raw/{1}", Application.dataPath, relativeFileName);
			}
			else if (Application.platform == RuntimePlatform.WindowsEditor || 
			         Application.platform == RuntimePlatform.OSXEditor) {
				result = string.Format("file://{0}/StreamingAssets/{1}", Application.dataPath, relativeFileName);
			}
	
			return result;
		}
#endregion
		
			void Awake() {
			instance = this;
			InitializeGlobalValues();
		}

		/// <summary>
		/// Handles the next in queue.
		/// </summary>
		void HandleNextInQueue() {
			if (downloadQueue.Count > 0) {
				// Stays true until the last queued item completes.
				queueDownloading = true;
				string url = downloadQueue.Dequeue();
				currentUrl = url;

				if (!Directory.Exists(ASSETBUNDLE_DOWNLOAD_PATH)) {
					Directory.CreateDirectory(ASSETBUNDLE_DOWNLOAD_PATH);
				}
				
				if (OnBundleStartDownload != null) {
					OnBundleStartDownload(this, url);
				}
				
				StartCoroutine("DoDownloadAssetBundleInQueue",url);
			}
		}
		
		IEnumerator DoDownloadSingleAssetBundle(string url) {
			Debug.Log("Attempting to download this file: " + url);
			
			WWW www = new WWW(url);
			currentWWW = www;				
							
			yield return www;
			
			if (string.IsNullOrEmpty(www.error)) {
				SaveBundleToDisk(www,url);
				www.Dispose();
				www = null;
				currentWWW = null;
			}
			else {
				Debug.Log("Download failed! : " + www.error);
				www.Dispose();
				currentWWW = null;
			}
		
			singleDownloading = false;

			// Fires after both success and failure. Listeners can check IsAssetBundleDownloaded to
			// tell which.
			if (OnBundleFinishDownload != null) {
				OnBundleFinishDownload(this, url);
			}
		}
		
		IEnumerator DoDownloadAssetBundleInQueue(string url) {
			Debug.Log("Attempting to download this file: " + url);
			
			WWW www = new WWW(url);
			currentWWW = www;				
							
			yield return www;
			
			if (string.IsNullOrEmpty(www.error)) {
				SaveBundleToDisk(www,url);
				www.Dispose();
				www = null;
				currentWWW = null;
			}
			else {
				Debug.Log("Download failed! : " + www.error);
				www.Dispose();
				currentWWW = null;
			}
		
			if (OnBundleFinishDownload != null) {
				OnBundleFinishDownload(this, url);
			}
			
			// Each item starts the next, so downloads run one at a time in FIFO order. URLs added
			// during the run are picked up because the count is checked after each item.
			if (downloadQueue.Count == 0) {
				queueDownloading = false;
				
				if (OnQueueFinishDownload != null) {
					OnQueueFinishDownload(this, null);
				}
			}
			else {
				HandleNextInQueue();
			}
		}
		
		void SaveBundleToDisk(WWW www, string url) {
			string fileName = GetFileNameFromUrl(url);
			byte[] bundleByte = www.bytes;
			Debug.Log("WWW bytes : " + bundleByte.Length);
			
			// An empty response writes nothing, so any earlier file with that name stays on disk.
			if (bundleByte.Length > 0) {
				string path = ASSETBUNDLE_DOWNLOAD_PATH + fileName;
				
				if (File.Exists(path)) {
					File.Delete(path);
				}
				
				File.WriteAllBytes(path, bundleByte);
			
				Debug.Log("Downloaded to:" + path);
			}
		}
		
		void Update() {
			// Progress is sampled only while the request is not done, so CurrentProgress keeps the
			// last sampled value afterwards. OnBundleDownloading fires every such frame.
			if (currentWWW != null && !currentWWW.isDone) {
				currentProgress = currentWWW.progress;
				
				if (OnBundleDownloading != null) {
					OnBundleDownloading(this, currentUrl);
				}
			}
		}
	}
}
