/*
 * Loads named images asynchronously from asset bundles into UITexture targets and shows
 * placeholder textures while they load. Two static dictionaries hold the shared state: finished
 * textures keyed by name, and in-flight loads keyed by name. All requests for a name that is
 * already loading share one AssetLoader, and every waiting texture receives the result. A texture
 * that is requested again is first detached from other pending loads, so an older image arriving
 * later cannot overwrite the newer request.
 */
using System;
using System.Collections.Generic;
using Solleren.Eagle.Network;
using UnityEngine;

public class ImageLoader
{
	/// <summary>
	/// One in-flight load: its loader, the textures waiting for it, and the combined completion
	/// callbacks.
	/// </summary>
	private class LoadingInfo
	{
		public AssetLoader assetLoader;

		public List<UITexture> targetTextures;

		public Action onComplete;
	}

	private static Texture2D loadingItemIcon;

	private static Texture2D loadingSkillIcon;

	private static Dictionary<string, Texture> imageCache = new Dictionary<string, Texture>();

	private static Dictionary<string, LoadingInfo> loadingImages = new Dictionary<string, LoadingInfo>();

	public static void ClearImageCache()
	{
		imageCache.Clear();
	}

	public static void CancelLoadImages()
	{
		foreach (LoadingInfo loadingInfo in loadingImages.Values)
		{
			// Pending loaders are cancelled and their waiting textures and callbacks are
			// forgotten.
			loadingInfo.assetLoader.CancelLoadAsync();
		}
		loadingImages.Clear();
	}

	public static void LoadItemIcons(List<CharacterItemInfo> items)
	{
		// Sorts the caller's list in place by descending Id (ids 3, 7 become 7, 3). It then starts
		// loads with no target, which only fill the cache.
		items.Sort((CharacterItemInfo a, CharacterItemInfo b) => b.Id - a.Id);
		foreach (CharacterItemInfo item in items)
		{
			LoadItemIcon(item.GetItemData().iconPath);
		}
	}

	public static void LoadItemIcon(string iconName, UITexture texture = null)
	{
		LoadIcon(loadingItemIcon, "IC_00_00_000_0001", iconName, texture);
	}

	public static void LoadSkillIcon(string iconName, UITexture texture = null)
	{
		LoadIcon(loadingSkillIcon, "SI_00_00_000_0001", iconName, texture);
	}

	public static void LoadIcon(Texture2D loadingIcon, string resourcePath, string iconName, UITexture texture = null)
	{
		if (loadingIcon == null)
		{
			// With no placeholder passed in, the texture at resourcePath is used instead.
			loadingIcon = (Resources.Load(resourcePath) as Texture2D);
		}
		if (texture != null)
		{
			texture.mainTexture = loadingIcon;
		}
		LoadImageToTexture(iconName, texture);
	}

	public static void LoadItemDetailImage(string imageName, UITexture texture)
	{
		texture.mainTexture = (Resources.Load("IG_00_00_000_0001") as Texture2D);
		LoadImageToTexture(imageName, texture);
	}

	public static void LoadBannerImage(string imageName, UITexture texture)
	{
		texture.mainTexture = (Resources.Load("Banner_NowLoading") as Texture2D);
		LoadImageToTexture(imageName, texture);
	}

	public static void LoadTradeShopBannerImage(string imageName, UITexture texture)
	{
		texture.mainTexture = (Resources.Load("TradeShopBanner_NowLoading") as Texture2D);
		LoadImageToTexture(imageName, texture);
	}

	public static void LoadImageToTexture(string name, UITexture texture = null, Action onComplete = null)
	{
		// The texture is detached from every pending load first, so only this latest request can
		// set its image.
		if (texture != null)
		{
			foreach (LoadingInfo loadingInfo in loadingImages.Values)
			{
				if (loadingInfo.targetTextures.Contains(texture))
				{
					loadingInfo.targetTextures.Remove(texture);
				}
			}
		}
		// A cache hit finishes synchronously, including onComplete.
		if (imageCache.ContainsKey(name))
		{
			if (texture != null)
			{
				texture.mainTexture = imageCache[name];
			}
			if (onComplete != null)
			{
				onComplete();
			}
		}
		else if (loadingImages.ContainsKey(name))
		{
			if (texture != null)
			{
				loadingImages[name].targetTextures.Add(texture);
			}
			// Joins the existing load instead of starting a second one for the same name.
			loadingImages[name].onComplete += onComplete;
		}
		else
		{
			AssetLoader assetLoader = AssetLoader.LoadAsync("Images/" + name, AssetKind.Images, delegate(LoadObject load)
			{
				// The entry is added just after LoadAsync returns, so this lookup depends on the
				// callback running after that point.
				LoadingInfo loadingInfo = loadingImages[name];
				loadingImages.Remove(name);
				if (string.IsNullOrEmpty(load.ErrorMsg))
				{
					Texture2D image = load.GetMainAsset() as Texture2D;
					// A main asset that is not a Texture2D returns here: nothing is cached, and
					// onComplete is not called.
					if (image == null)
					{
						return;
					}
					imageCache[name] = image;
					foreach (UITexture targetTexture in loadingInfo.targetTextures)
					{
						// Targets destroyed while loading are skipped.
						if (targetTexture != null)
						{
							targetTexture.mainTexture = image;
						}
					}
				}
				else
				{
					Debug.LogWarning("[IMAGE] Load failed. " + load.AssetPath + " error:" + load.ErrorMsg);
				}
				// onComplete also runs after a failed load, so it does not signal success.
				if (loadingInfo.onComplete != null)
				{
					loadingInfo.onComplete();
				}
			});
			loadingImages[name] = new LoadingInfo
			{
				assetLoader = assetLoader,
				targetTextures = new List<UITexture>(),
				onComplete = onComplete
			};
			if (texture != null)
			{
				loadingImages[name].targetTextures.Add(texture);
			}
		}
	}
}
