/*
 * Finds the first usable skill that the HUD's player can use now, writes its 1-based position to
 * setValue and sends isTrue. If none can be used it sends isFalse and leaves setValue unchanged.
 */
using System.Linq;

namespace HutongGames.PlayMaker.Actions
{
    public class HasAvailableSkill : FsmStateAction
    {
        [RequiredField]
        [Tooltip("Set the value of the variable.")]
        public FsmInt setValue;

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
            var useAbleSkillList = WebAPIManager.GetInstance().CharacterEquipmentInfo.GetUseableSkillList();
            // The HUD comes from the FSM object variable named "GolfCourseHUD Component"; the as
            // cast gives null if it holds another type.
            var hud = Fsm.GetFsmObject("GolfCourseHUD Component").Value as GolfCourseHUD;

            // Pairs each skill with its index; if the third skill is the first usable one,
            // setValue becomes 3, so 0 is never written.
            foreach (var skill in useAbleSkillList.Select((value, index) => new { value, index }))
            {
                if (hud.Player.CanUseSkill(skill.value))
                {
                    // Set before the event is sent, so the state it leads to reads the new value.
                    setValue.Value = skill.index + 1;
                    Fsm.Event(isTrue);
                    return;
                }
            }

            Fsm.Event(isFalse);
        }
    }
}
