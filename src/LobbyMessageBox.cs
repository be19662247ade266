/*
 * Shows a text message with a close button: SetDisplay writes the text and activates the object,
 * and closing hides it and then calls UGUITools.Pop.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Lobby的消息框
/// 主要用于显示系统的错误消息等等消息
/// </summary>
public class LobbyMessageBox : MonoBehaviour
{
    [SerializeField]
    private Text mContentText;
    [SerializeField]
    private Button mCloseButton;
    // Use this for initialization
    void Start ()
    {
	
	}

    /// <summary>
    /// Binding on enable and unbinding on disable means repeated show and hide cycles do not stack
    /// duplicate click listeners.
    /// </summary>
    private void OnEnable()
    {
        mCloseButton.onClick.AddListener(HandleCloseEvent);
    }

    private void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(HandleCloseEvent);
    }

    private void OnDestroy()
    {
        mContentText = null;
        mCloseButton = null;
    }

    public void SetDisplay(string strMsg)
    {
        mContentText.text = strMsg;
        this.gameObject.gameObject.SetActive(true);
    }

    public void HandleCloseEvent()
    {
        this.gameObject.gameObject.SetActive(false);
        UGUITools.Pop();
    }
}
