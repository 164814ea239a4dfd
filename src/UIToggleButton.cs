/*
 * Flips an on/off state on each press and swaps all of the image button's sprites between the on
 * and off names.
 */
using UnityEngine;

public class UIToggleButton : MonoBehaviour {

	[SerializeField]
	private UIImageButton button;
	private bool status = false;
	private readonly string onSpriteName = "MasterWindow on";
	private readonly string offSpriteName = "MasterWindow off";

	public bool Status {
		get{return status;} 
		set{
			// Setting Status also refreshes the sprites; the initial false state is not drawn
			// until the first time it is set.
			status = value;
			UpdateSprites();
		}
	}

	private void OnPress(bool pressed){
	  // Only the press down flips the state, not the release.
	  if(pressed){
	      this.Status = !this.Status;
	    }
	}

	void UpdateSprites(){
	    button.target.spriteName = this.status ? onSpriteName : offSpriteName;
	    button.normalSprite =  this.status ? onSpriteName : offSpriteName;
      button.hoverSprite = this.status ? onSpriteName : offSpriteName;
      button.pressedSprite = this.status ? onSpriteName : offSpriteName;
	}
}
