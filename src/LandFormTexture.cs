using UnityEngine;

/// <summary>
/// The ground the ball came to rest on, with the distance left to the cup.
/// </summary>
public class LandFormTexture : MonoBehaviour
{
	public class LandFormInfo
	{
		public GroundType groundType;
		public float remainDistance;

		public LandFormInfo(GroundType groundType, float remainDistance)
		{
			this.groundType = groundType;
			this.remainDistance = remainDistance;
		}
	}

	[SerializeField] private UILabel landFormLabel;

	void StartAnimation(LandFormInfo info)
	{
		landFormLabel.text = info.groundType + " " + Mathf.RoundToInt(Eagle.Extensions.MeterToYard(info.remainDistance)) + "y";
	}
}
