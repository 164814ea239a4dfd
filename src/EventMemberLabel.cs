/*
 * Renders one row of an event ranking list. The background sprite depends on row parity and on
 * whether the row is last, the player's own row gets distinct name-button sprites, and the top
 * three ranks get colors. Tapping the name opens that character's profile.
 */
using UnityEngine;

public class EventMemberLabel : MonoBehaviour {
    [SerializeField]
    UISprite InfoBg;
    [SerializeField]
    UIImageButton NameButton;
    [SerializeField]
    UILabel RankLabel;
    [SerializeField]
    UILabel NameLabel;
    [SerializeField]
    UILabel ScoreLabel;

    readonly string InfoBgSpriteEven = "Rank Bg 2";
    readonly string InfoBgSpriteOdd = "Rank Bg 3";
    readonly string InfoBgSpriteEvenLast = "Rank Bg 4";
    readonly string InfoBgSpriteOddLast = "Rank Bg 5";

    readonly string NameNormalSpritePlayer = "Button YourName_A";
    readonly string NamePressedSpritePlayer = "Button YourName_B";

    /// <summary>
    /// Indexed by rank minus one, so ranks 1 to 3 get these colors. Other ranks, including 0, keep
    /// the label's existing color.
    /// </summary>
    readonly Color32[] rankColor = {
        new Color32(255, 23, 94, 255),
        new Color32(248, 139, 22, 255),
        new Color32(72, 152, 0, 255)
    };

    /// <summary>
    /// Kept so OnShowProfile can open the profile of the character in this row.
    /// </summary>
    int characterId;

    public void SetInfo(MemberLabelInfo info, int rank, bool isEven, bool isLast)
    {
        characterId = info.characterId;

        if (isLast)
        {
            InfoBg.spriteName = isEven ? InfoBgSpriteEvenLast : InfoBgSpriteOddLast;
        }
        else
        {
            InfoBg.spriteName = isEven ? InfoBgSpriteEven : InfoBgSpriteOdd;
        }

        bool isPlayer = WebAPIManager.GetInstance().CharacterInfo.Id == characterId;
        // Only the player's row has its button sprites changed. Other rows keep the sprites they
        // already have.
        if (isPlayer)
        {
            NameButton.pressedSprite = NameButton.hoverSprite = NamePressedSpritePlayer;
            NameButton.target.spriteName = NameButton.normalSprite = NameNormalSpritePlayer;
        }

        RankLabel.text = rank.ToString();
        if (rank > 0 && rank <= rankColor.Length)
        {
            RankLabel.color = rankColor[rank - 1];
        }
        NameLabel.text = info.name;
        ScoreLabel.text = info.score.ToString();
    }

    public class MemberLabelInfo
    {
        public int characterId;
        public string name;
        public int score;
    }

    void OnShowProfile()
    {
        ProfileHUDManager.ShowPanel(characterId);
    }
}
