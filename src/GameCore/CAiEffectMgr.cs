/*
 * Keeps a registry of AI effect instances keyed by a normalised form of the name each reports
 * through GetName. Init registers the built-in effects one after another and reports failure at
 * the first rejected registration. Register refuses nulls and names already present, and
 * GetAiEffect applies the same trimming and lower-casing as Register, so lookups ignore case and
 * surrounding whitespace.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
    public class CAiEffectMgr
    {
        private CCore m_pCore;
        /// <summary>
        /// Keys are GetName() trimmed and lower-cased, e.g. "AddBuff" is stored as "addbuff";
        /// entries are kept in sorted key order.
        /// </summary>
        private SortedDictionary<string, CAiEffect> m_oMapAiEffect = new SortedDictionary<string, CAiEffect>();

        public CAiEffectMgr(CCore pCore)
        {
            m_pCore = pCore;
        }

        /// <summary>
        /// Order matters only on failure: the method stops at the first false return, and effects
        /// registered before it stay in the map. Calling Init a second time fails on the first
        /// effect because its name is already taken.
        /// </summary>
        public bool Init()
        {
            if (!Register(new CAiOpenBranch()))
            {
                return false;
            }

            if (!Register(new CAiCloseBranch()))
            {
                return false;
            }

            if (!Register(new CAiResetPoll()))
            {
                return false;
            }

            if (!Register(new CAiStartPoll()))
            {
                return false;
            }

            if (!Register(new CAiStopPoll()))
            {
                return false;
            }

			if (!Register(new CAiChangeMainSkillList()))
			{
				return false;
			}

			if (!Register(new CAiInsertSkill()))
			{
				return false;
			}

			if (!Register(new CAiPlayCutScene()))
			{
				return false;
			}
			if (!Register(new CAiPlayChat()))
			{
				return false;
			}
			if (!Register(new CAiEffectStartPointWalk()))
			{
				return false;
			}
			if (!Register(new CAiEffectRemoveSelf()))
			{
				return false;
			}
			if (!Register(new CAiEffectAddNpcWave()))
			{
				return false;
			}
			if (!Register(new CAiEffectAddBuff()))
			{
				return false;
			}
			if (!Register(new CAiEffectEndMission()))
			{
				return false;
			}
			if (!Register(new CAiEffectStartFollowPlayer()))
			{
				return false;
			}
			if (!Register(new CAiEffectStopFollowPlayer()))
			{
				return false;
			}
			if (!Register(new CAiEffectClearNpcInWave()))
			{
				return false;
			}
			if (!Register(new CAiEffectOpenDoor()))
			{
				return false;
			}
			if (!Register(new CAiEffectCloseDoor()))
			{
				return false;
			}
			if (!Register(new CAiEffectStartFollowPoint()))
			{
				return false;
			}
			if (!Register(new CAiEffectStopFollowPoint()))
			{
				return false;
			}
			if (!Register(new CAiEffectRecordFollowPointArrival()))
			{
				return false;
			}
			if (!Register(new CAiEffectNappAfterSkill()))
			{
				return false;
			}
			if (!Register(new CAiEffectSystemMsg()))
			{
				return false;
			}
			if (!Register(new CAiEffectChangePriorHeroType()))
			{
				return false;
			}
			if (!Register(new CAiEffectChangeFraction()))
			{
				return false;
			}
			if (!Register(new CAiEffectRecordReachPoint()))
			{
				return false;
			}
			if (!Register(new CAiEffectPrint()))
			{
				return false;
			}
			if (!Register(new CAiEffectRemoveBuffID()))
			{
				return false;
			}
			if (!Register(new CAiStopToInsert()))
			{
				return false;
			}
            return(true);
        }
		
        /// <summary>
        /// The duplicate check goes through GetAiEffect, so "OpenDoor" and " opendoor " count as
        /// the same name; the later one is rejected and the first is kept.
        /// </summary>
        public bool Register(CAiEffect pAiEffect)
        {
            if (pAiEffect == null)
            {
                return false;
            }
            if (GetAiEffect(pAiEffect.GetName()) != null)
            {
                return false;
            }
            m_oMapAiEffect.Add(pAiEffect.GetName().Trim().ToLower(), pAiEffect);
            return true;
        }

        /// <summary>
        /// strEffectName must not be null because Trim is called on it; an unknown name returns
        /// null rather than throwing.
        /// </summary>
        public CAiEffect GetAiEffect(string strEffectName)
        {
            string szKey = strEffectName.Trim().ToLower();
            CAiEffect pAiEffect = null;
            if (!m_oMapAiEffect.TryGetValue(szKey, out pAiEffect))
            {
                return null;
            }
            return pAiEffect;
        }
    }
}
