/*
 * Console command "wssaodang": takes three integers and passes them in order to the WuShuang
 * processor's SaoDang when that processor exists.
 */
using UnityEngine;
using System;
using GameCore;
using OBBENOR;

public class GM_wssaodang : CGMFunc
{
    /// <summary>
    /// First of the three integers, passed to SaoDang as its first argument.
    /// </summary>
    private int m_nWSType; // Int32 m_nWSType [SAME AS BELOW]
    private int m_nLevel; // Int32 m_nLevel [SAME AS BELOW]
    /// <summary>
    /// Third argument to SaoDang; like the other two, it goes through without any check on its
    /// value.
    /// </summary>
    private int m_nTimes; // Int32 m_nTimes [SAME AS BELOW]

    public GM_wssaodang()
        : base()
    {
        m_nWSType = 0;
        m_nLevel = 0;
        m_nTimes = 0;
    }
        
    public override string GetGMFuncName()
    {
        return "wssaodang";
    }
        
    protected override bool _ParseParam()
    {
        // Read in the order type, level, times, matching _DefineParam and the argument order of
        // SaoDang.
        PARSE_PARAM(out m_nWSType);
        PARSE_PARAM(out m_nLevel);
        PARSE_PARAM(out m_nTimes);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nWSType"); // Int32 m_nWSType
        DEFINE_PARAM("Int32", "m_nLevel"); // Int32 m_nLevel
        DEFINE_PARAM("Int32", "m_nTimes"); // Int32 m_nTimes
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore, or the next line throws.
        CCore pCore = pUserData as CCore;
        WuShuangProcessor wu = pCore.GetWuShuang();
        // Without the processor the command fails with an empty message.
        if (wu == null)
            return false;
        wu.SaoDang(m_nWSType, m_nLevel, m_nTimes);
        // True once SaoDang has been called; its outcome does not change the result.
        return true;
    }

}
