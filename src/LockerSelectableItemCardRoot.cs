/*
 * Builds one page of eight item cards from a prefab in Awake and fills them in order. AddItemCard
 * activates and sets the first inactive card, and returns false when the page is full.
 * RemoveAllItemCard deactivates every card so the page can be refilled, and Start gives the first
 * card of the first page to the tutorial.
 */
using UnityEngine;
using Solleren.Eagle.Network;
using System.Collections.Generic;

public class LockerSelectableItemCardRoot : MonoBehaviour
{
    private const int maxCardCount = 8;

    [SerializeField]
    private GameObject itemCardPrefab;
    private List<SelectableItemCard> itemCards;

    private GameObject itemCard1ButtonParent = null;
    private GameObject itemCard1Button = null;

    void Awake()
    {
        this.itemCards = new List<SelectableItemCard>();
        for (int cardCount = 0; cardCount < maxCardCount; cardCount++)
        {
            var itemCard = NGUITools.AddChild(this.gameObject, this.itemCardPrefab);
            itemCard.GetComponent<EnableInCamera>().minX = 0;
            this.itemCards.Add(itemCard.GetComponent<SelectableItemCard>());
        }
    }

	void Start()
	{
		// Of the table's pages, the first holds the first card, at which the tutorial points.
		if (TutorialManager.Instance.Fsm != null && this.transform.parent.GetChild(0) == this.transform) {
			this.SetFsmVariables ();
		}
	}

	private void SetFsmVariables () {
		var globalVariables = TutorialManager.Instance.Fsm.FsmVariables;
		// The first card is forced active before its objects are handed to the tutorial state
		// machine under these two global variable names.
		this.itemCards [0].gameObject.GetComponent<EnableInCamera> ().ForceActive ();
		globalVariables.GetFsmGameObject ("itemCard1ButtonParent").Value = this.itemCards[0].gameObject;
		globalVariables.GetFsmGameObject ("itemCard1Button").Value = this.itemCards [0].CardButton;
	}

    public void RemoveAllItemCard()
    {
        foreach(SelectableItemCard itemCard in this.itemCards)
        {
            itemCard.gameObject.SetActive(false);
        }
    }

    public bool AddItemCard(CharacterItemInfo item)
    {
        foreach (SelectableItemCard itemCard in this.itemCards)
        {
            // Cards are checked in creation order, so the page fills front to back.
            if (itemCard.gameObject.activeInHierarchy == false)
            {
                itemCard.gameObject.SetActive(true);
                itemCard.SetSelectableItemCard(item);
                return true;
            }
        }
        return false;
    }
}
