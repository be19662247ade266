using UnityEngine;

public class GameConfig
{
    public static enMoneyMode CONFIG_MONEY_MODE;

    public static string SETTING_SOUND_ON = "_SOUND_ON_";
    public static string SETTING_SOUND_OFF = "_SOUND_OFF_";
    public static string SETTING_MUSIC_ON = "_MUSIC_ON_";
    public static string SETTING_MUSIC_OFF = "_MUSIC_OFF_";

    public static Color GetColor(int iColorIndex)
    {
        Color cColor = new Color(1, 1, 1, 1);
        switch (iColorIndex)
        {
            //- 1.淺土黃 (230,206,148)
            case 1:
                cColor = new Color(230/255f, 206/255f, 148/255f, 1);
                break;
            //- 2.亮黃(255,223,61)
            case 2:
                cColor = new Color(255 / 255f, 223 / 255f, 61 / 255f, 1);
                break;
            //- 3.深綠(12,97,61)
            case 3:
                cColor = new Color(12 / 255f, 97 / 255f, 61 / 255f, 1);
                break;
            //- 4.紅棕(140,42,8)
            case 4:
                cColor = new Color(140 / 255f, 42 / 255f, 8 / 255f, 1);
                break;
            //- 5.金橙色(149,102,11)
            case 5:
                cColor = new Color(149 / 255f, 102 / 255f, 11 / 255f, 1);
                break;
            //- 6.淺淡黃(253,244,159)
            case 6:
                cColor = new Color(253 / 255f, 244 / 255f, 159 / 255f, 1);
                break;
            //- 7.中灰(136,136,136)
            case 7:
                cColor = new Color(136 / 255f, 136 / 255f, 136 / 255f, 1);
                break;
            //- 8.大紅(216,37,30)
            case 8:
                cColor = new Color(216 / 255f, 37 / 255f, 30 / 255f, 1);
                break;
            //- 9.草綠(62,192,10)
            case 9:
                cColor = new Color(62 / 255f, 192 / 255f, 10 / 255f, 1);
                break;
            //- 10.銅色(86,68,41)卡片背面底紋顏色
            case 10:
                cColor = new Color(86 / 255f, 68 / 255f, 41 / 255f, 1);
                break;
            //- 11.金棕色 (213,139,43) 卡片背面底紋顏色
            case 11:
                cColor = new Color(213 / 255f, 139 / 255f, 43 / 255f, 1);
                break;
            //- 12.淡橙 (255,184,82) 卡片背面底紋顏色
            case 12:
                cColor = new Color(255 / 255f, 184 / 255f, 82 / 255f, 1);
                break;
            //- 13.檸檬色 (254,236,110)
            case 13:
                cColor = new Color(254 / 255f, 236 / 255f, 110 / 255f, 1);
                break;
            //- 14.深褐紅色 (94,12,9)
            case 14:
                cColor = new Color(94 / 255f, 12 / 255f, 9 / 255f, 1);
                break;
            //- 15.墨綠(23,69,5)
            case 15:
                cColor = new Color(23 / 255f, 69 / 255f, 5 / 255f, 1);
                break;
        }

        return cColor;
    }

    public static string Get16Color(int iColorIndex)
    {
        string strColor = "#FFFFFFFF";
        switch (iColorIndex)
        {
            //- 1.淺土黃 (230,206,148)
            case 1:
                strColor = "#e6ce94ff";
                break;
            //- 2.亮黃(255,223,61)
            case 2:
                strColor = "#ffdf3dff";
                break;
            //- 3.深綠(12,97,61)
            case 3:
                strColor = "#0c613dff";
                break;
            //- 4.紅棕(140,42,8)
            case 4:
                strColor = "#8c2a08ff";
                break;
            //- 5.金橙色(149,102,11)
            case 5:
                strColor = "#95660bff";
                break;
            //- 6.淺淡黃(253,244,159)
            case 6:
                strColor = "#fdf49fff";
                break;
            //- 7.中灰(136,136,136)
            case 7:
                strColor = "#888888ff";
                break;
            //- 8.大紅(216,37,30)
            case 8:
                strColor = "#d8251eff";
                break;
            //- 9.草綠(62,192,10)
            case 9:
                strColor = "#3ec00aff";
                break;
            //- 10.銅色(86,68,41)卡片背面底紋顏色
            case 10:
                strColor = "#564429ff";
                break;
            //- 11.金棕色 (213,139,43) 卡片背面底紋顏色
            case 11:
                strColor = "#d58b2bff";
                break;
            //- 12.淡橙 (255,184,82) 卡片背面底紋顏色
            case 12:
                strColor = "#ffb852ff";
                break;
            //- 13.檸檬色 (254,236,110)
            case 13:
                strColor = "#feec6eff";
                break;
            //- 14.深褐紅色 (94,12,9)
            case 14:
                strColor = "#5e0c09ff";
                break;
            //- 15.墨綠(23,69,5)
            case 15:
                strColor = "#174505ff";
                break;
        }

        return strColor;
    }


    public static string GetColorContent(int iColorIndex, string strContent)
    {
        return "<color=" + Get16Color(iColorIndex) + ">" + strContent + "</color>";
    }

    public static string CONFIG_APPID = "YOUR_WECHAT_APP_ID";
    public static string CONFIG_APPSECRET = "YOUR_WECHAT_APP_SECRET";
    public static string CONFIG_WECHAT_CALLBACKNAME = "WxMsgCallback";
    public static string COUNTRY_CODE = "91"; // 电话列表首位显示

#if UNITY_EDITOR
    public static string CONFIG_ZYF_PAYMENT_PARTNERID = "YOUR_PAYMENT_PARTNER_ID";
    public static string CONFIG_ZYF_PAYMENT_SECRETKEY = "YOUR_PAYMENT_SECRET_KEY";
    public static string CONFIG_ZYF_PAYMENT_APPID = "YOUR_PAYMENT_APP_ID";
    public static string CONFIG_ZYF_PAYMENT_APPNAME = "浙西游戏大厅";
    public static string CONFIG_ZYF_PAYMENT_APPVERSION = "1.0.1";
    public static string CONFIG_ZYF_PAYMENT_QN = "test";
#else
    public static string CONFIG_ZYF_PAYMENT_PARTNERID = "YOUR_PAYMENT_PARTNER_ID";
    public static string CONFIG_ZYF_PAYMENT_SECRETKEY = "YOUR_PAYMENT_SECRET_KEY";
    public static string CONFIG_ZYF_PAYMENT_APPID = "YOUR_PAYMENT_APP_ID";
    public static string CONFIG_ZYF_PAYMENT_APPNAME = "浙西游戏大厅";
    public static string CONFIG_ZYF_PAYMENT_APPVERSION = "1.0.1";
    public static string CONFIG_ZYF_PAYMENT_QN = "test";
#endif
}
