/*
 * Wraps one ClientProto.RoomDetail as a single-field event argument value.
 */
using UnityEngine;

public struct EventArgs_UpdateRoomDetails
{
    public ClientProto.RoomDetail mRoomDetail;
}
