/*
 * Console command "DoMeridian <role id> <air number>": passes the parsed UInt32 role id and UInt16
 * number to the account's HeroDevelop.DoMeridian. It returns true without checking any result.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_DoMeridian : CGMFunc
{
    UInt32 m_dwRoleID;
    UInt16 m_wAirNumber;

    public GM_DoMeridian()
    {
        m_dwRoleID = 0;
        m_wAirNumber = 0;
    }

    public override string GetGMFuncName()
    {
        return "DoMeridian";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwRoleID);
        PARSE_PARAM(out m_wAirNumber);


        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwRoleID");
        DEFINE_PARAM("UInt16", "m_wAirNumber");
    }

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore pkCore = (CCore)pUserData;

        // The raw argument array is not read; both values come from the fields that _ParseParam
        // filled.
        pkCore.Account.HeroDevelop.DoMeridian(m_dwRoleID, m_wAirNumber);

        return true;
    }
}
