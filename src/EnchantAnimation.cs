/*
 * Plays the enchant result presentation. SetParam fills in the result, base and material icons and
 * the final parameter text. An animation event receiver then drives the sequence through its
 * callbacks. The start event feeds the stored value text into the number animation and starts the
 * random icon cycling, and the stop-icon event halts the icon. The finish and skip events are
 * forwarded to the public onEffectPlayFinish and onSkipPoint actions, so SetParam has to run
 * before the start event for the item's value to be the text that rolls.
 */
using Solleren.Eagle.Network;
using System;
using UnityEngine;

public class EnchantAnimation : MonoBehaviour
{
    [SerializeField]
    private UITexture animMaterialIcon;
    [SerializeField]
    private UISprite animMaterialIconBg;
    [SerializeField]
    private UITexture animBaseIcon;
    [SerializeField]
    private UISprite animBaseIconBg;
    [SerializeField]
    private UISprite animRandomChangeIcon;
    [SerializeField]
    private UILabel animRandomNumberText;
    [SerializeField]
    private UITexture itemIcon;
    [SerializeField]
    private UISprite itemIconBg;
    [SerializeField]
    private UISprite enchantIcon;
    [SerializeField]
    private UILabel enchantName;
    [SerializeField]
    private UILabel enchantValue;
    [SerializeField]
    private EnchantAnimationEventReciever animationEventReciever;
    [SerializeField]
    private NumberAnimation paramNumberAnimation;
    [SerializeField]
    private RandomIcon randomIcon;
    [SerializeField]
    private Composition2BasePanel compositionBasePanel;
    /// <summary>
    /// Invoked when the receiver reports the end of the animation; when left null the notification
    /// is simply skipped.
    /// </summary>
    public Action onEffectPlayFinish;
    public Action onSkipPoint;

    /// <summary>
    /// Text handed to the number animation at the start event; SetParam overwrites it with the
    /// item's enchant parameter as a string.
    /// </summary>
    private string paramText = "9999";

    public void Awake()
    {
        this.animationEventReciever.onStartRandomAnimation += this.OnStartRandomAnimation;
        this.animationEventReciever.onStopIconAnimation += this.OnStopIconAnimation;
        this.animationEventReciever.onFinishAnimation += this.OnEnchantEffectEnd;
        this.animationEventReciever.onSkipPoint += this.OnSkipPoint;
        // Kept disabled until the start event, so the number does not roll before the animation
        // reaches that point.
        this.paramNumberAnimation.enabled = false;
        this.paramNumberAnimation.Digit = 4;
    }

    public void SetParam(EnchantCompositonResultInfo info)
    {
        ImageLoader.LoadItemIcon(info.item.GetItemData().iconPath, this.itemIcon);
        this.itemIconBg.spriteName = info.item.GetIconBackgroundSpriteName();
        this.animBaseIconBg.spriteName = info.baseItem.characterItem.GetIconBackgroundSpriteName();
        ImageLoader.LoadItemIcon(info.baseItem.itemMaster.iconPath, this.animBaseIcon);
        this.animMaterialIconBg.spriteName = info.materialItem.characterItem.GetIconBackgroundSpriteName();
        ImageLoader.LoadItemIcon(info.materialItem.itemMaster.iconPath, this.animMaterialIcon);
        this.paramText = info.item.GetEnchantParam().ToString();
        this.paramNumberAnimation.StopFirst = 1f;
        // Divides 0.3 seconds by the number of digits, so a value of "125" gives an interval of
        // 0.1 seconds.
        this.paramNumberAnimation.StopInterval = 0.3f / this.paramText.Length;
        CompositionItem baseItem = new CompositionItem(info.baseItem.characterItem, info.baseItem.itemMaster);
        this.compositionBasePanel.SetBaseItem(baseItem);
        this.enchantIcon.spriteName = info.item.GetEnchantParamIconName();
        this.enchantName.text = info.item.GetEnchantParamName();
        this.enchantValue.text = info.item.GetEnchantParam().ToString();
        // Parameter types count from 1 while the icon name list counts from 0, so type 1 ends on
        // the first sprite name.
        this.randomIcon.LastIndex = info.item.GetEnchantParamType() - 1;
    }

    private void OnStartRandomAnimation()
    {
        this.paramNumberAnimation.text = this.paramText;
        this.paramNumberAnimation.enabled = true;
        this.randomIcon.StartAnimation();
    }

    private void OnStopRandomAnimation()
    {
        this.paramNumberAnimation.enabled = false;
    }

    private void OnStopIconAnimation()
    {
        this.randomIcon.StopAnimation();
    }

    private void OnEnchantEffectEnd()
    {
        if (this.onEffectPlayFinish != null)
        {
            this.onEffectPlayFinish();
        }
    }

    public void OnSkipPoint()
    {
        if (this.onSkipPoint != null)
        {
            this.onSkipPoint();
        }
    }
}
