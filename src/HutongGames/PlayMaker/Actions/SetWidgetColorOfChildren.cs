/*
 * Sets every active UIWidget under the target, including the target itself, to Color.gray. Unlike
 * GrayOutAction it keeps no alpha, since gray's alpha of 1 overwrites it, has no ignore list or
 * revert, and never calls Finish.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.GUI)]
    public class SetWidgetColorOfChildren : FsmStateAction
    {
        [RequiredField]
        public FsmOwnerDefault gameObject;
        
        public override void Reset()
        {
            gameObject = null;
        }

        public override void OnEnter()
        {
            GameObject target = Fsm.GetOwnerDefaultTarget(gameObject);
            if (target == null)
            {
                return;
            }

            var childs = target.GetComponentsInChildren<UIWidget>();
            
            foreach (var child in childs)
            {
                child.color = Color.gray;
            }
        }
    }
}
