/*
 * Console command "MoveTo <unitID> <x> <z> [state]": it asks the path manager to move one unit of
 * the current scene from its present coordinate to the point (x, z). _Execute reads the raw tokens
 * in oVecStringParam rather than the fields filled by _ParseParam. It returns false when the scene
 * is missing, the unit is unknown or a token does not parse.
 */
using System;
using GameCore;
using System.Globalization;

public class GM_MoveTo : OBBENOR.CGMFunc
{
    private uint m_dwUnitID;
    private float m_fX;
    private float m_fZ;
    private int m_nState;

    public GM_MoveTo()
    {
        m_dwUnitID = 0;
        m_fX = 0;
        m_fZ = 0;
        m_nState = 0;
    }
    public override string GetGMFuncName()
    {
        return "MoveTo";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwUnitID);
        PARSE_PARAM(out m_fX);
        PARSE_PARAM(out m_fZ);
        PARSE_PARAM(out m_nState);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwUnitID");
        DEFINE_PARAM("float", "m_fX");
        DEFINE_PARAM("float", "m_fZ");
        DEFINE_PARAM("Int32", "m_nState");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        CCore core = pUserData as CCore;
        strReturnMessage = string.Empty;
        // At least three tokens are needed: unit ID, x and z.
        if (oVecStringParam.Length < 3)
        {
            return false;
        }
        if (core.Scene == null)
        {
            return false;
        }
        uint unitID = 0;
        if (!uint.TryParse(oVecStringParam[0], out unitID))
        {
            return false;
        }
        CUnit unit = core.Scene.GetUnit(unitID);
        if (unit == null)
        {
            return false;
        }

        float x, z;
        int state = 0;
        // Invariant culture with thousands allowed reads "1,250.5" as 1250.5 whatever the
        // machine's locale.
        if (!float.TryParse(oVecStringParam[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out x))
        {
            return false;
        }
        if (!float.TryParse(oVecStringParam[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out z))
        {
            return false;
        }
        // With no fourth token, state stays 0 before it is cast to EMoveState.
        if (oVecStringParam.Length > 3 && !int.TryParse(oVecStringParam[3], out state))
        {
            return false;
        }
        // The 2D point (x, z) is turned into a 3D position, and a nonzero RequestMove result
        // counts as success.
        return core.PathMgr.RequestMove(unit, unit.Position.Coordinate, 
                CGeometry2D.Point2ToFloatV3(new CGeometry2D.CPoint((double)x, (double)z)), (EMoveState)state, false) != 0;
    }
}
