/*
 * Forwards UI messages to the PlayMakerFSM on the same object as named FSM events. Yes and No
 * share the pressed and prevSender state. After the first press, an event is sent only when the
 * click comes from a different sender, so a repeated click from the same sender is dropped.
 * Nothing in this class clears pressed.
 */
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerController : MonoBehaviour
{
	public static readonly string tutorialStartEvent = "TUTORIAL START";

	public static readonly string initEent = "INIT";

	public static readonly string OnYesButtonClickEvent = "YES";

	public static readonly string OnNoButtonClickEvent = "NO";

	public static readonly string OnReleaseEventName = "OnRelease";

	private PlayMakerFSM fsm;

	private GameObject prevSender;

	private bool pressed;

	private void Awake()
	{
		fsm = GetComponent<PlayMakerFSM>();
	}

	private void OnYesButtonClick(GameObject sender = null)
	{
		// Either button counts: a Yes from the sender that last sent No is dropped too.
		if (!pressed || prevSender != sender)
		{
			fsm.SendEvent(OnYesButtonClickEvent);
		}
		prevSender = sender;
		pressed = true;
	}

	private void OnNoButtonClick(GameObject sender = null)
	{
		if (!pressed || prevSender != sender)
		{
			fsm.SendEvent(OnNoButtonClickEvent);
		}
		prevSender = sender;
		pressed = true;
	}

	private void OnRelease()
	{
		// Release is forwarded every time, without the sender check.
		fsm.SendEvent(OnReleaseEventName);
	}
}
