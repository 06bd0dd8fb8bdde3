/*
 * Console command "CancelSingleQueue": takes one queue config id and passes it to the TianTi
 * processor's CancelSingleQueue.
 */
using UnityEngine;
using System;
using GameCore;
using OBBENOR;

public class GM_CancelSingleQueue : CGMFunc
{
    /// <summary>
    /// Same UInt16 type as in ApplySingleQueue, so an id from 0 to 65535 can be passed to either
    /// command.
    /// </summary>
    private ushort m_wQueueCfgID; // UInt16 m_wQueueCfgID [SAME AS BELOW]

    public GM_CancelSingleQueue()
        : base()
    {
        m_wQueueCfgID = 0;
    }
        
    public override string GetGMFuncName()
    {
        return "CancelSingleQueue";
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

        // pUserData must be a CCore; "as" gives null otherwise and the call throws.
        CCore pCore = pUserData as CCore;
        pCore.TianTiProcessor.CancelSingleQueue(m_wQueueCfgID);
        // Returns true after the call, with an empty message.
        return true;
    }

}
