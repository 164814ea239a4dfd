using System;
using Eagle.UI;
using UnityEngine;

/// <summary>
/// A web page in a panel over the UI, with a close button; a page that asks for consent also has
/// an approve button. Either button closes the panel; the back key closes it as the close button.
/// </summary>
public class NoticeWebPanel : MonoBehaviour
{
	[SerializeField] GameObject closeButton;
	[SerializeField] GameObject approveButton;

	public Action onClose;
	public Action onApprove;

	UniWebView webView;

	public static NoticeWebPanel Open(string url)
	{
		var camera = UIBehaviour.Find2DUiCamera(false);
		var panel = UIBehaviour.LoadChildUIFromPath(camera, "UIs/NoticeUI/Notice Center Anchor").GetComponent<NoticeWebPanel>();
		panel.SetupWebView(camera.GetComponent<Camera>());
		panel.LoadURL(url);
		return panel;
	}

	public static NoticeWebPanel OpenSmartictMigrationDialog()
	{
		return Open(UrlManager.GetWebViewUrl("SMARTICT_MIGRATION"));
	}

	public static NoticeWebPanel OpenSmartictUnregisteredDialog()
	{
		return Open(UrlManager.GetWebViewUrl("SMARTICT_UNREGISTERED"));
	}

	/// <summary>
	/// The page is shown over the given camera's UI; needApprove adds the approve button.
	/// </summary>
	public void SetupWebView(Camera uiCamera, bool needApprove = false)
	{
		webView = gameObject.AddComponent<UniWebView>();
		webView.OnWebViewShouldClose += view =>
		{
			Finish(onClose);
			return true;
		};
		approveButton.SetActive(needApprove);
		UIEventListener.Get(closeButton).onClick = go => Finish(onClose);
		UIEventListener.Get(approveButton).onClick = go => Finish(onApprove);
	}

	public void LoadURL(string url)
	{
		webView.Load(url);
	}

	void OnAndroidBackButton(AndroidBackListener listener)
	{
		listener.EventReceived = true;
		Finish(onClose);
	}

	void Finish(Action callback)
	{
		Destroy(gameObject);
		if (callback != null)
		{
			callback();
		}
	}

	public static NoticeWebPanel OpenSmartictRegisterDialog()
	{
		return Open(UrlManager.GetWebViewUrl("SMARTICT_REGISTER"));
	}
}
