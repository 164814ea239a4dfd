/*
 * Each of the three buttons raises its event if anyone has subscribed, then destroys the dialog's
 * parent object. Handlers run before the destroy, so a handler that opens a new dialog (as
 * onRematching in HoleSetButton can) does so while this one still exists.
 */
using UnityEngine;
using Eagle.UI;

public class HoleSetSelectConfirmDialog : MonoBehaviour
{
    [SerializeField]
    GameObject cancelButton;
    [SerializeField]
    GameObject rematchingButton;
    [SerializeField]
    GameObject oneselfButton;

    // Event
    public event System.Action onCancel;
    public event System.Action onRematching;
    public event System.Action onOneself;

    public void OnCancelClick()
    {
        if (onCancel != null)
        {
            onCancel();
        }

        // The parent is the loaded dialog anchor, so destroying it removes the whole dialog.
        if(transform != null && transform.parent != null)
        {
            NGUITools.Destroy(transform.parent.gameObject);
        }
    }

    public void OnRematchingClick()
    {
        if (onRematching != null)
        {
            onRematching();
        }

        if (transform != null && transform.parent != null)
        {
            NGUITools.Destroy(transform.parent.gameObject);
        }
    }

    public void OnOneselfClick()
    {
        if (onOneself != null)
        {
            onOneself();
        }

        if (transform != null && transform.parent != null)
        {
            NGUITools.Destroy(transform.parent.gameObject);
        }
    }
}
