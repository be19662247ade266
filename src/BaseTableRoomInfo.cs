/*
 * Room-info base component with one empty, overridable display hook that takes a string.
 */
using UnityEngine;

public class BaseTableRoomInfo : MonoBehaviour
{
    public virtual void SetDisplay(string strPrivateInfo)
    { 
    }
}
