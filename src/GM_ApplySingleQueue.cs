/*
 * Console command "ApplySingleQueue": takes one queue config id and passes it to the TianTi
 * processor's ApplySingleQueue.
 */
using UnityEngine;
using System;
using GameCore;
using OBBENOR;

public class GM_ApplySingleQueue : CGMFunc
{
    /// <summary>
    /// Declared as UInt16, so the id has to fit from 0 to 65535.
    /// </summary>
    private ushort m_wQueueCfgID; // UInt16 m_wQueueCfgID [SAME AS BELOW]

    public GM_ApplySingleQueue()
        : base()
    {
        m_wQueueCfgID = 0;
    }
        
    public override string GetGMFuncName()
    {
        return "ApplySingleQueue";
    }
        
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_wQueueCfgID);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt16", "m_wQueueCfgID"); // UInt16 m_wQueueCfgID
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore, or the next line throws on null.
        CCore pCore = pUserData as CCore;
        pCore.TianTiProcessor.ApplySingleQueue(m_wQueueCfgID);
        // True once the call is made; no message is returned.
        return true;
    }

}
