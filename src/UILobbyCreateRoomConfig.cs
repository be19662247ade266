/*
 * Base for per-game rule panels: SetDisplay records the game ID and shows the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILobbyCreateRoomConfig : MonoBehaviour
{
    protected string      mGameID;

    public virtual void SetDisplay(string strGameID)
    {
        mGameID = strGameID;
        this.gameObject.SetActive(true);
    }

    public virtual void Clear()
    {

    }

}
