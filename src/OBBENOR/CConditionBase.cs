using System.Collections.Generic;

namespace OBBENOR
{
    /// <summary>
    /// Base for every script condition, as CActionBase is for actions: the arguments arrive as
    /// doubles in one list and are read in order by the DEFINE_ helpers inside _DefineParam.
    /// </summary>
    public abstract class CConditionBase
    {
        List<double>                m_oVecParam     = new List<double>();
        /// <summary>
        /// Read cursor into m_oVecParam; each DEFINE_ call consumes one slot.
        /// </summary>
        private uint                m_dwCurParamPos = 0;

        public abstract string GetConditionName();

        public abstract CConditionBase CreateCopy();
        protected abstract bool _DefineParam(CStringTable roStringTable);
        protected abstract bool _Check(IAiUnit pAiUnit);

        /// <summary>
        /// A missing parameter makes the check false, the same as a condition that does not hold.
        /// </summary>
        public bool Check(CAiRunTimeData roAiRunTimeData)
        {
            m_dwCurParamPos = 0;
            if (false == _DefineParam(roAiRunTimeData.GetVariableMgr().GetStringTable()))
                return false;

            return _Check(roAiRunTimeData.GetAiUnit());
        }

        public List<double> GetParamList()
        {
            return m_oVecParam;
        }

        protected bool DEFINE_NUMBER_PARAM(out ushort Variable)
        {
            Variable = 0;
            if (GetParamList().Count < m_dwCurParamPos + 1)
                return false;
            Variable = (ushort)GetParamList()[(int)m_dwCurParamPos++];
            return true;
        }

        protected bool DEFINE_NUMBER_PARAM(out int Variable)
        {
            Variable = 0;
            if (GetParamList().Count < m_dwCurParamPos + 1)
                return false;
            Variable = (int)GetParamList()[(int)m_dwCurParamPos++];
            return true;
        }

        protected bool DEFINE_NUMBER_PARAM(out uint Variable)
        {
            Variable = 0;
            if (GetParamList().Count < m_dwCurParamPos + 1)
                return false;
            Variable = (uint)GetParamList()[(int)m_dwCurParamPos++];
            return true;
        }

        protected bool DEFINE_NUMBER_PARAM(out float Variable)
        {
            Variable = 0;
            if (GetParamList().Count < m_dwCurParamPos + 1)
                return false;
            Variable = (float)GetParamList()[(int)m_dwCurParamPos++];
            return true;
        }
    }
}
