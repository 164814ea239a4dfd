/*
 * Stores an editable friction value on a scene object for other code.
 */
using UnityEngine;

public class ObstacleParam : MonoBehaviour {

	[SerializeField]
	private float friction;

	public float Friction {
		get { return this.friction; }
		set { this.friction = value; }
	}
}
