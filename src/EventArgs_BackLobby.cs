using UnityEngine;

/// <summary>
/// Empty payload of the back-to-lobby event.
/// </summary>
public struct EventArgs_BackLobby
{
}
