/*
 * Builds an NPC dialog from one NPC_WINDOW_DATA row. Open instantiates the window prefab under a
 * parent, stores the object that receives button messages and starts Create, which picks the
 * layout child by position type, loads the atlas, sizes the window, adds each listed component to
 * a UITable, then routes button messages to the receiver. A loading indicator appears if building
 * lasts over half a second and is hidden when done or destroyed. ReplaceKeyword edits labels
 * already built and records the pair so labels built later get it too.
 */
using Eagle;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class NPCWindow : MonoBehaviour
{
    private const string basePath = "UIs/NPCWindow/";
    private const float npcNameOffset = 20f;
    private const float windowMargin = 80f;

    [SerializeField]
    UIAtlas refAtlas;
    Transform dialogRoot;
    [SerializeField]
    Transform backButtonRoot;
    Transform windowBg;
    GameObject eventReceiver;

    bool loadingIndicator;

    /// <summary>
    /// Maps a component type to its prefab; the six text types share one prefab and differ only in
    /// how SetComponentValue reads the value and scales the label. Types missing here are skipped
    /// with a warning.
    /// </summary>
    readonly Dictionary<string, string> componentPath = new Dictionary<string, string>()
    {
        { "Text", basePath + "Components/Text" },
        { "BigText", basePath + "Components/Text" },
        { "SmallText", basePath + "Components/Text" },
        { "RawText", basePath + "Components/Text" },
        { "BigRawText", basePath + "Components/Text" },
        { "SmallRawText", basePath + "Components/Text" },
        { "Image", basePath + "Components/Image" },
        { "Image2x", basePath + "Components/Image2x" },
        { "Image3x", basePath + "Components/Image3x" },
        { "OkButton", basePath + "Components/Button Set1" },
        { "YesNoButton", basePath + "Components/Button Set2" },
        { "EnqueteButton", basePath + "Components/Button Set3" },
        { "ReviewButton", basePath + "Components/Button Set Review" }
    };

    // 単語置換用
    Dictionary<string, string> replaceMessage = new Dictionary<string, string>();

    // ウィンドウを開く
    public static NPCWindow Open(int id, GameObject eventReceiver)
    {
        return Open(id, Eagle.UI.UIBehaviour.Find2DUiCamera(), eventReceiver);
    }

    public static NPCWindow Open(int id, Transform parent, GameObject eventReceiver)
    {
        var data = MasterDataManager.Instance.Get<NPCWindowTable>().Get(id);
        return Open(data, parent, eventReceiver);
    }

    public static NPCWindow Open(NPC_WINDOW_DATA data, Transform parent, GameObject eventReceiver)
    {
        var dialogObj = Instantiate(Resources.Load("UIs/NPCWindow/NPCWindow")) as GameObject;
        dialogObj.transform.SetParentInitialize(parent);
        var dialog = dialogObj.GetComponent<NPCWindow>();
        dialog.eventReceiver = eventReceiver;
        // Returns before the content exists; Create assigns dialogRoot before its first yield, so
        // ReplaceKeyword works as soon as Open returns.
        dialog.CreateAsync(data);

        return dialog;
    }

    public void CreateAsync(NPC_WINDOW_DATA data)
    {
        StartCoroutine(Create(data));
    }

    void OnDestroy() {
        // Covers destruction mid-build, when Create never reaches its own Hide.
        if (loadingIndicator) {
            LoadingIndicator.Hide();
        }
    }

    IEnumerator Create(NPC_WINDOW_DATA data)
    {
        // Set before the delayed show starts, so a build finishing within half a second clears it
        // and the indicator never appears.
        loadingIndicator = true;
        LoadingIndicator.Create(string.Empty);
        StartCoroutine(ShowLoadingIndicator());

        // Looked up by name as "Dialog " plus the position type, so each position type needs a
        // matching child in the prefab.
        dialogRoot = this.transform.FindChild("Dialog " + data.positionType);

        //アニメーションが無効にならないように
        var originalPosition = dialogRoot.transform.localPosition;
        dialogRoot.transform.localPosition = new Vector3(9999.9f, 9999.9f, 9999.9f);

        SetBackground(data.grayOut);
        // GetComponentInChildren, used by SetWindowHeight and LoadComponents, skips inactive
        // objects by default, so the root is reactivated before those run.
        dialogRoot.gameObject.SetActive(false);

        yield return StartCoroutine(LoadAtlasFromResource(data.atlasName));

        dialogRoot.gameObject.SetActive(true);

        SetWindowHeight(data);

        AdjustNpcImage(data);

        yield return StartCoroutine(LoadComponents(data));


        SetButtonEventReceiver();
        
        var components = data.GetComponentList();
        var includeButton = false;
        foreach (var component in components) {
            // Any type containing Button, such as OkButton or YesNoButton, clears the background
            // tap target, so background taps no longer message the receiver.
            if (component.type.Contains("Button")) {
                includeButton = true;
            }
        }
        SetBackgroundEventReceiver(!includeButton);

        LoadingIndicator.Hide();
        loadingIndicator = false;

        //再度有効化させることでアニメーションが動くように
        dialogRoot.gameObject.SetActive(false);
        dialogRoot.transform.localPosition = originalPosition;
        dialogRoot.gameObject.SetActive(true);
    }

    IEnumerator ShowLoadingIndicator() {
        yield return new WaitForSeconds(0.5f);
        if (loadingIndicator) {
            LoadingIndicator.Show();
        }
    }

    // ウィンドウを閉じる
    public void Close()
    {
        NGUITools.Destroy(gameObject);
    }

    // 戻るボタンの有効無効を切り替える
    public void SetBackButtonEnable(bool enable)
    {
        backButtonRoot.GetComponentInChildren<Collider>().enabled = enable;
    }

    void SetBackground(bool grayOut)
    {
        Transform background = dialogRoot.FindChild("../Top Left Anchor/Panel/Sprite");
        if (background == null)
        {
            Debug.LogWarning("[NPC Window] Background not found");
            return;
        }

        background.gameObject.SetActive(grayOut);
    }

    void SetWindowHeight(NPC_WINDOW_DATA data)
    {
        windowBg = dialogRoot.FindChild("Panel/Window");
        if (windowBg == null)
        {
            Debug.LogWarning("[NPC Window] Window not found");
            return;
        }

        var scale = windowBg.localScale;

        // The data height becomes the Y scale, e.g. a windowHeight of 300 gives scale.y 300, puts
        // the NPC name at 320 and, in Top layouts, raises the table by 300.
        scale.y = data.windowHeight;
        windowBg.localScale = scale;

        if (data.positionType.EndsWith("Top"))
        {
            var table = dialogRoot.GetComponentInChildren<UITable>();

            var position = table.transform.localPosition;
            position.y += data.windowHeight;
            table.transform.localPosition = position;
        }
    }

    // NPCの画像調整
    void AdjustNpcImage(NPC_WINDOW_DATA data)
    {
        // NPC名の位置調整
        var npcName = dialogRoot.FindChild("Panel/NPC Name");
        if (npcName != null)
        {
            var position = npcName.localPosition;
            // Reads windowBg, so SetWindowHeight must have run first.
            position.y = windowBg.localScale.y + npcNameOffset;
            npcName.localPosition = position;
        }

        // NPCセットの切り替え
        var npcImage = dialogRoot.FindChild("Panel/NPC Image");
        var imageName = data.npcImageType;
        if (!string.IsNullOrEmpty(imageName) && npcImage != null)
        {
            foreach (Transform child in npcImage)
            {
                // Only the child whose name equals the image type stays active; an empty type
                // leaves the prefab's choice unchanged.
                child.gameObject.SetActive(child.name == imageName);
            }
        }

    }

    // NGUI Atlas
    IEnumerator LoadAtlasFromResource(string name)
    {
        // A resource is used when present; otherwise the atlas is fetched under Images/ and the
        // coroutine polls each frame until the callback clears the flag.
        var obj = Resources.Load(name) as GameObject;
        if (obj == null)
        {
            bool atlasLoading = true;

            AssetLoader.LoadAsync(string.Format("Images/{0}",
                name
            ),
            AssetKind.Images,
            (load) =>
            {
                // Cleared first, so a failed load, which throws below, leaves the coroutine no
                // longer waiting.
                atlasLoading = false;
                var asset = load.GetMainAsset() as GameObject;

                if (!string.IsNullOrEmpty(load.ErrorMsg) || asset == null)
                {
                    throw new System.Exception("[ASSET BUNDLE] Load AssetBundle failed. " + load.AssetPath);
                }

                refAtlas.replacement = asset.GetComponent<UIAtlas>();
            });

            while (atlasLoading)
            {
                yield return null;
            }
            yield break;
        }
        refAtlas.replacement = obj.GetComponent<UIAtlas>();
    }

    // 構成要素の作成
    IEnumerator LoadComponents(NPC_WINDOW_DATA data)
    {
        var table = dialogRoot.GetComponentInChildren<UITable>();
        var components = data.GetComponentList();

        if (!data.positionType.EndsWith("Top"))
        {
            // Non-Top layouts reverse the list, so for components A, B, C the children become 00C,
            // 01B and 02A.
            components.Reverse();
        }

        for (int i = 0; i < components.Count; ++i)
        {
            yield return StartCoroutine(AddComponent(table, components[i], i));
        }

        table.repositionNow = true;
        StartCoroutine(SetTextAlignLeft(table));
    }

    /// <summary>
    /// The two-digit index prefix on the name keeps the table's name-sorted order equal to the
    /// component order.
    /// </summary>
    IEnumerator AddComponent (UITable table, NPC_WINDOW_DATA.WindowConponent component, int index) {
        if (!componentPath.ContainsKey(component.type))
        {
            Debug.LogWarning("[NPC Window] Component type " + component.type + " not found");
            yield break;
        }

        var componentObject = Resources.Load(componentPath[component.type]) as GameObject;
        var child = NGUITools.AddChild(table.gameObject, componentObject);
        var childPanel = child.GetComponent<UIPanel>();

        if (childPanel)
        {
            Destroy(childPanel);
        }

        // 値を設定
        if (!string.IsNullOrEmpty(component.value))
        {
            yield return StartCoroutine(SetComponentValue(child, component.type, component.value));
        }

        SetReferenceAtlas(child);

        // Renamed last; index 3 on a child named Text gives 03Text, and two digits keep name order
        // equal to index order for indices 0 to 99.
        child.name = index.ToString("D2") + child.name;
    }

    IEnumerator SetComponentValue(GameObject child, string type, string value)
    {
        UILabel label = child.GetComponent<UILabel>();
        if (label != null)
        {
            // Wraps at the window width less windowMargin, e.g. an X scale of 600 wraps at 520.
            label.lineWidth = (int)(windowBg.localScale.x - windowMargin);
            string labelText = string.Empty;

            // RawText types show the value as written; the others treat it as a TextManager key.
            if (type.EndsWith("RawText"))
            {
                labelText = value;
            }
            else
            {
                labelText = TextManager.GetString(value);
            }

            // 単語置換
            foreach (var kvp in replaceMessage)
            {
                // Applies pairs recorded before this label existed.
                labelText = labelText.Replace(kvp.Key, kvp.Value);
            }

            label.text = labelText;
            label.MakePixelPerfect();

            // Big and Small prefixes override the scale after MakePixelPerfect, e.g. BigRawText
            // gets 50 and SmallText 20.
            if (type.StartsWith("Big")) label.transform.localScale = new Vector3(50, 50, 0);
            if (type.StartsWith("Small")) label.transform.localScale = new Vector3(20, 20, 0);
        }

        UITexture texture = child.GetComponentInChildren<UITexture>();
        if (texture != null)
        {
            var image = Resources.Load(value) as Texture;
            if (image == null)
            {
                bool imageLoading = true;

                AssetLoader.LoadAsync(
                    string.Format("Images/{0}", value),
                    AssetKind.Images,
                    (load) =>
                    {
                        // Cleared first, as for the atlas.
                        imageLoading = false;
                        Texture assetImage = load.GetMainAsset() as Texture;

                        if(!string.IsNullOrEmpty(load.ErrorMsg) || assetImage == null)
                        {
                            throw new System.Exception("[ASSET BUNDLE] Load AssetBundle failed. " + load.AssetPath);
                        }

                        texture.mainTexture = assetImage;
                        texture.MakePixelPerfect();
                    }
                );

                while (imageLoading)
                {
                    yield return null;
                }
                yield break;
            }

            texture.mainTexture = image;
            texture.MakePixelPerfect();
        }

        if (type == "OkButton" && !string.IsNullOrEmpty(value))
        {
            foreach (var buttonLabel in child.GetComponentsInChildren<UILabel>())
            {
                if (buttonLabel.text == "OK") buttonLabel.text = value;
            }
        }

        if (type == "YesNoButton" && !string.IsNullOrEmpty(value))
        {
            // The value is split on '/', e.g. "Accept/Decline" puts Accept on the label holding
            // the default yes text and Decline on the one holding the default no text.
            var elements = value.Split('/');
            foreach (var buttonLabel in child.GetComponentsInChildren<UILabel>())
            {
                if (buttonLabel.text == "はい") buttonLabel.text = elements[0];
                if (buttonLabel.text == "いいえ") buttonLabel.text = elements[1];
            }
        }
    }

    void SetReferenceAtlas(GameObject child)
    {
        foreach (var sprite in child.GetComponentsInChildren<UISprite>())
        {
            sprite.atlas = refAtlas;
        }
    }

    void SetButtonEventReceiver()
    {
        foreach (var button in dialogRoot.GetComponentsInChildren<UIButtonMessage>())
        {
            button.target = eventReceiver;
        }
    }

    void SetBackgroundEventReceiver(bool enable)
    {
        UIButtonMessage backButton = backButtonRoot.GetComponentInChildren<UIButtonMessage>();
        if (enable)
        {
            backButton.target = eventReceiver;
        }
        else
        {
            backButton.target = null;
        }
    }

    IEnumerator SetTextAlignLeft(UITable table)
    {
        yield return new WaitForEndOfFrame();

        foreach (Transform child in table.children) {
            var label = child.GetComponent<UILabel>();
            if (label == null) continue;

            label.pivot = UIWidget.Pivot.Left;
        }
    }

    public void ReplaceKeyword(string key, string value)
    {
        // Rewrites labels already built, then records the pair; a repeated key keeps only its
        // latest value.
        UITable table = dialogRoot.GetComponentInChildren<UITable>();
        if (table != null)
        {
            foreach (var label in table.GetComponentsInChildren<UILabel>())
            {
                label.text = label.text.Replace(key, value);
            }
        }

        replaceMessage[key] = value;
    }

    public void OnAndroidBackButton(AndroidBackListener listener)
    {
        // Marks the back press handled and sends OnNoButtonClick to the receiver as if the back
        // button were tapped; a receiver without that method is ignored.
        listener.EventReceived = true;

        if(eventReceiver != null)
        {
            eventReceiver.SendMessage("OnNoButtonClick", backButtonRoot.gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}
