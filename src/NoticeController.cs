/*
 * Opens a web panel under the UI camera on Awake, loads the URL stored under "WebViewUrl" in
 * SharedObjectManager, and returns to the title when the panel closes.
 */
using UnityEngine;
using Eagle;
using Eagle.UI;

public class NoticeController : MonoBehaviour {
	
	[SerializeField]
	Camera uiCamera;
	[SerializeField]
	GameObject noticeWebPanelPrefab;

  void Awake() {
    ShowWebView ();
  }

  void ShowWebView() {
    NoticeWebPanel webview = UIBehaviour.LoadChildUIFromPrefab (uiCamera.transform, noticeWebPanelPrefab).GetComponent<NoticeWebPanel> ();
    webview.SetupWebView (uiCamera, false);
    webview.onClose += () => {
      SceneSelector.LoadTitle ();
    };

    string url = (string)SharedObjectManager.Get ("WebViewUrl");
    webview.LoadURL (url);
  }
}
