/*
 * Runs one selectable character button. A click reports its masterCharacterCode to
 * CharacterSelect. SetSelected scales the button to 1.2 and shows the pressed sprite in every
 * state when it is chosen, and restores scale 1 and the normal sprite otherwise.
 */
using UnityEngine;

public class CharacterSelectButton : MonoBehaviour
{
    [SerializeField]
    public int masterCharacterCode;
    [SerializeField]
    private CharacterSelect characterSelect;

    private UIImageButton button;
    private string offSpriteName = string.Empty;
    private string onSpriteName = string.Empty;

    private void Awake()
    {
        button = this.gameObject.GetComponent<UIImageButton>();
        // The original sprite names are captured here because SetSelected later overwrites them on
        // the button, so Awake must run before SetSelected.
        offSpriteName = button.normalSprite;
        onSpriteName = button.pressedSprite;
    }

    private void OnClick()
    {
        this.characterSelect.SetSelectedCharacter(masterCharacterCode);
    }

    public void SetSelected(bool selected)
    {
        var scale = selected
            ? 1.2f
            : 1f;
        this.gameObject.transform.localScale = new Vector3(scale, scale, scale);

        button.normalSprite = selected ? onSpriteName : offSpriteName;
        button.hoverSprite = selected ? onSpriteName : offSpriteName;
        button.pressedSprite = selected ? onSpriteName : offSpriteName;
        // The target sprite is set directly so the change shows at once, not only after the next
        // state change.
        button.target.spriteName = selected ? onSpriteName : offSpriteName;
    }
}
