using UnityEngine;

/// <summary>
/// A UI component to overlay a black image.
/// </summary>
/// <remarks>
/// Usage:
/// 
/// GameObject blackCoverPrefab = Resources.Load("BlackCover");
/// GameObject blackCover = Instantiate(blackCoverPrefab);
/// GameObject canvas = GameObject.Find("NGUI Canvas"); // for showing up on a NGUI's camera
/// blackCover.transform.parent = canvas.transform };
/// </remarks>
public class BlackCover : MonoBehaviour
{
	void Awake()
	{
		// The collider is added first so it can catch touches meant for controls underneath.
		AddBoxCollider();
		AddUIStrech();
		AddUISprite();
	}
	
	void AddUIStrech()
	{
		var st = gameObject.AddComponent<UIStretch>();
		st.style = UIStretch.Style.Both;
		// Five times the stretch target in both directions leaves no uncovered edge.
		st.relativeSize = new Vector2(5f, 5f);
		st.initialSize = new Vector2(5f, 5f);
		st.Adjust();
	}

	void AddBoxCollider()
	{
		// 既に存在する場合は追加しない
		if(collider != null){ return; }

		gameObject.AddComponent<BoxCollider>() ;
	}

	void AddUISprite()
	{
		var sprite = gameObject.AddComponent<UISprite>();
		
		var blackBgPrefab = Resources.Load("BlackBg", typeof(GameObject)) as GameObject;
		// Without the BlackBg prefab the sprite stays with no atlas and nothing visible is drawn.
		if(blackBgPrefab == null){ return; }
		
		var atlas = blackBgPrefab.GetComponent<UIAtlas>();
		sprite.atlas = atlas;
		// Alpha 194 of 255 keeps the cover partly see-through.
		sprite.color = new Color32(0, 0, 0, 194);
	}
}
