/*
 * Starts the manager singletons in a fixed order through their Init methods: localization and
 * sound first, then actor, lobby, table, chat, about and shop. GameUpdate does nothing.
 */
using UnityEngine;

public class GameManager : LMMonoSingleton<GameManager> {

    public void Init() {
        LMMonoSingleton<LocManager>.GetInstance().Init();
        LMMonoSingleton<SoundManager>.GetInstance().Init();
        LMMonoSingleton<ActorManager>.GetInstance().Init();
        LMMonoSingleton<LobbyManager>.GetInstance().Init();
        LMMonoSingleton<TableManager>.GetInstance().Init();
        LMMonoSingleton<ChatManager>.GetInstance().Init();
        LMMonoSingleton<AboutManager>.GetInstance().Init();
        LMMonoSingleton<ShopManager>.GetInstance().Init();
    }

    public void GameUpdate() {

    }
}
