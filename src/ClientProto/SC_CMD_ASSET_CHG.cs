/*
 * Message shape whose body carries two ints, chgType and chgVal, both 0 until set.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class SC_CMD_ASSET_CHG_body
	{
		public int chgType;

		public int chgVal;

		public SC_CMD_ASSET_CHG_body()
		{
		}
	}

	[Serializable]
	public class SC_CMD_ASSET_CHG
	{
		public int cmd;

		public SC_CMD_ASSET_CHG_body body;

		public SC_CMD_ASSET_CHG()
		{
		}
	}
}
