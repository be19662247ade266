/*
 * Lists this game's sub-command ids and its hand types as enums.
 */
using UnityEngine;
using ProtoBuf;
using ProtoBuf.Meta;

namespace TeenPattiProto
{
    public enum command
    {
        SUBS_GAME_START = 1,
        SUBS_GAME_SEE = 2,
        SUBS_GAME_PACK = 3,
        SUBS_GAME_FLLOW = 4,  //跟  
        /// <summary>
        /// No member takes 5; the side-show request is 6 and its confirm is 13.
        /// </summary>
        SUBS_GAME_SIDESHOW_REQUEST = 6,
        SUBS_GAME_SHOW = 7,
        SUBS_GAME_SCENE = 8,
        SUBS_GAME_RECORD = 9,   //发送玩家操作过程
        SUBS_GAME_TURNNOTIFY = 10,
        SUBS_GAME_CHANGESTAKE = 11,
        SUBS_GAME_CONCLUDE = 12,
        SUBS_GAME_SIDESHOW_CONFIRM = 13,
    }

    /// <summary>
    /// Numbered from 0, so an unset value is enTPCardType_DanZhang.
    /// </summary>
    public enum enTPCardType
    {
        enTPCardType_DanZhang = 0,
        enTPCardType_DuiZi = 1,
        enTPCardType_TongHua = 2,
        enTPCardType_ShunZi = 3,
        enTPCardType_TongHuaShun = 4,
        enTPCardType_BaoZi = 5,
    }
}
