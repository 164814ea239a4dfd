/*
 * On click, calls `methodName` without arguments on the object found at `controllerPath` during
 * `Awake`.
 */
using UnityEngine;

public class MessageButton : MonoBehaviour
{
	[SerializeField]
	private string controllerPath;
	
	[SerializeField]
	private string methodName;

	private GameObject controller;

	void Awake()
	{
		controller = GameObject.Find(controllerPath);
	}

	void OnClick()
	{
		controller.SendMessage(methodName);
	}
}
