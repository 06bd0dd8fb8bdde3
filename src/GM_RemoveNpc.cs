/*
 * Console command "RemoveNpc <unitID>": it removes the unit with that ID from the current scene,
 * and the command's result is what RemoveUnit returns.
 */
using System;
using GameCore;

public class GM_RemoveNpc : OBBENOR.CGMFunc
{
    private uint m_dwUnitID;
    public GM_RemoveNpc()
    {
        m_dwUnitID = 0;
    }
    public override string GetGMFuncName()
    {
        return "RemoveNpc";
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

        if (oVecStringParam.Length < 1)
        {
            return false;
        }

        // The ID comes from the first raw token; uint.Parse throws on text that is not an unsigned
        // integer rather than returning false.
        uint dwUnitID = uint.Parse(oVecStringParam[0]);
        if (pCore.Scene == null)
        {
            return false;
        }

        return pCore.Scene.RemoveUnit(dwUnitID, -500);
    }
}
