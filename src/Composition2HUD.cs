/*
 * Runs the composition screen, switching between a top menu, a normal composition sub-UI and an
 * enchant sub-UI, and tracking which one is showing in currentState. Start loads the header and
 * chat, shows the top, and builds the normal sub-UI hidden in a coroutine; the enchant sub-UI is
 * built only on the first ShowEnchant. Each sub-UI reports back through events wired in its Setup
 * method, and those events drive the shared info panel, character panel, header and chat.
 * SetCharacterItemInfo must run before ShowNormal or ShowEnchant do anything. The "DisableEnchant"
 * feature flag greys the enchant button, hides its balloon and shows the preparation label.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using System;
using System.Collections;

using Solleren.UI.NGUIHelper;

using Solleren.Eagle.Network;
using Eagle;

public class Composition2HUD : Eagle.UI.UIBehaviour
{
    //アイテムの作成状態
    public enum eENCHANTSTATE : byte
    {
        None,			//１．何も作成していない
        Normal,			//２．通常合成
        Enchant,		//３．衣装の合成
    }

    /// <summary>
    /// Set only by ShowTop, ShowNormal and ShowEnchant; OnPressReturnButton and
    /// OnClickSelectableItemCard use it to decide which sub-UI receives input.
    /// </summary>
    private eENCHANTSTATE currentState;

    /// <summary>
    /// Both stay null until the creation coroutines assign them, so every show or hide call on them
    /// is null-checked first.
    /// </summary>
    CompositionNormal compositionNormal;
    CompositionEnchant compositionEnchant;

    [SerializeField]
    GameObject compositionNormalPrefab;
    [SerializeField]
    GameObject compositionEnchantPrefab;
    [SerializeField]
    GameObject compositionTopRoot;

    [SerializeField]
    Composition2CharacterPanel characterPanel;            // キャラクター切れ目
    [SerializeField]
    Composition2CharacterInfoPanel infoPanel;             // 「カードを選択して合成を開始してください」

    [SerializeField]
    GameObject enchantBalloon;
    [SerializeField]
    GameObject normalBalloon;

    [SerializeField]
    GameObject preparationLabel;

    GameObject header;
    HeaderUI headerUI;
    GameObject chat;
    GameObject screenTouchObject;
    GameObject screenTouchMessage;

    [SerializeField]
    GameObject ui2dCamera;
    [SerializeField]
    GameObject normalButton;
    [SerializeField]
    GameObject enchantButton;

    /// <summary>
    /// The first ShowTop plays the character panel's show animation; every later ShowTop shows it
    /// at once.
    /// </summary>
    bool isVisited = false;

    //--------------
    // Models.
    //--------------
    CompositionModel compositionModel = new CompositionModel();
    /// <summary>
    /// Both models get the same equipment list in SetCharacterItemInfo and are handed to the
    /// matching sub-UI in its Setup method.
    /// </summary>
    EnchantCompositonModel enchantCompositionModel = new EnchantCompositonModel();

    // 合成に使用できる素材の数を取得します
    public int MaterialCount
    {
        get
        {
            // Reads the count from the normal composition model only, so it reflects the last list
            // passed to SetCharacterItemInfo.
            return this.compositionModel.GetMaterialItemCount();
        }
    }

    /// <summary>
    /// A balloon stays visible while its persisted count is below the threshold. For example, a
    /// normal count of 2 shows the normal balloon and 3 hides it; the enchant balloon shows only
    /// while its count is 0.
    /// </summary>
    const int enchantBalloonAlertThreshold = 1;
    const int normalBalloonAlertThreshold = 3;

    /// <summary>
    /// Holds only equipment, filtered in SetCharacterItemInfo; while it is null, ShowNormal and
    /// ShowEnchant return without changing state.
    /// </summary>
    List<CharacterItemInfo> itemList = null;

    void Awake()
    {
        // Attaches the tutorial cover under ui2dCamera before Start runs, so it is in place before
        // any tutorial event is sent.
        TutorialManager.Instance.SetUpTutorial(null);
        TutorialManager.Instance.AttachCover(this.ui2dCamera.transform);
    }

    void Start()
    {
        UICamera uiCamera = this.GetComponentInChildren<UICamera>();

        // The header must be loaded before SetFsmVariables below, because that method reads
        // headerUI.menuButton.
        this.header = this.LoadChildUI(uiCamera.transform, "UIs/HeaderUI/Header UI");
        this.headerUI = this.header.GetComponent<HeaderUI>();
        this.chat = this.LoadChildUI(uiCamera.transform, GuildChatUI.chatUIPath);

        // Hiding the character panel at once here lets the first ShowTop animate it in from a
        // hidden state.
        this.characterPanel.HideNow();

        // FSM variables are bound only while a tutorial FSM exists, and before the "COMPOSITION
        // TOP" event is sent so the FSM can already use them.
        if (TutorialManager.Instance.Fsm != null)
        {
        	this.SetFsmVariables();
        }

        TutorialManager.Instance.SendEvent(
            "COMPOSITION TOP", false);

        this.ShowTop();

        // The normal sub-UI is built in the background; until the coroutine assigns
        // compositionNormal, ShowNormal returns without doing anything.
        this.StartCoroutine(this.CreateHideNormalUI());

        if (EnabledFeatures.Instance.IsFeatureEnabled("DisableEnchant")) {
            this.DisableButton(enchantButton);
        }
    }

    IEnumerator CreateHideNormalUI()
    {
        // Creates the normal sub-UI, wires its events one frame later, hides it, and then moves it
        // to the camera's local origin.
        GameObject childObject = this.InstantiatePrefab(this.compositionNormalPrefab);
        this.compositionNormal = childObject.GetComponent<CompositionNormal>();

        // 【重要】Next Frameで動かないとNGUIのイベント通知が無効になります
        //         ※時間のかかるInstantiateの合間にPointerが動いた場合
        yield return new WaitForEndOfFrame();

        this.SetupCompositionNormal();

        this.compositionNormal.Hide();

        // アクティブ判定にInactiveを使っているので早めの段階で非表示にしておいて大丈夫
        childObject.transform.localPosition = Vector3.zero;
    }

    IEnumerator CreateShowEnchantUI()
    {
        // Assigns compositionEnchant before the yield, so a second ShowEnchant during that frame
        // calls Show instead of starting another coroutine.
        GameObject childObject = this.InstantiatePrefab(this.compositionEnchantPrefab);
        this.compositionEnchant = childObject.GetComponent<CompositionEnchant>();

        // 【重要】Next Frameで動かないとNGUIのイベント通知が無効になります
        //         ※時間のかかるInstantiateの合間にPointerが動いた場合
        yield return new WaitForEndOfFrame();

        this.SetupCompositionEnchant();

        this.compositionEnchant.Show();

        // アクティブ判定にInactiveを使っているので早めの段階で非表示にしておいて大丈夫
        childObject.transform.localPosition = Vector3.zero;
    }

    void SetupCompositionNormal()
    {
        // Each creation coroutine runs this once for its instance, so every handler is added only
        // once.
        this.compositionNormal.onShowInfoMessage += this.OnShowInfoMessage;
        this.compositionNormal.onHideInfoMessage += this.OnHideInfoMessage;

        this.compositionNormal.onShowCharacter += this.OnShowCharacter;
        this.compositionNormal.onHideCharacter += this.OnHideCharacter;

        // Closing the normal sub-UI's dialog switches straight to the enchant sub-UI, which is
        // still subject to ShowEnchant's item-list and feature-flag checks.
        this.compositionNormal.onCloseDialog += this.ShowEnchant;

        this.compositionNormal.Setup(
            this.compositionModel, this.header, this.chat);
    }

    void SetupCompositionEnchant()
    {
        this.compositionEnchant.onShowInfoMessage += this.OnShowInfoMessage;
        this.compositionEnchant.onHideInfoMessage += this.OnHideInfoMessage;

        this.compositionEnchant.onShowCharacter += this.OnShowCharacter;
        this.compositionEnchant.onHideCharacter += this.OnHideCharacter;

        // Only the enchant sub-UI can hide or show the header and chat, and only it can ask for a
        // header refresh after it consumes cost.
        this.compositionEnchant.onShowSharedUI += this.OnShowSharedUI;
        this.compositionEnchant.onHideSharedUI += this.OnHideSharedUI;

        this.compositionEnchant.onFinishConsumeCost += this.OnFinishConsumeCost;

        this.compositionEnchant.SetUp(this.enchantCompositionModel);
    }

    GameObject InstantiatePrefab(GameObject prefab)
    {
        // Instantiates at world position (0, 0, 600) and then parents to ui2dCamera; because
        // parenting keeps the world transform, localScale is reset to one afterwards.
        GameObject instance = Instantiate(
            prefab,
            new Vector3(0, 0, 600),
            this.ui2dCamera.transform.localRotation) as GameObject;

        instance.transform.parent = this.ui2dCamera.transform;

        instance.transform.localScale = Vector3.one;

        return instance;
    }

    public void OnEnchantButton()
    {
        {
            // 鍛えられる装備品は存在しない.
            if (!itemList.Any(item => item.IsEnchantableRarity()))
            {
                // No equipment has an enchantable rarity: alert 650 opens, and its Yes action
                // loads the gacha top scene.
                this.ShowAlertWindow(650, null, () => { SceneSelector.LoadGacha((int)GachaManager.GachaMode.GACHA_TOP); });
                return;
            }
            // Needs at least one item that is at max level, has an enchantable rarity and has an
            // enchantable attach point; otherwise alert 651 opens.
            if (!itemList.Any(item => item.IsMaxLevel() && item.IsEnchantableRarity() && item.IsEnchantableAttachPoint()))
            {
                this.ShowAlertWindow(651);
                return;
            }
        }

        // The explanation flag is saved before the window opens, so alert 652 appears only once
        // after the tutorial step; ShowEnchant then runs when that window closes.
        if (TutorialManager.Instance.IsTutorialAchieved(TutorialStepID.GuideToTheHole3)
            && PlayerPrefsManager.GetBool<PlayerPrefsManager.UserKey>(PlayerPrefsManager.UserKey.EnchantCompositionExplainFlag) == false)
        {
            PlayerPrefsManager.SetBool<PlayerPrefsManager.UserKey>(PlayerPrefsManager.UserKey.EnchantCompositionExplainFlag, true);
            this.ShowAlertWindow(652, () => ShowEnchant());
            return;
        }
        this.ShowEnchant();
    }

    private void ShowAlertWindow(int id, Action onClose = null, Action onYes = null)
    {
        // The character panel is hidden while the window is open. The caller's onClose is added
        // before the restore handler, so it runs first when the window closes.
        var window = CommonNPCWindow.Open(id);

        if (onClose != null) window.OnClose += onClose;
        if (onYes != null) window.OnYes += onYes;

        window.OnClose += () =>
        {
            this.characterPanel.gameObject.SetActive(true);
        };
        this.characterPanel.gameObject.SetActive(false);
    }

    //===================================================================================================================
    //===================================================================================================================
    // 表示の切り替え.
    //===================================================================================================================
    //===================================================================================================================

    public void ShowNormal()
    {
        // Requires both the item list and a finished normal sub-UI; a click before either is ready
        // is ignored.
        if (itemList == null || this.compositionNormal == null)
        {
            return;
        }

        this.currentState = eENCHANTSTATE.Normal;
        this.compositionTopRoot.SetActive(false);

        if (this.compositionEnchant != null)
        {
            this.compositionEnchant.Hide();
        }

        this.compositionNormal.Show();

        this.characterPanel.SetMessage(TextManager.GetString("COMPOSITION_CHARACTER_MESSAGE_NORMAL"));
    }

    public void ShowEnchant()
    {
        // With the feature flag on, this returns even when it is reached through the normal
        // sub-UI's onCloseDialog.
        if (itemList == null || EnabledFeatures.Instance.IsFeatureEnabled("DisableEnchant"))
        {
            return;
        }

        this.currentState = eENCHANTSTATE.Enchant;
        this.compositionTopRoot.SetActive(false);

        if (this.compositionNormal != null)
        {
            this.compositionNormal.Hide();
        }

        // The enchant sub-UI is created here on first use; its coroutine calls Show itself after
        // setup.
        if (this.compositionEnchant == null)
        {
            this.StartCoroutine(this.CreateShowEnchantUI());
        }
        else
        {
            this.compositionEnchant.Show();
        }

        this.characterPanel.SetMessage(TextManager.GetString("ENCHANT_CHARACTER_MESSAGE"));
    }

    //===============================================
    // 
	// Show top button and balloons.
	// 
    //===============================================

    public void ShowTop()
    {
        // Resets to the top: both sub-UIs and the info panel are hidden and the top root is shown.
        this.currentState = eENCHANTSTATE.None;
        this.compositionTopRoot.SetActive(true);

        if (this.compositionNormal != null)
        {
            this.compositionNormal.Hide();
        }

        if (this.compositionEnchant != null)
        {
            this.compositionEnchant.Hide();
        }

        this.infoPanel.Hide();

        this.characterPanel.SetMessage(TextManager.GetString("COMPOSITION_CHARACTER_MESSAGE_TOP"));

        if (!this.isVisited)
        {
            this.isVisited = true;

            this.characterPanel.Show();
        }
        else
        {
            this.characterPanel.ShowNow();
        }

        // Balloons and the preparation label are rechecked on every return to the top, because
        // counts and flags may have changed since.
        this.UpdateBallonsVisibility();

        this.UpdatePreparationLabel();
    }

    void UpdateBallonsVisibility()
    {
        if (PlayerPrefsManager.GetInt<PlayerPrefsManager.UserKey>(PlayerPrefsManager.UserKey.NormalCompositionCount) < normalBalloonAlertThreshold)
        {
            this.ShowNormalBallon();
        }
        else
        {
            this.HideNormalBallon();
        }

        // Reads the enchant count from player prefs; with a threshold of 1, the balloon shows
        // until the first recorded enchant.
        if (PlayerPrefsManager.GetInt<PlayerPrefsManager.UserKey>(PlayerPrefsManager.UserKey.EnchantCompositionCount) < enchantBalloonAlertThreshold)
        {
            this.ShowEnchantBallon();
        }
        else
        {
            this.HideEnchantBallon();
        }

        // The feature flag overrides the count check, so the enchant balloon stays hidden even
        // when the count is 0.
        if (EnabledFeatures.Instance.IsFeatureEnabled("DisableEnchant")) {
            this.HideEnchantBallon();
        }
    }

    void ShowNormalBallon()
    {
        this.normalBalloon.SetActive(true);
    }

    void ShowEnchantBallon()
    {
        this.enchantBalloon.SetActive(true);
    }

    void HideNormalBallon()
    {
        this.normalBalloon.SetActive(false);
    }

    void HideEnchantBallon()
    {
        this.enchantBalloon.SetActive(false);
    }

    void UpdatePreparationLabel() {
        // The label shows only while enchant is disabled, matching the greyed button set up in
        // Start.
        if (EnabledFeatures.Instance.IsFeatureEnabled("DisableEnchant")) {
            this.ShowPreparationLabel ();
        } else {
            this.HidePrerationLabel ();
        }
    }

    void ShowPreparationLabel() {
        this.preparationLabel.SetActive (true);
    }

    void HidePrerationLabel() {
        this.preparationLabel.SetActive (false);
    }

    public void OnPressReturnButton()
    {
        // Inside a sub-UI, that sub-UI handles the return and calls ShowTop when done; from the
        // top, the main menu scene loads instead.
        if (this.currentState == eENCHANTSTATE.Normal)
        {
            this.compositionNormal.OnPressReturnButton(this.ShowTop);
        } 
        else if (this.currentState == eENCHANTSTATE.Enchant)
        {
            this.compositionEnchant.OnPressReturnButton(this.ShowTop);
        }
        else 
        {
            SceneSelector.LoadMainMenu();
        }
    }

    void OnShowSharedUI()
    {
        // Header and chat are shown and hidden together, always as a pair.
        this.header.SetActive(true);
        this.chat.SetActive(true);
    }

    void OnHideSharedUI()
    {
        this.header.SetActive(false);
        this.chat.SetActive(false);
    }

    void OnFinishConsumeCost()
    {
        // Redraws the header after the enchant sub-UI reports that cost was consumed, so the
        // displayed values match.
        this.headerUI.Refresh();
    }

    void OnShowInfoMessage(string message)
    {
        this.infoPanel.SetMessage(message);
        this.infoPanel.Show();
    }

    void OnHideInfoMessage()
    {
        this.infoPanel.Hide();
    }

    void OnShowCharacter(bool animation)
    {
        // The flag chooses between the panel's animated Show and its immediate ShowNow;
        // OnHideCharacter below does the same for hiding.
        if (animation)
        {
            this.characterPanel.Show();
        }
        else
        {
            this.characterPanel.ShowNow();
        }
    }

    void OnHideCharacter(bool animation)
    {
        if (animation)
        {
            this.characterPanel.Hide();
        }
        else
        {
            this.characterPanel.HideNow();
        }
    }

    // チュートリアルからこのコンポーネントのFSM変数に値を設定します。
    void SetFsmVariables()
    {
        // The variable names must match the names declared in the tutorial FSM, including
        // "comopsition2HUD" spelled as it stands; headerUI must already be loaded.
        var fsmVariables = TutorialManager.Instance.Fsm.FsmVariables;

        BindFsmVariable(fsmVariables, "ui2dCamera", this.ui2dCamera);
        BindFsmVariable(fsmVariables, "normalButton", this.normalButton);
        BindFsmVariable(fsmVariables, "headerMenuHomeButton", this.headerUI.menuButton);

        fsmVariables.GetFsmObject("comopsition2HUD").Value = this;
    }

    static void BindFsmVariable(HutongGames.PlayMaker.FsmVariables fsmVar, string variableName, GameObject go)
    {
        // Writes the GameObject into the FSM GameObject variable with the given name.
        fsmVar.GetFsmGameObject(variableName).Value = go;
    }

    //===================================================================================================================
    //===================================================================================================================
    //===================================================================================================================
    //===================================================================================================================

    /// <summary>
    /// Composition側から合成で使用するキャラ一覧を受け取ります
    /// </summary>
    /// <param name="items">Items.</param>
    public void SetCharacterItemInfo(List<CharacterItemInfo> items)
    {
        // Keeps only items where IsEquipment is true; the same filtered list goes to both models
        // and to the checks in OnEnchantButton.
        itemList = items.FindAll(item => item.IsEquipment()); //装備品のみ

        this.compositionModel.SetCharacterItems(itemList);
        this.enchantCompositionModel.SetCharacterItems(itemList);
    }

    //===============================================
    // 
    // Select items from list.
    // 
    //===============================================

    public void OnClickSelectableItemCard(CharacterItemInfo characterItem)
    {
        // When the top menu is showing (state None), card clicks are ignored.
        if (this.currentState == eENCHANTSTATE.Normal)
        {
            this.compositionNormal.OnClickSelectableItemCard(characterItem);
        }
        else if (this.currentState == eENCHANTSTATE.Enchant)
        {
            this.compositionEnchant.OnClickSelectableItemCard(characterItem);
        }
    }

    public static string GetParamJapaneseName(string paramIconName)
    {
        // Any icon name not listed maps to an empty string.
        string name = string.Empty;

        switch (paramIconName)
        {
        case "Icon skill":
            name = TextManager.GetString("SKILL_POWER");
            break;
        case "Icon power":
            name = TextManager.GetString("POWER");
            break;
        case "Icon controle":
            name = TextManager.GetString("CONTROL");
            break;
        case "Icon spin":
            name = TextManager.GetString("SPIN");
            break;
        case "Icon stability":
            name = TextManager.GetString("STABILITY");
            break;
        }

        return name;
    }

    public void DbgCheckItemList()
    {
        string dbgstr = string.Empty;

        this.compositionModel.ItemList.ForEach(i => {
            // Builds one "Id/MasterItemCode" line per model item for the debug log.
            dbgstr += i.characterItem.Id.ToString() + "/" + i.characterItem.MasterItemCode.ToString() + "\n";
        });

        Debug.Log("ItemList:\n" + dbgstr);
    }

    private void DisableButton(GameObject button) {
        // Turning off the BoxCollider stops clicks on the given button. Each UISprite under
        // enchantButton except "Preparation" is then tinted gray, and its earlier alpha is written
        // back, since Color.gray is opaque.
        button.GetComponent<BoxCollider>().enabled = false;

        foreach(var sprite in enchantButton.GetComponentsInChildren<UISprite>()) {
            if (sprite.spriteName.Equals("Preparation")) {
                continue;
            }

            var alpha = sprite.color.a;
            sprite.color = Color.gray;
            sprite.alpha = alpha;
        }
    }
}
