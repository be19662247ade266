/*
 * Lobby state. On entry it frees unused assets and asynchronously loads the "Lobby" scene. It
 * stays subscribed to sceneLoaded until it is left; its handler is empty.
 */
using UnityEngine;

namespace com.CalriTia.StateMachine
{
    class CStateLobby : IState
    {
        /// <summary>
        /// This value differs from the class name, so other code must switch to this state through
        /// this constant and not through the class name.
        /// </summary>
        public const string s_stateName = "CStateHome";
        public const string s_sceneName = "Lobby";

        public void InitializeState()
        {
        }

        public void UninitializeState() { }

        public void UpdateState() { }

        public void OnStateEnter()
        {
            Resources.UnloadUnusedAssets();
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
