/*
 * Maps operator spellings to operator IDs and back, and evaluates an operator on two doubles. Init
 * must run before any lookup. It fills the name-to-ID table with fifteen spellings and builds the
 * reverse table from it. UnInit empties both tables. Name lookups trim and lowercase the name
 * first, so " =AND " finds the and operator, and any unknown name gives EO_INVALID. Logical and
 * comparison results come back as 1 or 0, and comparisons allow a tolerance of AI.AI_EPS.
 */
using System.Collections.Generic;

namespace OBBENOR
{
    /// <summary>
    /// 操作符处理器
    /// </summary>
    public class COperatorProcessor
    {
        /// <summary>
        /// 操作符名字到操作符ID的集合
        /// </summary>
        private SortedDictionary<string, EOperatorID> m_oMapOperatorName2ID =
            new SortedDictionary<string, EOperatorID>();

        /// <summary>
        /// 操作符ID到操作符名字的集合
        /// </summary>
        private SortedDictionary<EOperatorID, string> m_oMapOperatorID2Name =
            new SortedDictionary<EOperatorID, string>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public COperatorProcessor()
        {
        }

        /// <summary>
        /// 初始化操作符处理器
        /// </summary>
        /// <returns>初始化结果</returns>
        public bool Init()
        {
            // Every spelling begins with =, followed by the operator, as in "=+" for add. A lone
            // "=" is plain assignment.
            m_oMapOperatorName2ID["=+"] = EOperatorID.EO_ADD;
            m_oMapOperatorName2ID["=-"] = EOperatorID.EO_SUB;
            m_oMapOperatorName2ID["=*"] = EOperatorID.EO_MULTIPLY;
            m_oMapOperatorName2ID["=/"] = EOperatorID.EO_DIV;
            m_oMapOperatorName2ID["=%"] = EOperatorID.EO_MOD;
            m_oMapOperatorName2ID["=and"] = EOperatorID.EO_AND;
            m_oMapOperatorName2ID["=or"] = EOperatorID.EO_OR;
            m_oMapOperatorName2ID["=not"] = EOperatorID.EO_NOT;
            m_oMapOperatorName2ID["=>"] = EOperatorID.EO_GREATER;
            m_oMapOperatorName2ID["=>="] = EOperatorID.EO_GREATER_OR_EQUAL;
            m_oMapOperatorName2ID["=<"] = EOperatorID.EO_LESS;
            m_oMapOperatorName2ID["=<="] = EOperatorID.EO_LESS_OR_EQUAL;
            m_oMapOperatorName2ID["==="] = EOperatorID.EO_EQUAL;
            m_oMapOperatorName2ID["=!="] = EOperatorID.EO_NOT_EQUAL;
            m_oMapOperatorName2ID["="] = EOperatorID.EO_ASSIGN;

            // Built from the forward table, so the reverse table holds one spelling per ID.
            foreach (KeyValuePair<string, EOperatorID> pair in m_oMapOperatorName2ID)
            {
                m_oMapOperatorID2Name[pair.Value] = pair.Key;
            }

            // A shorter reverse table means two spellings map to the same ID. Init then returns
            // false but leaves both tables filled.
            if (m_oMapOperatorID2Name.Count != m_oMapOperatorName2ID.Count)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 反初始化操作符处理器
        /// </summary>
        public void UnInit()
        {
            m_oMapOperatorID2Name.Clear();
            m_oMapOperatorName2ID.Clear();
        }

        /// <summary>
        /// 根据操作符名字得到操作符ID
        /// </summary>
        /// <param name="strOperatorName">操作符名字</param>
        /// <returns>操作符ID</returns> 
        public EOperatorID GetOperatorID(string strOperatorName)
        {
            // Trim is called on the argument directly, so a null name throws
            // NullReferenceException.
            string strOperatorNameTemp = strOperatorName.Trim();
            strOperatorNameTemp = strOperatorNameTemp.ToLower();

            EOperatorID nOperatorID;
            if (!m_oMapOperatorName2ID.TryGetValue(strOperatorNameTemp, out nOperatorID))
            {
                return EOperatorID.EO_INVALID;
            }

            return nOperatorID;
        }

        /// <summary>
        /// 根据操作符ID得到操作符名字
        /// </summary>
        /// <param name="nOperatorID">操作符ID</param>
        /// <returns>操作符名字</returns> 
        public string GetOperatorName(EOperatorID nOperatorID)
        {
            string strOperatorName;
            // An ID with no spelling, including EO_INVALID, gives an empty string.
            if (!m_oMapOperatorID2Name.TryGetValue(nOperatorID, out strOperatorName))
            {
                return string.Empty;
            }

            return strOperatorName;
        }

        /// <summary>
        /// 执行操作符
        /// </summary>
        /// <param name="nOperatorID">操作符ID</param>
        /// <param name="dParam1">操作数1</param>
        /// <param name="dParam2">操作数2</param>
        /// <param name="rdResult">计算结果</param>
        public bool ExecuteOperator(EOperatorID nOperatorID, double dParam1, double dParam2, out double rdResult)
        {
            // Zeroed first so that the unknown-operator path also reports 0.0.
            rdResult = 0.0;

            switch (nOperatorID)
            {
                case EOperatorID.EO_ADD:
                    {
                        rdResult = dParam1 + dParam2;
                        break;
                    }
                case EOperatorID.EO_SUB:
                    {
                        rdResult = dParam1 - dParam2;
                        break;
                    }
                case EOperatorID.EO_MULTIPLY:
                    {
                        rdResult = dParam1 * dParam2;
                        break;
                    }
                case EOperatorID.EO_DIV:
                    {
                        // Double division does not throw: 1/0 gives positive infinity and 0/0
                        // gives NaN.
                        rdResult = dParam1 / dParam2;
                        break;
                    }
                case EOperatorID.EO_MOD:
                    {
                        // Both operands are truncated toward zero before the remainder, so 7.9 %
                        // 3.2 becomes 7 % 3 = 1, and -7 % 3 gives -1. A divisor that truncates to
                        // 0, such as 0.5, makes the long remainder throw DivideByZeroException.
                        rdResult = (long)dParam1 % (long)dParam2;
                        break;
                    }
                case EOperatorID.EO_AND:
                    {
                        // Truncation makes any value between -1 and 1, such as 0.9, count as
                        // false.
                        rdResult = (((long)dParam1 != 0) && ((long)dParam2 != 0)) ? 1 : 0;
                        break;
                    }
                case EOperatorID.EO_OR:
                    {
                        rdResult = (((long)dParam1 != 0) || ((long)dParam2) != 0) ? 1 : 0;
                        break;
                    }
                case EOperatorID.EO_NOT:
                    {
                        // Uses only the first operand: not 0.4 gives 1, because 0.4 truncates to
                        // 0.
                        rdResult = ((long)dParam1 == 0) ? 1 : 0;
                        break;
                    }
                case EOperatorID.EO_GREATER:
                    {
                        // The first operand must exceed the second by more than 0.001, so 1.0005 >
                        // 1 gives 0.
                        rdResult = (dParam1 > dParam2 + AI.AI_EPS) ? 1 : 0;
                        break;
                    }
                case EOperatorID.EO_GREATER_OR_EQUAL:
                    {
                        // Accepts values up to 0.001 below the second operand, so 0.9995 >= 1
                        // gives 1.
                        rdResult = (dParam1 >= dParam2 - AI.AI_EPS) ? 1 : 0;
                        break;
                    }
                case EOperatorID.EO_LESS:
                    {
                        // Mirror of greater: 0.9995 < 1 gives 0.
                        rdResult = (dParam1 < dParam2 - AI.AI_EPS) ? 1 : 0;
                        break;
                    }
                case EOperatorID.EO_LESS_OR_EQUAL:
                    {
                        rdResult = (dParam1 <= dParam2 + AI.AI_EPS) ? 1 : 0;
                        break;
                    }
                case EOperatorID.EO_EQUAL:
                    {
                        // Equal within 0.001 either way, so 1.0005 == 1 gives 1.
                        rdResult = (dParam1 >= dParam2 - AI.AI_EPS && dParam1 <= dParam2 + AI.AI_EPS) ? 1 : 0;
                        break;
                    }
                case EOperatorID.EO_NOT_EQUAL:
                    {
                        // The exact complement of the equality test above.
                        rdResult = (dParam1 > dParam2 + AI.AI_EPS || dParam1 < dParam2 - AI.AI_EPS ) ? 1 : 0;

                        break;
                    }
                case EOperatorID.EO_ASSIGN:
                    {
                        // Copies the first operand. The second operand is ignored.
                        rdResult = dParam1;
                        break;
                    }
                default:
                    {
                        // EO_INVALID and any unlisted ID return false, with the result left at
                        // 0.0.
                        return false;
                    }
            }

            return true;
        }
    }
}
