/*
 * Defines six GM commands that each forward one call to the TianTi processor of the game core.
 * Each command works through its CGMFunc overrides: GetGMFuncName supplies the command name,
 * _DefineParam declares each parameter by type name and field name, _ParseParam fills the fields
 * through PARSE_PARAM, and _Execute casts pUserData to GameCore.CCore and calls the matching
 * TianTiProcessor method with the parsed fields. Every _Execute here leaves strReturnMessage empty
 * and returns true, so a successful command only means the call was forwarded, not that the
 * processor accepted it.
 */
using core;
using System;
using System.Collections.Generic;
using OBBENOR;

public class GM_ReqFlushTianTiRank : CGMFunc
{
    public GM_ReqFlushTianTiRank()
    {
    }

    public override string GetGMFuncName()
    {
        return "ReqFlushTianTiRank";
    }
    /// <summary>
    /// Returns true without reading anything, which matches the empty _DefineParam: this command
    /// takes no arguments.
    /// </summary>
    protected override bool _ParseParam()
    {
        return true;
    }
    protected override void _DefineParam()
    {
    }

    protected override bool _Execute(object pUserData, String strParam, String[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        // pUserData is expected to be the GameCore.CCore that owns TianTiProcessor; the as-cast
        // gives null for any other object.
        GameCore.CCore pGameCore = (pUserData as GameCore.CCore);
        pGameCore.TianTiProcessor.ReqFlushTianTiRank();
        return true;
    }
};

public class GM_ReqQueueList : CGMFunc
{
    public GM_ReqQueueList()
    {
    }

    public override string GetGMFuncName()
    {
        return "ReqQueueList";
    }
    protected override bool _ParseParam()
    {
        return true;
    }
    protected override void _DefineParam()
    {
    }

    protected override bool _Execute(object pUserData, String strParam, String[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        GameCore.CCore pGameCore = (pUserData as GameCore.CCore);
        pGameCore.TianTiProcessor.ReqQueueList();
        return true;
    }
};

public class GM_RejectEnterScene : CGMFunc
{
    /// <summary>
    /// The scene to reject and whether it is a cross-server scene; both keep the constructor
    /// defaults (0, false) until _ParseParam assigns them.
    /// </summary>
    private UInt64 m_qwSceneID;
    private bool m_bIsCrossServer;

    public GM_RejectEnterScene()
    {
        m_qwSceneID = 0;
        m_bIsCrossServer = false;
    }

    public override string GetGMFuncName()
    {
        return "RejectEnterScene";
    }
    protected override bool _ParseParam()
    {
        // Fields are parsed in the same order they are declared in _DefineParam: scene ID first,
        // then the cross-server flag.
        PARSE_PARAM(out m_qwSceneID);
        PARSE_PARAM(out m_bIsCrossServer);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt64", "m_qwSceneID");
        DEFINE_PARAM("bool", "m_bIsCrossServer");
    }

    protected override bool _Execute(object pUserData, String strParam, String[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        GameCore.CCore pGameCore = (pUserData as GameCore.CCore);
        pGameCore.TianTiProcessor.RejectEnterScene(m_qwSceneID, m_bIsCrossServer);
        return true;
    }
};

public class GM_TianTiAllServerTop : CGMFunc
{
    /// <summary>
    /// Account and count are passed unchanged to the all-server ranking request; both stay 0 until
    /// parsed.
    /// </summary>
    private UInt64 m_qwAccountID;
    private UInt32 m_dwCount;

    public GM_TianTiAllServerTop()
    {
        m_qwAccountID = 0;
        m_dwCount = 0;
    }

    public override string GetGMFuncName()
    {
        return "TianTiAllServerTop";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_qwAccountID);
        PARSE_PARAM(out m_dwCount);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt64", "m_qwAccountID");
        DEFINE_PARAM("UInt32", "m_dwCount");
    }

    protected override bool _Execute(object pUserData, String strParam, String[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        GameCore.CCore pGameCore = (pUserData as GameCore.CCore);
        pGameCore.TianTiProcessor.ReqTianTiAllServerTop(m_qwAccountID, m_dwCount);
        return true;
    }
};

/// <summary>
/// Takes the same parameters as GM_TianTiAllServerTop, but _Execute calls ReqTianTiLocalServerTop
/// instead.
/// </summary>
public class GM_TianTiLocalServerTop : CGMFunc
{
    private UInt64 m_qwAccountID;
    private UInt32 m_dwCount;

    public GM_TianTiLocalServerTop()
    {
        m_qwAccountID = 0;
        m_dwCount = 0;
    }

    public override string GetGMFuncName()
    {
        return "TianTiLocalServerTop";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_qwAccountID);
        PARSE_PARAM(out m_dwCount);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt64", "m_qwAccountID");
        DEFINE_PARAM("UInt32", "m_dwCount");
    }

    protected override bool _Execute(object pUserData, String strParam, String[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        GameCore.CCore pGameCore = (pUserData as GameCore.CCore);
        pGameCore.TianTiProcessor.ReqTianTiLocalServerTop(m_qwAccountID, m_dwCount);
        return true;
    }
};

public class GM_SetTianTiHeroID : CGMFunc
{
    /// <summary>
    /// The raw hero list text as given; it is turned into IDs only inside _Execute.
    /// </summary>
    private string m_strHeroList;

    public GM_SetTianTiHeroID()
    {
       m_strHeroList = string.Empty;
    }

    public override string GetGMFuncName()
    {
        return "SetTianTiHeroID";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_strHeroList);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("string", "m_strHeroList");
    }

    protected override bool _Execute(object pUserData, String strParam, String[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        GameCore.CCore pGameCore = (pUserData as GameCore.CCore);
        // A fresh list is built on each execution, so IDs from an earlier run never carry over.
        // StringUtility.ToArray receives the space character as separator and fills this list from
        // m_strHeroList before it goes to SetTianTiHeroID.
        List<UInt32> HeroIDList = new List<UInt32>() ;
        StringUtility.ToArray(m_strHeroList, ' ', HeroIDList);
        pGameCore.TianTiProcessor.SetTianTiHeroID(HeroIDList);
        return true;
    }
};
