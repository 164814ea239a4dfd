/*
 * On Awake, shows the login panel or the already-registered panel, depending on whether a saved
 * login ID with the smartict/ prefix exists.
 */
using UnityEngine;

public class SmartictMenu : MonoBehaviour
{
    [SerializeField] private GameObject alreadyRegisteredPanel;
    [SerializeField] private GameObject loginPanel;

    private void Awake()
    {
        string LoginId = PlayerPrefsManager.GetString(PlayerPrefsManager.AppKey.LoginId);
        // An empty ID or one without that prefix counts as not registered.
        if (string.IsNullOrEmpty(LoginId) == true || LoginId.StartsWith("smartict/") == false)
        {
            loginPanel.SetActive(true);
            alreadyRegisteredPanel.SetActive(false);
        }
        else
        {
            loginPanel.SetActive(false);
            alreadyRegisteredPanel.SetActive(true);
        }
    }
}
