/*
 * Console command "OpenStarBaoBox <chapter> <index>": it opens a star BaoBox of the given chapter
 * through the campaign, then reads the chapter's grade and the next BaoBox grade for that grade.
 */
using System;
using GameCore;

public class GM_OpenStarBaoBox : OBBENOR.CGMFunc
{
    private ushort m_wChapterID;
    private uint m_dwIndex;
    public GM_OpenStarBaoBox()
    {
        m_wChapterID = 0;
        m_dwIndex = 0;
    }
    public override string GetGMFuncName()
    {
        return "OpenStarBaoBox";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_wChapterID);
        PARSE_PARAM(out m_dwIndex);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt16", "m_wChapterID");
        DEFINE_PARAM("UInt32", "m_dwIndex");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;

        // The second argument is fixed at 1. The unsigned index is cast to int, so values above
        // int.MaxValue turn negative: 4294967295 becomes -1.
        pCore.GetCampaign().OpenStarBaoBox(m_wChapterID, 1, (int)m_dwIndex);

        uint uiChapterGrade = pCore.GetCampaign().GetChapterGrade(m_wChapterID, 1);

        uint uiNextBaoBoxGrade = pCore.GetCampaign().GetNextBaoBoxGrade(m_wChapterID, uiChapterGrade);

        return true;
    }
}
