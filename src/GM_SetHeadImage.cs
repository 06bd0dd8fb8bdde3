/*
 * GM command "SetHeadImage" that parses one UInt32 head image ID and passes it to the current
 * account's ReqSetHeadImage. The command's own result is always true, whatever that request does.
 */
using System;
using OBBENOR;
using GameCore;

public class GM_SetHeadImage : CGMFunc
{
    private uint m_dwHeadImageID;
    
    public GM_SetHeadImage() : base()
    {
        m_dwHeadImageID = 0;
    }

    override public string GetGMFuncName()
    {
        return "SetHeadImage";
    }

    override protected bool _ParseParam()
    {
        PARSE_PARAM(out m_dwHeadImageID);

        return true;
    }

    override protected void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwHeadImageID");
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;
        CAccount account = core.Account;

        account.ReqSetHeadImage(m_dwHeadImageID);

        return true;
    }
}
