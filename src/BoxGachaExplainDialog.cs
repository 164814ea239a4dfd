/*
 * Shows an explanation dialog only when its feature flag is on and no saved preference says to
 * hide it. Closing it, by its button or the Android back key, saves the checkbox state as that
 * preference.
 */
using UnityEngine;

public class BoxGachaExplainDialog : MonoBehaviour
{
    [SerializeField]
    private UICheckbox dontShowAgainCheck;

    /// <summary>
    /// バルーンの「×」ボタン .
    /// </summary>
    private void OnCloseButton()
    {
        PlayerPrefsManager.SetBool(PlayerPrefsManager.UserKey.BoxGachaExplainDialog, dontShowAgainCheck.isChecked);

        gameObject.SetActive(false);
    }

    public void ShowDialog()
    {
        if (!EnabledFeatures.Instance.IsFeatureEnabled("BoxGachaExplainDialog")) return;
        if (PlayerPrefsManager.GetBool(PlayerPrefsManager.UserKey.BoxGachaExplainDialog)) return;

        gameObject.SetActive(true);
    }

    public void OnAndroidBackButton(AndroidBackListener listener)
    {
        // Marks the back event as handled, then closes the dialog the same way as the close
        // button.
        listener.EventReceived = true;
        OnCloseButton();
    }
}
