/*
 * Defines the base for script actions: a flat list of numeric parameters is filled by the caller,
 * and each concrete action reads it back in order into typed values before doing its work. Execute
 * resets a read cursor, calls the subclass's _DefineParam, and runs _Execute only when every
 * parameter could be read. The DEFINE_* helpers share that cursor, so each call takes the next
 * slot. A string parameter is stored as a number that is looked up in the runtime's string table.
 * The result is left in m_dReturn for the caller to collect after Execute.
 */
using System;
using System.Collections.Generic;



namespace OBBENOR
{
    public abstract class CActionBase
    {
        public string m_strActionName;

        /// <summary>
        /// Filled from outside through GetParamList (CActionStatement marshals into it), so this
        /// list can hold values left from an earlier run.
        /// </summary>
        List<double>                m_oVecParam     = new List<double>();
        protected double            m_dReturn;
        /// <summary>
        /// Index of the next parameter that a DEFINE_* helper will take; it only moves forward
        /// within one Execute.
        /// </summary>
        private uint                m_dwCurParamPos;

        public CActionBase()
        {
            m_dReturn       = 0;
            m_dwCurParamPos = 0;
        }

        public abstract string     GetActionName();

        public virtual bool IsSystemAction()
        {
            return false;
        }

        /// <summary>
        /// Order matters: the cursor is reset first so that _DefineParam reads from slot 0 on every
        /// run, and _Execute is skipped if any parameter is missing.
        /// </summary>
        public bool Execute(CAiRunTimeData roAiRunTimeData)
        {
            m_dwCurParamPos = 0;

            if(false == _DefineParam(roAiRunTimeData.GetVariableMgr().GetStringTable()))
                return false;
            
            return _Execute(roAiRunTimeData);
        }

        public abstract CActionBase CreateCopy();
        protected abstract bool _Execute(CAiRunTimeData roAiRunTimeData);
        protected abstract bool _DefineParam(CStringTable roStringTable);

        public List<double> GetParamList()
        {
            return m_oVecParam;
        }

        public double GetReturnResult()
        {
            return m_dReturn;
        }

        protected bool DEFINE_STRING_PARAM(out string Variable, CStringTable roStringTable)
        {
            Variable = String.Empty;
            // A bounds check that works with unsigned values: with 2 parameters and the cursor at
            // 2, 2 < 3 fails the read, and the cursor stays where it is.
            if (GetParamList().Count < m_dwCurParamPos + 1)
                return false;
            // The stored double is cast to uint and used as an index into the string table, so a
            // value of 4.0 reads string 4.
            Variable = roStringTable.GetString((uint)GetParamList()[(int)m_dwCurParamPos++]);
            return true;
        }

        protected bool DEFINE_NUMBER_PARAM(out byte Variable)
        {
            Variable = 0;
            if (GetParamList().Count < m_dwCurParamPos + 1)
                return false;
            // The narrowing cast drops the fractional part, so 3.7 becomes 3; the numeric
            // overloads below follow the same pattern.
            Variable = (byte)GetParamList()[(int)m_dwCurParamPos++];
            return true;
        }

        protected bool DEFINE_NUMBER_PARAM(out sbyte Variable)
        {
            Variable = 0;
            if (GetParamList().Count < m_dwCurParamPos + 1)
                return false;
            Variable = (sbyte)GetParamList()[(int)m_dwCurParamPos++];
            return true;
        }

        protected bool DEFINE_NUMBER_PARAM(out bool Variable)
        {
            Variable = false;
            if (GetParamList().Count < m_dwCurParamPos + 1)
                return false;
            // Only an exact 0 gives false; any other value, including 0.5 or -1, gives true.
            Variable = GetParamList()[(int)m_dwCurParamPos++] == 0 ? false : true;
            return true;
        }

        protected bool DEFINE_NUMBER_PARAM(out ushort Variable)
        {
            Variable = 0;
            if (GetParamList().Count < m_dwCurParamPos + 1)
                return false;
            Variable = (ushort)GetParamList()[(int)m_dwCurParamPos++];
            return true;
        }

        protected bool DEFINE_NUMBER_PARAM(out short Variable)
        {
            Variable = 0;
            if (GetParamList().Count < m_dwCurParamPos + 1)
                return false;
            Variable = (short)GetParamList()[(int) m_dwCurParamPos++];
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

        protected bool DEFINE_NUMBER_PARAM(out long Variable)
        {
            Variable = 0;
            if (GetParamList().Count < m_dwCurParamPos + 1)
                return false;
            Variable = (long)GetParamList()[(int)m_dwCurParamPos++];
            return true;
        }

        protected bool DEFINE_NUMBER_PARAM(out ulong Variable)
        {
            Variable = 0;
            if (GetParamList().Count < m_dwCurParamPos + 1)
                return false;
            Variable = (ulong)GetParamList()[(int)m_dwCurParamPos++];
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

        protected bool DEFINE_NUMBER_PARAM(out double Variable)
        {
            Variable = 0;
            if (GetParamList().Count < m_dwCurParamPos + 1)
                return false;
            // The double overload returns the stored value as it is, with no conversion.
            Variable = GetParamList()[(int)m_dwCurParamPos++];
            return true;
        }
    }
}
