/*
 * Holds one page of up to nine pooled item cards, created once in Awake from a prefab and then
 * reused. RemoveAllItemCard deactivates the cards, and AddItemCard activates the first inactive
 * one and fills it. usingCardCount tracks how many cards are in use, so the card table can check
 * IsFull before adding.
 */
using UnityEngine;
using System.Collections.Generic;
using Solleren.Eagle.Network;

public class Composition2ItemCardRoot : MonoBehaviour {

	const int maxCardCount = 9;

	/// <summary>
	/// Counts cards handed out since the last RemoveAllItemCard. IsFull compares it with
	/// maxCardCount.
	/// </summary>
	int usingCardCount;

	[SerializeField]
	GameObject itemCardPrefab;
	List<SelectableItemCard> itemCards; 
	
	public bool IsFull {
		get {
			return usingCardCount >= maxCardCount;
		}
	}
	
	void Awake ()
	{
		itemCards = new List<SelectableItemCard> ();
		
		for(int i=0; i<maxCardCount; i++)
		{
			GameObject itemCardObj = NGUITools.AddChild(gameObject, itemCardPrefab);
			itemCards.Add(itemCardObj.GetComponent<SelectableItemCard>());
		} 
	}

	GameObject itemCard1;
	GameObject itemCard3;
	GameObject itemCard4;

	/// <summary>
	/// During a tutorial, cards for the listed master item codes are forced active, and their
	/// buttons are stored in named state machine variables so tutorial steps can point at them.
	/// Cards with any other code are left alone.
	/// </summary>
	void SetFsmVariables (SelectableItemCard card)
	{
		HutongGames.PlayMaker.FsmVariables vars = TutorialManager.Instance.Fsm.FsmVariables;

		var itemMasterCode = card.ItemInfo.MasterItemCode;

		switch (itemMasterCode) {
		case 102002000:
		case 202002000:	// 肉球チップ
			card.gameObject.GetComponent<EnableInCamera>().ForceActive();
			vars.GetFsmGameObject ("itemCard1Button").Value = card.CardButton;
			break;
		case 104002000:
		case 204002000:  // 神秘法典
			card.gameObject.GetComponent<EnableInCamera>().ForceActive();
			vars.GetFsmGameObject ("itemCard3Button").Value = card.CardButton;
			break;
		case 105002000:
		case 205002000: // 牙型セラミックオブジェ
			card.gameObject.GetComponent<EnableInCamera>().ForceActive();
			vars.GetFsmGameObject ("itemCard4Button").Value = card.CardButton;
			break;
		}
	}


	public void RemoveAllItemCard ()
	{
		foreach (var card in itemCards) {
			card.gameObject.SetActive(false);
		}
		
		usingCardCount = 0;	
	}
	
	/// <summary>
	/// Returns the filled card, or null when all nine cards are already active. A card counts as
	/// free when it is not active in the hierarchy.
	/// </summary>
	public SelectableItemCard AddItemCard(CharacterItemInfo characterItem, int selectedIndex, int baseSkillCode, int baseAttachPoint, bool isBaseSelecting, bool costOver, Composition2HUD.eENCHANTSTATE state = Composition2HUD.eENCHANTSTATE.Normal, int baseLevel = -1, int baseRarity = -1  )
	{
		foreach (var card in itemCards) {
			if(card.gameObject.activeInHierarchy == false ) {
				card.gameObject.SetActive(true);
				
				card.SetItemParams(characterItem, selectedIndex, baseSkillCode, isBaseSelecting, costOver, state, baseLevel, baseRarity);
				// The attach point is applied to the card after its main parameters are set.
				card.UpdateAttachPointUI(baseAttachPoint);

				if (TutorialManager.Instance.Fsm != null) {
					SetFsmVariables (card);
				}

				usingCardCount++;
				return card;
			}
		}
		
		return null; // NOT FOUND EMPTY CARD
	}
	
	
}
