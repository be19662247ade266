/*
 * Bootstraps the game and drives it every frame. Start keeps the screen awake, keeps this object
 * across scene loads, then initialises resources, the state machine, networking and the game
 * manager in that order, and subscribes to connect and close events. Update ticks the state
 * machine, the network and the game once per frame. Both network handlers turn connection results
 * into a global offline event whose flags depend on whether the current state is CStateLogin.
 */
using System;

using UnityEngine;
using com.CalriTia.StateMachine;

public class Boot : LMMonoSingleton<Boot> {

    void Awake()
    {
    }
	// Use this for initialization
	void Start () {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        DontDestroyOnLoad(gameObject);
        GameRes.Init();
        CStateMachine.Init();
        NetworkManager.Init();
        NetworkManager.mConnectEvent += HandleNetworkConnectedEvent;
        NetworkManager.mCloseEvent += HandleNetworkClosedEvent;
        GameManager.GetInstance().Init();
    }

    void OnDestroy()
    {

    }

    public void Connect(string strIP, int iPort)
    {
        Debug.Log("Begin Connet : " + strIP + ":" + iPort);
        NetworkManager.Connect(strIP, iPort);
    }
	// Update is called once per frame
	void Update () {

        CStateMachine.Update();

        NetworkManager.UpdateNetwork();
        GameManager.GetInstance().GameUpdate();
    }

    /// <summary>
    /// On success the offline flag is cleared, and a confirm prompt is requested only when the
    /// current state is not CStateLogin.
    /// </summary>
    private void HandleNetworkConnectedEvent(bool bSuccess)
    {
        if (bSuccess)
        {
            EventArgs_Offline new_data = new EventArgs_Offline();
            if (CStateMachine.GetCurrentState().Equals("CStateLogin"))
            {
                new_data.bOffLine = false;
                new_data.bOpenComfirm = false;
            }
            else
            {
                new_data.bOffLine = false;
                new_data.bOpenComfirm = true;
            }
            GlobalEventNotify.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_OFFLINE, new_data);

            Debug.Log("Connected Success");
        }
        else if (CStateMachine.GetCurrentState().Equals("CStateLogin"))
        {
            // A retry on login that failed retries again.
            HandleNetworkClosedEvent("Connect Failed");
        }
    }
    private void HandleNetworkClosedEvent(string strErrMsg)
    {
        Debug.Log("Connected Failed : " + strErrMsg);
        EventArgs_Offline new_data = new EventArgs_Offline();
        // In CStateLogin a close reconnects at once without a prompt. A failed connect in that
        // state comes back here, so login keeps retrying until a connect succeeds.
        if (CStateMachine.GetCurrentState().Equals("CStateLogin"))
        {
            new_data.bOffLine = true;
            new_data.bOpenComfirm = false;
            Connect("203.0.113.10", 22322);
        }
        else
        {
            new_data.bOffLine = true;
            new_data.bOpenComfirm = true;
        }

        GlobalEventNotify.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_OFFLINE, new_data);

    }

}
