/*
 * Table base component; its display, game-message and clear hooks are empty virtual methods that
 * subclasses override.
 */
using UnityEngine;

public class BaseTable : MonoBehaviour
{
    public virtual void SetDisplay()
    { 
    }

    public virtual void ProcessGameMessage(EventArgs_GameMessage gameMsg)
    {
        
    }

    public virtual void Clear()
    { 
    }
}
