/*
 * Base for a named command with typed arguments. The constructor calls _DefineParam, where a
 * subclass calls DEFINE_PARAM per argument to build the format text. Execute resets the parse
 * state, calls the subclass's _ParseParam, which reads arguments in order through the PARSE_PARAM
 * overloads, and runs _Execute only if parsing succeeded with no malformed value. Each PARSE_PARAM
 * call takes the next array slot, so the call order inside _ParseParam decides which position
 * feeds which variable.
 */
using System;
using System.Globalization;

namespace OBBENOR
{
    public abstract class CGMFunc
    {
        public CGMFunc()
        {
            // _DefineParam runs from the base constructor, before the subclass constructor body,
            // so it can rely only on state set before that body runs.
            _DefineParam();
        }

        public bool Execute(object pUserData, string strParam, string[] oVecParam, out string strReturnMessage)
        {
            strReturnMessage = string.Empty;

            // Resetting the cursor, argument array and bad flag on each call lets one instance run
            // many commands; parsing always starts at the first argument.
            m_dwCurParamPos = 0;
            m_oVecParam = oVecParam;
            m_bBadParam = false;
            // A parameter that is given but does not read as its type refuses the command; the
            // reply then shows the command's format. A missing one keeps its default.
            if (!_ParseParam() || m_bBadParam)
            {
                strReturnMessage = GetGMFuncName() + "(" + m_strCommandFormat + ")";
                return false;
            }

            return _Execute(pUserData, strParam, m_oVecParam, out strReturnMessage);
        }

        public string GetCommandFormat()
        {
            return m_strCommandFormat;
        }

        public abstract string GetGMFuncName();
        protected abstract bool _ParseParam();
        protected abstract void _DefineParam();
        protected abstract bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage);

        private string m_strCommandFormat = string.Empty;

        // 参数定义
        public void DEFINE_PARAM(string strType, string strVariableName)
        {
            if (m_strCommandFormat.Length > 0)
            {
                m_strCommandFormat += ", ";
            }

            // Entries are joined with ", "; e.g. DEFINE_PARAM("int", "count") then
            // DEFINE_PARAM("string", "name") gives count:"int", name:"string", which Execute wraps
            // in the command name and parentheses.
            m_strCommandFormat += strVariableName + ":\"" + strType + "\"";
        }

        // 参数解析
        protected bool PARSE_PARAM(out string Variable)
        {
            Variable = string.Empty;
            // Running out of arguments returns false without setting m_bBadParam and without
            // moving the cursor, which lets the caller tell a missing argument from a malformed
            // one.
            if (m_oVecParam.Length < m_dwCurParamPos + 1)
            {
                return false;
            }
            // Text is taken as is, so this overload never marks a bad parameter.
            Variable = m_oVecParam[m_dwCurParamPos++];
            return true;
        }

        protected bool PARSE_PARAM(out byte Variable)
        {
            Variable = 0;
            if (m_oVecParam.Length < m_dwCurParamPos + 1)
            {
                return false;
            }

            try
            {
                // The cursor advances before Parse runs, so a failed value still uses up its slot;
                // text outside 0..255, such as "256" or "-1", throws and marks the parameter bad.
                Variable = byte.Parse(m_oVecParam[m_dwCurParamPos++]);
            }
            catch (System.Exception)
            {
                m_bBadParam = true;
                return false;
            }

            return true;
        }

        protected bool PARSE_PARAM(out sbyte Variable)
        {
            Variable = 0;
            if (m_oVecParam.Length < m_dwCurParamPos + 1)
            {
                return false;
            }

            try
            {
                // Accepts -128..127; "128" throws and marks the parameter bad.
                Variable = sbyte.Parse(m_oVecParam[m_dwCurParamPos++]);
            }
            catch (System.Exception)
            {
                m_bBadParam = true;
                return false;
            }

            return true;
        }

        protected bool PARSE_PARAM(out bool Variable)
        {
            Variable = false;
            if (m_oVecParam.Length < m_dwCurParamPos + 1)
            {
                return false;
            }

            try
            {
                // Read as an integer: "0" gives false and any other integer, such as "2" or "-1",
                // gives true; text like "true" throws and marks the parameter bad.
                Variable = (int.Parse(m_oVecParam[m_dwCurParamPos++]) == 0 ? false : true);
            }
            catch (System.Exception)
            {
                m_bBadParam = true;
                return false;
            }

            return true;
        }

