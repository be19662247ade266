/*
 * Logo state. Entry starts loading the "Logo" scene. When the scene reports loaded, a one-second
 * countdown begins, and UpdateState moves to the login state once the countdown has run out and
 * the network reports connected. Leaving clears the flag, unsubscribes and frees unused assets.
 */
using UnityEngine;
using com.CalriTia.StateMachine;
using LMGame;

namespace com.CalriTia.StateMachine
{
    public class CStateLogo : IState
    {
        public const string s_stateName = "CStateLogo";
        public const string s_sceneName = "Logo";

        private const float s_logoDisplayTime = 1.0f;
        /// <summary>
        /// Gates the countdown. It is true only between the scene-loaded callback and the change to
        /// login or the state's leave.
        /// </summary>
        private bool m_sceneLoaded = false;
        private float m_logoDisplayTime = 0.0f;

        public void InitializeState()
        {
            m_sceneLoaded = false;
        }

        public void UninitializeState() { }

        public void UpdateState()
        {
            if (m_sceneLoaded == true)
            {
                m_logoDisplayTime -= Time.deltaTime;
			 
                // Both conditions must hold. With a slow connection the timer keeps going below
                // zero each frame, and the change happens on the first frame that reports
                // connected.
                if (m_logoDisplayTime <= 0.0f && NetworkManager.GetNetStatus() == enConnectStatus.enConnectStatus_Connected)
                {
                    CStateMachine.ChangeState(CStateLogin.s_stateName);
                    // Cleared so a later UpdateState call on this object cannot request the change
                    // a second time.
                    m_sceneLoaded = false;
                }
            }
        }

        public void OnStateEnter()
        {
            m_sceneLoaded = false;
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += HandleSceneLoaded;

            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(s_sceneName);
        }

        private void HandleSceneLoaded(UnityEngine.SceneManagement.Scene scence, UnityEngine.SceneManagement.LoadSceneMode mod)
        {
            // The timer is reset here and not at entry, so the one second counts from when the
            // scene finished loading.
            m_logoDisplayTime = s_logoDisplayTime;
            m_sceneLoaded = true;
        }

        public void OnStateLeave()
        {
            m_sceneLoaded = false;
            UnityEngine.SceneManagement.SceneManager.sceneLoaded -= HandleSceneLoaded;
            Resources.UnloadUnusedAssets();
        }

        public void OnStateOverride() { }
        public void OnStateResume() { }

    }
}
