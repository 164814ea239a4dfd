/*
 * Fetches the user info from the web API and stores it in WebAPIManager.UserInfo. Finish is called
 * only inside the completion callback when the task is completed, so the state waits for the
 * response.
 */
using Solleren.Eagle.Network;

namespace HutongGames.PlayMaker.Actions
{
    public class GetUserInfo : FsmStateAction
    {
        public override void OnEnter()
        {
            var api = WebAPIManager.GetInstance();
            var webApi = api.WebAPI;
            var task = webApi.Interface.GetUserInfoAsync().OnComplete((Solleren.IteratorTasks.Task<Solleren.Eagle.Network.GetUserInfoResponse> t) => 
            {
                if (t.IsCompleted)
                {
                    WebAPIManager.GetInstance().UserInfo = t.Result.UserInfo;
                    Finish();
                }
            });

            // OnEnter itself is passed to StartTask along with the task, the same pattern used by
            // the other web actions here.
            webApi.StartTask(task, OnEnter, true);
        }
    }
}
