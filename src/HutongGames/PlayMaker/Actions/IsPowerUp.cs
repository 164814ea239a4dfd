/*
 * Checks whether the character's current equipment power exceeds that of the starter gear: the
 * first upper-body item for the character's gender plus the first club. The item codes are looked
 * up in MasterDataManager, their powerBase values are added, and isTrue is sent only when the
 * calculator's Power is strictly greater. SaveTutorialPlayMakerAction records the tutorial step,
 * either locally in UserInfo or through the server, which then returns the stored step.
 */
using Solleren.Eagle.Network;

namespace HutongGames.PlayMaker.Actions
{
    public class IsPowerUp : FsmStateAction
    {
        /// <summary>
        /// Item codes looked up in MasterDataManager by OnEnter.
        /// </summary>
        private static readonly int firstMaleUpperBodyItemCode   = 101000100;
        private static readonly int firstfemaleUpperBodyItemCode = 201000100;
        private static readonly int firstClubItemCode            = 6000100;

        [Tooltip("Event to send if the Bool variable is True.")]
        public FsmEvent isTrue;

        [Tooltip("Event to send if the Bool variable is False.")]
        public FsmEvent isFalse;

        public override void Reset()
        {
            isTrue = null;
            isFalse = null;
        }

        public override void OnEnter()
        {
            var api = WebAPIManager.GetInstance();

            // Any Gender value other than MALE uses the female code.
            var firstBodyCode = api.CharacterInfo.Gender == (int)Gender.MALE ? firstMaleUpperBodyItemCode : firstfemaleUpperBodyItemCode;

            var body = MasterDataManager.Instance.GetItemData(firstBodyCode);
            var club = MasterDataManager.Instance.GetItemData(firstClubItemCode);

            // For example, a body powerBase of 10 and a club powerBase of 15 give 25; a Power of
            // 25 sends isFalse and 26 sends isTrue.
            var power = body.powerBase + club.powerBase;

            var isPowerUp = power < api.CharacterEquipmentInfo.calculator.Power;
            Fsm.Event(isPowerUp ? isTrue : isFalse);
        }
    }
}

/// <summary>
/// チュートリアルのステップ進行状態を保存するロジック.PlayMaker用
/// </summary>
public class SaveTutorialPlayMakerAction : HutongGames.PlayMaker.FsmStateAction 
{
    /// <summary>
    /// Cast to int both for the local write and for the server request.
    /// </summary>
    public TutorialStepID step;
    public HutongGames.PlayMaker.FsmBool isLocal;

    public SaveTutorialPlayMakerAction() 
    {
    }

    public override void Reset() 
    {
        // Reset leaves isLocal as it is.
        this.step = TutorialStepID.None;
    }

    public override void OnEnter() 
    {
        // Local mode writes the step straight into UserInfo without a request; neither branch
        // calls Finish.
        if (this.isLocal.Value) 
        {
            WebAPIManager.GetInstance().UserInfo.TutorialStep = (int)step;
        } 
        else 
        {
            this.SaveTutorialStep();
        }
    }

    public void SaveTutorialStep() 
    {
        var api = global::WebAPIManager.GetInstance();
        var webApi = api.WebAPI;
        var task = webApi.Interface.SaveTutorialProgressAsync((int)this.step).OnComplete(delegate (Solleren.IteratorTasks.Task<global::Solleren.Eagle.Network.SaveTutorialProgressResponse> t) 
        {
            if (t.IsCompleted) 
            {
                // Stores the step the server returns, not the local step field.
                WebAPIManager.GetInstance().UserInfo.TutorialStep = t.Result.TutorialStep;
            }
        });

        webApi.StartTask(task, SaveTutorialStep, true);
    }
}
