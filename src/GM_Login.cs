/*
 * Console command "Login <zone> <identity>": it starts an account login on the core with the
 * parsed zone ID and user identity. It passes "gmlogin" as the fifth argument and empty strings or
 * 0 for the rest.
 */
using System;
using GameCore;

public class GM_Login : OBBENOR.CGMFunc
{
    private ushort m_wZoneID;
    private string m_strUserIdentity;
    public GM_Login()
    {
        m_wZoneID = 0;
        m_strUserIdentity = string.Empty;
    }
    public override string GetGMFuncName()
    {
        return "Login";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_wZoneID);
        PARSE_PARAM(out m_strUserIdentity);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt16", "m_wZoneID");
        DEFINE_PARAM("string", "m_strUserIdentity");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore pCore = pUserData as CCore;
        // The command returns true once the call is made; the login's outcome is not put in the
        // reply.
        pCore.LoginAccount(m_wZoneID, m_strUserIdentity, string.Empty, string.Empty, "gmlogin", string.Empty, 0);
        return true;
    }
}
