/*
 * Switches the item list background and flag sprites between base selection and material
 * selection, and writes the page counter.
 */
using UnityEngine;

public class Composition2ItemListBgPanel : MonoBehaviour {

	GameObject baseBgObj;
	UISprite baseBg;

	GameObject flagObj;
	UISprite flag;

	UILabel pageLabel;

	void Awake ()
	{
		baseBgObj = transform.FindChild("base Bg").gameObject;
		baseBg 	  = baseBgObj.GetComponent<UISprite>();

		flagObj	  = transform.FindChild("Flag").gameObject;
		flag	  = flagObj.GetComponent<UISprite>();

		pageLabel = transform.FindChild("Page Label").gameObject.GetComponent<UILabel>();
	}

	public void SetBgModeBase (){
		baseBg.spriteName = "Base Select Bg";
		flag.spriteName = "Base Flag L";
	}

	public void SetBgModeMaterial (){
		baseBg.spriteName = "Material Select Bg";
		flag.spriteName = "Material Flag L";
	}
	
	/// <summary>
	/// Writes "current/max", so 2 and 5 give "2/5". The numbers are shown exactly as passed.
	/// </summary>
	public void SetPageLabel (int nowPage, int maxPage )
	{
		pageLabel.text = nowPage.ToString() + "/" + maxPage.ToString();
	}
}
