/*
 * Relays left and right clicks upward as requests for the previous or next hole-select scene.
 */
using UnityEngine;

public class AreaChangeButton : MonoBehaviour
{
    private void OnClickLeftButton()
    {
        SendMessageUpwards("LoadPrevHoleSelectScene");
    }

    private void OnClickRightButton()
    {
        SendMessageUpwards("LoadNextHoleSelectScene");
    }
}
