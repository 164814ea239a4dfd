/*
 * Creates a tutorial effect from a Resources prefab, attaches it under the owner-default target
 * and wires it to that target. OnEnter picks a prefab path from effectType, instantiates and
 * parents the effect, and applies the optional scale and position. It then records the effect in
 * storeObject and points every UIForwardEvents inside it at the target. For Touch, Watch and
 * Transparent it also copies the target's BoxCollider onto the effect, then shows or hides the
 * cover, and for Watch sends button messages to the FSM owner. OnExit destroys whatever
 * storeObject holds unless dontDestroy is true. Each private helper resolves the target again from
 * gameObject.
 */
using UnityEngine;
using Eagle;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.GUI)]
    public class AttachTutorialEffectAction : FsmStateAction
    {
        /// <summary>
        /// Selects the prefab path in OnEnter; Transparent, and any value not tested there, falls
        /// to the final else branch.
        /// </summary>
        public enum EffectType
        {
            Swipe,
            Touch,
            Watch,
            Transparent,
            SlideUp,
            SlideDown,
        }

        [RequiredField]
        public FsmOwnerDefault gameObject;
        public FsmVector3 scale;
        public FsmVector3 position;
        public EffectType effectType;
        [UIHint(UIHint.Variable)]
        [Tooltip("Optionally store the created object.")]
        public FsmGameObject storeObject;
        public FsmBool enableCover;
        public FsmBool dontDestroy;
        public FsmBool disableClickEvent;
        
        /// <summary>
        /// Resource paths passed to Resources.Load by InstantiateEffect, one for each EffectType
        /// value.
        /// </summary>
        private static readonly string swipeEffectPath = "Tutorial/Effects/SwipeEffect Panel";
        private static readonly string touchEffectPath = "Tutorial/Effects/Touch Effect";
        private static readonly string watchEffectPath = "Tutorial/Effects/Watch Effect";
        private static readonly string transparentEffectPath = "Tutorial/Effects/Transparent Effect";
        private static readonly string slideUpEffectPath = "Tutorial/Effects/Slide Effect UP";
        private static readonly string slideDownEffectPath = "Tutorial/Effects/Slide Effect Down";

        public override void Reset()
        {
            gameObject = null;
            // Defaults to a variable with no name, which PlayMaker treats as unset (IsNone), so
            // OnEnter leaves the prefab's own scale and position unless a value is assigned.
            scale = new FsmVector3() { UseVariable = true };
            position = new FsmVector3() { UseVariable = true };
            storeObject = null;
            enableCover = true;
            // Defaults to false, so OnExit destroys the effect by default.
            dontDestroy = new FsmBool() { UseVariable = false };
            disableClickEvent = false;
        }

        public override void OnEnter()
        {
            var targetObj = Fsm.GetOwnerDefaultTarget(gameObject);
            
            // Without a target nothing is created and Finish is not called.
            if (targetObj == null)
            {
                return;
            }

            string effectPath = null;

            if (effectType == EffectType.Swipe)
            {
                effectPath = swipeEffectPath;
            }
            else if (effectType == EffectType.Touch)
            {
                effectPath = touchEffectPath;
            }
            else if (effectType == EffectType.Watch)
            {
                effectPath = watchEffectPath;
            }
            else if (effectType == EffectType.SlideUp)
            {
                effectPath = slideUpEffectPath;
            }
            else if (effectType == EffectType.SlideDown)
            {
                effectPath = slideDownEffectPath;
            }
            else
            {
                // Reached by Transparent.
                effectPath = transparentEffectPath;
            }
            
            GameObject effect = InstantiateEffect(effectPath);
            // Parenting happens first, so the localScale and localPosition set below are relative
            // to the target.
            effect.transform.SetParentInitialize(targetObj.transform);
            
            if (scale.IsNone == false)
            {
                effect.transform.localScale = scale.Value;
            }
            
            if (position.IsNone == false)
            {
                effect.transform.localPosition = position.Value;
            }

            // OnExit destroys this stored object, so storeObject is also how the effect is cleaned
            // up.
            storeObject.Value = effect;
            // Runs before ImitateTargetBoxCollider, so the forwarder that gets the copied collider
            // already targets the same object.
            SetEventTarget(effect);
            
            if (effectType == EffectType.Touch
                || effectType == EffectType.Watch
                || effectType == EffectType.Transparent)
            {
                // Only these three types have their hit area sized to match the target; Swipe,
                // SlideUp and SlideDown keep the prefab's collider.
                ImitateTargetBoxCollider(effect);
            }
            
            EnableCover(effect);

            if (effectType == EffectType.Watch)
            {
                // Watch routes the first UIButtonMessage to the FSM owner, not to the gameObject
                // target used by the forwarders.
                var button = effect.GetComponentInChildren<UIButtonMessage>();
                
                if (button != null)
                {
                    button.target = Fsm.Owner.gameObject;
                }
            }

            // Finishes at once; the effect stays in place until OnExit.
            Finish();
        }

        public override void OnExit()
        {
            // With dontDestroy true the effect outlives the state and must be removed by other
            // code.
            if (dontDestroy.Value == false)
            {
                NGUITools.Destroy(storeObject.Value);
            }
        }

        private GameObject InstantiateEffect(string path)
        {
            return (GameObject)Object.Instantiate(Resources.Load(path));
        }

        /// <summary>
        /// Retargets every UIForwardEvents in the effect, including inactive ones are not covered
        /// since GetComponentsInChildren skips inactive objects by default.
        /// </summary>
        private void SetEventTarget(GameObject effect)
        {
            var targetObj = Fsm.GetOwnerDefaultTarget(gameObject);
            var forwardEvents = effect.GetComponentsInChildren<UIForwardEvents>();
            
            foreach (var fwdEvent in forwardEvents)
            {
                fwdEvent.target = targetObj;
            }
        }

        /// <summary>
        /// Copies the target's BoxCollider center and size onto the collider that sits with the
        /// first UIForwardEvents, so the effect takes input over the same area as the target. It
        /// returns early if the target has no BoxCollider or the effect has no forwarder.
        /// </summary>
        private void ImitateTargetBoxCollider(GameObject effect)
        {
            var targetObj = Fsm.GetOwnerDefaultTarget(gameObject);
            var box = targetObj.GetComponent<BoxCollider>();
            
            if (box == null)
            {
                return;
            }

            var forwardEvents = effect.GetComponentInChildren<UIForwardEvents>();
            
            if (forwardEvents == null)
            {
                return;
            }
            
            // disableClickEvent only clears onPress on this first forwarder, and only for the
            // three types that reach this method.
            if (disableClickEvent.Value)
            {
                forwardEvents.onPress = false;
            }
            
            var effectBox = forwardEvents.GetComponent<BoxCollider>();
            effectBox.center = box.center;
            effectBox.size = box.size;
        }

        private void EnableCover(GameObject effect)
        {
            var cover = effect.GetComponentInChildren<UIStretch>();
            
            if (cover == null)
            {
                return;
            }
            
            // Only the first UIStretch found is treated as the cover; its object is shown or
            // hidden per enableCover, which Reset sets to true.
            cover.gameObject.SetActive(enableCover.Value);
        }
    }
}
