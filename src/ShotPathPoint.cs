/*
 * Scene markers that the shot-path logic can aim at, each with a priority and a capture radius,
 * copied into plain data objects for reachability tests. A point counts as reachable when it lies
 * within shot distance plus its radius, the start of the flight is not blocked, and at least two
 * of five parallel line casts toward it are clear of ground and obstacles.
 */
using UnityEngine;

public class ShotPathPoint : MonoBehaviour {
	[SerializeField]
	private int priority;
	[SerializeField]
	private float range;

	/// <summary>
	/// Draws the capture radius as a red wire sphere in the editor.
	/// </summary>
	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, this.range);
	}

	public ShotPathPointData GetData() {
		return new ShotPathPointData(this.priority, this.transform.position, this.range);
	}
}

public class ShotPathPointData {
	public int Priority { get; set; }
	public Vector3 Position { get; set; }
	public float Range { get; set; }

	public ShotPathPointData(int priority, Vector3 position, float range) {
		this.Priority = priority;
		this.Position = position;
		this.Range = range;
	}

	private static readonly int hitTestLayerMask = LayerMask.GetMask("Ground", "Obstacle");
	private static readonly int hitTestPassValue = 2;
	private static readonly Vector3 hitTestOffset = new Vector3(0, 21, 5);
	private static readonly float hitTestSpread = 7;
	private static readonly float hitTestLengthRatio = 0.9f;
	private static readonly Vector3 hitTestOriginLine = new Vector3(0, 10f, 10f);

	public bool IsReachable(Vector3 origin, float distance) {
		// Distances are compared squared and on the horizontal plane; for example a 200 shot with
		// Range 10 allows up to 210, or 44100 squared.
		float reachRange = distance + this.Range;
		float reachRangeSq = reachRange * reachRange;
		Vector3 dir = this.Position - origin;
		dir.y = 0;
		if (dir.sqrMagnitude > reachRangeSq) {
			return false;
		}
		if (this.HitTestFromOrigin(origin, dir)) {
			return false;
		}
		int hitTest = 0;
		// The five casts start from a point 21 up and 5 ahead, and from that point shifted 7 to
		// each side, up and down; each covers 90 percent of the horizontal distance and scores 1
		// when clear.
		hitTest += this.HitTestPath(origin, dir, hitTestOffset);
		hitTest += this.HitTestPath(origin, dir, hitTestOffset + new Vector3(hitTestSpread, 0, 0));
		hitTest += this.HitTestPath(origin, dir, hitTestOffset + new Vector3(-hitTestSpread, 0, 0));
		hitTest += this.HitTestPath(origin, dir, hitTestOffset + new Vector3(0, hitTestSpread, 0));
		hitTest += this.HitTestPath(origin, dir, hitTestOffset + new Vector3(0, -hitTestSpread, 0));
		return hitTest >= hitTestPassValue;
	}

	private bool HitTestFromOrigin(Vector3 origin, Vector3 dir) {
		// FromToRotation turns the local offset into a frame facing dir, so this ray runs from the
		// ball to a point 10 up and 10 ahead along the shot.
		Vector3 from = origin + Quaternion.FromToRotation(Vector3.forward, dir) * hitTestOriginLine;
		return Physics.Linecast(origin, from, hitTestLayerMask);
	}

	private int HitTestPath(Vector3 origin, Vector3 dir, Vector3 offset) {
		Vector3 from = origin + Quaternion.FromToRotation(Vector3.forward, dir) * offset;
		Vector3 to = from + hitTestLengthRatio * dir;
		bool hit = Physics.Linecast(from, to, hitTestLayerMask);
		return hit ? 0 : 1;
	}
}
