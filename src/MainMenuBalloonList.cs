/*
 * Creates one balloon per character as a child of this object and shows or hides all of them
 * together. Deactivating hides them, and reactivating reruns each balloon's OnEnable, which picks
 * its front or back look again.
 */
using System.Collections.Generic;
using UnityEngine;
using Solleren.Eagle.Network;
using CharacterInfo = Solleren.Eagle.Network.CharacterInfo;

public class MainMenuBalloonList : MonoBehaviour
{
	[SerializeField]
	private GameObject mainMenuBalloonPrefab = null;
	List<MainMenuBalloon> balloons = new List<MainMenuBalloon>();

	public void AddBalloon( GameObject targetObject, Camera uiCamera, Camera targetCamera, CharacterInfo character, CharacterEquipmentInfo equipment )
	{
		// The balloon is parented under this object before SetInfo binds it to its target and
		// cameras.
		var balloon = NGUITools.AddChild(gameObject, mainMenuBalloonPrefab).GetComponent<MainMenuBalloon>();
		balloons.Add( balloon );
		balloon.SetInfo( targetObject, uiCamera, targetCamera, character, equipment );
	}

	public void Show()
	{
		foreach ( MainMenuBalloon balloon in balloons )
		{
			balloon.gameObject.SetActive( true );
		}
	}

	public void Hide()
	{
		foreach ( MainMenuBalloon balloon in balloons )
		{
			balloon.gameObject.SetActive( false );
		}
	}

}
