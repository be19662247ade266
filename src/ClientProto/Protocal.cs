/*
 * Declares the integer codes the client protocol uses: sex, login channel, asset change type, who
 * pays, consumption mode, a vote choice, chat content kind, and the command ids that tag each
 * frame. The enums hold no state or methods, and only their numbers travel as ints, so renumbering
 * a member changes what any stored or received value means.
 */
using UnityEngine;
using ProtoBuf;
using ProtoBuf.Meta;

namespace ClientProto
{
    /// <summary>
    /// Numbering starts at 1, so a default-initialized enSex field (0) matches no named member.
    /// </summary>
    public enum enSex
    {
        enSex_Boy = 1,
        enSex_Girl = 2,
    }

    /// <summary>
    /// Starts at 0, so a default value reads as enLoginChanel_WeChat.
    /// </summary>
    public enum enLoginChanel
    {
        enLoginChanel_WeChat = 0,
        enLoginChanel_Facebook = 1,
    }

    public enum enChgType
    {
        enChgType_RoomCard = 1, //房卡
        enChgType_Gold = 2,     //金币
    }

    public enum PayWay
    {
        /// <summary>
        /// Being 0, this is what an unset PayWay field holds.
        /// </summary>
        Pay_RoomOwner = 0,
        Pay_AA = 1
    };

    public enum enGameMode
    {
        enComsumeMode_VIP = 0,               //组包费
        enComsumeMode_Card = 1,             //房卡
    }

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


    /// <summary>
    /// Command ids of the frames; enGSSubID (game frames, routed by subcmd) shares CMD_GAME_MESSAGE's value.
    /// </summary>
    public enum command
    {
        CMD_LOGIN = 1,
        CMD_REGISTER = 2,
        CMD_GAMELIST = 3,
        CMD_SERVERLIST = 4,
        CMD_NOTIFY_CURROOM = 5,
        CMD_ASSET_CHG = 6,
        CMD_QUERY_GAMERECORD = 7,
        CMD_REFRESH_ASSET = 8,
        CMD_JOIN_ROOM = 9,
        CMD_CREATE_ROOM = 10,
        CMD_GAME_MESSAGE = 11,
        /// <summary>
        /// Because this alias equals CMD_GAME_MESSAGE (11), one switch cannot list both as cases,
        /// and ToString on 11 may return either name.
        /// </summary>
        enGSSubID = CMD_GAME_MESSAGE,
        CMD_QUERY_GAMECONFIG = 12,
        CMD_GAME_REAY = 13,
        CMD_LEAVE_ROOM = 14,
        CMD_PLAYER_OFFLINE = 15,
        CMD_ROOM_DISMISS = 16,
        CMD_DISMISS_ROOM_AGREE = 17,
        CMD_CHAT = 18,
        CMD_QUERY_SHOP = 19,
        CMD_GENERATE_ORDER = 20,
        CMD_GAME_START = 21,
        CMD_PHONE_AUTH = 22,
        CMD_PHONE_REQ_AUTHCODE = 23,
        CMD_AGENT_CODE = 24,
    }
}
