/*
 * A base component for a game's About rule content; each subclass overrides SetDisplay.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILobbyAboutContent : MonoBehaviour
{
    public virtual void SetDisplay(bool bShow,string strGameID)
    {
    }
}
