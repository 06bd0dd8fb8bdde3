/*
 * Shows a configured text on screen through the executing unit's AI manager.
 */
namespace GameCore
{
    public class CAiEffectSystemMsg : CAiEffect
    {
		/// <summary>
		/// Stays empty until _Param succeeds.
		/// </summary>
		private string m_strMsg = string.Empty;
        public CAiEffectSystemMsg()
        {
        }

        public override string GetName()
        {
            return("SystemMsg");
        }

        public override CAiEffect Create()
        {
            return new CAiEffectSystemMsg();
        }

		/// <summary>
		/// Exactly one argument, stored verbatim; otherwise false is returned and the previous text
		/// stays.
		/// </summary>
		protected override bool _Param(string[] oVecArg)
		{
			if (oVecArg.Length != 1)
			{
				return false;
			}
			
			m_strMsg = oVecArg[0];
			return true;
		}

        public override bool Execute(CUnit pUnit)
        {
			// 显示抬头
			pUnit.UnitAiMgr.PlayTextOnScreen(m_strMsg);
            return true;
        }	
    }

}
