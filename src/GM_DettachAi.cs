/*
 * Console command "DettachAi <unit id>": finds the unit in the current scene, removes its AI, and
 * returns RemoveAi's result. It fails when no argument is given, the scene is null, or no unit has
 * that id.
 */
using System;
using GameCore;
using OBBENOR;

	
	public class GM_DettachAi: CGMFunc
	{
        UInt32 m_dwUnitID;

        public GM_DettachAi()
		{
            m_dwUnitID=0;	
		}
		
		public override string GetGMFuncName()
		{
			return "DettachAi";
		}
		
        protected override bool _ParseParam()
		{
            PARSE_PARAM(out m_dwUnitID);

			return true;
		}

        protected override void _DefineParam()
        {
            DEFINE_PARAM("UInt32", "m_dwUnitID");
        }

        protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
        {
            strReturnMessage = string.Empty;

            CCore pkCore = (CCore)pUserData;

            if (oVecStringParam.Length < 1)
            {
                return false;
            }

            // The id is parsed from the raw arguments, so UInt32.Parse throws on text like "x"
            // before the scene checks run.
            UInt32 unitId = UInt32.Parse(oVecStringParam[0]);


            if (pkCore.Scene == null)
            {
                return false;
            }

            CUnit pkNpc = pkCore.Scene.GetUnit(unitId);
            if (pkNpc == null)
            {
                return false;
            }

            return pkNpc.UnitAiMgr.RemoveAi();
        }
	}
