/*
 * Sends the key and value to the server through SetUserFlagAsync. On completion it registers the
 * returned flag list under "UserFlags" in SharedObjectManager, the cache ExistUserFlag reads, and
 * then finishes, so the state waits for the response.
 */
using Solleren.Eagle.Network;

namespace HutongGames.PlayMaker.Actions
{
    public class SetUserFlag : FsmStateAction
    {
        [RequiredField]
        public FsmString key;
        
        [RequiredField]
        public FsmString value;
        
        public override void Reset()
        {
            key = null;
            value = null;
        }

        public override void OnEnter()
        {
            SetUserFlags();
        }

        private void SetUserFlags()
        {
            var api = WebAPIManager.GetInstance();
            var webApi = api.WebAPI;
            var task = webApi.Interface.SetUserFlagAsync(key.Value, value.Value).OnComplete((Solleren.IteratorTasks.Task<Solleren.Eagle.Network.SetUserFlagResponse> t) => 
            {
                if (t.IsCompleted)
                {
                    // Replaces the whole cached list with the server's list, so ExistUserFlag sees
                    // the new flag without another request.
                    Eagle.SharedObjectManager.Register("UserFlags", t.Result.UserFlags);
                    Finish();
                }
            });

            webApi.StartTask(task, SetUserFlags, true);
        }
    }
}
