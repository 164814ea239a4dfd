/*
 * Shows and hides a panel, restarting every child tween on each Show. While the stored preference
 * is unset, the first Show opens NPC window 510 and records the preference; the static flag stops
 * later Shows, from any instance, from opening it again.
 */
using UnityEngine;

using Eagle.UI;
using Eagle;

public class LockerCostOverPanel : UIBehaviour
{
    static bool isFirstShow = false;

    // Use this for initialization
    void Awake()
    {
        isFirstShow = !PlayerPrefsManager.GetBool(PlayerPrefsManager.CharacterKey.CostOverShow);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void Show()
    {
        if (isFirstShow)
        {
            PlayerPrefsManager.SetBool(PlayerPrefsManager.CharacterKey.CostOverShow, true);
            isFirstShow = false;

            CommonNPCWindow.Open(510);
        }

        this.gameObject.SetActive(true);

        var tweeners = GetComponentsInChildren<UITweener>();
        foreach (var tween in tweeners)
        {
            tween.Reset();
            tween.Play(true);
        }
    }
}
