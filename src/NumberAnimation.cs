/*
 * Slot-machine style label. It shows degit random digits each frame, then fixes the text's
 * characters from the rightmost one, one per stopInterval after stopFirst. Once every shown
 * character is fixed, it disables itself. Setting text or moving the transform restarts it through
 * Reset.
 */
using System.Collections.Generic;
using UnityEngine;

public class NumberAnimation : MonoBehaviour
{
	private string _text;

	[SerializeField]
	private UILabel label;

	[SerializeField]
	private bool reset;

	private Vector3 tmpPosition;

	private float animationTime;

	private List<char> characters;

	private float stopFirst = 0.1f;

	private float stopInterval = 0.05f;

	/// <summary>
	/// Awake sizes the characters buffer from this value.
	/// </summary>
	private int degit = 5;

	private string randomNumbers = "0123456789";

	public string text
	{
		get
		{
			return _text;
		}
		set
		{
			_text = value;
			Reset();
		}
	}

	public float StopFirst
	{
		set
		{
			stopFirst = value;
		}
	}

	public float StopInterval
	{
		set
		{
			stopInterval = value;
		}
	}

	public int Digit
	{
		set
		{
			degit = value;
		}
	}

	private void Awake()
	{
		if (label == null)
		{
			label = GetComponent<UILabel>();
		}
		characters = new List<char>();
		for (int i = 0; i < degit; i++)
		{
			characters.Add(randomNumbers[Random.Range(0, 10)]);
		}
	}

	private void Update()
	{
		// Moving the object restarts the animation from zero.
		if (tmpPosition != base.transform.position)
		{
			Reset();
		}
		animationTime += Time.deltaTime;
		if (reset)
		{
			animationTime = 0f;
			reset = false;
		}
		// With the defaults, t = 0.2 gives (0.1 / 0.05) + 1 = 3 fixed characters, and t = 0.05
		// gives 0, so nothing settles before stopFirst.
		UpdateLabel((int)((animationTime - stopFirst) / stopInterval + 1f));
		// Default 0.1 + 0.05 * 5 stops updating after 0.35 seconds; a text longer than the digits
		// runs until all its characters have settled.
		if (animationTime > stopFirst + stopInterval * Mathf.Max(degit, text.Length))
		{
			base.enabled = false;
		}
	}

	public void Reset()
	{
		reset = true;
		base.enabled = true;
		tmpPosition = base.transform.position;
	}

	private void UpdateLabel(int fixedNum)
	{
		// Once the fixed count reaches the text length, the plain text is shown, so text with more
		// characters than degit appears all at once.
		if (fixedNum >= text.Length)
		{
			label.text = text;
			return;
		}
		for (int i = 0; i < degit; i++)
		{
			characters[i] = randomNumbers[Random.Range(0, 10)];
		}
		for (int j = 1; j <= Mathf.Min(fixedNum, degit); j++)
		{
			// characters[0] holds the last text character. The reversed build below keeps the
			// fixed characters on the right.
			characters[j - 1] = text[text.Length - j];
		}
		string result = string.Empty;
		for (int k = 1; k <= degit; k++)
		{
			result += characters[degit - k];
		}
		label.text = result;
	}
}
