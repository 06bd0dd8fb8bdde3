/*
 * Console command "LoginByID <zone> <accountID>": it logs in by account ID instead of by user
 * identity, using a 16-bit zone and a 64-bit account ID parsed in that order.
 */
using System;
using GameCore;

public class GM_LoginByID : OBBENOR.CGMFunc
{
    private ushort m_wZoneID;
    private ulong m_qwAccountID;
    public GM_LoginByID()
    {
        m_wZoneID = 0;
        m_qwAccountID = 0;
    }
    public override string GetGMFuncName()
    {
        return "LoginByID";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_wZoneID);
        PARSE_PARAM(out m_qwAccountID);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt16", "m_wZoneID");
        DEFINE_PARAM("UInt64", "m_qwAccountID");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;
        // No result from this call is checked, and the command returns true.
        pCore.LoginAccountByAccountID(m_wZoneID, m_qwAccountID);
        return true;
    }
}
