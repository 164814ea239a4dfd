/*
 * On click, loads the notice panel prefab from Resources and places it under the 2D UI camera. It
 * binds the panel's web view to that camera and opens the fixed `url`.
 */
using Eagle.UI;

using UnityEngine;

/// <summary>
/// WebView ボタン
/// </summary>
public class OpenWebViewByURLButton : MonoBehaviour
{
	[SerializeField]
	private string url = default(string);
	
	public void OnClick()
	{
		Transform targetTrans = UIBehaviour.Find2DUiCamera();
		GameObject prefab = Resources.Load("UIs/NoticeUI/Notice Center Anchor") as GameObject;
		NoticeWebPanel noticeWebPanel = UIBehaviour.LoadChildUIFromPrefab(targetTrans, prefab).GetComponent<NoticeWebPanel>();
		noticeWebPanel.SetupWebView(targetTrans.GetComponent<Camera>());
		noticeWebPanel.LoadURL(url);
	}
}
