/*
 * Lists the materials chosen for a composition on a fixed set of cards found under "Element Celect
 * Card". It fills one card per item, hides the rest, and registers one card with the tutorial
 * state machine when a tutorial is running.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class Composition2ElementsPanel : MonoBehaviour {

	GameObject elementSelectObj;
	
	// 表示を切り替えたりする必要があるので
	List<GameObject> elementItemCardObjs; 

	[SerializeField]
	GameObject materialItemCard1;


	void Awake ()
	{
		elementSelectObj = transform.FindChild("Element Celect Card").gameObject;

		elementItemCardObjs = new List<GameObject>();
		// The true argument includes inactive children, so cards hidden by an earlier refill are
		// still collected, in hierarchy order.
		var children = elementSelectObj.transform.GetComponentsInChildren<Transform>(true);
		foreach (var child in children)
		{
			var itemCard = child.gameObject.GetComponent<Composition2ElementItemCard>();
			if (itemCard != null) {
				elementItemCardObjs.Add(child.gameObject);
			}
		}

		if (TutorialManager.Instance.Fsm != null) {
			SetFsmVariables ();
		}
	}

	void SetFsmVariables ()
	{
		HutongGames.PlayMaker.FsmVariables vars = TutorialManager.Instance.Fsm.FsmVariables;
		
		vars.GetFsmGameObject ("materialItemCard1").Value = materialItemCard1;
	}

	/// <summary>
	/// An empty list hides the whole card area. Otherwise card i shows item i across the first ten
	/// cards; for example, three items fill cards 0 to 2 and hide cards 3 to 9.
	/// </summary>
	public void SetElementItems(List<CompositionItem> compositionItemList, int mainSkillCode, int baseAttachPoint )
	{
		if (compositionItemList.Count == 0) {
			elementSelectObj.SetActive(false);
		} else {
			elementSelectObj.SetActive(true);
			for(int i=0;i<10;i++) {
				var itemCard = elementItemCardObjs[i];
				if( i < compositionItemList.Count ) {
					itemCard.SetActive(true);

					Composition2ElementItemCard card = itemCard.GetComponent<Composition2ElementItemCard>();

					card.SetItemParams( compositionItemList[i], mainSkillCode, baseAttachPoint );
					card.ResetBonusTween();
				} else {
					itemCard.SetActive(false);
				}
			}
		}
	}
}
