/*
 * Passes the Android back-button event on to `target`, or to this object when `target` is unset,
 * by calling `methodName` with the listener.
 */
using UnityEngine;

// receive OnAndroidBackButton event
public class AndroidBackEvent : MonoBehaviour
{
	[SerializeField]
	public GameObject target;

	[SerializeField]
	public string methodName;

	public void OnAndroidBackButton(AndroidBackListener listener)
	{
		if (target == null)
		{
			target = gameObject;
		}
		target.SendMessage(methodName, listener);
	}
}
