/*
 * On start, loads the bonus time board prefab under this object and fills it in, but only while a
 * team event is current and has a current bonus time.
 */
using UnityEngine;
using Eagle;
using Eagle.UI;

public class TeamEventBonusTimeCreator : MonoBehaviour
{
	private static readonly string prefabPath = "UIs/Team Event HUD/Chance Time";

	public void Start()
	{
		var currentEvent = TeamEventTable.CurrentEvent;
		if (currentEvent == null) return;

		var bonusTime = currentEvent.CurrentBonusTime;
		if (bonusTime == null) return;

		var prefab = Resources.Load(prefabPath) as GameObject;
		var board = UIBehaviour.LoadChildUIFromPrefab(this.transform, prefab).GetComponentInChildren<TeamEventBonusTimeBoard>();
		board.SetInfo(bonusTime);
	}

}
