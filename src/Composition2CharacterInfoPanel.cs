/*
 * Shows a one-line info message, starting with the localized prompt set in Awake, and shows or
 * hides itself by toggling its own GameObject.
 */
using UnityEngine;

public class Composition2CharacterInfoPanel : MonoBehaviour {

	[SerializeField] UILabel infoLabel;


	void Awake ()
	{
		SetMessage (TextManager.GetString ("COMPOSITION_INFO_SELECT_BASE_AFTER_MATERIAL"));
	}


	public void SetMessage (string message)
	{
		infoLabel.text = message;
	}


	public void Show ()
	{
		gameObject.SetActive (true);
	}


	public void Hide ()
	{
		gameObject.SetActive (false);
	}
}
