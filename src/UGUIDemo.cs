using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Subscribes to onSetCell before SetCount so the callback is in place when the cells are filled.
/// </summary>
public class UGUIDemo : MonoBehaviour {

    /// <summary>
    /// Must be assigned in the Inspector before Start runs.
    /// </summary>
    public UGUIGrid mGrid;

    // Use this for initialization
    void Start () {
        // set the call back
        mGrid.onSetCell += HandleSetCellEvent;

        // change the count (the count always >= 0)
        mGrid.SetCount(10);
    }

    /// <summary>
    /// Sets the cell.
    /// </summary>
    /// <param name="cell">Cell.</param>
    void HandleSetCellEvent(UGUICell cell)
    {
        Debug.Log("HandleSetCellEvent :" + cell.mIndex);
    }

    // Update is called once per frame
    void Update () {
	
	}
}
