/*
 * A PlayMaker state action that opens a master-data NPC window when its state is entered and
 * closes it when the state exits. OnEnter sets the entered flag, starts a coroutine on the event
 * receiver's MonoBehaviour and finishes at once. The coroutine waits until the end of the frame
 * and opens the window only if the state is still active, then applies the optional position and
 * each keyword pair. OnExit clears the flag and, like Reset, closes any window held in the window
 * field.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

using Eagle;
using Eagle.UI;

namespace HutongGames.PlayMaker.Actions
{
    // プレイメーカー作成メニュー内に表示されるメニュー名を設定
    [ActionCategory(ActionCategory.Color)]
    [Tooltip("Displays an NPC window.")]
    public class NPCWindowPlayMakerAction : FsmStateAction {
        [Tooltip("The NPC Window ID")]
        [RequiredField] 
        public FsmInt npcWindowId = null;
        [Tooltip("The GameObject to receive events")]
        [RequiredField] public FsmOwnerDefault eventReceiver;
        [Tooltip("The new parent for the Game Object.")]
        public FsmGameObject parent;

        // The position.
        public FsmVector3 position;

        // NPCWindow
        private NPCWindow window = null;
        // Whether the state is active: one left before the end of its frame opens no window.
        private bool entered;

        /// <summary>
        /// Each pair is applied once the window opens, reading the FsmString value at that moment.
        /// </summary>
        public ReplaceKeyword[] replaceKeyword;

        // リセット時
        public override void Reset () {
            eventReceiver = null;
            parent = null;
            CloseWindow();
        }

        // ステートがアクティブになった時
        public override void OnEnter() {
            entered = true;
            DoAddNPCWindow();
            Finish ();
        }

        public override void OnExit() {
            entered = false;
            CloseWindow();
        }

        private void CloseWindow() {
            if (window != null)
            {
                window.Close();
                window = null;
            }
        }

        private void DoAddNPCWindow() {
            GameObject receiver = base.Fsm.GetOwnerDefaultTarget (this.eventReceiver);
            MonoBehaviour behaviour = receiver.GetComponent<MonoBehaviour>();
            // The receiver must carry a MonoBehaviour to host the coroutine; GetComponent returns
            // null otherwise and the call throws.
            behaviour.StartCoroutine(WaitForEndOfFrame());
        }

        IEnumerator WaitForEndOfFrame() {
            yield return new UnityEngine.WaitForEndOfFrame();
            if (entered) {
                AddNPCWindow();
            }
        }

        private void AddNPCWindow () {
            GameObject receiver = base.Fsm.GetOwnerDefaultTarget (this.eventReceiver);

            if (!parent.IsNone) {
                // Both branches pass the receiver so the window's buttons message it; with no
                // parent set, the window goes under the 2D UI camera.
                window = NPCWindow.Open (npcWindowId.Value, parent.Value.transform, receiver);
            } else {
                window = NPCWindow.Open (npcWindowId.Value, receiver);
            }

            if (window == null) {
                UnityEngine.Debug.Log ("Could not add NPC Window");
                return;
            }

            if (!position.IsNone)
            {
                window.transform.localPosition = position.Value;
            }

            if (replaceKeyword.Length == 0)
            {
                return;
            }

            foreach (var entry in replaceKeyword)
            {
                window.ReplaceKeyword(entry.key, entry.value.Value);
            }
        }
    }

    public class ReplaceKeyword
    {
        public string key;
        public FsmString value;
    }
}
