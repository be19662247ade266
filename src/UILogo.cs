/*
 * Connects to a game server as soon as the scene starts. A dropdown then lets the user pick a
 * server and reconnect with OK. The dropdown index selects an address from NetworkConfig and is
 * saved under "_SERVER_INDEX_", so the choice carries over to later runs.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using UnityEngine.SceneManagement;

public class UILogo : MonoBehaviour
{
	#region Inspector

	[SerializeField]
	private Dropdown mUrlDropdown;

	[SerializeField]
	private Button mOkButton;

	#endregion

	#region Public

	#endregion

	#region Private

	private string mDefaultIp = "203.0.113.10";
	private int mDefaultPort = 22322;

	#endregion

	private void Start()
	{
		// 连接游戏服务区
		Boot.GetInstance().Connect(mDefaultIp, mDefaultPort);
	}

	private void OnEnable()
	{
		mOkButton.onClick.AddListener(HandleOkEvent);
		mUrlDropdown.onValueChanged.AddListener(HandleUrlEvent);
	}

	private void OnDisable()
	{
		mOkButton.onClick.RemoveListener(HandleOkEvent);
		mUrlDropdown.onValueChanged.RemoveListener(HandleUrlEvent);
	}

	private void Update()
	{
	}

	/// <summary>
	/// A saved index first reapplies its address through HandleUrlEvent. Index 3 then uses port
	/// 22422, and every other index keeps mDefaultPort. For example, a saved 3 connects to
	/// IP_TALDARIA2 on 22422. Without the key, index is 0 and the current address is used.
	/// </summary>
	private void HandleOkEvent()
	{
        // 大厅
        int index = PlayerPrefs.GetInt("_SERVER_INDEX_", 0);
        // A server picked in an earlier run brings its address along with its port.
        if (PlayerPrefs.HasKey("_SERVER_INDEX_"))
        {
            HandleUrlEvent(index);
        }
        int port = mDefaultPort;
        switch (index)
		{
			case 0:
			case 1:
			case 2:
				break;
			case 3:
                port = 22422;
                break;
		}

        Boot.GetInstance().Connect(mDefaultIp, port);
    }

	private void HandleUrlEvent(int iIndex)
	{
		switch (iIndex)
		{
            case 0:
                mDefaultIp = NetworkConfig.IP_RENLAVEX;
                break;
            case 1:
                mDefaultIp = NetworkConfig.IP_TALDARIA;
                break;
            case 2:
                mDefaultIp = NetworkConfig.IP_RENBENIX;
                break;
            case 3:
                mDefaultIp = NetworkConfig.IP_TALDARIA2;
                break;
            // An index outside 0 to 3 keeps the current address, but it is still saved below.
            default:
				break;

		}
        PlayerPrefs.SetInt("_SERVER_INDEX_", iIndex);
    }
}
