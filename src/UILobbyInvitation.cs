/*
 * Button clicks and the CMD_AGENT_CODE reply listener are tied to enable and disable, so a reply
 * that arrives while the panel is hidden is not shown.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;

/// <summary>
/// Invite-code panel: sends the code typed in and shows the server's answer.
/// </summary>
public class UILobbyInvitation : MonoBehaviour
{
    [SerializeField]
    private Button mCloseButton;
    [SerializeField]
    private Button mOkButton;
    [SerializeField]
    private InputField mCodeInput;
    [SerializeField]
    private Text mResultText;

    void OnEnable()
    {
        mCloseButton.onClick.AddListener(HandleCloseEvent);
        mOkButton.onClick.AddListener(HandleOkEvent);
        NetworkManager.AddListerner(command.CMD_AGENT_CODE, HandleAgentCode);
    }

    void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(HandleCloseEvent);
        mOkButton.onClick.RemoveListener(HandleOkEvent);
        NetworkManager.RemoveListerner(command.CMD_AGENT_CODE, HandleAgentCode);
    }

    public void SetDisplay()
    {
        // Both fields are cleared each time the panel opens, so no earlier code or answer is left
        // over.
        mCodeInput.text = string.Empty;
        mResultText.text = string.Empty;
        this.gameObject.SetActive(true);
    }

    private void HandleOkEvent()
    {
        SoundManager.GetInstance().PlaySound("13dao_BUTTON");
        // An empty code plays the click sound and stops; nothing is sent and no message is shown.
        if (mCodeInput.text.Length == 0)
        {
            return;
        }
        CS_CMD_AGENT_CODE cs = new CS_CMD_AGENT_CODE();
        cs.cmd = (int)command.CMD_AGENT_CODE;
        cs.body = new CS_CMD_AGENT_CODE_body();
        cs.body.agentCode = mCodeInput.text;
        NetworkManager.Send(JsonUtility.ToJson(cs));
    }

    private void HandleAgentCode(JsonMessage jsonMsg)
    {
        SC_CMD_AGENT_CODE res = jsonMsg.Parse<SC_CMD_AGENT_CODE>();
        // On failure the server's errmsg is shown as given; the typed code stays, so the player
        // can edit it and resend.
        mResultText.text = res.body.result ? "Invitation code accepted" : res.body.errmsg;
    }

    private void HandleCloseEvent()
    {
        SoundManager.GetInstance().PlaySound("13dao_BUTTON_CLOSE");
        this.gameObject.SetActive(false);
    }
}
