/*
 * GM command "ShowAttr" that finds a unit by the parsed UInt32 ID among all units of the current
 * scene. It writes every attribute value and every buff of that unit to the info log. Output goes
 * only through CLogProcessor, and strReturnMessage stays empty. The command returns true whether
 * or not the unit is found.
 */
using System;
using System.Text;
using OBBENOR;
using GameCore;
using core;
using core.unit;
using core.buff;

public class GM_ShowAttr : CGMFunc
{
    private uint m_dwUnitID;
    
    public GM_ShowAttr():base()
    {
        m_dwUnitID = 0;
    }

    override public string GetGMFuncName()
    {
        return "ShowAttr";
    }

    override protected bool _ParseParam()
    {
        PARSE_PARAM(out m_dwUnitID);

        return true;
    }

    override protected void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwUnitID");
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;

        // Does nothing, not even the invalid ID message, when the current map is an online (PVP) arena map.
        if (core.Scene.MapCfg.MapType != EMapType.EMT_ONLINE_ARENA)
        {
            // bFind records whether the scan matched, so the invalid ID message is logged once
            // after the loop rather than for each non-matching unit.
            bool bFind = false;
            foreach (CUnit unit in core.Scene.GetAllUnits())
            {
                if (m_dwUnitID == unit.UnitID)
                {
                    IAttributes att = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                    StringBuilder info = new StringBuilder();
                    // Walks the enum from 0 up to ATTR_END, so it relies on EAttribute values
                    // being contiguous from 0. A gap would log a null name.
                    for (int i = 0; i < (int)EAttribute.ATTR_END; i++)
                    {
                        int value = att[(EAttribute)i];
                        string name = Enum.GetName(typeof(EAttribute), (EAttribute)i);
                        // Each attribute becomes one line of the form "ATTR_HP:1000", with the
                        // enum member name before the colon and the attribute value after it.
                        info.Append(name + ":" + value + "\n");
                    }

                    BuffList buffList = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;
                    info.Append("Buff: ");
                    foreach (IBuffWrapper buff in buffList)
                    {
                        // Each buff line has the form "ID:level,lefttime", taken from the wrapped
                        // buff's ID, the wrapper's Level and LeftTime.
                        info.AppendFormat("{0}:{1},{2}\n", buff.Buff.ID, buff.Level, buff.LeftTime);
                    }
                    info.Append("\n");

                    CLogProcessor.Instance().LOG_INF("{0}", info.ToString());

                    bFind = true;
                    // The scan stops at the first unit whose ID matches.
                    break;
                }
            }

            if (!bFind)
            {
                CLogProcessor.Instance().LOG_INF("Invalid Unit ID: {0}", m_dwUnitID);
            }
        }

        return true;
    }
}