        protected bool PARSE_PARAM(out ushort Variable)
        {
            Variable = 0;
            if (m_oVecParam.Length < m_dwCurParamPos + 1)
            {
                return false;
            }

            try
            {
                Variable = ushort.Parse(m_oVecParam[m_dwCurParamPos++]);
            }
            catch (System.Exception)
            {
                m_bBadParam = true;
                return false;
            }

            return true;
        }

        protected bool PARSE_PARAM(out short Variable)
        {
            Variable = 0;
            if (m_oVecParam.Length < m_dwCurParamPos + 1)
            {
                return false;
            }

            try
            {
                Variable = short.Parse(m_oVecParam[m_dwCurParamPos++]);
            }
            catch (System.Exception)
            {
                m_bBadParam = true;
                return false;
            }

            return true;
        }

        protected bool PARSE_PARAM(out int Variable)
        {
            Variable = 0;
            if (m_oVecParam.Length < m_dwCurParamPos + 1)
            {
                return false;
            }

            try
            {
                Variable = int.Parse(m_oVecParam[m_dwCurParamPos++]);
            }
            catch (System.Exception)
            {
                m_bBadParam = true;
                return false;
            }

            return true;
        }

        protected bool PARSE_PARAM(out uint Variable)
        {
            Variable = 0;
            if (m_oVecParam.Length < m_dwCurParamPos + 1)
            {
                return false;
            }

            try
            {
                // Negative text such as "-5" throws here and marks the parameter bad.
                Variable = uint.Parse(m_oVecParam[m_dwCurParamPos++]);
            }
            catch (System.Exception)
            {
                m_bBadParam = true;
                return false;
            }

            return true;
        }

        protected bool PARSE_PARAM(out long Variable)
        {
            Variable = 0;
            if (m_oVecParam.Length < m_dwCurParamPos + 1)
            {
                return false;
            }

            try
            {
                Variable = long.Parse(m_oVecParam[m_dwCurParamPos++]);
            }
            catch (System.Exception)
            {
                m_bBadParam = true;
                return false;
            }

            return true;
        }

        protected bool PARSE_PARAM(out ulong Variable)
        {
            Variable = 0;
            if (m_oVecParam.Length < m_dwCurParamPos + 1)
            {
                return false;
            }

            try
            {
                Variable = ulong.Parse(m_oVecParam[m_dwCurParamPos++]);
            }
            catch (System.Exception)
            {
                m_bBadParam = true;
                return false;
            }

            return true;
        }

        protected bool PARSE_PARAM(out float Variable)
        {
            Variable = 0;
            if (m_oVecParam.Length < m_dwCurParamPos + 1)
            {
                return false;
            }

            try
            {
                // InvariantCulture fixes '.' as the decimal separator regardless of the machine's
                // culture, so "1.5" reads the same everywhere.
                Variable = float.Parse(m_oVecParam[m_dwCurParamPos++], CultureInfo.InvariantCulture);
            }
            catch (System.Exception)
            {
                m_bBadParam = true;
                return false;
            }

            return true;
        }

        protected bool PARSE_PARAM(out double Variable)
        {
            Variable = 0;
            if (m_oVecParam.Length < m_dwCurParamPos + 1)
            {
                return false;
            }

            try
            {
                // As for float, '.' is the decimal separator on every machine.
                Variable = double.Parse(m_oVecParam[m_dwCurParamPos++], CultureInfo.InvariantCulture);
            }
            catch (System.Exception)
            {
                m_bBadParam = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Argument array of the current Execute call; the PARSE_PARAM overloads read it and
        /// Execute passes it on to _Execute.
        /// </summary>
        private string[] m_oVecParam;
        /// <summary>
        /// Index of the next argument a PARSE_PARAM call will consume.
        /// </summary>
        private uint m_dwCurParamPos;
        /// <summary>
        /// Set by any typed PARSE_PARAM whose text fails to parse; Execute checks it even when
        /// _ParseParam returns true.
        /// </summary>
        private bool m_bBadParam;
    }
}
