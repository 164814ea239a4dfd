/*
 * Tints the UIWidgets under each GrayedOutTarget below the target gray, or white when revert is
 * true, keeping each widget's alpha. A GrayedOutTarget listed in ignores is skipped, as are the
 * widgets listed in that target's own IgnoreTargets. The action finishes right away.
 */
using UnityEngine;
using System.Linq;
using System;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.GUI)]
    public class GrayOutAction : FsmStateAction
    {
        [RequiredField]
        public FsmOwnerDefault gameObject;
        public FsmGameObject[] ignores;
        public FsmBool revert;
        
        public override void Reset()
        {
            gameObject = null;
            ignores = null;
        }

        public override void OnEnter()
        {
            var self = Fsm.GetOwnerDefaultTarget(gameObject);
            if (self == null)
            {
                return;
            }

            // Turns the FsmGameObject array into plain GameObjects, so the checks below compare
            // object references.
            var ignoreObjects = ignores.Select(x => x.Value).ToArray();
            var grayOuts = self.GetComponentsInChildren<GrayedOutTarget>();
            
            foreach (var grayOut in grayOuts)
            {
                // Skipping a target only skips its own pass; an enclosing GrayedOutTarget still
                // reaches the same widgets through its own GetComponentsInChildren.
                if (Array.IndexOf(ignoreObjects, grayOut.gameObject) != -1)
                {
                    continue;
                }

                var childs = grayOut.GetComponentsInChildren<UIWidget>();
                
                foreach (var child in childs)
                {
                    if (Array.IndexOf(grayOut.IgnoreTargets, child.gameObject) != -1)
                    {
                        continue;
                    }

                    // Color.gray and Color.white both have alpha 1, so the alpha is saved and
                    // restored to keep faded widgets faded; for example 0.4 stays 0.4.
                    var alpha = child.alpha;
                    child.color = revert.Value ? Color.white : Color.gray;
                    child.alpha = alpha;
                }
            }

            Finish();
        }
    }
}
