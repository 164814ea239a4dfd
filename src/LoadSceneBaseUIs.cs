using Eagle.UI;
using UnityEngine;

/// <summary>
/// Loads the UI that the scenes share, the header, under the 2D UI camera.
/// </summary>
public class LoadSceneBaseUIs : UIBehaviour
{
	public HeaderUI Header { get; private set; }

	void Start()
	{
		Header = LoadChildUI(Find2DUiCamera(false), "UIs/HeaderUI/Header UI").GetComponent<HeaderUI>();
	}
}
