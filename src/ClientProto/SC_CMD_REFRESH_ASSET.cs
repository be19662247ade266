/*
 * Asset refresh shapes. The SC_ body carries roomcard and viptime ints, while the CS_ type holds
 * only cmd and declares no body.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SC_CMD_REFRESH_ASSET
	{
		public int cmd;
		public SC_CMD_REFRESH_ASSET_body body;

		public SC_CMD_REFRESH_ASSET()
		{
		}
	}

	[Serializable]
	public class SC_CMD_REFRESH_ASSET_body
	{
		public int roomcard;

		public int viptime;
	}

	[Serializable]
	public class CS_CMD_REFRESH_ASSET
	{
		public int cmd;
	}
}
