/*
 * Marks one indicator dot as current by swapping sprite names. An index outside the list's range
 * leaves every dot off.
 */
using UnityEngine;
using System.Collections.Generic;
using Eagle.UI;

public class Dots : UIBehaviour
{
    [SerializeField]
    private List<UISprite> dots = new List<UISprite>();

    [SerializeField]
    private string onSpriteName = "Dot on";

    [SerializeField]
    private string offSpriteName = "Dot off";

    public void Set(int no)
    {
        for(int i = 0; i < dots.Count; i++)
        {
            dots[i].spriteName = i == no ? onSpriteName : offSpriteName;
        }
    }
}
