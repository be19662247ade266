/*
 * Settings panel whose content is a per-game prefab. SetDisplay reads the current room's game id,
 * destroys whatever sits under mRoot, instantiates TableSetting/TableSetting_ followed by that id
 * from Resources under it, and then shows the panel. The close button hides the panel again, and
 * its listener exists only while the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITableSetting : MonoBehaviour
{
	[SerializeField] private GameObject mRoot;
	[SerializeField] private Button mCloseButton;

	void Start () 
	{
	
	}
		
	void OnEnable()
	{
		mCloseButton.onClick.AddListener(HandleCloseEvent);
	}
	
	void OnDisable()
	{
		mCloseButton.onClick.RemoveListener(HandleCloseEvent);
	}

	void OnDestroy()
	{
		mRoot = null;
		mCloseButton = null;
	}

    public GameObject LoadRes(string strGameID)
    {
        // Returns the prefab asset itself, not an instance, or null when no prefab exists for that
        // game id.
        GameObject tempObj = Resources.Load("TableSetting/TableSetting_" + strGameID, typeof(GameObject)) as GameObject;
        return tempObj;
    }

	public void SetDisplay()
	{
		ClientProto.RoomDetail curRoom = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomDetail();
		// With no room, the method returns before showing anything, so the panel keeps its current
		// state.
		if (null == curRoom)
		{
			Debug.LogError("Invalid RoomDetail");
			return;
		}

		// Old content is removed on every call, so reopening rebuilds the content rather than
		// stacking copies; the destruction takes effect after the frame.
		for (int i = 0; i < mRoot.transform.childCount; i++)
		{
			Destroy(mRoot.transform.GetChild(i).gameObject);
		}

        GameObject tempObj = LoadRes(curRoom.gameid);
        if (null != tempObj)
        {
            GameObject newObj = (GameObject)Instantiate(tempObj);
            if (newObj != null)
            {
                newObj.transform.parent = mRoot.transform;
                newObj.transform.localPosition = Vector3.zero;
                newObj.transform.localScale = new Vector3(1, 1, 1);
            }
            // Activating the instance makes it show even when the prefab asset was saved inactive.
            newObj.SetActive(true);
        }

		this.gameObject.SetActive(true);
	}

	void HandleCloseEvent()
	{
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON_CLOSE");

		this.gameObject.SetActive(false);
	}
}
