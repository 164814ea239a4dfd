/*
 * Writes today's local date as year/month/day into the attached label, rewritten every frame.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class DateStamp : MonoBehaviour {
	private UILabel label;
	
	void Awake()
	{
		label = GetComponent<UILabel>();
	}

	void Update()
	{
		if (label != null)
		{
			DateTime date = DateTime.Now;
			label.text = date.ToString("yyyy/MM/dd");
		}
	}
}
