/*
 * Login state that asynchronously loads the "Login" scene on entry and keeps a sceneLoaded
 * subscription until it is left. Unlike the logo and lobby states, it frees no unused assets on
 * either transition.
 */
using UnityEngine;

namespace com.CalriTia.StateMachine
{
    class CStateLogin : IState
    {
        public const string s_stateName = "CStateLogin";
        public const string s_sceneName = "Login";

        public void InitializeState()
        {
        }

        public void UninitializeState() { }

        public void UpdateState() { }

        public void OnStateEnter()
        {
            // The handler is attached before the load starts, so it is already in place when the
            // asynchronous load completes.
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += HandleSceneLoaded;

            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(s_sceneName);
        }

        private void HandleSceneLoaded(UnityEngine.SceneManagement.Scene scence, UnityEngine.SceneManagement.LoadSceneMode mod)
        {
   
        }

        public void OnStateLeave()
        {
            UnityEngine.SceneManagement.SceneManager.sceneLoaded -= HandleSceneLoaded;
        }

        public void OnStateOverride() { }
        public void OnStateResume() { }
    }
}
