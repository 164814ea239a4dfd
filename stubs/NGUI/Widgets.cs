// Stand-in for NGUI's widgets, panel and atlas: they keep their state; nothing is drawn.
using System;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot { Center, Left }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;

	public float alpha { get { return color.a; } set { color.a = value; } }

	// Rounds the position and scale to whole pixels.
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Round(p.x), Round(p.y), p.z);
		Vector3 s = transform.localScale;
		transform.localScale = new Vector3(Round(s.x), Round(s.y), 1f);
	}

	static float Round(float f) { return (float)Math.Round(f); }

	// The widget covers a unit square scaled by its transform, placed by its pivot.
	internal Vector3 LowerLeft { get { return new Vector3(pivot == Pivot.Left ? 0f : -0.5f, -0.5f, 0f); } }
}

public class UILabel : UIWidget
{
	public string text = "";
	public int lineWidth;
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";
}

public class UISlicedSprite : UISprite { }

public class UITiledSprite : UISprite { }

public class UIFilledSprite : UISprite
{
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Shader shader;

	// Sizes the widget to its texture.
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mainTexture != null) transform.localScale = new Vector3(mainTexture.width, mainTexture.height, 1f);
	}
}

public class UIAtlas : MonoBehaviour
{
	public UIAtlas replacement;
}

public class UIPanel : MonoBehaviour
{
	// Centre in x and y, size in z and w, in the panel's space.
	public Vector4 clipRange;
}
