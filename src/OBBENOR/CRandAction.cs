/*
 * Built-in "Rand" action. It takes two number parameters, a minimum and a maximum, and stores a
 * random value drawn between them in m_dReturn. Each instance owns its own System.Random.
 */
using System;

namespace OBBENOR
{
    /// <summary>
    /// rand action
    /// </summary>
    class CRandAction : CActionBase
    {
        #region Action 实现

        public override bool IsSystemAction()
        {
            return true;
        }

        public override string GetActionName()
        {
            return "Rand";
        }

        public override CActionBase CreateCopy()
        {
            return new CRandAction();
        }

        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {
            // Reversed bounds are swapped in the fields themselves, so the corrected order
            // persists for later executions.
            if (m_dwMaxValue < m_dwMinValue)
            {
                uint temp = m_dwMaxValue;
                m_dwMaxValue = m_dwMinValue;
                m_dwMinValue = temp;
            }
            // Random.Next excludes its upper bound. With min 3 and max 7 the result is 3 to 6, and
            // with equal bounds it is the minimum.
            m_dReturn = (uint)m_oRandom.Next((int)m_dwMinValue, (int)m_dwMaxValue);

            return true;
        }

        protected override bool _DefineParam(CStringTable roStringTable)
        {
            // The minimum is read first and the maximum second, so parameter order in the script
            // matters.
            if(!DEFINE_NUMBER_PARAM(out m_dwMinValue))
            {
                return false;
            }
            if(!DEFINE_NUMBER_PARAM(out m_dwMaxValue))
            {
                return false;
            }
            return true;
        }

        #endregion


        #region private

        protected uint m_dwMinValue;            //应该是数字consts常量。
        protected uint m_dwMaxValue;            //应该是数字consts常量。
        System.Random m_oRandom = new System.Random();

        #endregion
    }
}
