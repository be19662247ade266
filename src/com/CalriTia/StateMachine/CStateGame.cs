/*
 * Game-play state. On entry it frees unused assets, subscribes to scene loading and asynchronously
 * loads the level for the lobby's current room. On leave it unsubscribes and frees assets again.
 */
using ClientProto;
using UnityEngine;
using com.CalriTia.StateMachine;
using UnityEngine.SceneManagement;

namespace com.CalriTia.StateMachine
{
    public class CStateGame : IState
    {
        public const string s_stateName = "CStateGame";


        public void InitializeState()
        {

        }

        public void UninitializeState() { }

        public void UpdateState()
        {
        }

        public void OnStateEnter()
        {
            Resources.UnloadUnusedAssets();
            SceneManager.sceneLoaded += HandleSceneLoaded;

            RoomDetail roomDetail = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomDetail ();
            // Without a room detail no scene loads, but the handler stays subscribed until
            // OnStateLeave removes it.
            if (roomDetail == null) {
                Debug.LogError ("Invalid RoomDetail");
                return;
            }
            // The scene name is built from the game id; for example, gameid 3 loads "Level_3".
            SceneManager.LoadSceneAsync ("Level_" + roomDetail.gameid);
        }

        private void HandleSceneLoaded(Scene scence, LoadSceneMode mod)
        {

        }

        public void OnStateLeave()
        {
            SceneManager.sceneLoaded -= HandleSceneLoaded;
            Resources.UnloadUnusedAssets();
        }

        public void OnStateOverride() { }
        public void OnStateResume() { }
    }
}
