using UnityEngine;
using ProtoBuf;
using ProtoBuf.Meta;

namespace ClientProto
{
    /// <summary>
    /// Values start at 1; a zero field does not name either sex.
    /// </summary>
    public enum enSex
    {
        enSex_Boy = 1,
        enSex_Girl = 2,
    }

    public enum enLoginChanel
    {
        enLoginChanel_WeChat = 0,
        enLoginChanel_Facebook = 1,
    }

    /// <summary>
    /// Values start at 1, while enGameMode and enMoneyMode start at 0.
    /// </summary>
    public enum enChgType
    {
        enChgType_RoomCard = 1, //房卡
        enChgType_Gold = 2,     //金币
    }

    /// <summary>
    /// The room owner pays, or every player pays an equal share.
    /// </summary>
    public enum PayWay
    {
        Pay_RoomOwner = 0,
        Pay_AA = 1
    };

    public enum enGameMode
    {
        enComsumeMode_VIP = 0,               //组包费
        enComsumeMode_Card = 1,             //房卡
    }

    /// <summary>
    /// Wait marks a player who has not yet answered the vote.
    /// </summary>
    public enum enChoose
    {
        enChoose_Agree = 1,
        enChoose_Refuse = 2,
        enChoose_Wait = 3,  //还没选择
    };

    public enum enChatType
    {
        enChatType_default = 1,
        enChatType_Text = 2,
        enChatType_Image = 3,
        enChatType_Voice = 4
    }

}
