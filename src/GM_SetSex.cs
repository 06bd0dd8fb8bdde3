/*
 * GM command "SetSex" that parses one UInt32 and passes it, cast to ESex, to the current account's
 * ReqSetSex. The command itself always returns true.
 */
using System;
using OBBENOR;
using GameCore;

public class GM_SetSex : CGMFunc
{
    private uint m_dwSex;
    
    public GM_SetSex() : base()
    {
        m_dwSex = 0;
    }

    override public string GetGMFuncName()
    {
        return "SetSex";
    }

    override protected bool _ParseParam()
    {
        PARSE_PARAM(out m_dwSex);

        return true;
    }

    override protected void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwSex");
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;
        CAccount account = core.Account;

        // A C# enum cast does not check that the number is a defined ESex member.
        account.ReqSetSex((ESex)m_dwSex);

        return true;
    }
}
