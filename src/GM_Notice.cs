/*
 * Console command "Notice <type> <heroID>": it looks up one notice node by type and hero ID in the
 * notice processor. It writes either the node's value or "Node not exist" to the info log; the
 * reply stays empty.
 */
using System;
using GameCore;

public class GM_Notice : OBBENOR.CGMFunc
{
    private ushort m_wNoticeType;
    private uint m_dwHeroID;
    public GM_Notice()
    {
        m_wNoticeType = 0;
        m_dwHeroID = 0;
    }
    public override string GetGMFuncName()
    {
        return "Notice";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_wNoticeType);
        PARSE_PARAM(out m_dwHeroID);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt16", "m_wNoticeType");
        DEFINE_PARAM("UInt32", "m_dwHeroID");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;

        // The 16-bit number is cast to ENoticeType without any check that it names a member.
        GameCore.NoticeNode notify = pCore.NoticeProcessor.GetNoticeNode3((ENoticeType)m_wNoticeType, m_dwHeroID);
        if (notify == null)
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("Node not exist");
        }
        else
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF(notify.NoticeValue.ToString());
        }
        // A missing node is only logged, and the command returns true either way.
        return true;
    }
}
