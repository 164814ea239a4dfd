/*
 * Scrolls this renderer's main texture each frame by `USpeed` and `VSpeed` units per second,
 * unless `IsDisableUpdate` is set.
 */
using UnityEngine;

// UVを移動
public class UVscroller : MonoBehaviour 
{
	public float USpeed;
	public float VSpeed;

	float u = 0.0f;
	float v = 0.0f;

	Vector2 offset = new Vector2();

	Renderer thisRenderer;
	public Renderer renderer {
		get {
			if (thisRenderer == null) {
				thisRenderer = GetComponent<Renderer>();
			}
			return thisRenderer;
		}
	}

	public bool IsDisableUpdate{ get; set; }

	void Update () {
		
		if (IsDisableUpdate)
		{
			return;
		}

		u += Time.deltaTime * USpeed;
		v += Time.deltaTime * VSpeed;

		// Wrapping by 10 keeps the offset small, and a whole-number shift looks the same on a
		// repeating texture; for example, 10.3 becomes 0.3.
		if(u > 10.0f)
		{
			u -= 10.0f;
		}
		else if(u < -10.0f)
		{
			u += 10.0f;
		}

		if(v > 10.0f)
		{
			v -= 10.0f;
		}
		else if(v < -10.0f)
		{
			v += 10.0f;
		}

		offset.x = u;
		offset.y = v;

		renderer.material.SetTextureOffset("_MainTex" , offset);
	}
}
