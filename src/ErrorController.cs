/*
 * Start clears equipment info and closes now-loading; a start click loads the Title level.
 */
using Eagle;
using UnityEngine;
using Solleren.Eagle.Network;

public class ErrorController : MonoBehaviour
{
    void Start()
    {
        CharacterEquipmentInfo.UnregisterEquipmentInfo();
        SceneSelector.CloseNowLoading();
    }

    void OnStartClick()
    {
        Application.LoadLevel("Title");
    }
}
