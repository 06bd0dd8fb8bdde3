/*
 * Console command "ReqAccountBriefInfoList <identity> <token>": it calls the core's
 * ReqAccountBriefInfoList with the parsed user identity and token.
 */
using GameCore;

public class GM_ReqAccountBriefInfoList : OBBENOR.CGMFunc
{
    private string m_strUserIdentity;
    private string m_strToken;
    public GM_ReqAccountBriefInfoList()
    {
        m_strUserIdentity = string.Empty;
        m_strToken = string.Empty;
    }
    public override string GetGMFuncName()
    {
        return "ReqAccountBriefInfoList";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_strUserIdentity);
        PARSE_PARAM(out m_strToken);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("string", "m_strUserIdentity");
        DEFINE_PARAM("string", "m_strToken");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;

        // The first argument is fixed at 0, and the other strings and the last number are empty or
        // 0. No result is read, so the reply stays empty and the command returns true.
        pCore.ReqAccountBriefInfoList(0, m_strUserIdentity, m_strToken, string.Empty, string.Empty, 0);
        return true;
    }
}
