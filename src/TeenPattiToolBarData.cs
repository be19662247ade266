/*
 * Input for TeenPattiToolBar.SetDisplay: visibility, displayed stake value and which show button
 * appears.
 */
using UnityEngine;

public class TeenPattiToolBarData
{
    public bool bShow;

    public int iValue;

    public enTeenPattiToolBarType eType;
}
