/*
 * Runs a manual sequence: refreshes master data and two other data sources a second apart, then
 * opens NPC windows 1, 2 and 3 for five seconds each, closing the first and third. This object is
 * their receiver, so its handlers log the Yes and No presses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Solleren.Eagle.Network;
using Solleren.Eagle;

public class NPCWindowTest : MonoBehaviour
{
    // Use this for initialization
    private IEnumerator Start()
    {
        MasterDataManager.Instance.UpdateMasterData(null);
        yield return new WaitForSeconds(1.0f);
        PlayerParamMaster.Instance.UpdatePlayerParamMaster(null);
        yield return new WaitForSeconds(1.0f);
        ShotDistanceInfoManager.Instance.UpdateShotDistanceInfo(null);
        yield return new WaitForSeconds(1.0f);

        var window1 = NPCWindow.Open(1, gameObject);
        yield return new WaitForSeconds(5.0f);
        window1.Close();

        NPCWindow.Open(2, gameObject);
        yield return new WaitForSeconds(5.0f);

        var window3 = NPCWindow.Open(3, gameObject);
        yield return new WaitForSeconds(5.0f);
        window3.Close();
    }

    private void OnYesButtonClick()
    {
        Debug.Log("Yes");
    }

    private void OnNoButtonClick()
    {
        Debug.Log("No");
    }
}
