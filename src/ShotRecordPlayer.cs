/*
 * Replays a recorded shot by moving the ball through time-stamped path points instead of
 * simulating physics. Play starts two coroutines that share startTime, skipTime and playIndex:
 * PlayStart interpolates the ball along the path and then writes the result back into the record,
 * and WaitBallFirstTouchGround plays the landing sound and callbacks at the recorded landing time.
 * Skip moves both to the final stretch of the path by advancing playIndex and adding to skipTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShotRecordPlayer : MonoBehaviour {
	/// <summary>
	/// Seconds of the path still shown after a skip.
	/// </summary>
	public const float SKIP_REMAIN_END_TIME = 2.0f;

	public bool IsPlaying { get; private set; }
	public bool IsSkipping { get; private set; }
	public BallBehaviour Ball { get; private set; }
	private int playIndex;
	private float startTime;
	/// <summary>
	/// Offset added to real elapsed time so the playback clock matches the path point Skip jumped
	/// to.
	/// </summary>
	private float skipTime;

	private ShotRecord record;
	private System.Action onBallFirstTouchGround;

	public bool IsSkippable() {
		return this.IsPlaying && !this.IsSkipping;
	}

	public void Play(BallBehaviour ball, ShotRecord rec, System.Action onFinished, System.Action onBallFirstTouchGround) {
		this.playIndex = 0;
		this.startTime = Time.time;
		this.skipTime = 0;
		this.IsPlaying = true;
		this.IsSkipping = false;
		this.record = rec;
		this.Ball = ball;
		this.onBallFirstTouchGround = onBallFirstTouchGround;

		StartCoroutine(this.PlayStart(() => {
			// On completion the recorded ground type goes to the ball and the ball's shot and
			// remain distances go back into the record; then the caller is told, and a cup result
			// plays the cup-in sound.
			this.Ball.GroundType = this.record.GroundType;
			this.record.ShotDistance = this.Ball.ShotDistance;
			this.record.RemainDistance = this.Ball.RemainDistance;
			this.IsPlaying = false;
			if (onFinished != null) {
				onFinished();
			}
			if (this.Ball.GroundType == GroundType.Cup) {
				Sounds.SE.CupIn.Play();
			}
		}));
		// Started by name so Skip can stop and restart it by name.
		StartCoroutine("WaitBallFirstTouchGround", this.record.PathData.TimeToLanding);
	}

	public void Skip() {
		if (!this.IsSkippable()) {
			return;
		}
		// If playback has already passed the point PathData returns for the last stretch, there is
		// nothing to skip.
		int last = this.record.PathData.GetLastTimeIndex(SKIP_REMAIN_END_TIME);
		if (last < this.playIndex) {
			return;
		}
		this.IsSkipping = true;
		this.playIndex = last;
		// skipTime is the gap between that point's time and the real elapsed time, so PlayStart's
		// clock jumps straight to it; the landing wait is shortened to the time still left before
		// landing.
		this.skipTime = this.record.PathData.PointList[this.playIndex].time - (Time.time - this.startTime);
		float waitTime = this.record.PathData.TimeToLanding - this.record.PathData.PointList[this.playIndex].time;
		StopCoroutine("WaitBallFirstTouchGround");
		// The landing wait is restarted only if the ball has not landed yet and the path has a
		// landing time.
		if (!this.Ball.IsTouchGround && (this.record.PathData.TimeToLanding > 0f)) {
			StartCoroutine("WaitBallFirstTouchGround", waitTime);
		}
	}

	private IEnumerator WaitBallFirstTouchGround(float waitTime) {
		// A zero wait fires nothing, including on the first call when the record's TimeToLanding
		// is zero.
		if (waitTime == 0f) {
			yield break;
		}
		yield return new WaitForSeconds(waitTime);
		this.Ball.IsTouchGround = true;
		GroundType groundType = this.Ball.CalcGroundType();
		if (!GroundTypeHelper.IsWaterBunkerGround(groundType)) {
			Sounds.SE.TouchGround(groundType).Play();
		}
		this.OnBallFirstTouchGround();
	}

	private void OnBallFirstTouchGround() {
		// The camera is told without requiring a receiver, so a camera lacking a TouchGround
		// handler is not an error.
		Camera.main.SendMessage("TouchGround", SendMessageOptions.DontRequireReceiver);
		if (this.onBallFirstTouchGround != null) {
			this.onBallFirstTouchGround();
		}
	}

	private IEnumerator PlayStart(System.Action onFinished) {
		this.Ball.IsShotActive = true;
		// Putter shots start on the ground, which also sets the roll direction in UpdateBallSpin;
		// physics is switched off so only this coroutine moves the ball.
		this.Ball.IsTouchGround = GolfClub.IsPutter(this.record.GolfClub);
		this.Ball.rigidbody.isKinematic = true;
		this.Ball.enabled = false;
		this.playIndex = 0;
		while (this.playIndex < this.record.PathData.PointList.Count - 1) {
			RecordedShot.TimePoint before = this.record.PathData.PointList[this.playIndex];
			RecordedShot.TimePoint next = this.record.PathData.PointList[this.playIndex + 1];
			this.Ball.transform.position = before.point;
			Vector3 prevPosition = before.point;
			while (this.skipTime + Time.time - this.startTime <= next.time) {
				float samplingDiff = next.time - before.time;
				// The clock is skipTime plus real elapsed time, and t is how far it lies between
				// the two samples; with samples at 1.0 and 1.5 and the clock at 1.2, t = 1 - 0.3 /
				// 0.5 = 0.4.
				float t = 1f - (next.time - (this.skipTime + Time.time - this.startTime)) / samplingDiff;
				Vector3 position = Vector3.Lerp(before.point, next.point, t);
				this.Ball.transform.position = position;
				this.UpdateBallSpin(position - prevPosition);
				yield return 0;
				prevPosition = position;
			}
			this.Ball.transform.position = next.point;
			// A Skip during the wait has already moved the index on to the segment to play next.
			if (before == this.record.PathData.PointList[this.playIndex]) {
				this.playIndex++;
			}
		}
		// One more frame passes at the final point before the ball is marked inactive and the
		// finish callback runs.
		yield return 0;
		this.Ball.IsShotActive = false;
		if (onFinished != null) {
			onFinished();
		}
	}

	private void UpdateBallSpin(Vector3 diff) {
		if (diff == Vector3.zero) {
			return;
		}
		float distance = diff.magnitude;
		// Rolling without slipping turns distance into distance over radius radians, converted to
		// degrees; with radius 0.5 a move of 0.1 gives 0.2 radians, about 11.5 degrees. The axis
		// is horizontal and perpendicular to the motion, and the sign flips while the ball is in
		// the air.
		float degreesPerDistance = 1.0f / Ball.BallRadius * Mathf.Rad2Deg;
		float rollAngle = distance * degreesPerDistance;
		rollAngle *= (Ball.IsTouchGround ? 1 : -1);
		Vector3 rollAxis = Vector3.Cross(Vector3.up, diff);
		Ball.transform.Rotate(rollAxis, rollAngle, Space.World);
	}
}
