using Eagle.UI;
using UnityEngine;

/// <summary>
/// Loads the UI that the scenes share, the header, under the 2D UI camera.
/// </summary>
public class LoadSceneBaseUIs : UIBehaviour
{
	[SerializeField] GameObject headerPrefab;

	public HeaderUI Header { get; private set; }

	void Awake()
	{
		Header = LoadChildUIFromPrefab(Find2DUiCamera(false), headerPrefab).GetComponent<HeaderUI>();
	}
}
