using Eagle.UI;
using UnityEngine;

/// <summary>
/// The shot gauge. A press starts it and the gauge fills and empties, a second press takes its
/// power; the impact pointer then falls from the top through the impact zone (its centre is 0)
/// and a third press takes the impact. A putt is struck at the power: the second press ends it.
/// </summary>
public class ShotGauge : MonoBehaviour
{
	public enum GaugeState
	{
		Stop,
		WaitForSelectPower,
		WaitForSelectImpact,
	}

	public enum ViewMode
	{
		Normal,
		Putter,
	}

	/// <summary>The gauge fills (and the pointer falls) this much a second.</summary>
	const float speed = 1f;

	[SerializeField] private GameObject shotButton;
	[SerializeField] private GameObject positionPointer;
	[SerializeField] private UIFilledSprite gauge;
	[SerializeField] private UILabel shotDistanceLabel;
	[SerializeField] private UILabel shotRateLabel;
	public GameObject powerAssistPointer;

	private float time;
	private float power;
	private float impact;
	private float niceShotRange;

	public GaugeState State { get; private set; }
	public ViewMode View { get; set; }

	public GameObject ShotButton
	{
		get { return shotButton; }
	}

	public GameObject PositionPointer
	{
		get { return positionPointer; }
	}

	public void Reset(GolfPlayer player)
	{
		State = GaugeState.Stop;
		SetGaugeFillAmount(0f);
		SetImpactPointer(1f);
		powerAssistPointer.SetActive(true);
		shotRateLabel.text = "";
	}

	/// <summary>Marks the power that carries the shot to the aimed point.</summary>
	public void SetPowerHint(float power)
	{
		powerAssistPointer.transform.localPosition = new Vector3(power, 0f, 0f);
	}

	public void SetNiceShotRange(float range)
	{
		niceShotRange = range;
	}

	public void SetShotDistance(float distance)
	{
		shotDistanceLabel.text = Mathf.RoundToInt(Eagle.Extensions.MeterToYard(distance)) + "y";
	}

	public void SetGaugeFillAmount(float power)
	{
		gauge.fillAmount = power;
	}

	public void SetImpactPointer(float impact)
	{
		positionPointer.transform.localPosition = new Vector3(impact, 0f, 0f);
	}

	public void SetImpactPointerAtPower()
	{
		SetImpactPointer(gauge.fillAmount);
	}

	public void HidePowerAssistPointer()
	{
		powerAssistPointer.SetActive(false);
	}

	void ChangeShotGaugeState()
	{
		switch (State)
		{
		case GaugeState.Stop:
			State = GaugeState.WaitForSelectPower;
			time = 0f;
			SendMessageUpwards("OnShotGaugeStart");
			break;
		case GaugeState.WaitForSelectPower:
			power = gauge.fillAmount;
			SendMessageUpwards("OnSelectShotGaugePower");
			if (View == ViewMode.Putter)
			{
				SetImpactPointerAtPower();
				Finish(0f);
				break;
			}
			State = GaugeState.WaitForSelectImpact;
			time = 0f;
			break;
		case GaugeState.WaitForSelectImpact:
			Finish(impact);
			break;
		}
	}

	void Update()
	{
		time += Time.deltaTime * speed;
		if (State == GaugeState.WaitForSelectPower)
		{
			SetGaugeFillAmount(Mathf.PingPong(time, 1f));
		}
		else if (State == GaugeState.WaitForSelectImpact)
		{
			impact = 1f - time;
			SetImpactPointer(impact);
			// Past the bottom the ball is struck as badly as it can be.
			if (impact <= -1f)
			{
				Finish(-1f);
			}
		}
	}

	void Finish(float position)
	{
		State = GaugeState.Stop;
		SendMessageUpwards("OnShotGaugeFinish", new ShotStatus { Power = power, Position = position });
	}

	void ShowShotRate(float rate)
	{
		shotRateLabel.text = Mathf.RoundToInt(rate * 100) + "%";
	}
}
