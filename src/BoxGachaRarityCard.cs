/*
 * Fills one rarity's remaining and total count labels from per-rarity lists, and shows only the
 * decoration objects that match the current character's gender.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxGachaRarityCard : Eagle.UI.UIBehaviour
{
    [SerializeField]
    private int rarity = 0;

    [SerializeField]
    private UILabel contentsLabel;

    [SerializeField]
    private UILabel totalLabel;

    [SerializeField]
    private List<GameObject> maleObjects = new List<GameObject>();

    [SerializeField]
    private List<GameObject> femaleObjects = new List<GameObject>();

    [SerializeField]
    private string contentsFormat = "{0}";

    [SerializeField]
    private string totalFormat = "/{0}";

    public void Set(List<int> boxContents, List<int> boxTotal)
    {
        // rarity indexes both lists, so each list needs more than rarity entries. For example,
        // rarity 2 with contents [5,3,1] and totals [10,6,2] shows "1" and "/2".
        contentsLabel.text = string.Format(contentsFormat, boxContents[rarity]);
        totalLabel.text = string.Format(totalFormat, boxTotal[rarity]);
        contentsLabel.color = GachaColor.Get(boxContents[rarity], boxTotal[rarity]);

        // Gender 1 enables the male objects and gender 2 the female objects. Any other value hides
        // both sets.
        var gender = WebAPIManager.GetInstance().CharacterInfo.Gender;
        foreach (var male in maleObjects)
        {
            male.SetActive(gender == 1);
        }
        foreach (var female in femaleObjects)
        {
            female.SetActive(gender == 2);
        }
    }
}
