/*
 * Built-in "Print" action. It expands m_strText into a StringBuilder, substituting "$name" tokens
 * with variable values and turning \n, \t and \\ into their characters. It then logs the result
 * through CLogProcessor, falling back to the console when logging reports failure. Variable names
 * resolve through the current statement's block, so the action must run while a statement is
 * executing.
 */
using System;
using System.Text;

namespace OBBENOR
{
    /// <summary>
    /// print action
    /// </summary>
    class CPrintAction : CActionBase
    {
        #region Action 实现

        public override bool IsSystemAction()
        {
            return true;
        }

        public override string GetActionName()
        {
            return "Print";
        }

        public override CActionBase CreateCopy()
        {
            return new CPrintAction();
        }

        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {

            StringBuilder sb = new StringBuilder();
            // Single pass over the text, in which each branch may advance i past the characters it
            // consumed.
            for (int i = 0; i < m_strText.Length; i++)
            {
                if (m_strText[i] == '$')
                {
                    int j = i;
                    j++;
                    // Scans from the character after '$' over ASCII letters, digits and
                    // underscores, so j ends at the first other character or at the end of the
                    // text.
                    for (; j < m_strText.Length; j++)
                    {
                        if (m_strText[j] == '_' ||
                           ('A' <= m_strText[j] && m_strText[j] <= 'Z') ||
                           ('0' <= m_strText[j] && m_strText[j] <= '9') ||
                           ('a' <= m_strText[j] && m_strText[j] <= 'z'))
                        {
                        }
                        else
                        {
                            break;
                        }
                    }
                    // The taken name keeps its leading '$'. For "hp=$hp!", i is 3 and j stops at 6
                    // on '!', so the name looked up is "$hp".
                    string strVariableName = m_strText.Substring(i, j - i);
                    // The lookup searches the current block's declaration tree and then its
                    // ancestors, so an inner declaration wins over an outer one with the same
                    // name.
                    CVariableDeclare pDeclare = roAiRunTimeData.GetCurExecuteStatement().GetCurStatementBlock().GetVariableDeclareTree().GetVariableDeclare(strVariableName);
                    if (pDeclare == null)
                    {
                        // An undeclared name is copied out as written, '$' included.
                        sb.Append(strVariableName);
                    }
                    else
                    {
                        CVariable pVariable = roAiRunTimeData.GetVariableMgr().GetVariable(pDeclare);
                        // The value is appended as a double, using StringBuilder's default
                        // formatting for that type.
                        sb.Append(pVariable.GetVariableValue());
                    }
                    // Setting i to j - 1 lets the loop's i++ land on the first character after the
                    // name. In the "hp=$hp!" example, that is '!' at 6.
                    i = j - 1;
                }
                else if (m_strText[i] == '\\' && i + 1 < m_strText.Length)
                {
                    if (m_strText[i + 1] == 'n')
                    {
                        sb.Append("\n");
                        i++;
                    }
                    else if (m_strText[i + 1] == 't')
                    {
                        sb.Append("\t");
                        i++;
                    }
                    else if (m_strText[i + 1] == '\\')
                    {
                        sb.Append("\\");
                        i++;
                    }
                    else
                    {
                        // For an unknown escape such as "\q", only the backslash is appended here.
                        // The next character is handled on the following iteration as ordinary
                        // text.
                        sb.Append(m_strText[i]);
                    }
                }
                else
                {
                    sb.Append(m_strText[i]);
                }
            }
            // The console is written only when LOG_INF returns false, so the text appears in at
            // most one place.
            if (!CLogProcessor.Instance().LOG_INF("{0}", sb.ToString()))
            {
                System.Console.WriteLine("{0}", sb.ToString());
            }
            return true;
        }

        protected override bool _DefineParam(CStringTable roStringTable)
        {
            return true;
        }

        #endregion

        #region private

        public string m_strText = null;
        #endregion
    }
}
