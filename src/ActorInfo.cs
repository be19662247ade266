using System.Collections.Generic;
using UnityEngine;
using ClientProto;

/// <summary>
/// mHeadSprite is separate from mIcon, so having the URL does not mean the sprite is loaded.
/// </summary>
public class ActorBase
{
    /// <summary>
    /// 用户名
    /// </summary>
    public string mUserName;

    /// <summary>
    /// 用户ID号
    /// </summary>
    public string mUserID;

    /// <summary>
    /// 显示名称
    /// </summary>
    public string mDisplayName;

    /// <summary>
    /// 头像URL
    /// </summary>
    public string mIcon;
    /// <summary>
    /// 角色头像贴图
    /// </summary>
    public Sprite mHeadSprite;

    /// <summary>
    /// 牌个性
    /// </summary>
    public int mCard;

    /// <summary>
    /// VIP时间
    /// </summary>
    public int mVipTime;

}

/// <summary>
/// Both lists start empty rather than null.
/// </summary>
public class ActorInfo : ActorBase
{
    /// <summary>
    /// 游戏具体信息
    /// </summary>
    public List<GameDefineInfo> mGameList = new List<GameDefineInfo>();

    /// <summary>
    /// 服务器（分布式）信息列表
    /// </summary>
    public List<ServerInfo> mServerList = new List<ServerInfo>();
}
