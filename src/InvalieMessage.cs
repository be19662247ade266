/*
 * Bundles five strings for a shareable message, each null until assigned.
 */
using UnityEngine;

public struct InvalieMessage {
    public string title;
    public string desc;
    public string url;
    public string shareTitle;
    public string shareDesc;
}
