/*
 * Drives the side panel used during enchant selection, which shows either a description block or
 * an item's existing enchant parameter, along with possible ranges for each parameter and a gold
 * amount. SetState picks which block is active, and the None state also wipes every label. Show
 * and Hide play the alpha and position tweens forward or in reverse at their configured speed.
 * ShowNow and HideNow set both durations to zero so the panel jumps straight to the end state.
 */
using Solleren.Eagle.Network;
using UnityEngine;

public class EnchantParameterPanel : MonoBehaviour
{
    public enum ePARAMETERSTATE : byte
    {
        None,
        ParamDescription,
        ParamExist
    }

    [SerializeField]
    private TweenAlpha tweenAlpha;
    [SerializeField]
    private TweenPosition tweenPosition;
    [SerializeField]
    private int panelClosePositionX = -300;
    [SerializeField]
    private GameObject parameterDescription;
    [SerializeField]
    private UILabel parameterDescriptionLabel;
    [SerializeField]
    private GameObject existingParameter;
    [SerializeField]
    private UILabel existingParameterNameLabel;
    [SerializeField]
    private UISprite existingParameterIcon;
    [SerializeField]
    private UILabel existingParameterLabel;
    [SerializeField]
    private UILabel paramLabelSkillPower;
    [SerializeField]
    private UILabel paramLabelPower;
    [SerializeField]
    private UILabel paramLabelControl;
    [SerializeField]
    private UILabel paramLabelSpin;
    [SerializeField]
    private UILabel paramLabelStability;
    [SerializeField]
    private UILabel goldLabel;

    private EnchantParameterPanel.ePARAMETERSTATE currentState;
    /// <summary>
    /// Tween durations as set in the editor, read in Awake before ShowNow or HideNow can overwrite
    /// them with zero.
    /// </summary>
    private float positionDurationChache;
    private float alphaDurationChache;

    private void Awake()
    {
        this.positionDurationChache = this.tweenPosition.duration;
        this.alphaDurationChache = this.tweenAlpha.duration;
    }

    private void Start()
    {
        // Starting in None shows the description block and leaves every value label empty.
        this.SetState(EnchantParameterPanel.ePARAMETERSTATE.None);
    }

    public void SetState(EnchantParameterPanel.ePARAMETERSTATE state)
    {
        if (state == EnchantParameterPanel.ePARAMETERSTATE.ParamDescription)
        {
            this.SetParamDescriptionVisible(true);
            this.SetExistParamPanelVisible(false);
        }
        else if (state == EnchantParameterPanel.ePARAMETERSTATE.ParamExist)
        {
            this.SetParamDescriptionVisible(false);
            this.SetExistParamPanelVisible(true);
        }
        else if (state == EnchantParameterPanel.ePARAMETERSTATE.None)
        {
            // None shows the same blocks as ParamDescription, but it also clears the
            // existing-parameter fields and all range and gold labels.
            this.SetParamDescriptionVisible(true);
            this.SetExistParamPanelVisible(false);
            this.ClearExistParamPanelValues();
            this.ClearParamAndGoldLabels();
        }
    }

    public void SetSkillPowerRange(int _from, int to)
    {
        this.SetRange(this.paramLabelSkillPower, _from, to);
    }

    public void SetPowerRange(int _from, int to)
    {
        this.SetRange(this.paramLabelPower, _from, to);
    }

    public void SetControlRange(int _from, int to)
    {
        this.SetRange(this.paramLabelControl, _from, to);
    }

    public void SetSpinRange(int _from, int to)
    {
        this.SetRange(this.paramLabelSpin, _from, to);
    }

    public void SetStabilityRange(int _from, int to)
    {
        this.SetRange(this.paramLabelStability, _from, to);
    }

    public void SetGold(int gold)
    {
        this.goldLabel.text = gold.ToString();
    }

    private void SetRange(UILabel label, int _from, int to)
    {
        // Writes a plus sign and a tilde around the bounds, so 3 and 8 give "+3~8"; the order of
        // the bounds is not checked.
        label.text = string.Format("+{0}~{1}", _from, to);
    }

    private void SetParamDescriptionVisible(bool visible)
    {
        this.parameterDescription.SetActive(visible);
    }

    public void SetExistParamPanelValues(CharacterItemInfo item)
    {
        // Only fills the existing-parameter block; making it visible is done by SetState with
        // ParamExist.
        this.existingParameterNameLabel.text = item.GetEnchantParamName();
        this.existingParameterIcon.spriteName = item.GetEnchantParamIconName();
        this.existingParameterLabel.text = item.GetEnchantParam().ToString();
    }

    private void ClearExistParamPanelValues()
    {
        this.existingParameterNameLabel.text = string.Empty;
        this.existingParameterIcon.spriteName = string.Empty;
        this.existingParameterLabel.text = string.Empty;
    }

    public void ClearParamAndGoldLabels()
    {
        this.paramLabelSkillPower.text = string.Empty;
        this.paramLabelPower.text = string.Empty;
        this.paramLabelControl.text = string.Empty;
        this.paramLabelSpin.text = string.Empty;
        this.paramLabelStability.text = string.Empty;
        this.goldLabel.text = string.Empty;
    }

    private void SetExistParamPanelVisible(bool visible)
    {
        this.existingParameter.SetActive(visible);
    }

    public void Show()
    {
        // Restores the cached duration because an earlier ShowNow or HideNow may have left it at
        // zero.
        this.tweenAlpha.duration = this.alphaDurationChache;
        this.tweenAlpha.Play(true);
        this.tweenPosition.duration = this.positionDurationChache;
        this.tweenPosition.Play(true);
    }

    public void Hide()
    {
        this.tweenAlpha.duration = this.alphaDurationChache;
        // Playing with false runs both tweens backward toward their start values.
        this.tweenAlpha.Play(false);
        this.tweenPosition.duration = this.positionDurationChache;
        this.tweenPosition.Play(false);
    }

    public void HideNow()
    {
        // A zero duration makes the reverse play finish at once, so the panel is hidden without a
        // visible transition.
        this.tweenAlpha.duration = 0f;
        this.tweenAlpha.Play(false);
        this.tweenPosition.duration = 0f;
        this.tweenPosition.Play(false);
    }

    public void ShowNow()
    {
        // Same zero-duration jump as HideNow, but played forward.
        this.tweenAlpha.duration = 0f;
        this.tweenAlpha.Play(true);
        this.tweenPosition.duration = 0f;
        this.tweenPosition.Play(true);
    }
}
