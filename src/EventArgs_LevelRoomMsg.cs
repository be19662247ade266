/*
 * Event payload for room exit messages; mEventID selects which of the three command fields
 * UITableRule reads.
 */
using UnityEngine;

public struct EventArgs_LevelRoomMsg
{
    public GlobalEventDef mEventID;

    public ClientProto.SC_CMD_LEAVE_ROOM mLevelRoom;

    public ClientProto.SC_CMD_ROOM_DISMISS mRoomDismiss;

    public ClientProto.SC_CMD_DISMISS_ROOM_AGREE mRoomDismissAgree;
}
