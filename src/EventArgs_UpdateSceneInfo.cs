/*
 * Wraps one SC_CMD_GAME_SCENE_INFO command as a single-field event argument value.
 */
using UnityEngine;

public struct EventArgs_UpdateSceneInfo
{
    public Poker13zProto.SC_CMD_GAME_SCENE_INFO mSceneInfo;
}
