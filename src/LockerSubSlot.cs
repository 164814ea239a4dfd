/*
 * Draws one sub-slot: a level label, a background and a text sprite around an item card cloned
 * from a prefab in Awake. SetBg styles the slot as open or locked by comparing the player's level
 * with the slot's opening level. SetItem places an item, and SetDisable hides the slot.
 */
using UnityEngine;
using Solleren.Eagle.Network;

public class LockerSubSlot:Eagle.UI.UIBehaviour
{
	[SerializeField]
	private GameObject itemCardPrefab;

	[SerializeField]
	private UILabel lvLabel;
	
	[SerializeField]
	private UISprite bgSpr;
	[SerializeField]
	private UISprite textSpr;

	private SelectableItemCard itemCard;

	static readonly Color bgOkColor = new Color (211f / 255f, 193f / 255f, 172f / 255f);
	static readonly Color bgNgColor = new Color(152f/255f, 152f/255f, 152f/255f);

    static readonly Color openLvColor = new Color(68f/255f, 68f/255f, 68f/255f);

	void Awake()
	{
        itemCard = NGUITools.AddChild(this.gameObject, this.itemCardPrefab).GetComponent<SelectableItemCard>();
	}
    
    public void SetBg(int level, int openedLevel, Solleren.Eagle.Network.ATTACH_POINT attachPoint)
	{
        lvLabel.gameObject.SetActive(true);
		bgSpr.gameObject.SetActive(true);
        textSpr.gameObject.SetActive(true);

		// A slot is open when level reaches openedLevel. At level 10, a slot opening at 10 is
		// open, while one opening at 12 shows 12 in the label with the grey text.
		if (level >= openedLevel)
		{
			this.lvLabel.text = string.Empty;
			this.bgSpr.color = bgOkColor;
            textSpr.alpha = 0f;
            
			// An equipped card covers the slot, so the background is hidden; empty open accessory
			// slots show the second text sprite instead.
			if (itemCard.ItemInfo != null
			    && itemCard.IsEquipped() == true)
			{
				this.bgSpr.alpha = 0f;
			}
			else
			{
                bgSpr.alpha = 1f;
                if(attachPoint == ATTACH_POINT.ACCESSORY) {
                    textSpr.alpha = 1f;
                    textSpr.spriteName = "Subslot text2";
                }
			}
		}
		else
		{
			this.lvLabel.text = openedLevel.ToString();
			this.bgSpr.color = bgNgColor;
			this.textSpr.alpha = 1.0f;
            this.textSpr.spriteName = "Subslot text1";
            textSpr.color = openLvColor;
		}
        textSpr.MakePixelPerfect();
	}

	public void SetDisable()
	{
        lvLabel.gameObject.SetActive(false);
		bgSpr.gameObject.SetActive(false);
        textSpr.gameObject.SetActive(false);

        lvLabel.text = string.Empty;
		bgSpr.color = bgNgColor;
		textSpr.alpha = 0f;
	}

	public void SetItem(CharacterItemInfo item)
	{
		this.itemCard.SetSelectableItemCard(item);

		// A null item shows the background again and hides the card.
		if (item != null)
		{
			this.bgSpr.alpha = 0f;
		}
		else
        {
            this.bgSpr.alpha = 1f;
		    this.itemCard.gameObject.SetActive(false);
		}
	}
}
