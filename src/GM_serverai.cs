/*
 * Console command "serverai <roleID>": it builds a PtcC2GNtf_StartServerAI protocol carrying the
 * parsed ID as its unit ID and sends it through the current hero's core.
 */
using System;
using GameCore;

public class GM_serverai : OBBENOR.CGMFunc
{
    private uint m_dwRoleID;
    public GM_serverai()
    {
        m_dwRoleID = 0;
    }
    public override string GetGMFuncName()
    {
        return "serverai";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwRoleID);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwRoleID");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;
        CUnit hero = pCore.Account.CurHero;
        // The protocol is sent through hero.Core, so without a current hero the command returns
        // false and nothing is sent.
        if (hero == null)
        {
            return false;
        }

        PtcC2GNtf_StartServerAI pt = new PtcC2GNtf_StartServerAI();
        pt.m_dwUnitID = m_dwRoleID;
        hero.Core.SendProtocol(pt);
        return true;
    }
}
