/*
 * Downloads asset bundles from the server one path at a time, with retries, and hands the results
 * to a caller. Each static `LoadAsync` creates its own game object that survives scene loads. Its
 * nested coroutines, `LoadAssetsAsync`, `LoadAssetAsync` and `DownloadAssetBundle`, collect one
 * `LoadObject` per distinct path. A static flag queues loaders so that only one downloads at a
 * time. When every path is done the object is destroyed, which unloads the bundles and releases
 * the flag.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// AssetBundleファイルから
/// </summary>
public class LoadObject
{
	public string AssetPath { get; set; }
	public string ErrorMsg { get; set; }
	public AssetBundle AssetBundle { get; set; }

	public Object GetMainAsset()
	{
		return AssetBundle.mainAsset;
	}
	
	public T GetAsset<T>(string name) where T : UnityEngine.Object
	{
		// Only the text after the last '/' is used as the asset name, so "UIs/Button" looks up
		// "Button". A name without '/' is used whole.
		name = name.Substring(name.LastIndexOf('/') + 1);
		return AssetBundle.Load(name, typeof(T)) as T;
	}
}

public class AssetLoader : MonoBehaviour
{
	public const int maxRetryCount = 3;
	public const float timeoutSeconds = 30;
	
	// non-static members
	List<LoadObject> loadObjects;
	/// <summary>
	/// Shared by every loader. Only the loader that set it in `GetMutex` clears it, in `Cleanup`.
	/// </summary>
	static bool mutex = false;
	bool hasMutex;
	WWW www;
	float timeoutCounter;
	GameObject cachedGameObject;
	
	/// <summary>
	/// AssetLoader のダウンロードキャッシュに割り当てるストレージ領域を指定します。
	/// AssetBundleを利用する前に設定しなければなりません。従ってアセットの利用より前に呼ばなければなりません。
	/// </summary>
	public static void SetMaxCacheSize(int megaBytes)
	{
		// Widening to `long` before multiplying avoids `int` overflow: 4096 MB is 4,294,967,296
		// bytes.
		Caching.maximumAvailableDiskSpace = (long)megaBytes * 1024 * 1024;
	}
	
	/// <summary>
	/// ダウンロード進捗を0から1までの数値で取得します
	/// </summary>
	public float Progress {
		get {
			if (loadObjects == null || www == null) return 0;
			// Adds the finished loads to the current download's fraction and divides by
			// `Capacity`, which `LoadAssetsAsync` sets to the path count. For example, 2 of 4 done
			// with the third at 0.5 gives 0.625.
			return (loadObjects.Count + www.progress) / loadObjects.Capacity;
		}
	}

	// クリーンアップ・破棄対象を更新
	void Cleanup()
	{
		UnloadAssetBundles();

		if (www != null)
		{
			www.Dispose();
			www = null;
		}

		if (hasMutex)
		{
			mutex = false;
		}
	}

	IEnumerator GetMutex()
	{
		while(mutex)
		{
			yield return null;
		}
		mutex = true;
		hasMutex = true;
	}
	
	void UnloadAssetBundles()
	{
		if (loadObjects == null) return;

		foreach (var load in loadObjects)
		{
			if (load.AssetBundle)
			{
				// `Unload(false)` frees the bundle but keeps objects already loaded from it, so
				// callers must take their assets inside the completion callback.
				load.AssetBundle.Unload(false);
			}
		}
	}

	IEnumerator DownloadAssetBundle(string assetPath, uint crc, System.Action<LoadObject> onComplete)
	{
		string platformSuffix = "Android/";

		while (Caching.ready == false) {
			yield return new WaitForSeconds(0.1f); ;
		}

		LoadObject load = new LoadObject();
		load.AssetPath = assetPath;

		float progress = 0;

		timeoutCounter = AssetLoader.timeoutSeconds;
		var url = UrlManager.GetUrl("ASSET_BUNDLE_BASE") + platformSuffix + assetPath + ".unity3d?time=" + System.DateTime.Now.Ticks;
		// Without a CRC, the tick count makes each URL unique and a plain `WWW` fetch skips the
		// cache. With a CRC, `LoadFromCacheOrDownload` can reuse the disk cache and checks the
		// CRC.
		if (crc != 0)
		{
			url = UrlManager.GetUrl("ASSET_BUNDLE_BASE") + platformSuffix + assetPath + ".unity3d?crc=" + crc;
		}
		www = crc != 0
			? WWW.LoadFromCacheOrDownload(url, 0, crc)
			: new WWW(url);

		while (www.isDone == false)
		{
			if (progress < www.progress)
			{
				progress = www.progress;
				// New progress resets the timer, so a download fails only after 30 seconds with no
				// progress, not after 30 seconds in total.
				timeoutCounter = AssetLoader.timeoutSeconds;
			}
			timeoutCounter -= Time.deltaTime;
			if (timeoutCounter < 0)
			{
				load.ErrorMsg = "Timeout";
				www.Dispose();
				www = null;
				break;
			}
			yield return null;
		}

		if (www != null)
		{
			if (string.IsNullOrEmpty(www.error))
			{
				load.AssetBundle = www.assetBundle;
			}
			else
			{
				load.ErrorMsg = www.error;
			}

			www.Dispose();
			www = null;
		}

		if (onComplete != null)
		{
			onComplete(load);
		}
	}

	IEnumerator LoadAssetAsync(string assetPath, uint crc, System.Action<LoadObject> onComplete)
	{
		LoadObject loadObject = null;

		int retryCount = 0;
		while (retryCount < AssetLoader.maxRetryCount)
		{
			yield return StartCoroutine(DownloadAssetBundle(assetPath, crc, (load) => loadObject = load));

			if (string.IsNullOrEmpty(loadObject.ErrorMsg))
			{
				// ロードに成功した
				break;
			}
			else if (loadObject.ErrorMsg.Contains("Timeout"))
			{
				// タイムアウトしたので表示しっぱなしを防ぐためタイトル戻るしかない事を確認する
				RetryOrTitleDialog dialog = new RetryOrTitleDialog();
				// A timeout uses up no retry. After the dialog closes the loop downloads again,
				// unless `CancelLoadAsync` ran and stopped this coroutine.
				dialog.Open(CancelLoadAsync);
				while(dialog.IsOpen)
				{
					yield return null;
				}
				
			}
			else if (loadObject.ErrorMsg.Contains("404 Not Found"))
			{
				// 404 Not Found
				Debug.LogWarning("[ASSET BUNDLE] Not found [" + loadObject.AssetPath + "] error:" + loadObject.ErrorMsg);
				break;
			}
			else
			{
				Debug.LogWarning("[ASSET BUNDLE] Retry load asset [" + loadObject.AssetPath + "] error:"+ loadObject.ErrorMsg);
				// 404 以外、例えばサーバーエラーでロードできなかった場合
				retryCount++;
			}
		}

		// Receives the last attempt's result, which still carries `ErrorMsg` after a 404 or after
		// three failed tries.
		if (onComplete != null)
		{
			onComplete(loadObject);
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		cachedGameObject = gameObject;
	}

	void OnDestroy()
	{
		Cleanup();
	}

	IEnumerator LoadAssetsAsync(System.Collections.Generic.IEnumerable<string> assetPaths, AssetKind kind, System.Action onComplete)
	{
		yield return StartCoroutine(GetMutex());

		loadObjects = new List<LoadObject>();
		loadObjects.Capacity = assetPaths.Count();
		foreach (var path in assetPaths)
		{
			// The asset's version from `VersionHolder` becomes the CRC, and 0 means an uncached
			// download.
			yield return StartCoroutine(LoadAssetAsync(path, VersionHolder.Instance.Get(kind, path), (load) => loadObjects.Add(load)));
		}
		
		if (onComplete != null) onComplete();
	}

	void StartLoadAsync(IEnumerable<string> assetPaths, AssetKind kind, System.Action<List<LoadObject>> onComplete)
	{
		string currentScene = Application.loadedLevelName;
		StartCoroutine(LoadAssetsAsync(assetPaths, kind, () =>
		                               {
			// Destroyed at the frame's end, after the callback, even one that throws on a failed load.
			Destroy(this.gameObject);
			// 途中でシーンを変えた場合は代入・実行しない
			if (onComplete != null && currentScene == Application.loadedLevelName) {
				onComplete(loadObjects);
			}
		}));
	}

	/// <summary>
	/// 非同期の読み込みを終了します
	/// </summary>
	public void CancelLoadAsync()
	{
		if (!cachedGameObject) return;
		
		StopAllCoroutines();
		Destroy(this.gameObject);
	}

	/// <summary>
	/// 複数のAssetBundleアセットを非同期に読み込みます
	/// </summary>
	public static AssetLoader LoadAsync(System.Collections.Generic.IEnumerable<string> assetPaths, AssetKind kind, System.Action<List<LoadObject>> onComplete)
	{
		GameObject loaderObject = new GameObject("AssetLoader");
		AssetLoader loader = loaderObject.AddComponent<AssetLoader>();
		// `Distinct` drops repeated paths, so the result list follows first-occurrence order and
		// can be shorter than the input.
		loader.StartLoadAsync(assetPaths.Distinct(), kind, onComplete);
		return loader;
	}

	/// <summary>
	/// 単一のAssetBundleアセットを非同期に読み込みます
	/// </summary>
	public static AssetLoader LoadAsync(string assetPath, AssetKind kind, System.Action<LoadObject> onComplete)
	{
		return LoadAsync(new string[] { assetPath }, kind, (List<LoadObject> loadObjects) =>
		{
			if (onComplete != null) {
				onComplete(loadObjects[0]);
			}
		});
	}

	/// <summary>
	/// 単一のAssetBundleアセットを非同期に読み込みます
	/// </summary>
	public static AssetLoader LoadAsync(string assetPath, System.Action<LoadObject> onComplete)
	{
		// `VersionHolder` returns 0 for `AssetKind.None`, so this overload always downloads
		// without the cache.
		return LoadAsync(assetPath, AssetKind.None, onComplete);
	}
}
