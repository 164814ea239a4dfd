/*
 * Extension helpers for meter/yard conversion, screen-coordinate remapping, tolerant vector
 * comparison, reparenting a transform with a reset local pose, tinting child UI widgets, and
 * clamping a date to the first or last moment of its day. The screen helpers read the current
 * Screen size, and the others work only on their arguments and the scene hierarchy.
 */
using System;
using UnityEngine;
using Eagle;


namespace Eagle
{
	public	static	class Extensions
	{
		public	static	float	MeterToYard( this float meter )
		{
			// 1 / 0.9144 ≈ 1.0936133, so this undoes YardToMeter; for example, 100 m gives about
			// 109.36 yd.
			return meter * 1.0936132983377f;
		}
		
		
		public	static	float	YardToMeter( this float yard )
		{
			return yard * 0.9144f;
		}

		public	static	Vector2	ScreenNormalize( this Vector2 screenPosition )
		{
			// Maps pixel coordinates to -1..1 on each axis; on a 1920-wide screen, x=0 gives -1,
			// x=960 gives 0 and x=1920 gives 1.
			return new Vector2(screenPosition.x * 2 / Screen.width - 1, screenPosition.y * 2 / Screen.height - 1);
		}
		
		public	static	Vector3	ScreenCenterToBottomLeft( this Vector3 screenPosition )
		{
			// Screen.width / 2 is integer division, so an odd width such as 1281 shifts x by 640.
			return new Vector3(screenPosition.x - Screen.width / 2, screenPosition.y - Screen.height / 2, screenPosition.z);
		}

		public	static	bool	Approximately(this Vector2 v0, Vector2 v1)
		{
			// The squared distance is compared, so the tolerance is a distance of 0.01.
			return (v0 - v1).sqrMagnitude < 0.0001f;
		}

		public 	static	bool	Approximately(this Vector3 v0, Vector3 v1)
		{
			return (v0 - v1).sqrMagnitude < 0.0001f;
		}

		public 	static	bool	Approximately(this Vector4 v0, Vector4 v1)
		{
			return (v0 - v1).sqrMagnitude < 0.0001f;
		}
        
	    public static void SetParentInitialize(this Transform tr, Transform parent)
	    {
	    	// Assigning parent keeps the world pose, so the local values are reset afterwards;
	    	// with a null parent the object sits at the world origin.
	    	tr.parent = parent;
			tr.localPosition = Vector3.zero;
			tr.localRotation = Quaternion.identity;
			tr.localScale = Vector3.one;
	    }
		
		/// <summary>
		/// Apply a color to children widgets (UIWidgets).
		/// </summary>
		public static void ApplyColorOnChildren(this Transform tr, Color color)
		{
			// Includes a UIWidget on tr itself, and by default only widgets on active objects.
			foreach (var widget in tr.GetComponentsInChildren<UIWidget>()) {
				widget.color = color;
			}
		}
		
		public static DateTime EndOfDay(this DateTime date)
		{
			// Ticks after the 999th millisecond are excluded, and Kind is always Unspecified.
			return new DateTime(date.Year, date.Month, date.Day, 23, 59, 59, 999);
		}
		
		public static DateTime StartOfDay(this DateTime date)
		{
			// The time part is zero and Kind is Unspecified.
			return new DateTime(date.Year, date.Month, date.Day);
		}
	}
}
