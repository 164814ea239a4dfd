/*
 * Drives the visual effects for a player's skills during a shot: body and ball auras, ball skill
 * effects, the Tomahawk ground explosion, and wind and shot-gauge UI effects. Player and Hud must
 * be set before any show or hide call, because every choice reads the player's skills and anchors
 * to model nodes, the ball or HUD elements. Each effect is spawned hidden and shown after its
 * create delay; after a further activate delay onActivateSkillEffect fires. Removal waits the
 * remove delay and then destroys the tracked instance. The shot handlers swap auras for ball
 * effects at the shot, remove ball skills on first ground contact, and clear auras when the shot
 * ends.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;


[Serializable]
public class SkillEffectSource
{
	[SerializeField]
	private SkillEffectID id;
	[SerializeField]
	private GameObject visualEffect;
	[SerializeField]
	private float createDelay;
	[SerializeField]
	private float activateDelay;
	[SerializeField]
	private float removeDelay;
	public SkillEffectID Id { get { return id; } }
	public GameObject VisualEffect { get { return visualEffect; } }
	public float CreateDelay { get { return createDelay; } }
	public float ActivateDelay { get { return activateDelay; } }
	public float RemoveDelay { get { return removeDelay; } }
	/// <summary>
	/// Not serialized, and not read by SkillEffect.
	/// </summary>
	public Vector3 Position { get; set; }
	public Transform Parent { get; set; }
}


public class SkillEffect : MonoBehaviour
{
	public SkillEffectSource[] effectSources;
	private Dictionary<SkillEffectID, SkillEffectSource> effects;
	private Dictionary<SkillEffectID, GameObject> effectObjects;
	/// <summary>
	/// A skill kind missing from this map shows no wind effect.
	/// </summary>
	private static readonly Dictionary<SkillKind, SkillEffectID> windSkillEffect = new Dictionary<SkillKind, SkillEffectID>
	{
		{ SkillKind.WindStop, SkillEffectID.WindStop },
		{ SkillKind.WindPowerUp, SkillEffectID.WindPowerUp },
		{ SkillKind.WindPowerDown, SkillEffectID.WindPowerDown },
	};
	/// <summary>
	/// These shot skills get an effect attached to the ball while it is in flight.
	/// </summary>
	private static readonly Dictionary<SkillKind, SkillEffectID> ballSkillEffect = new Dictionary<SkillKind, SkillEffectID>
	{
		{ SkillKind.TomahawkShot, SkillEffectID.TomahawkArrow },
		{ SkillKind.MizukiriShot, SkillEffectID.MizukiriBall },
		{ SkillKind.LeafThroughShot, SkillEffectID.LeafThroughBall },
		{ SkillKind.PowerUpShot, SkillEffectID.PowerUpBall },
	};
	
	/// <summary>
	/// Raised for every created id, auras and UI effects included, once its create and activate
	/// delays have passed.
	/// </summary>
	public event Action<SkillEffectID> onActivateSkillEffect;
	
	public GolfPlayer Player { get; set; }
	public GolfCourseHUD Hud { get; set; }
	
	
	private void Awake()
	{
		// A duplicate Id makes Add throw; an id missing here makes later lookups throw
		// KeyNotFoundException.
		effects = new Dictionary<SkillEffectID, SkillEffectSource>(effectSources.Length);
		for (var i = 0; i < effectSources.Length; i++) {
			effects.Add(effectSources[i].Id, effectSources[i]);
		}
		effectObjects = new Dictionary<SkillEffectID, GameObject>();
	}
	
	
	private void CreateEffect(SkillEffectID id, Transform parent)
	{
		StartCoroutine(WaitCreateEffect(id, parent, false));
	}
	
	
	private void CreateUIEffect(SkillEffectID id, Transform parent)
	{
		StartCoroutine(WaitCreateEffect(id, parent, true));
	}
	
	
	private IEnumerator WaitCreateEffect(SkillEffectID id, Transform parent, bool useRotationScale)
	{
		var effect = effects[id];
		// Reparenting keeps world rotation and scale, so only UI effects copy the prefab's local
		// rotation and scale; every effect takes its local position.
		var effectObj = UnityEngine.Object.Instantiate(effect.VisualEffect) as GameObject;
		var effectTransform = effectObj.transform;
		effectTransform.parent = parent;
		var sourceTransform = effect.VisualEffect.transform;
		effectTransform.localPosition = sourceTransform.localPosition;
		if (useRotationScale) {
			effectTransform.localRotation = sourceTransform.localRotation;
			effectTransform.localScale = sourceTransform.localScale;
		}
		// One instance per id; creating the same id again overwrites the entry.
		effectObjects[id] = effectObj;
		effectObj.SetActive(false);
		
		if (effect.CreateDelay > 0f) {
			yield return new WaitForSeconds(effect.CreateDelay);
		}
		// Unity's == treats an effect destroyed during the wait as null.
		if (effectObj != null) {
			effectObj.SetActive(true);
		}
		
		// OnActivateSkillEffect
		if (effect.ActivateDelay > 0f) {
			yield return new WaitForSeconds(effect.ActivateDelay);
		}
		// Fires even if the effect was destroyed during the waits, since only the subscription is
		// checked.
		if (onActivateSkillEffect != null) {
			onActivateSkillEffect(id);
		}
	}
	
	
	private void RemoveEffect(SkillEffectID id)
	{
		StopCoroutine("WaitRemoveEffect");
		
		StartCoroutine(WaitRemoveEffect(id));
	}
	
	
	private IEnumerator WaitRemoveEffect(SkillEffectID id)
	{
		var effect = effects[id];
		// Timed from the remove call, not from activation.
		if (effect.RemoveDelay > 0f) {
			yield return new WaitForSeconds(effect.RemoveDelay);
		}
		if (effectObjects.ContainsKey(id)) {
			UnityEngine.Object.Destroy(effectObjects[id]);
			effectObjects.Remove(id);
		}
	}
	
	
	private void OnShoot(ShotRecord record)
	{
		// The pre-shot ball aura is removed, then the explosion and the ball skill effect are
		// created.
		DestroyBallAuraEffect();
		CreateBallExplodeEffect();
		CreateBallSkillEffect();
	}
	
	
	private void OnShotFinished(ShotRecord record)
	{
		// Removes the body aura, then the ball skill and shot-gauge effects through
		// HideSkillEffect.
		DestroyBodyAuraEffect();
		HideSkillEffect();
	}
	
	
	private void OnBallFirstTouchGround()
	{
		RemoveBallSkillEffect();
		if(Player.GetSkillSet(SkillKind.TomahawkShot) != null) {
			// The explosion attaches to the ball whenever the player has TomahawkShot.
			CreateEffect(SkillEffectID.TomahawkExplode, Player.GolfBall.transform);
		}
	}
	
	
	public void ShowSkillEffect()
	{
		// body aura effect
		CreateBodyAuraEffect();
		// ball aura effect
		CreateBallAuraEffect();
		// wind skill effect
		CreateWindSkillEffect();
		
		// shot gauge skill effect (talent)
		if (Player.GetSkillSet(SkillKind.ShotGaugeSlow) != null) {
			// Attaches to the gauge pointer's first child; GetChild(0) throws if it has none.
			CreateUIEffect(SkillEffectID.ShotGaugeSlow, Hud.ShotGaugePositionPointer.transform.GetChild(0));
		}
	}
	
	
	public void HideSkillEffect()
	{
		// ball skill effect
		RemoveBallSkillEffect();
		
		// shot gauge skill effect (talent)
		if (Player.GetSkillSet(SkillKind.ShotGaugeSlow) != null) {
			// Removed only if the player still has the skill when hiding.
			RemoveEffect(SkillEffectID.ShotGaugeSlow);
		}
	}
	
	
	public void ShowWindDirectionResetSkillEffect()
	{
		// Each call adds a new instance and replaces the tracked one.
		CreateUIEffect(SkillEffectID.WindDirectionReset, Hud.WindUI.transform);
	}
	
	
	private void CreateBodyAuraEffect()
	{
		if(Player.IsSkillAuraColorTypeNone()) {
			return;
		}
		// Unlike the wind and ball methods, UseSkill is not null-checked here, and .Value throws
		// InvalidOperationException when no id is returned.
		var id = Player.UseSkill.GetBodyAuraEffectID().Value;
		CreateEffect(id, Player.Model.Effect3Node.transform);
	}
	
	
	private void DestroyBodyAuraEffect()
	{
		if(Player.IsSkillAuraColorTypeNone()) {
			return;
		}
		var id = Player.UseSkill.GetBodyAuraEffectID().Value;
		RemoveEffect(id);
	}
	
	
	private void CreateBallAuraEffect()
	{
		if(Player.IsSkillAuraColorTypeNone()) {
			return;
		}
		var id = Player.UseSkill.GetBallAuraEffectID().Value;
		CreateEffect(id, Player.Model.Effect4Node.transform);
	}
	
	
	private void DestroyBallAuraEffect()
	{
		if(Player.IsSkillAuraColorTypeNone()) {
			return;
		}
		var id = Player.UseSkill.GetBallAuraEffectID().Value;
		RemoveEffect(id);
	}
	
	
	private void CreateBallExplodeEffect()
	{
		if(Player.IsSkillAuraColorTypeNone()) {
			return;
		}
		// Always the red explosion, whatever the aura colour.
		CreateEffect(SkillEffectID.RedAuraBallExplode, Player.Model.Effect4Node.transform);
	}
	
	
	private void CreateWindSkillEffect()
	{
		SkillEffectID effectIDA;
		var skill = Player.UseSkill;
		// SkillA takes precedence: with SkillA WindStop and SkillB WindPowerUp, only the WindStop
		// effect shows, so at most one wind effect appears.
		if(skill != null && windSkillEffect.TryGetValue(skill.SkillA.Kind, out effectIDA)) {
			CreateUIEffect(effectIDA, Hud.WindUI.transform);
		} else {
			SkillEffectID effectIDB; 
			if(skill != null && windSkillEffect.TryGetValue(skill.SkillB.Kind, out effectIDB)) {
				CreateUIEffect(effectIDB, Hud.WindUI.transform);
			}
		}
	}
	
	
	private void CreateBallSkillEffect()
	{
		SkillEffectID effectIDA;
		var skill = Player.UseSkill;
		// Same precedence: at most one ball skill effect, SkillA first.
		if(skill != null && ballSkillEffect.TryGetValue(skill.SkillA.Kind, out effectIDA)) {
			CreateEffect(effectIDA, Player.GolfBall.transform);
		} else {
			SkillEffectID effectIDB; 
			if(skill != null && ballSkillEffect.TryGetValue(skill.SkillB.Kind, out effectIDB)) {
				CreateEffect(effectIDB, Player.GolfBall.transform);
			}
		}
	}
	
	
	private void RemoveBallSkillEffect()
	{
		SkillEffectID effectIDA;
		var skill = Player.UseSkill;
		// The same precedence as creation picks the id, so this removes what CreateBallSkillEffect
		// made, as long as the skills have not changed.
		if(skill != null && ballSkillEffect.TryGetValue(skill.SkillA.Kind, out effectIDA)) {
			RemoveEffect(effectIDA);
		} else {
			SkillEffectID effectIDB; 
			if(skill != null && ballSkillEffect.TryGetValue(skill.SkillB.Kind, out effectIDB)) {
				RemoveEffect(effectIDB);
			}
		}
	}
}
