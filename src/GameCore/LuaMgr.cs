/*
 * Wires the core into the Lua runtime and keeps the Lua-driven timers keyed by their Lua timer id.
 * Init publishes the core as the Lua global g_oCore, runs the init script and asks Lua to load all
 * tables; UnInit runs the uninit script and clears that global. SetLuaTimer, KillLuaTimer and
 * GetLuaTimer keep the id map and the core's timer manager in step, with at most one timer per id.
 */
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    public class LuaMgr
    {
        //==================================================================
        // ［功能说明］设置一个Lua定时器（服务器将会在合适的时间调用该设置的定时器对应的Lua函数）
        // ［参数说明］strTimerName -> 定时器名称，dwIntervalMsec -> 合适触发Lua函数，单位是毫秒，dwCount -> 触发次数
        //          dwOffsetMsec -> 第一次定时器触发的偏移量，单位是毫秒
        //==================================================================
        public CLuaTimer SetLuaTimer(ulong qwLuaTimerID, string strTimerName, uint dwIntervalMsec, uint dwCount, uint dwOffsetMsec)
        {
            // Killing any timer already under this id first keeps one timer per id. If registering
            // the new one then fails, the id ends up with no timer at all.
            KillLuaTimer(qwLuaTimerID);
            CLuaTimer poLuaTimer = new CLuaTimer();
            poLuaTimer.m_qwLuaTimerID = qwLuaTimerID;
            poLuaTimer.m_strName = strTimerName;
            poLuaTimer.m_pCore = m_pCore;
            // On failure the new timer is discarded and null is returned.
            if (!m_pCore.TimerMgr.SetTimer(poLuaTimer, strTimerName, dwIntervalMsec, dwCount, dwOffsetMsec))
            {
                return null;
            }
            else
            {
                m_oMapLuaTimer[qwLuaTimerID] = poLuaTimer;
                return poLuaTimer;
            }
        }

        //==================================================================
        // ［功能说明］撤销一个Lua定时器
        // ［参数说明］qwLuaTimerID -> Lua定时器ID，通过SetLuaTimer获得
        //==================================================================
        public bool KillLuaTimer(ulong qwLuaTimerID)
        {
            CLuaTimer poLuaTimer = GetLuaTimer(qwLuaTimerID);
            if (poLuaTimer == null)
            {
                return false;
            }
            // The map entry is removed before the timer manager is asked, so the id is forgotten
            // even when KillTimer returns false.
            m_oMapLuaTimer.Remove(qwLuaTimerID);
            return m_pCore.TimerMgr.KillTimer(poLuaTimer);
        }

        //==================================================================
        // ［功能说明］获取指定Lua定时器对象
        // ［参数说明］qwLuaTimerID -> Lua定时器ID，通过SetLuaTimer获得
        //==================================================================
        public CLuaTimer GetLuaTimer(ulong qwLuaTimerID)
        {
            CLuaTimer poTimer = null;
            if (!m_oMapLuaTimer.TryGetValue(qwLuaTimerID, out poTimer))
            {
                return null;
            }
            return poTimer;
        }

        public void UnInit()
        {
            // Runs the uninit script before clearing g_oCore, the reverse of Init, so the script
            // can still reach the core.
            if (!m_pCore.ClientCallBack.DoLuaFile("corelua/uninit"))
            {
                CLogProcessor.Instance().LOG_CRI("LuaMgr:Init, Load {0} Fail!", new object[] { "corelua/uninit" });
            }

            if (!m_pCore.ClientCallBack.SetLuaGlobalVariable("g_oCore", null))
            {
                CLogProcessor.Instance().LOG_CRI("LuaMgr:Init,Set Core Fail!", new object[0]);
            }
        }

        // 创建全部Octets文件，供客户端更新使用
        public bool CreateAllOctetsFile()
        {
            // Only a first return value of true counts as success; a missing or empty result gives
            // false.
            object[] aResult = m_pCore.ClientCallBack.CallLuaFunction("CreateAllOctetsFile", new object[0]);
            bool bSuc = false;
            if (aResult != null && aResult.Length >= 1)
            {
                bSuc = (bool)aResult[0];
            }
            return bSuc;
        }

        public bool Init(GameCore.CCore pCore, string strTableFileNameSuffix, bool bIsTabFile)
        {
            m_pCore = pCore;
            // g_oCore is set before the init script runs so that the script and the LoadAllTable
            // call can reach the core. Any failing step logs and stops Init.
            if (!m_pCore.ClientCallBack.SetLuaGlobalVariable("g_oCore", m_pCore))
            {
                CLogProcessor.Instance().LOG_CRI("LuaMgr:Init,Set Core Fail!", new object[0]);
                return false;
            }

            if (!m_pCore.ClientCallBack.DoLuaFile("corelua/init"))
            {
                CLogProcessor.Instance().LOG_CRI("LuaMgr:Init, Load {0} Fail!", new object[] { "corelua/init" });
                return false;
            }

            // The suffix and tab-file flag go straight to the Lua LoadAllTable function, whose
            // first return value decides success.
            object[] aResult = m_pCore.ClientCallBack.CallLuaFunction("LoadAllTable", new object[] { strTableFileNameSuffix, bIsTabFile });
            bool bSuc = false;
            if (aResult != null && aResult.Length >= 1)
            {
                bSuc = (bool)aResult[0];
            }
            if (!bSuc)
            {
                CLogProcessor.Instance().LOG_CRI("LuaMgr:Init, Load Lua Table Fail!", new object[0]);
                return false;
            }
            return true;
        }

        CCore m_pCore = null;
        Dictionary<ulong, CLuaTimer> m_oMapLuaTimer = new Dictionary<ulong, CLuaTimer>();
    }
}
