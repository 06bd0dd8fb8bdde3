/*
 * Console command "RemoveBuffID <buffID>": it removes the buff with that ID from the current
 * hero's buff list component and replies "OK" or "Fail" according to what RemoveBuffID returns.
 */
using System;
using GameCore;
using core.buff;

public class GM_RemoveBuffID : OBBENOR.CGMFunc
{
    private ushort m_wID;
    public GM_RemoveBuffID()
    {
        m_wID = 0;
    }
    public override string GetGMFuncName()
    {
        return "RemoveBuffID";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_wID);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt16", "m_wID");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;
        BuffList buffList = pCore.Account.CurHero.GetComponent(core.unit.EUnitComponentType.BuffList) as BuffList; 
        if (buffList.RemoveBuffID(m_wID))
        {
            strReturnMessage = "OK";
        }
        else
        {
            strReturnMessage = "Fail";
        }
        // The command returns true even when the removal fails, so a caller must read the reply to
        // tell the two cases apart.
        return true;
    }
}
