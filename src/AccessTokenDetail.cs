/****************************************************************************
	微信accessToken详情
*****************************************************************************/
using UnityEngine;

/// <summary>
/// Plain value type with public fields only, so assigning it copies every field.
/// </summary>
public struct AccessTokenDetail
{
	/// <summary>
	/// Token whose lifetime in seconds is given by expires_in.
	/// </summary>
	public string access_token;
	
	//凭证有效时间，单位：秒
	public int expires_in;

	public string refresh_token;
	
	//授权用户唯一标识
	public string openid;
	
	//用户授权的作用域，使用逗号（,）分隔
	public string scope;
}
