using UnityEngine;
using System.Collections.Generic;

using Eagle.UI;
using Eagle;
using Solleren.Eagle.Network;
using System;

public class SubMenuUI : MonoBehaviour
{
    private HeaderUI headerUI;
    [SerializeField] private GameObject noticeWebPanelPrefab;

    private Dictionary<string, string> senderToProcDict = new Dictionary<string, string>{
        {"Trade Shop", "scene/TradeShop"},
        {"How To Play", "browser/HOW_TO_PLAY"},
        {"News", "webpage/NEWS"},
        {"Home", "scene/MainMenu"},
        {"Contact", "dialog/Contact"},
        {"Ranking", "scene/Ranking"},
        {"Replay Battle", "scene/ReplayCourseSelect"},
        {"Single Play", "scene/CourseSelect"},
        {"Trial", "scene/Trial"},
        {"Avatar Customize", "scene/AvatarCustomize"},
        {"Closet", "scene/Closet"},
        {"Composition", "scene/Composition"},
        {"Locker", "scene/LockerRoom"},
        {"CP Info", "dialog/CpInfo"},
        {"Present Box", "scene/Presentbox"},
        {"CP Charge", "dialog/CpCharge"},
        {"Gacha", "scene/Gacha"},
        {"Config", "scene/Config"},
        {"Profile", "dialog/Profile"},
        {"Item Shop", "scene/ItemShop"},
        {"Team", "scene/Guild"},
        {"Serial Code", "scene/SerialCodeInput"},
        {"Invite Code", "scene/InviteCodeInput"},
		{"Watch Word Code", "scene/WatchWordCodeInput"},
		{"Smartict", "dialog/SmartictLogin"},
        {"Official Site", "browser/OFFICIAL_SITE"},
		{"Help", "browser/HELP"},
		{"Terms Of Service", "webpage/TERMS_OF_SERVICE_ANDROID"},
		{"Privacy Policy", "webpage/PRIVACY_POLICY"},
    };

    private void SplitToProcAndValue(string src, out string proc, out string value)
    {
        string[] arr = src.Split("/"[0]);

        if(arr.Length == 2)
        {
            proc = arr[0];
            value = arr[1];
        }
        else
        {
            proc = "none";
            value = "none";
        }
    }

    private void Awake()
    {
        Transform menuBtns = transform.FindChild("Menu Button Panel/Menu Button Grid");

        Transform[] children = menuBtns.GetComponentsInChildren<Transform>();

        foreach(var kvp in senderToProcDict)
        {
            GameObject go = null;
            foreach(var child in children)
            {
                if(child.name == kvp.Key)
                {
                    go = child.gameObject;
                    break;
                }
            }

            if(go == null)
                continue;

            string proc, value;
            SplitToProcAndValue(kvp.Value, out proc, out value);
            if(proc == "none")
                go.SetActive(false);
            else
                go.SetActive(true);

            SetEnableSerialCodeButton(kvp.Key, go, false);
#if UNITY_ANDROID
            HideCodeInputMenuButtonOfAndroid(kvp.Key, go);
            HideInviteCodeInputMenuButtonOfAndroid(kvp.Key, go);
#endif
#if UNITY_IPHONE
            HideCodeInputMenuButtonOfiOS(kvp.Key, go);
            HideInviteCodeInputMenuButtonOfiOS(kvp.Key, go);
#endif
        }
    }

    [System.Diagnostics.Conditional("UNITY_ANDROID")]
    private void HideCodeInputMenuButtonOfAndroid(string key, GameObject go)
    {
        bool isEnabled = EnabledFeatures.Instance.IsFeatureEnabled("SerialCodeOfAndroid");
        SetEnableSerialCodeButton(key, go, isEnabled);
    }

    [System.Diagnostics.Conditional("UNITY_ANDROID")]
    private void HideInviteCodeInputMenuButtonOfAndroid(string key, GameObject go)
    {
        bool isEnabled = EnabledFeatures.Instance.IsFeatureEnabled("InviteCodeOfAndroid");
        SetEnableInviteCodeButton(key, go, isEnabled);
    }

    [System.Diagnostics.Conditional("UNITY_IPHONE")]
    private void HideCodeInputMenuButtonOfiOS(string key, GameObject go)
    {
        bool isEnabled = EnabledFeatures.Instance.IsFeatureEnabled("SerialCodeOfiOS");
        SetEnableSerialCodeButton(key, go, isEnabled);
    }

    [System.Diagnostics.Conditional("UNITY_IPHONE")]
    private void HideInviteCodeInputMenuButtonOfiOS(string key, GameObject go)
    {
        bool isEnabled = EnabledFeatures.Instance.IsFeatureEnabled("InviteCodeOfiOS");
        SetEnableInviteCodeButton(key, go, isEnabled);
    }

    private void SetEnableSerialCodeButton(string key, GameObject go, bool isEnabled)
    {
        switch(key)
        {
            case "Serial Code":
		case "Watch Word Code":
                go.SetActive(isEnabled);
                break;
        }
    }

    private void SetEnableInviteCodeButton(string key, GameObject go, bool isEnabled)
    {
        switch(key)
        {
            case "Invite Code":
                go.SetActive(isEnabled);
                break;
        }
    }

    public void SetUpSubMenuInfo(HeaderUI headerUI)
    {
        this.headerUI = headerUI;
    }

