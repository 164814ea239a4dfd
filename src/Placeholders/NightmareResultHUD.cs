// Placeholder until the nightmare stages bring it: only what the golf course names. Delete it then.
using System;
using UnityEngine;

public class NightmareResultHUD : MonoBehaviour
{
	public void Show() { throw new NotImplementedException(); }
}
