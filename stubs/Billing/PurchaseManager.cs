// Stand-in for the in-app billing plugin's purchase manager: the store is only logged, and nothing is paid.
using UnityEngine;

public static class PurchaseManager
{
	public static void Create() { Debug.Log("Billing: store created; no purchase is made here"); }
}
