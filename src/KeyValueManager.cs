/*
 * Base for components holding a string-to-string table. The table is filled either from a
 * tab-separated text resource or from a TextDataAsset loaded as master data, and each load
 * replaces the whole table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class KeyValueManager : MonoBehaviour
{
	public Dictionary<string, string> textDictionary;

	protected void LoadTextFile(string textFilePath)
	{
		textDictionary = new Dictionary<string, string>();
		TextAsset textAsset = (TextAsset)Resources.Load(textFilePath, typeof(TextAsset));
		string[] lines = textAsset.text.Replace("\r\n", "\n").Split('\n');
		foreach (string line in lines)
		{
			string[] columns = line.Split('\t');
			// Lines whose first column starts with # or is blank are skipped. Columns after the
			// second are ignored.
			if (!columns[0].StartsWith("#") && columns[0].Trim() != string.Empty)
			{
				if (columns.Length < 2)
				{
					Debug.LogWarning(string.Format("[KEY VALUE MANAGER] Invalid strings line:\n{0}", line));
				}
				else
				{
					// A literal backslash-n in the value becomes a newline, so "title<TAB>A\nB"
					// maps title to two lines. Dictionary.Add throws on a repeated key.
					textDictionary.Add(columns[0], columns[1].Replace("\\n", "\n"));
				}
			}
		}
	}

	protected void LoadTextDataAssetFile(string assetPath, Action onComplete = null)
	{
		AssetLoader.LoadAsync(assetPath, AssetKind.MasterData, delegate(LoadObject load)
		{
			if (!string.IsNullOrEmpty(load.ErrorMsg))
			{
				// A load error throws inside the callback, so the table keeps its previous
				// contents and onComplete is not called.
				throw new Exception("[KEY VALUE MANAGER]" + load.ErrorMsg);
			}
			LoadTextDataAsset(load.GetMainAsset() as TextDataAsset);
			if (onComplete != null)
			{
				onComplete();
			}
		});
	}

	protected void LoadTextDataAsset(TextDataAsset asset)
	{
		textDictionary = new Dictionary<string, string>();
		TextDataKeyValue[] data = asset.GetData();
		foreach (TextDataKeyValue textDataKeyValue in data)
		{
			// A repeated key in the asset throws here as well.
			textDictionary.Add(textDataKeyValue.key, textDataKeyValue.value);
		}
	}
}
