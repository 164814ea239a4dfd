/*
 * Turns the Android back-button event into a simulated button tap. It marks the listener as
 * handled, then sends press, release and click to `target`, or to this object when `target` is
 * unset.
 */
using UnityEngine;

using Object = UnityEngine.Object;

// send OnPress message to the object when receives OnAndroidBackButton event
public class AndroidBackReceiver : MonoBehaviour
{
	[SerializeField]
	private GameObject target;

	public void OnAndroidBackButton(AndroidBackListener listener)
	{
		listener.EventReceived = true;
		
		if (target == null)
		{
			target = gameObject;
		}

		target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}