    private void LoadNextScene(string nextScene)
    {
        switch(nextScene)
        {
            case "MainMenu":
                if(!SceneSelector.IsMainMenu())
                    SceneSelector.LoadMainMenu();
                break;

            case "ReplayCourseSelect":
                if(!SceneSelector.IsReplayHoleSetSelect())
                    SceneSelector.LoadReplayHoleSetSelect();
                break;

            case "CourseSelect":
                if(!SceneSelector.IsCourseSelect())
                    SceneSelector.LoadCourseSelect();
                break;

            case "Composition":
                if(!SceneSelector.IsComposition())
                    SceneSelector.LoadComposition();
                break;

            case "LockerRoom":
                if(!SceneSelector.IsLockerRoom())
                    SceneSelector.LoadLockerRoom();
                break;

            case "Gacha":
                if(!SceneSelector.IsGacha())
                    SceneSelector.LoadGacha((int)GachaManager.GachaMode.GACHA_TOP);
                break;

			case "Guild":
				if(! SceneSelector.IsGuild())
					SceneSelector.LoadGuild();
				break;

            case "Closet":
                if(!SceneSelector.IsCloset())
                    SceneSelector.LoadCloset();
                break;

            case "Presentbox":
                if(!SceneSelector.IsPresentBox())
                    SceneSelector.LoadPresentBox();
                break;

            case "ItemShop":
				if(!SceneSelector.IsItemShop())
					SceneSelector.LoadItemShop(ShopHUD.Mode.Inventory, null);
				break;

            case "CodeInput":
                if (!SceneSelector.IsCodeInput())
                    SceneSelector.LoadCodeInput();
                break;

            case "InviteCodeInput":
                CodeType? modeA = CodeInputHUD.Mode;
                if(modeA == CodeType.INVITE && modeA != null && SceneSelector.IsCodeInput())
                    break;
                
                CodeInputHUD.Mode = CodeType.INVITE;
                SceneSelector.LoadCodeInput();
                break;

            case "SerialCodeInput":
                CodeType? modeB = CodeInputHUD.Mode;
                if(modeB == CodeType.SERIAL && modeB != null && SceneSelector.IsCodeInput())
                    break;

				CodeInputHUD.Mode = CodeType.SERIAL;
				SceneSelector.LoadCodeInput();
				break;

		case "WatchWordCodeInput":
                CodeType? modeC = CodeInputHUD.Mode;
                if(modeC == CodeType.PASS && modeC != null && SceneSelector.IsCodeInput())
                    break;

				CodeInputHUD.Mode = CodeType.PASS;
				SceneSelector.LoadCodeInput();
				break;

            case "Config":
                if(!SceneSelector.IsConfig())
                    SceneSelector.LoadConfig();
				break;

			case "Ranking":
			if(!SceneSelector.IsRanking())
				SceneSelector.LoadRanking();
			break;

			case "AvatarCustomize":
			if(!SceneSelector.IsAvatarCustomize())
				SceneSelector.LoadAvatarCustomize();
			break;

			case "TradeShop":
			if(!SceneSelector.IsTradeShop())
				SceneSelector.LoadTradeShop();
			break;

			case "Trial":
			if(!SceneSelector.IsTrial())
				SceneSelector.LoadTrial();
			break;

            default:
                Debug.Log("Undefined Scene: " + nextScene);
                break;
        }
    }

    private void LoadDialog(string dialog)
    {
        switch(dialog)
        {
            case "Profile":
                //プロフィールはシーン遷移のないページなので、状態を戻す必要はない
                ProfileHUDManager.ShowPanel();
                if(headerUI != null)
                    headerUI.ChangeReturnButtonSprite();
                break;
            case "Contact":
                ContactHUDManager.ShowPanel();
                break;
            case "CpInfo":
                CpInfoHUDManager.ShowPanel();
                break;
            case "SmartictLogin":
                NoticeWebPanel.OpenSmartictRegisterDialog();
                break;
            case "CpCharge":
                new GameObject().AddComponent<TapToCpShop>().OnClick();
                break;

            default:
                Debug.Log("Undefined Dialog: " + dialog);
                break;
        }
    }

    private void LoadWebpage(string param)
    {
        #if UNITY_EDITOR
        Debug.Log(UrlManager.GetWebViewUrl(param));
        #endif

        UIAnchor ui = GetComponent<UIAnchor>();
        Camera uiCamera = ui.uiCamera;

        GameObject panelObj = UIBehaviour.LoadChildUIFromPrefab(
            uiCamera.transform, noticeWebPanelPrefab
            );

        NoticeWebPanel panel = panelObj.GetComponent<NoticeWebPanel>();
        panel.SetupWebView(uiCamera, false);
        panel.LoadURL(UrlManager.GetWebViewUrl(param));
    }

    public void OnClickShotcutButton(GameObject sender)
    {
        if (headerUI != null)
        {
            // ヘッダーUI周りの状態を戻す
            gameObject.SetActive(false);
            headerUI.SetSubMenuIcon();
            headerUI.ChangeReturnButtonSprite();
        }

        GoogleAnalytics.Instance.TrackEvent("Menu", "SubMenuButton", sender.name, 0);

        string dest;
        if(senderToProcDict.TryGetValue(sender.name, out dest))
        {
            string proc, value;
            SplitToProcAndValue(dest, out proc, out value);

            switch(proc)
            {
                case "scene":
                    LoadNextScene(value);
                    break;

                case "dialog":
                    LoadDialog(value);
                    break;

                case "webpage":
                    LoadWebpage(value);
                    break;

                case "browser":
                    Application.OpenURL(UrlManager.GetWebViewUrl(value));
                    break;

                default:
                    Debug.LogWarning("OnClickShotcutButton: " + sender + " proc:" + proc + " value:" + value);
                    break;
            }
        }
    }
}
