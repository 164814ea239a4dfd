using Eagle;
using Solleren.Eagle.Network;
using Solleren.IteratorTasks;
using UnityEngine;

/// <summary>
/// The account transfer login panel, shown over the camera it is given: the player types the id that
/// the transfer service gave, the device takes it as its login, and the title logs in again with it
/// and tells that the transfer succeeded.
/// </summary>
public class SmartictLogin : MonoBehaviour
{
	[SerializeField] UIInput transferIdInput;

	public Camera UiCamera { get; set; }

	void OnLoginButton()
	{
		string transferId = transferIdInput.text.Trim();
		if (string.IsNullOrEmpty(transferId)) return;

		string loginId = "smartict/" + transferId;
		var webAPI = WebAPIManager.GetInstance().WebAPI;
		var task = webAPI.Interface.LoginLoginAsync(loginId, VersionLabel.version,
			PlayerPrefsManager.GetString(PlayerPrefsManager.AppKey.BaseLoginId), UserInfo.DeviceInfo)
			.OnComplete(t =>
			{
				if (!t.IsCompleted) return;
				PlayerPrefsManager.SetString(PlayerPrefsManager.AppKey.LoginId, loginId);
				SharedObjectManager.Register("SMARTICTLOGIN", transferId);
				SceneSelector.LoadTitle();
			});
		webAPI.StartTask(task, null);
	}

	void OnCloseButton()
	{
		Destroy(gameObject);
	}
}
