/*
 * Sends isTrue when a user flag with the given key exists and isFalse otherwise. The flag list is
 * read from SharedObjectManager under "UserFlags". If that cache is missing, it is fetched from
 * the web API, registered under the same key and then checked. SetUserFlag writes that same cache,
 * so a later check uses the list it stored.
 */
using Solleren.Eagle.Network;

namespace HutongGames.PlayMaker.Actions
{
    public class ExistUserFlag : FsmStateAction
    {
        [RequiredField]
        public FsmString key;
        
        [Tooltip("Event to send if the Bool variable is True.")]
        public FsmEvent isTrue;
        
        [Tooltip("Event to send if the Bool variable is False.")]
        public FsmEvent isFalse;
        
        public override void Reset()
        {
            key = null;
            isTrue = null;
            isFalse = null;
        }

        public override void OnEnter()
        {
            // The as cast gives null both when nothing is registered and when the stored object is
            // another type; either case leads to a fetch.
            var sharedFlags = Eagle.SharedObjectManager.Get("UserFlags") as System.Collections.Generic.List<Solleren.Eagle.Network.UserFlagInfo>;
            
            if (sharedFlags == null)
            {
                GetUserFlags();
                return;
            }
            
            CheckUserFlag(sharedFlags);
        }

        private void GetUserFlags()
        {
            var api = WebAPIManager.GetInstance();
            var webApi = api.WebAPI;
            var task = webApi.Interface.GetUserFlagsAsync().OnComplete((Solleren.IteratorTasks.Task<Solleren.Eagle.Network.GetUserFlagsResponse> t) => 
            {
                if (t.IsCompleted)
                {
                    // Caches the list before checking, so later ExistUserFlag actions skip the
                    // request.
                    Eagle.SharedObjectManager.Register("UserFlags", t.Result.UserFlags);
                    CheckUserFlag(t.Result.UserFlags);
                }
            });

            webApi.StartTask(task, GetUserFlags, true);
        }

        private void CheckUserFlag(System.Collections.Generic.List<Solleren.Eagle.Network.UserFlagInfo> userFlags)
        {
            // Matches on Key only; the flag's value is not checked, and a key with no match gives
            // null and sends isFalse.
            var flag = userFlags.Find(f => f.Key == key.Value);
            Fsm.Event(flag != null ? isTrue : isFalse);
        }
    }
}
