using UnityEngine;
using ProtoBuf;
using ProtoBuf.Meta;

namespace LpmjProto
{
    /// <summary>
    /// Values start at 1, so zero means no win type is set.
    /// </summary>
    public enum enHuType
    {
        enHuType_ZiMo = 1,        //自摸
        enHuType_JiePao = 2,      //接炮
        enHuType_QiangGang = 3,   //抢杠胡
    }

    /// <summary>
    /// Bit flags: combine with OR and test with AND, for example Chi|Gang is 5.
    /// </summary>
    public enum enActionMask
    {
        enActionMask_NULL = 0x00,       /**<无任何动作*/
        enActionMask_Chi = 0x01,        /**<吃   1*/
        enActionMask_Peng = 0x02,       /**<碰   2*/
        enActionMask_Gang = 0x04,      /**<杠  4*/
        enActionMask_Hu = 0x08,      /**<胡  8*/
    }

    /// <summary>
    /// Sub ids of the mahjong game's frames (subcmd of CMD_GAME_MESSAGE); a request and its answer share one.
    /// </summary>
    public enum command
    {
        eCardOut = 2,
        eGetCard = 3,
        eGetBuHua = 4,
        eHu = 5,
        eReady = 6,
        eOperateCardResult = 7,
        eStatusBegin = 8,
        eOutCardResult = 9,
        eWanGang = 10,
    }
}
