/*
 * Console command "Ghubiao <slot> <eventslot>": it looks up one HuBiao event in the YaBiao
 * processor and writes the processor's text form of that event to the info log. The reply stays
 * empty.
 */
using System;
using GameCore;

public class GM_Ghubiao : OBBENOR.CGMFunc
{
    private int m_nslot;
    private int m_neventslot;
    public GM_Ghubiao()
    {
        m_nslot = 0;
        m_neventslot = 0;
    }
    public override string GetGMFuncName()
    {
        return "Ghubiao";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_nslot);
        PARSE_PARAM(out m_neventslot);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nslot");
        DEFINE_PARAM("Int32", "m_neventslot");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;
        YaBiaoProcessor _YaBiaoProcessor = pCore.GetYaBiao();

        // The slot is cast to byte, which in the default unchecked context keeps only the low 8
        // bits: 257 becomes 1.
        HuBiaoEvent hu = _YaBiaoProcessor.GetHuBiaoEvent((byte)m_nslot, m_neventslot);
        // If the event is missing, the command logs and returns false.
        if (hu == null)
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("get HuBiaoEvent wrong");
            return false;
        }
        string str = _YaBiaoProcessor.MakeHuBiaoString(hu);
        OBBENOR.CLogProcessor.Instance().LOG_INF("{0}", str);
        return true;
    }
}
