/*
 * Console command "Gfuchou <slot> <robslot>": both integers go to the YaBiao processor's
 * GetRevengeInfo. The robber's account ID is written to the info log rather than to the reply,
 * which stays empty.
 */
using System;
using GameCore;

public class GM_Gfuchou : OBBENOR.CGMFunc
{
    private int m_nslot;
    private int m_nrobslot;
    public GM_Gfuchou()
    {
        m_nslot = 0;
        m_nrobslot = 0;
    }
    public override string GetGMFuncName()
    {
        return "Gfuchou";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_nslot);
        PARSE_PARAM(out m_nrobslot);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nslot");
        DEFINE_PARAM("Int32", "m_nrobslot");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;
        YaBiaoProcessor _YaBiaoProcessor = pCore.GetYaBiao();

        RobberBriefInfo robinfo = _YaBiaoProcessor.GetRevengeInfo(m_nslot, m_nrobslot);
        // If there is no entry for that pair of slots, the command logs and returns false before
        // anything is read from the null result.
        if (robinfo == null)
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("get fuchou wrong");
            return false;
        }
        OBBENOR.CLogProcessor.Instance().LOG_INF("robber id {0}", robinfo.m_qwAccountID);
        return true;
    }
}
