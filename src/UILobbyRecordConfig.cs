/*
 * Base record config: SetDisplay stores the game id in mGameID and shows the object, and Clear
 * does nothing.
 */
using UnityEngine;

public class UILobbyRecordConfig : MonoBehaviour
{
    protected string mGameID;

    public virtual void SetDisplay(string strGameID)
    {
        mGameID = strGameID;
        this.gameObject.SetActive(true);
    }

    public virtual void Clear()
    {

    }
}
