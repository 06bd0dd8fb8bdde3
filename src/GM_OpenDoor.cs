/*
 * Console command "OpenDoor <unitID>": it asks the current scene to open the door with that ID and
 * logs the boolean result, as "reason = True" or "reason = False".
 */
using System;
using GameCore;

public class GM_OpenDoor : OBBENOR.CGMFunc
{
    private uint m_dwUnitID;
    public GM_OpenDoor()
    {
        m_dwUnitID = 0;    
    }
    public override string GetGMFuncName()
    {
        return "OpenDoor";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwUnitID);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwUnitID");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;

        // The ID comes from the first raw token, not from m_dwUnitID; a missing token, or one that
        // is not an unsigned integer, fails the command.
        if (oVecStringParam.Length < 1)
        {
            return false;
        }
        uint dwID = 0;
        if (!uint.TryParse(oVecStringParam[0], out dwID))
        {
            return false;
        }
        bool reason = pCore.Scene.OpenDoor(dwID);
        OBBENOR.CLogProcessor.Instance().LOG_INF("reason = {0}", reason);
        // The door result is only logged; the command itself returns true.
        return true;
    }
}
