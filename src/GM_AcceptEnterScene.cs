/*
 * Console command "AcceptEnterScene": takes a scene id and a cross-server flag and passes both to
 * the TianTi processor's AcceptEnterScene.
 */
using UnityEngine;
using System;
using GameCore;
using OBBENOR;

public class GM_AcceptEnterScene : CGMFunc
{
    private UInt64 m_qwSceneID; // UInt64 m_qwSceneID [SAME AS BELOW]
    private bool m_bIsCrossServer; // bool m_bIsCrossServer [SAME AS BELOW]

    public GM_AcceptEnterScene()
        : base()
    {
        m_qwSceneID = 0;
        // False unless the command's second argument sets it.
        m_bIsCrossServer = false;
    }
        
    public override string GetGMFuncName()
    {
        return "AcceptEnterScene";
    }
        
    protected override bool _ParseParam()
    {
        // Read in the same order as the DEFINE_PARAM calls below, id first and flag second, so the
        // two lists must be changed together.
        PARSE_PARAM(out m_qwSceneID);
        PARSE_PARAM(out m_bIsCrossServer);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt64", "m_qwSceneID"); // UInt64 m_qwSceneID
        DEFINE_PARAM("bool", "m_bIsCrossServer"); // bool m_bIsCrossServer
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore; "as" yields null for anything else and the next member access
        // throws.
        CCore pCore = pUserData as CCore;
        pCore.TianTiProcessor.AcceptEnterScene(m_qwSceneID, m_bIsCrossServer);
        // True whenever the call is made; the message stays empty.
        return true;
    }

}
