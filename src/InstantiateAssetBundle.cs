/*
 * On Start, loads the UI asset bundle at the serialized path and instantiates its main asset. It
 * can also close the now-loading screen afterwards, and shows a progress bar while loading.
 */
using System;
using UnityEngine;

public class InstantiateAssetBundle : MonoBehaviour
{
	[SerializeField]
	private string path;

	[SerializeField]
	private bool closeNowLoading;

	private void Start()
	{
		LoadAssetBundle();
	}

	private void LoadAssetBundle()
	{
		if (!string.IsNullOrEmpty(path))
		{
			AssetLoader.LoadAsync(path, AssetKind.UIs, delegate(LoadObject load)
			{
				if (!string.IsNullOrEmpty(load.ErrorMsg))
				{
					// A load error throws inside the callback, so nothing is instantiated and the
					// loading screen stays open.
					throw new Exception("[ASSET BUNDLE] Load AssetBundle failed. " + load.AssetPath);
				}
				UnityEngine.Object.Instantiate(load.GetMainAsset());
				if (closeNowLoading)
				{
					Eagle.SceneSelector.CloseNowLoading();
				}
			});
			Eagle.SceneSelector.ActivateProgressBar();
		}
	}
}
