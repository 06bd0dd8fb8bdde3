/*
 * GM command "StPW" that takes a unit ID and a 2D point given as two floats, and tells that unit's
 * UnitAiMgr to start a point walk to the point. It returns false when the scene is missing or no
 * unit has the ID. Otherwise it returns true once the walk is requested, without checking the
 * outcome.
 */
using System;
using OBBENOR;
using GameCore;
using core.unit;

public class GM_StPW : CGMFunc
{
    private uint m_dwUnitID;
    private float m_fPX;
    private float m_fPY;

    public GM_StPW()
        : base()
    {
        m_dwUnitID = 0;
        m_fPX = 0;
        m_fPY = 0;
    }

    override public string GetGMFuncName()
    {
        return "StPW";
    }

    override protected bool _ParseParam()
    {
        PARSE_PARAM(out m_dwUnitID);
        PARSE_PARAM(out m_fPX);
        PARSE_PARAM(out m_fPY);
        return true;
    }

    override protected void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwUnitID");
        DEFINE_PARAM("float", "m_fPX");
        DEFINE_PARAM("float", "m_fPY");
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;

        if (core.Scene == null)
        {
            return false;
        }

        CUnit unit = core.Scene.GetUnit(m_dwUnitID);
        if (unit == null)
        {
            return false;
        }

        // The point is built from the parsed X and Y exactly as given; no range check happens
        // here.
        unit.UnitAiMgr.StartPointWalk(new CGeometry2D.CPoint(m_fPX, m_fPY));

        return true;
    }
}
