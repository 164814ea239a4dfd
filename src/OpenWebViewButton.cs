/*
 * On click, opens a notice web panel from the assigned prefab under the 2D UI camera. It binds the
 * panel's web view to that camera and loads the URL that `UrlManager` maps to `urlKey`.
 */
using Eagle.UI;

using UnityEngine;

/// <summary>
/// WebView ボタン
/// </summary>
public class OpenWebViewButton : MonoBehaviour
{
	[SerializeField]
	private GameObject noticeWebPanelPrefab = default(GameObject);
	
	[SerializeField]
	private string urlKey = default(string);
	
	public void OnClick()
	{
		Transform targetTrans = UIBehaviour.Find2DUiCamera();
		NoticeWebPanel noticeWebPanel = UIBehaviour.LoadChildUIFromPrefab(targetTrans, noticeWebPanelPrefab).GetComponent<NoticeWebPanel>();
		noticeWebPanel.SetupWebView(targetTrans.GetComponent<Camera>());
		noticeWebPanel.LoadURL(UrlManager.GetWebViewUrl(urlKey));
	}
}
