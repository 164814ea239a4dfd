/*
 * On Awake, reads the draw type stored in SharedObjectManager under
 * Gacha.sharedKeyGachaDrawTypeData and spawns one effect prefab from Resources: effect 01 for free
 * draws, effect 03 for CP, ticket and box-ticket draws. Any other cost type spawns nothing and
 * only logs an error.
 */
using UnityEngine;
using Eagle;
using Solleren.Eagle.Network;

public class GachaPerformanceController : MonoBehaviour {

    void Awake()
    {
        GACHA_DRAW_TYPE_DATA gacha_draw_type_data = (GACHA_DRAW_TYPE_DATA)SharedObjectManager.Get(Gacha.sharedKeyGachaDrawTypeData);
        if (gacha_draw_type_data.cost_type == GACHA_COST_TYPE.FREE)
        {
            Instantiate(Resources.Load("UIs/GachaHUD/EP_gachaeffect01"));
        }
        else if (gacha_draw_type_data.cost_type == GACHA_COST_TYPE.CP 
            || gacha_draw_type_data.cost_type == GACHA_COST_TYPE.TICKET 
            || gacha_draw_type_data.cost_type == GACHA_COST_TYPE.BOX_TICKET)
        {
            Instantiate(Resources.Load("UIs/GachaHUD/EP_gachaeffect03"));
        }
        else
        {
            Debug.LogError("[GACHA] Could not instantiate gacha with cost type " + gacha_draw_type_data.cost_type);
        }
    }
}
