/*
 * During a dricon event, shows the ball's shot distance in yards against a target and colors both
 * labels by the outcome. Awake clears the labels and either disables this component outside that
 * mode or disables a DistanceLabel on the same object. Nothing is drawn until SetDriconTargetYards
 * supplies the player; after that, Update redraws every frame, and OnShotFinished decides failure
 * when a shot ends.
 */
using UnityEngine;

public class DriconEventDistanceLabel : MonoBehaviour {
	#region Field
	[SerializeField]
	private UILabel distanceLabel;
	[SerializeField]
	private UILabel targetLabel;
	#endregion Field
	
	#region Controller
	private float driconTargetYards;
	private bool driconFailed;

	private readonly Color32 defaultColor = new Color32(255, 255, 255, 255);
	private readonly Color32 achievedColor = new Color32(89, 255, 214, 255);
	private readonly Color32 failedColor = new Color32(255, 182, 235, 255);
	
	private GolfPlayer player;
	#endregion Controller
	
	#region MonoBehaviour
	private void Awake() {
		distanceLabel.text = string.Empty;
		targetLabel.text = string.Empty;

		if (!Eagle.GameMode.IsDriconEvent) {
			this.enabled = false;
		} else {
			DistanceLabel defaultDistance = this.GetComponent<DistanceLabel>();
			if (defaultDistance != null) {
				defaultDistance.enabled = false;
			}
		}
	}
	
	private void Update() {
		UpdateDistance();
	}
	#endregion MonoBehaviour

	#region Setter
	private void OnShotFinished(BallBehaviour ball) {
		float distance = PlayPoint.RoundAsStringF1(Eagle.Extensions.MeterToYard(ball.ShotDistance));
		bool isPenaltyGround = GroundTypeHelper.IsPenaltyGround(ball.GroundType);
		// A shot fails if it lands on penalty ground or falls short of the target, with both
		// values rounded through RoundAsStringF1.
		this.driconFailed = (isPenaltyGround || distance < driconTargetYards);
		UpdateDistance();
	}

	public void SetDriconTargetYards(GolfPlayer player, float yards) {
		this.player = player;
		// Each call adds another subscription to the ball's shot-finished event.
		player.GolfBall.onShotFinished += OnShotFinished;
		driconTargetYards = PlayPoint.RoundAsStringF1(yards);
		targetLabel.text = "/" + driconTargetYards.ToString("F1") + " y";
	}
	
	private void UpdateDistance() {
		if (this.player == null) {
			return;
		}
		float distance = PlayPoint.RoundAsStringF1(Eagle.Extensions.MeterToYard(this.player.GolfBall.ShotDistance));
		distanceLabel.text = distance.ToString("F1") + " y";
		
		Color32 labelColor = defaultColor;
		// The failure color takes precedence. Otherwise a distance that reaches the target, such
		// as 250.0 against 250.0, uses the achieved color, and anything shorter stays white.
		if (driconFailed) {
			labelColor = failedColor;
		} else if (distance >= driconTargetYards) {
			labelColor = achievedColor;
		}
		SetDriconLabelColor(labelColor);
	}
	
	private void SetDriconLabelColor(Color32 color) {
		distanceLabel.color = color;
		targetLabel.color = color;
	}
	#endregion Setter
}
