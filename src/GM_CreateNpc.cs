/*
 * Console command "CreateNpc": builds NPCs from the table by role id and adds them to the current
 * scene. The raw arguments choose the form. "id x z [faceto]" places one NPC at that point, "id
 * count" places count NPCs at the current hero's position, and "id" alone places one there. For
 * each NPC, its role's skills are registered with the map's NPC waves before it is added facing
 * faceto.
 */
using System;
using GameCore;
using OBBENOR;
using System.Globalization;

public class GM_CreateNpc : CGMFunc
{
    UInt32 m_dwRoleID;
    float m_fX;
    float m_fZ;
    float m_fFaceTo;

    public GM_CreateNpc()
    {
        m_dwRoleID = 0;
        m_fX = 0;
        m_fZ = 0;
        m_fFaceTo = 0;
    }

    public override string GetGMFuncName()
    {
        return "CreateNpc";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwRoleID);
        PARSE_PARAM(out m_fX);
        PARSE_PARAM(out m_fZ);
        PARSE_PARAM(out m_fFaceTo);

        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwRoleID");
        DEFINE_PARAM("float", "m_fX");
        DEFINE_PARAM("float", "m_fZ");
        DEFINE_PARAM("float", "m_fFaceTo");
    }

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        CCore pkCore = (CCore)pUserData;
        strReturnMessage = string.Empty;

        if (pkCore.Scene == null)
        {
            return false;
        }

        if( oVecStringParam.Length < 1 )
        {
            CLogProcessor.Instance().LOG_WRN("Wrong parameters");
            return false;
        }

        float x = 0;
        float z = 0;
        float faceto=0;
        UInt32 unitId = UInt32.Parse(oVecStringParam[0]);

        int count=1;

        if (oVecStringParam.Length >= 3)
        {
            // The invariant culture makes "12.5" read as 12.5 whatever the machine locale, and
            // float.Parse throws on text that is not a number.
            x = float.Parse(oVecStringParam[1], CultureInfo.InvariantCulture);
            z = float.Parse(oVecStringParam[2], CultureInfo.InvariantCulture);

            if( oVecStringParam.Length >=4 )
            {
                faceto = float.Parse(oVecStringParam[3], CultureInfo.InvariantCulture);
            }
        }
        else if (oVecStringParam.Length == 2)
        {
            x = pkCore.Account.CurHero.Position.Coordinate.m_fX;
            z = pkCore.Account.CurHero.Position.Coordinate.m_fZ;
            faceto = 0;
            // With two arguments the second is a count, not a coordinate; for example, "CreateNpc
            // 1001 3" adds three copies at the hero's position, all facing 0.
            count = int.Parse(oVecStringParam[1]);
        }
        else
        {
            x = pkCore.Account.CurHero.Position.Coordinate.m_fX;
            z = pkCore.Account.CurHero.Position.Coordinate.m_fZ;
            faceto = 0;
        }

        // A count of zero or less runs no iterations, and the command still returns true.
        for (int i = 0; i < count; i++)
        {
            CUnit pkNpc = pkCore.UnitFactory.CreateNpc(unitId, false,EAttributeFrom.Table);
            // AddRoleSkill is reached through the CSingletonCore instance rather than pkCore, and
            // it runs before the null check below.
            CSingletonCore.Instance().Core.Scene.MapCfg.NpcWaves.AddRoleSkill(unitId);
            if (pkNpc == null)
            {
                CLogProcessor.Instance().LOG_WRN("NPC {0} not found", unitId);
                // The first failure returns false, and NPCs added by earlier iterations stay in
                // the scene.
                return false;
            }

            FloatVector3 pos = new FloatVector3();

            pos.m_fX = x;
            pos.m_fZ = z;

            if (!pkCore.Scene.AddUnit(pkNpc, pos, faceto,false))
            {
                return false;
            }
        }

        return true;
    }
}
