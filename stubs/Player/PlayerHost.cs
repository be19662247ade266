// Stand-in for the Unity player: makes the first scene (Boot), runs frames, loads scenes when the code
// asks and turns typed lines into touches. Used by Program (the console start) and by the tests.
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class PlayerHost
{
    public const float FrameTime = 1f / 30f;
    private readonly bool mFixedStep;

    public bool Quit { get; private set; }

    // fixedStep: frames advance FrameTime each with no sleeping (tests); otherwise real time, ~30 a second.
    public PlayerHost(bool fixedStep)
    {
        mFixedStep = fixedStep;
    }

    // firstScene: Boot, as the first scene of the build; another for a scene of its own (e.g. UGUIDemo).
    public void Start(string firstScene)
    {
        // The program's own assembly, whose types the scene lists name.
        GC.KeepAlive(typeof(Boot));
        UnityEngine.SceneManagement.SceneManager.LoadScene(firstScene);
    }

    private DateTime mLastFrame = DateTime.UtcNow;

    public void Frame()
    {
        float dt = FrameTime;
        if (!mFixedStep)
        {
            DateTime now = DateTime.UtcNow;
            dt = Math.Max(0.001f, Math.Min(0.25f, (float)(now - mLastFrame).TotalSeconds));
            mLastFrame = now;
        }
        Engine.Frame(dt);
    }

    // Runs frames for the given seconds of game time (sleeping between frames unless fixed-step).
    public void Run(float seconds)
    {
        int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime));
        for (int i = 0; i < frames; ++i)
        {
            Frame();
            if (!mFixedStep)
            {
                Thread.Sleep((int)(FrameTime * 1000));
            }
        }
    }

    // One typed command; returns what it prints (may be empty).
    public string Execute(string line)
    {
        string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
        {
            return string.Empty;
        }
        string arg1 = parts.Length > 1 ? parts[1] : null;
        string rest = parts.Length > 2 ? parts[2] : string.Empty;
        GameObject target = arg1 != null && parts[0] != "wait" ? GameObject.Find(arg1) : null;
        switch (parts[0])
        {
            case "click":
                if (target == null) return "no object: " + arg1;
                Engine.Click(target);
                return string.Empty;
            case "type":
                InputField input = target != null ? target.GetComponent<InputField>() : null;
                if (input == null) return "no input field: " + arg1;
                input.text = rest;
                return string.Empty;
            case "select":
                Dropdown dropdown = target != null ? target.GetComponent<Dropdown>() : null;
                if (dropdown == null) return "no dropdown: " + arg1;
                dropdown.value = int.Parse(rest, CultureInfo.InvariantCulture);
                return string.Empty;
            case "send":
                if (target == null) return "no object: " + arg1;
                string[] methodArg = rest.Split(' ', 2);
                // Payment answers come from the billing stand-in alone, which answers unpaid.
                if (methodArg[0] == "OnPaymentCallback") return "no payment answers here: the billing stand-in answers unpaid";
                if (methodArg.Length > 1) target.SendMessage(methodArg[0], methodArg[1]);
                else target.SendMessage(methodArg[0]);
                return string.Empty;
            case "screen":
                return Engine.DescribeScreen();
            case "wait":
                Run(float.Parse(arg1 ?? "1", CultureInfo.InvariantCulture));
                return string.Empty;
            case "quit":
                Quit = true;
                return string.Empty;
            default:
                return "unknown command: " + parts[0];
        }
    }
}
