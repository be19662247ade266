/*
 * Startup state that hands control straight to the logo state on entry and frees unused assets
 * when it is left. It keeps no fields of its own.
 */
using UnityEngine;

namespace com.CalriTia.StateMachine
{
    public class CStateLaunch : IState
    {
        public const string s_stateName = "CStateLaunch";

        public void InitializeState()
        {
        }
        public void UninitializeState() { }

        public void UpdateState() { }

        public void OnStateEnter()
        {
            // The state change is requested from inside OnStateEnter, so this state runs no
            // updates of its own.
            CStateMachine.ChangeState(CStateLogo.s_stateName);
        }

        public void OnStateLeave()
        {
            Resources.UnloadUnusedAssets();
        }

        public void OnStateOverride() { }
        public void OnStateResume() { }
    }
}
