namespace Poker13zProto
{
    /// <summary>
    /// Hand slots: 1 to 3 are the front, middle and back rows, and 4 to 6 are the same three rows
    /// of the lower set.
    /// </summary>
    public enum enDao
    {
        SHOU_DAO = 1,
        //前道
        ZHONG_DAO = 2,
        //中道
        WEI_DAO = 3,
        //尾道
        XIAPAI_SHOU_DAO = 4,
        //下排 前道
        XIAPAI_ZHONG_DAO = 5,
        //下排  中道
        XIAPAI_WEI_DAO = 6,            //下排 尾道
    }

    /// <summary>
    /// Sub ids of the 13-card game's frames (subcmd of CMD_GAME_MESSAGE).
    /// </summary>
    public enum command
    {
        CMD_SENDARD = 1,
        CMD_SHOWARD = 2,
        CMD_UPDATE_SCORE = 3,
        CMD_ONE_KEY_BAIPAI = 4,
        CMD_CHECK_BAIPAI = 5,
        CMD_ONE_CHANGE = 6,
        CMD_GAME_OVER = 7,
        CMD_GAME_SCENE_INFO = 8,
        CMD_QUERY_NOTICE = 9,
    }

    /// <summary>
    /// Values start at 1, so a zero default is not a valid show type.
    /// </summary>
    public enum enShowType
    {
        enShowType_QUEREN = 1,
        enShowType_MINGPAI = 2,
        enShowType_NOCHANGE = 3,
        enShowType_MINPAIRESET = 4,
        enShowType_WAIT = 5,
        enShowType_MINPAIRESET_RESUME = 6,          //重排恢复
    }

    /// <summary>
    /// Hand types, 1 to 9 in rising strength.
    /// </summary>
    public enum enCardType
    {
        CT_SINGLE = 1,
        CT_1DOUBLE = 2,
        CT_2DOUBLE = 3,
        CT_3T = 4,
        CT_5STRAIGHT = 5,
        CT_5FLUSH = 6,
        CT_3T_1DOUBLE = 7,
        CT_4T_SINGLE = 8,
        CT_5STRAIGHT_FLUSH = 9,
    }
}

/// <summary>
/// None comes after the four real suits, so code looping over 0 to 3 skips it.
/// </summary>
public enum Suits
{
    Diamond = 0,
    Club = 1,
    Heart = 2,
    Spade = 3,
    None = 4
}
