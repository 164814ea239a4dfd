/*
 * Lays out item cards across up to 45 page roots in a UITable and keeps a map from item Id to
 * card, so single cards can be refreshed later. AddItemCard asks FindAvailableCardRoot for a page
 * with room. That search first reuses the last page found, then any active page with space, then a
 * newly activated inactive page. RemoveAllItemCardRoot hides every page and clears both the map
 * and the search start, so the next adds fill pages from the first one again.
 */
using UnityEngine;
using System.Collections.Generic;
using Solleren.Eagle.Network;

public class Composition2ItemCardTable : MonoBehaviour {
	
	const int maxPageCount = 45;
	
	UITable uiTable;
	Vector3 basePosition;
	
	Composition2ItemCardRoot searchBeginItemCardRoot;
	
	[SerializeField]
	GameObject itemCardRootBase;

	Dictionary<int, SelectableItemCard> itemCardList = new Dictionary<int, SelectableItemCard>();
 	
	void Awake ()
	{
		uiTable = gameObject.GetComponent<UITable>();
		// The column count equals the page count, so all pages lie in one row.
		uiTable.columns = maxPageCount;
		
		// Tops up the pages already present under the table to 45 by cloning the page template.
		for(int i=uiTable.children.Count; i<maxPageCount; i++)
		{
			NGUITools.AddChild(transform.gameObject, itemCardRootBase);
		}
		
		uiTable.repositionNow = true;
		
		basePosition = transform.localPosition;
		// Z is set to 30 until the first RemoveAllItemCardRoot restores the saved position.
		transform.localPosition = new Vector3(basePosition.x, basePosition.y, 30f);
	}
	
	
	
	public void RemoveAllItemCardRoot ()
	{
		transform.localPosition = basePosition;
		
		int i = uiTable.children.Count - 1;
		for(; i >= 0; i--)
		{
			Transform child = uiTable.children[i];
			child.gameObject.SetActive(false);
		}
		uiTable.hideInactive = true;
		
		searchBeginItemCardRoot = null;
		itemCardList = new Dictionary<int, SelectableItemCard>();
	}
	
	
	
	/// <summary>
	/// The search order keeps adds sequential: a page stays current until it is full, and only then
	/// is the next free page taken. It returns null once all 45 pages are active and full, which is
	/// 45 × 9 = 405 cards.
	/// </summary>
	Composition2ItemCardRoot FindAvailableCardRoot ()
	{ 
		if( searchBeginItemCardRoot != null &&
		    !searchBeginItemCardRoot.IsFull ) {
			return searchBeginItemCardRoot;
		}
		
		foreach (Transform child in uiTable.children)
		{
			if(child.gameObject.activeInHierarchy == true)
			{
				var cardRoot = child.gameObject.GetComponent<Composition2ItemCardRoot>();
				if (cardRoot.IsFull) {
					continue;
				}
				
				searchBeginItemCardRoot = cardRoot;
				return cardRoot;
			}
		}
		
		foreach (Transform child in uiTable.children)
		{
			if(child.gameObject.activeInHierarchy == false)
			{
				child.gameObject.SetActive(true);
				var cardRoot = child.gameObject.GetComponent<Composition2ItemCardRoot>();
				
				// A reactivated page may still hold cards from earlier use, so it is emptied
				// before reuse.
				cardRoot.RemoveAllItemCard();
				
				searchBeginItemCardRoot = cardRoot;
				return cardRoot;
			}
		}
		
		return null;
	}
	
	public void AddItemCard (CharacterItemInfo characterItem, int selectedIndex, int baseSkillCode, int baseAttachPoint, bool isBaseSelecting, bool costOver, Composition2HUD.eENCHANTSTATE state = Composition2HUD.eENCHANTSTATE.Normal, int baseLevel = -1, int baseRarity = -1 )
	{
		Composition2ItemCardRoot itemCardRoot = FindAvailableCardRoot();
		
		if (itemCardRoot == null) {
			return;
		}
		
		SelectableItemCard itemCard = itemCardRoot.AddItemCard(characterItem, selectedIndex, baseSkillCode, baseAttachPoint, isBaseSelecting, costOver, state, baseLevel, baseRarity );
		if (itemCard != null) {
			// Dictionary.Add throws if the same item Id is added twice before the map is cleared.
			itemCardList.Add( characterItem.Id, itemCard );
		}
	}

	/// <summary>
	/// Items that were never added, or were dropped because the table was full, are ignored.
	/// </summary>
	public void UpdateItemCard (CharacterItemInfo characterItem, int selectedIndex, int baseSkillCode, bool isBaseSelecting, bool costOver, Composition2HUD.eENCHANTSTATE state = Composition2HUD.eENCHANTSTATE.Normal, int baseLevel = -1, int baseRarity = -1 )
	{
		SelectableItemCard itemCard = null;
		itemCardList.TryGetValue( characterItem.Id, out itemCard );
		if (itemCard == null) {
			return;
		}

		itemCard.UpdateItemParams(characterItem, selectedIndex, baseSkillCode, isBaseSelecting, costOver, state, baseLevel, baseRarity );
	}
	
	
	/// <summary>
	/// A page is active once it has been taken for cards, so this count gives the number of pages
	/// in use.
	/// </summary>
	public int CountOfActiveItemCardRoot ()
	{
		int count = 0;
		foreach (Transform child in uiTable.children)
		{
			if(child.gameObject.activeInHierarchy == true)
			{
				count++;
			}
		}
		return count;
	}
}
