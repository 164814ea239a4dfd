/*
 * Shows the user's Ep and RareEp counts in two labels, read once at Start, and opens the trade
 * shop from its button handler.
 */
using Eagle;
using Eagle.UI;
using UnityEngine;

public class TrialEventTeeHeader : UIBehaviour
{
    [SerializeField]
    private UILabel normalTeeLabel;
    [SerializeField]
    private UILabel rareTeeLabel;

    void Start()
    {
        this.UpdateTeeProperty();
    }

    private void UpdateTeeProperty()
    {
        var userInfo = WebAPIManager.GetInstance().UserInfo;
        this.normalTeeLabel.text = userInfo.Ep.ToString();
        this.rareTeeLabel.text = userInfo.RareEp.ToString();
    }

    /// <summary>
    /// トレードショップボタン
    /// </summary>
    void OnTradeShopButton()
    {
        SceneSelector.LoadTradeShop();
    }
}
