using System.Collections.Generic;

namespace OBBENOR
{
    /// <summary>
    /// Name-keyed registry of condition prototypes; the script reader copies them per use.
    /// </summary>
    public class CConditionMgr
    {
        private SortedDictionary<string, CConditionBase> m_oMapCondition = new SortedDictionary<string, CConditionBase>();

        /// <summary>
        /// The engine has no built-in conditions; all come from RegisterCondition.
        /// </summary>
        public bool Init()
        {
            return true;
        }

        /// <summary>
        /// Names must be unique: a duplicate is logged and rejected, and the first stays.
        /// </summary>
        public bool RegisterCondition(CConditionBase pConditionBase)
        {
            if (m_oMapCondition.ContainsKey(pConditionBase.GetConditionName()))
            {
                CLogProcessor.Instance().LOG_CRI("the Condition name:{0} is the same!\n", pConditionBase.GetConditionName());
                return false;
            }

            m_oMapCondition[pConditionBase.GetConditionName()] = pConditionBase;
            return true;
        }

        public CConditionBase GetCondition(string rstrConditionName)
        {
            CConditionBase pConditionBase = null;
            if (m_oMapCondition.TryGetValue(rstrConditionName, out pConditionBase) == false)
                return null;
            return pConditionBase;
        }
    }
}
