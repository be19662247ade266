using UnityEngine;

public enum enSound
{
    KEY_BGM_MAIN = 1,
}

public enum enSortType
{
    enSortType_0 = 0,
    enSortType_1 = 1,
}

/// <summary>
/// A meld of three values, each kept with a type.
/// </summary>
public struct stCHI {
    public int m_Type;

    public int m_Value1;

    public int m_Value2;

    public int m_Value3;
};


//转化后对应值
public struct stPAI {
    public int m_Type;
    public int m_Value;
};

//原始牌

public struct stPAIEx {
    /**<转变后对应的牌*/
    public stPAI m_NewPai;
    /**<这张原始牌包含其他转变后的牌的数量*/
    public int m_PaiNum;
    /**<是否是红中癞子牌，传进来的是红中，iNum为4为传进来的为发财*/
    public bool m_IsHZ;
};






/// <summary>
/// Values start at 1.
/// </summary>
public enum enPokerCard
{
    BLACK = 1,      //黑色背景
    RED = 2,         //红色背景
    BLOSSOM = 3,
    SQUARE = 4,
}

/// <summary>
/// Card ranks; each value is its number, so a card's server id is the suit base plus it (e.g. 405).
/// </summary>
public enum enPokerCard_Num
{
    CARD_A = 1,
    CARD_5 = 5,
    CARD_10 = 10,
}

public struct stGoodInfo
{
    /// <summary>
    /// The name is a char array, not a string, and can be null.
    /// </summary>
    public char[] m_GoodName;
    public int m_GoodValue;
}

/// <summary>
/// Empty is 0 and means no state; the game states start at 1.
/// </summary>
public enum enTeenPattiState
{
    enTeenPattiState_Empty = 0,

    //初始滑动
    enTeenPattiState_Ready = 1,


    /// <summary>
    /// 确认看牌
    /// </summary>
    enTeenPattiState_Card_Seen = 2,


    /// <summary> 
    ///  下注中
    ///  1.Boot模式（下注）
    ///  2.Chaal模式（跟）
    /// </summary>
    enTeenPattiState_Boot = 3,  //下注
    /// <summary>
    /// Boot and Chaal both mean betting; Chaal is the follow bet.
    /// </summary>
    enTeenPattiState_Chaal = 4, //跟


    /// <summary>
    /// 弃牌
    /// </summary>
    enTeenPattiState_Packed = 5,


    /// <summary>
    /// 比牌，选比牌玩家（同意||拒绝）
    /// </summary>
    enTeenPattiState_Show = 6,
    enTeenPattiState_Side_Show = 7,
    enTeenPattiState_Acceped = 8
}

/// <summary>
/// Empty (0) shows no side-show or show button.
/// </summary>
public enum enTeenPattiToolBarType
{
    enTeenPattiToolBarType_Empty = 0,
    enTeenPattiToolBarType_SideShow = 1,
    enTeenPattiToolBarType_Show = 2
}
