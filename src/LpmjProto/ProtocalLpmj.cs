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
}
