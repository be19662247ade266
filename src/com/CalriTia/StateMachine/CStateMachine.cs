/*
 * Keeps every game state under its name and drives it. Init registers five states, initializing
 * each as it is added, and then enters the launch state. Update forwards each frame to the current
 * state's UpdateState. ChangeState queues the name and, unless a change is already running, drains
 * the queue, leaving or overriding the current state before entering the next.
 */
using System.Collections.Generic;

namespace com.CalriTia.StateMachine
{
    /// <summary>
    /// The game's states by name; starts in CStateLaunch. EVENT_GLOBAL_PRECHANGE_STATE goes out before each
    /// change. A change asked for while a state is entered runs once that entry is over.
    /// </summary>
    public static class CStateMachine
    {
        private static Dictionary<string, IState> s_states = new Dictionary<string, IState>();
        private static string s_current = string.Empty;
        /// <summary>
        /// True while the queue is drained; a nested ChangeState then only enqueues, so the leave
        /// and enter calls made here never nest.
        /// </summary>
        private static bool s_changing = false;
        private static Queue<string> s_pending = new Queue<string>();

        public static void Init()
        {
            // States from an earlier Init are dropped without UninitializeState.
            s_states.Clear();
            Register(CStateLaunch.s_stateName, new CStateLaunch());
            Register(CStateLogo.s_stateName, new CStateLogo());
            Register(CStateLogin.s_stateName, new CStateLogin());
            Register(CStateLobby.s_stateName, new CStateLobby());
            Register(CStateGame.s_stateName, new CStateGame());
            s_current = string.Empty;
            ChangeState(CStateLaunch.s_stateName);
        }

        private static void Register(string strName, IState state)
        {
            s_states[strName] = state;
            state.InitializeState();
        }

        public static string GetCurrentState()
        {
            return s_current;
        }

        public static void Update()
        {
            IState state;
            if (s_states.TryGetValue(s_current, out state))
            {
                state.UpdateState();
            }
        }

        public static void ChangeState(string strName)
        {
            ChangeState(strName, false);
        }

        public static void ChangeState(string strName, bool bOverride)
        {
            // An unknown name is only logged; the state and the queue stay as they were.
            if (!s_states.ContainsKey(strName))
            {
                UnityEngine.Debug.LogError("Unknown state : " + strName);
                return;
            }
            s_pending.Enqueue(strName);
            if (s_changing)
            {
                return;
            }
            s_changing = true;
            while (s_pending.Count > 0)
            {
                string strNext = s_pending.Dequeue();
                EventArgs_PreChangeState args = new EventArgs_PreChangeState();
                args.strStateName = strNext;
                // Sent before the current state is left, so listeners still see the old state as
                // current.
                GlobalEventNotify.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_PRECHANGE_STATE, args);
                IState current;
                if (s_states.TryGetValue(s_current, out current))
                {
                    // bOverride is the outermost call's, also for names queued by nested calls:
                    // ChangeState(X, true) whose entry asks for Y leaves X with OnStateOverride
                    // too.
                    if (bOverride) current.OnStateOverride(); else current.OnStateLeave();
                }
                s_current = strNext;
                s_states[strNext].OnStateEnter();
            }
            s_changing = false;
        }
    }
}
