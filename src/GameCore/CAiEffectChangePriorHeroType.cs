/*
 * Turns a stored hero type name into a PriorHeroTypeMessage and posts it through the singleton
 * core's dispatcher.
 */
using System;
using core.scene;

namespace GameCore
{
    public class CAiEffectChangePriorHeroType : CAiEffect
    {
		private string m_strMsg = string.Empty;
        public CAiEffectChangePriorHeroType()
        {
        }

        public override string GetName()
        {
            return("ChangePriorHeroType");
        }

        public override CAiEffect Create()
        {
            return new CAiEffectChangePriorHeroType();
        }

		/// <summary>
		/// Takes one argument, kept as text; it is only matched against EHeroType at execution.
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
			// Starts at EHERO_TYPE_INVALIDE, so a name that Enum.Parse rejects still posts a
			// message with that value; the parse is case-sensitive and also accepts numeric
			// strings.
			PriorHeroTypeMessage msg = new PriorHeroTypeMessage(EHeroType.EHERO_TYPE_INVALIDE);
			try
			{
				msg.heroType = (EHeroType)Enum.Parse(typeof(EHeroType), m_strMsg);
			}
			catch (Exception)
			{
			}
			CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(msg);

            return true;
        }	
    }
}
