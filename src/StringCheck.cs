/*
 * Defines enums for money mode, connection status, localization and text keys, with no methods or
 * state. enLanguage numbers its keys from 0 to 59 with no gaps. The four game entries sit between
 * ShortcutWords39 and ShortcutWords40, so the shortcut number and the enum value do not differ by
 * a fixed amount.
 */
using UnityEngine;

/// <summary>
/// These values are the reverse of ClientProto.enGameMode, where VIP is 0 and card is 1, so casting
/// one enum to the other swaps the two modes.
/// </summary>
public enum enMoneyMode
{
    enMoneyMode_RoomCard = 0, //使用房卡
    enMoneyMode_VIP = 1,  //使用 viP

}

/// <summary>
/// A default value is 0, which reads as Connecting.
/// </summary>
public enum enConnectStatus
{
    enConnectStatus_Connecting = 0,
    enConnectStatus_Connected = 1,
    enConnectStatus_DisConnected = 2,
}

public enum enLocalization {
    /// <summary>
    /// Starts at 1, so 0 matches no locale.
    /// </summary>
    KEY_CN = 1,
    KEY_EN = 2,
    KEY_ZH_TW =3,
}

public enum enLanguage {
    KEY_NONE = 0,
    KEY_YES = 1,
    KEY_NO = 2,
    KEY_NOTICE = 3,
    KEY_ShortcutWords01 = 4,
    KEY_ShortcutWords02 = 5,
    KEY_ShortcutWords03 = 6,
    KEY_ShortcutWords04 = 7,
    KEY_ShortcutWords05 = 8,
    KEY_ShortcutWords06 = 9,
    KEY_ShortcutWords07 = 10,
    KEY_ShortcutWords08 = 11,
    KEY_ShortcutWords09 = 12,
    KEY_ShortcutWords10 = 13,
    KEY_ShortcutWords11 = 14,
    KEY_ShortcutWords12 = 15,
    KEY_ShortcutWords13 = 16,
    KEY_ShortcutWords14 = 17,
    KEY_ShortcutWords15 = 18,
    KEY_ShortcutWords16 = 19,
    KEY_ShortcutWords17 = 20,
    KEY_ShortcutWords18 = 21,
    KEY_ShortcutWords19 = 22,
    KEY_ShortcutWords20 = 23,
    KEY_ShortcutWords21 = 24,
    KEY_ShortcutWords22 = 25,
    KEY_ShortcutWords23 = 26,
    KEY_ShortcutWords24 = 27,
    KEY_ShortcutWords25 = 28,
    KEY_ShortcutWords26 = 29,
    KEY_ShortcutWords27 = 30,
    KEY_ShortcutWords28 = 31,
    KEY_ShortcutWords29 = 32,
    KEY_ShortcutWords30 = 33,
    KEY_ShortcutWords31 = 34,
    KEY_ShortcutWords32 = 35,   
    KEY_ShortcutWords33 = 36,
    KEY_ShortcutWords34 = 37,
    KEY_ShortcutWords35 = 38,
    KEY_ShortcutWords36 = 39,
    KEY_ShortcutWords37 = 40,
    KEY_ShortcutWords38 = 41,
    KEY_ShortcutWords39 = 42,
    /// <summary>
    /// Values 43 to 46 go to games, breaking the shortcut run.
    /// </summary>
    KEY_GAME_13Z = 43,
    KEY_GAME_LPMJ = 44,
    KEY_GAME_13Z_CONTENT = 45,
    KEY_GAME_LPMJ_CONTENT = 46,
    /// <summary>
    /// Worked offset: ShortcutWords01 is 4, three above its number, while ShortcutWords40 is 47,
    /// seven above it.
    /// </summary>
    KEY_ShortcutWords40 = 47,
    KEY_ShortcutWords41 = 48,
    KEY_ShortcutWords42 = 49,
    KEY_ShortcutWords43 = 50,
    KEY_ShortcutWords44 = 51,
    KEY_ShortcutWords45 = 52,
    KEY_ShortcutWords46 = 53,
    KEY_ShortcutWords47 = 54,
    KEY_ShortcutWords48 = 55,
    KEY_ShortcutWords49 = 56,
    KEY_ShortcutWords50 = 57,
    KEY_ShortcutWords51 = 58,
    KEY_ShortcutWords52 = 59,
}
