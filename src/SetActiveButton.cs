/*
 * On click, activates every object in the first list and then deactivates every object in the
 * second, so an object in both lists ends up inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetActiveButton : MonoBehaviour {

	[SerializeField]
	List<GameObject> SetActiveObjectList   = new List<GameObject>();
	[SerializeField]
	List<GameObject> SetInactiveObjectList = new List<GameObject>();

	void OnClick(){
		foreach (GameObject targetObject in SetActiveObjectList) {
			targetObject.SetActive(true);
		}
		foreach (GameObject targetObject in SetInactiveObjectList) {
			targetObject.SetActive(false);
		}
	}
}
