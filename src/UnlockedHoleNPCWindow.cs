/*
 * Keeps a saved, sorted, comma-separated list of newly unlocked hole ids in player prefs and shows
 * their unlock NPC windows one after another. ShowNextWindow takes the first saved hole,
 * optionally of one category, removes its code from the list, sets the Smartict flag when a
 * feature flag lists that code, and opens its window; the window's close callback calls
 * ShowNextWindow again until no matching hole is left, then onComplete runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Eagle;

using Solleren.Eagle.Network;

public static class UnlockedHoleNPCWindow
{
    static NPCWindow npcWindow;

    // 解放ホール情報を保存
    public static void AddUnlockedHoleId(int id)
    {
        var idList = GetUnlockedHoleId();
        if (!idList.Contains(id))
        {
            idList.Add(id);
        }
        // Sorted so lower ids show first, e.g. saved 5,12 plus 7 becomes 5,7,12; adding 5 again
        // changes nothing.
        idList.Sort();
        SetUnlockedHoleId(idList);
    }

    public static void ShowWindow(System.Action onComplete = null)
    {
        ShowNextWindow(null, onComplete);
    }

    public static void ShowWindow(HOLE_CATEGORY category, System.Action onComplete = null)
    {
        ShowNextWindow(category, onComplete);
    }

    static void ShowNextWindow(HOLE_CATEGORY? category, System.Action onComplete)
    {
        var unlockedHoleData = GetUnlockedHoleData(category);
        if (unlockedHoleData.Count == 0)
        {
            if (onComplete != null) onComplete();
            return;
        }

        var targetHoleData = unlockedHoleData[0];
        // Removal is saved before the window opens, so it holds even if the window never closes.
        RemoveUnlockedHoleId(targetHoleData.code);
        if (GetFeatureFlagsInfo("SmartictUnlockedHole").Contains(targetHoleData.code))
        {
            SmartictDialog.ShouldShowSmartict = true;
        }

        if (targetHoleData.unlock_npc_window != 0)
        {
            var window = CommonNPCWindow.Open(targetHoleData.unlock_npc_window);
            // Holes with window id 0 are skipped by direct recursion instead of waiting for a
            // close.
            window.OnClose += () => { ShowNextWindow(category, onComplete); };
        }
        else
        {
            ShowNextWindow(category, onComplete);
        }
    }

    // 解放ホール情報の取得
    static List<HOLE_DATA> GetUnlockedHoleData(HOLE_CATEGORY? specifiedCategory = null)
    {
        var holeDataList = new List<HOLE_DATA>();

        foreach (var targetId in GetUnlockedHoleId())
        {
            var holeData = MasterDataManager.Instance.Get<HoleTable>().Get(targetId);

            // Ids of other categories stay saved for a later call.
            if (specifiedCategory != null && holeData.category != specifiedCategory) continue;

            holeDataList.Add(holeData);
        }

        return holeDataList;
    }

    // 解放ホールIDを取得
    static List<int> GetUnlockedHoleId()
    {
        var idList = new List<int>();
        var unlockedHoleList = PlayerPrefsManager.GetString(PlayerPrefsManager.CharacterKey.NewUnlockedHoleList);
        if (string.IsNullOrEmpty(unlockedHoleList))
        {
            return idList;
        }

        var splits = unlockedHoleList.Split(',');
        foreach (var split in splits)
        {
            int id;
            // Pieces that are not integers, such as an empty one, are dropped and vanish at the
            // next save.
            if (!int.TryParse(split, out id))
            {
                continue;
            }


            idList.Add(id);
        }

        return idList;
    }

    // 解放ホールIDを保存
    static void SetUnlockedHoleId(List<int> idList)
    {
        // E.g. [3, 8] saves "3,8"; an empty list saves an empty string.
        var saveString = string.Join(",", idList.Select(id => id.ToString()).ToArray());
        PlayerPrefsManager.SetString(PlayerPrefsManager.CharacterKey.NewUnlockedHoleList, saveString);
    }

    // 解放ホールIDを削除
    static void RemoveUnlockedHoleId(int id)
    {
        var idList = GetUnlockedHoleId();
        idList.Remove(id);
        SetUnlockedHoleId(idList);
    }

    static int[] GetFeatureFlagsInfo(string key)
    {
        var featureFlagInfo = EnabledFeatures.Instance.GetFlagInfo(key);
        if (featureFlagInfo == null || string.IsNullOrEmpty(featureFlagInfo.Extra))
        {
            return new int[0];
        }

        // E.g. Extra "4,9" gives {4, 9}; a missing flag or empty Extra gives no codes.
        return featureFlagInfo.Extra.Split(',').Select(n => int.Parse(n)).ToArray();
    }
}
