/*
 * Base for per-game table rules, which Table creates, initializes, looks up and releases.
 */
using UnityEngine;

public class TableSubRule {

    public TableSubRule() { }

    public virtual bool Init() { return true; }
    public virtual void Release() {}

    public virtual InvalieMessage MakeInviteMsg() { return default(InvalieMessage); }
    public virtual string GetGameID() { return string.Empty; }
}
