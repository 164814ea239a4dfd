/*
 * Shows wind with the child particle systems. `Awake` turns their emission off and records each
 * start speed, and `UpdateWind` turns the group about the vertical axis and scales those speeds.
 */
using System.Collections.Generic;
using UnityEngine;

public class CourseWindEffect : MonoBehaviour
{
	private class ParticleInfo
	{
		public ParticleSystem particle;
		public float defaultStartSpeed;
	}

	private List<ParticleInfo> particleInfoList;

	void Awake()
	{
		particleInfoList = new List<ParticleInfo>();

		var particles = GetComponentsInChildren<ParticleSystem>();
		foreach (var particle in particles)
		{
			particle.enableEmission = false;
			particleInfoList.Add(new ParticleInfo{ particle = particle, defaultStartSpeed = particle.startSpeed });
		}
	}

	public void SetPosition(Vector3 position)
	{
		transform.localPosition = position;
	}

	public void UpdateWind(float velocity, float angle)
	{
		transform.localRotation = Quaternion.AngleAxis(angle, Vector3.up);
		// Emission runs only when velocity rounds above zero, so 0.4 stays off and 0.6 turns on.
		bool state = Mathf.RoundToInt(velocity) > 0;

		foreach (var info in particleInfoList)
		{
			info.particle.enableEmission = state;
			info.particle.startSpeed = velocity * info.defaultStartSpeed;
		}
	}
}
