/*
 * Holds inspector settings for one course-result effect: id, prefab, and create and remove delays,
 * all read-only. `Position` and `Parent` are runtime properties that Unity does not serialize.
 */
using System;
using UnityEngine;

[Serializable]
public class GolfCourseResultEffectSource
{
	[SerializeField] private GolfCourseResultID id;
	[SerializeField] private GameObject visualEffect;
	[SerializeField] private float createDelay;
	[SerializeField] private float removeDelay;

	public GolfCourseResultID Id { get { return id; } }
	public GameObject VisualEffect { get { return visualEffect; } }
	public float CreateDelay { get { return createDelay; } }
	public float RemoveDelay { get { return removeDelay; } }
	public Vector3 Position { get; set; }
	public Transform Parent { get; set; }
}
