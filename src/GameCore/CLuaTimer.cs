/*
 * Timer that, when fired by the timer manager, calls the Lua function OnLuaTimer with its Lua
 * timer id through m_pCore, which must be set before it fires.
 */
namespace GameCore
{
    public class CLuaTimer : OBBENOR.CTimer
    {
        public ulong m_qwLuaTimerID = 0;
        public string m_strName = null;
        public GameCore.CCore m_pCore = null;

        public CLuaTimer()
            : base()
        {

        }
        //==================================================================
        // ［功能说明］触发定时器后，调用该函数
        // ［参数说明］无
        //==================================================================
        public override void OnTimer()
        {
            m_pCore.CallLuaFunction("OnLuaTimer", new object[] { m_qwLuaTimerID });
            return;
        }
    }
}
