/*
 * Shows one day's login reward on a card: its amount, its day number and the item's icon and
 * background. The card can get a stamp in two ways. Stamped shows the finished stamp at once, for
 * days already claimed. Stamp turns the stamp on and leaves its tweens as they are, for today's
 * reward.
 */
using UnityEngine;
using Eagle;
using Eagle.UI;
using Solleren.Eagle.Network;

public class DayRewardCard : MonoBehaviour
{
	#region SerializeFields
	
	[SerializeField] private GameObject stamp;
	
	[SerializeField] private UILabel	daysLabel;
	[SerializeField] private UILabel	amountLabel;
	[SerializeField] private UITexture	itemIcon;
	[SerializeField] private UISprite	itemBg;
	
	#endregion

	#region Properties
	
	/// <summary>
	/// Kept so the caller can later show the same reward in the item panel.
	/// </summary>
	public LOGIN_BONUS_DATA loginBonusData {
		get;
		private set;
	}
	
	#endregion
	
	public void SetInfo(LOGIN_BONUS_DATA data)
	{
		this.loginBonusData = data;
		
		this.amountLabel.text = data.amount.ToString();
		this.daysLabel.text = TextManager.Format(
			"LOGIN_BONUS_DAYS", new object[]{ data.code.ToString() });
		this.itemBg.spriteName = CharacterItemInfo.GetIconBackgroundSpriteName(data.GetItemData());
		string itemIconPath = data.GetItemData().iconPath;
		ImageLoader.LoadItemIcon(itemIconPath, this.itemIcon);
	}
	
	public void Stamped()
	{
		// Greys the item icon with a grayscale shader, the same as Stamp does.
		itemIcon.shader = Shader.Find("Eagle/Grayscale");
		
		// The particle child is optional, so it is only hidden if it exists.
		var particle = this.stamp.transform.FindChild("Particle System");
		if(particle != null) {
			particle.gameObject.SetActive(false);
		}
		
		// Turning the alpha and scale tweens off before activation makes the stamp appear in its
		// final state, without animating in.
		this.stamp.GetComponent<TweenAlpha>().enabled = false;
		this.stamp.GetComponent<TweenScale>().enabled = false;
		this.stamp.SetActive(true);
	}
	
	public void Stamp()
	{
		// Unlike Stamped, the stamp's tweens are left untouched, so they play when the stamp
		// becomes active.
		itemIcon.shader = Shader.Find("Eagle/Grayscale");
		this.stamp.SetActive(true);
	}
}
