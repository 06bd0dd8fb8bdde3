/*
 * Loads NPC AI templates from a tab-separated table and keeps them in a map keyed by AI ID. A row
 * with a new nonzero ID opens a template and reads its ranges and nap settings. Following rows
 * with ID 0 or the same ID extend the open template. Every row adds at most one skill list and
 * exactly one timed entry, which holds conditions and effects built by name lookup in the core's
 * condition and effect managers. Loading stops at the first bad row, logging a critical message
 * and returning false.
 */
using core;
using core.skill;
using core.unit;
using System.Collections.Generic;
using System;
using System.IO;using System.Text;
using OBBENOR;
namespace GameCore
{
    public class CAiCfgMgr
    {
        CCore m_pCore = null;
        /// <summary>
        /// Sorted by AI ID; filled only by Init and read through GetAiCfg.
        /// </summary>
        SortedDictionary<uint, CAiCfg> m_oMapAiCfg = new SortedDictionary<uint, CAiCfg>();
        public CAiCfgMgr(CCore pCore)
        {
            m_pCore = pCore;
        }
        /// <summary>
        /// 加载AI模板数据 
        /// </summary>
        /// <param name="strFilePath">文件路径</param>
        /// <returns></returns>
        public bool Init(string strFilePath)
        {
            string strFileContent = m_pCore.ReadFile(strFilePath);
            // A file that is unreadable or empty is logged and rejected before any parsing.
            if (strFileContent == null || strFileContent.Equals(string.Empty))
            {
                CLogProcessor.Instance().LOG_CRI("Read File \" {0} \"",strFilePath);
                return false;
            }
            TxtTabFile pFile = new TxtTabFile(false);
            if (!pFile.LoadContent(strFileContent))
            {
                CLogProcessor.Instance().LOG_CRI("File \" {0} \" format is error",strFilePath);
                return false;
            }

            // ID of the template opened by an earlier row; 0 until the first ID row.
            UInt32 dwAiID = 0;
            m_oMapAiCfg.Clear();
            for (int i = 0; i < pFile.GetRowCount(); ++i)
            {
                UInt32 dwTempID = 0;
                // The return value is ignored: a missing or unreadable ID leaves 0, which marks a
                // continuation row.
                pFile.GetUInt32(i, "ID", 0, out dwTempID);
                // The first data row must carry an ID, because there is no open template for it to
                // continue.
                if (dwAiID == 0 && dwTempID == 0)
                {
                    CLogProcessor.Instance().LOG_CRI("No ID in row:{0}", i + 2);
                    return false;
                }
                CAiCfg pAiCfg = null;
                // A new template starts only when the ID is nonzero and differs from the open one.
                // So IDs 5, 0, 5 give three rows for template 5, while 5, 6, 5 fails as a
                // duplicate on the third row.
                if (dwTempID > 0 && dwTempID != dwAiID)
                {
                    if (GetAiCfg(dwTempID) != null)
                    {
                        CLogProcessor.Instance().LOG_CRI("ID is same in row:{0}, ID:{1}", i + 2,dwTempID);
                        return false;
                    }
                    pAiCfg = new CAiCfg(dwTempID);
                    m_oMapAiCfg.Add(dwTempID, pAiCfg);
                    dwAiID = dwTempID;
                    // These per-template values are read only on the opening row; continuation
                    // rows never read them.
                    if (!pFile.GetFloat(i, "HuntRange", 0, out pAiCfg.m_fHuntRange))
                    {
                        CLogProcessor.Instance().LOG_CRI("Read {0} error in row:{1}", "HuntRange", i + 2);
                        return false;
                    }
                    if (!pFile.GetFloat(i, "WanderRange", 0, out pAiCfg.m_fWanderRange))
                    {
                        CLogProcessor.Instance().LOG_CRI("Read {0} error in row:{1}", "WanderRange", i + 2);
                        return false;
                    }
                    if (!pFile.GetUInt32(i, "MoveNappRate", 0, out pAiCfg.m_dwMoveNappRate))
                    {
                        CLogProcessor.Instance().LOG_CRI("Read {0} error in row:{1}", "MoveNappRate", i + 2);
                        return false;
                    }
                    if (!pFile.GetUInt32(i, "CheckMoveNappIntervalTime", 0, out pAiCfg.m_dwCheckMoveNappIntervalTime))
                    {
                        CLogProcessor.Instance().LOG_CRI("Read {0} error in row:{1}", "CheckMoveNappIntervalTime", i + 2);
                        return false;
                    }
                    if (!pFile.GetUInt32(i, "MoveNappTime", 0, out pAiCfg.m_dwMoveNappTime))
                    {
                        CLogProcessor.Instance().LOG_CRI("Read {0} error in row:{1}", "MoveNappTime", i + 2);
                        return false;
                    }
                    if (!pFile.GetUInt32(i, "SkillNappRate", 0, out pAiCfg.m_dwSkillNappRate))
                    {
                        CLogProcessor.Instance().LOG_CRI("Read {0} error in row:{1}", "SkillNappRate", i + 2);
                        return false;
                    }
                    if (!pFile.GetUInt32(i, "SkillNappTime", 0, out pAiCfg.m_dwSkillNappTime))
                    {
                        CLogProcessor.Instance().LOG_CRI("Read {0} error in row:{1}", "SkillNappTime", i + 2);
                        return false;
                    }
                }
                // Continuation rows reach here too and fetch the template opened earlier.
                pAiCfg = GetAiCfg(dwAiID);
                if (pAiCfg == null)
                {
                    CLogProcessor.Instance().LOG_CRI("No ID in row:{0}", i + 2);
                    return false;
                }
                string strSkillList = string.Empty;
                pFile.GetUtf16String(i,"SkillList",string.Empty,out strSkillList);
                string[] oStrings = strSkillList.Trim().Split(':');
                if (oStrings.Length == 0)
                {
                    CLogProcessor.Instance().LOG_CRI("Read {0} error in row:{1}", "SkillList", i + 2);
                    return false;
                }
                List<uint> oVecMainSkillList = new List<uint>();
                // Pieces that are not unsigned integers are skipped without an error:
                // '101:abc:103' gives [101, 103], and a row whose pieces all fail adds no list.
                for (int j = 0; j < oStrings.Length; ++j)
                {
                    UInt32 dwSkillId = 0;
                    if (UInt32.TryParse(oStrings[j], out dwSkillId))
                    {
                        oVecMainSkillList.Add(dwSkillId);
                    }
                }
                if (oVecMainSkillList.Count > 0)
                {
                    pAiCfg.m_oVecMainSkillList.Add( oVecMainSkillList);
                }
                // One time info is built per row, holding that row's check interval, effect count,
                // conditions and effects.
                CAiTimeInfo pAiTimeInfo = new CAiTimeInfo();
                if (!pFile.GetUInt32(i, "CheckConditionIntervalTime", 0, out pAiTimeInfo.m_dwCheckConditionIntervalTime))
                {
                    CLogProcessor.Instance().LOG_CRI("Read {0} error in row:{1}", "CheckConditionIntervalTime", i + 2);
                    return false;
                }
                if (!pFile.GetUInt32(i, "EffectCount", 0, out pAiTimeInfo.m_dwEffectCount))
                {
                    CLogProcessor.Instance().LOG_CRI("Read {0} error in row:{1}", "EffectCount", i + 2);
                    return false;
                }
                string strCondition = string.Empty;
                pFile.GetUtf16String(i, "Condition", string.Empty, out strCondition);
                // Conditions are separated by '|', and each is written as Name or Name(arguments).
                string[] oVecCondition = strCondition.Split('|');
                int nLBracket = 0;
                int nRBracket = 0;
                for (int j = 0; j < oVecCondition.Length; ++j)
                {
                    string strSingleCondition = oVecCondition[j].Trim();
                    nLBracket = strSingleCondition.IndexOf('(');
                    if (nLBracket < 0)
                    {
                        nLBracket = strSingleCondition.Length;
                    }
                    // The name is the text before the first '('; with no bracket, the whole piece
                    // is the name. Example: 'HpCheck(self;less;0.3)' gives the name 'HpCheck' and
                    // the arguments 'self;less;0.3'. A blank piece gives the empty name, which
                    // CAiConditionMgr maps to CAiTrueCondition.
                    string strConditionName = strSingleCondition.Substring(0, nLBracket);
                    CAiCondition pAiConditionTemplate = m_pCore.AiConditionMgr.GetAiCondition(strConditionName);
                    if (pAiConditionTemplate == null)
                    {
                        CLogProcessor.Instance().LOG_CRI("Read {0} format error in row:{1}", "Condition", i + 2);
                        return false;
                    }
                    // Create gives a fresh object, so Param fills this row's copy and leaves the
                    // shared prototype unchanged.
                    CAiCondition pAiCondition = pAiConditionTemplate.Create();
                    string strParam = string.Empty;
                    if (nLBracket < strSingleCondition.Length)
                    {
                        // Arguments run from the first '(' to the last ')', so inner brackets are
                        // kept and any text after the last ')' is dropped. 'A)(' fails, because
                        // its ')' comes before its '('.
                        nRBracket = strSingleCondition.LastIndexOf(')');
                        if (nRBracket < 0)
                        {
                            CLogProcessor.Instance().LOG_CRI("Read {0} format error in row:{1}", "Condition", i + 2);
                            return false;
                        }
                        if (nLBracket >= nRBracket)
                        {
                            CLogProcessor.Instance().LOG_CRI("Read {0} error in row:{1}", "Condition", i + 2);
                            return false;
                        }
                        strParam = strSingleCondition.Substring(nLBracket + 1, nRBracket - nLBracket - 1);
                    }
                    if (!pAiCondition.Param(strParam))
                    {
                        CLogProcessor.Instance().LOG_CRI("Read {0} Param error in row:{1}", "Condition", i + 2);
                        return false;
                    }
                    pAiTimeInfo.m_oVecAiCondition.Add(pAiCondition);
                }
                string strEffect = string.Empty;
                pFile.GetUtf16String(i, "Effect", string.Empty, out strEffect);
                // Effects use the same Name(arguments) syntax and the same bracket checks, with
                // names looked up in the effect manager.
                string[] oVecEffect = strEffect.Split('|');
                for (int j = 0; j < oVecEffect.Length; ++j)
                {
                    string strSingleEffect = oVecEffect[j].Trim();
                    nLBracket = strSingleEffect.IndexOf('(');
                    if (nLBracket < 0)
                    {
                        nLBracket = strSingleEffect.Length;
                    }
                    string strEffectName = strSingleEffect.Substring(0, nLBracket);
                    CAiEffect pAiEffectTemplate = m_pCore.AiEffectMgr.GetAiEffect(strEffectName);
                    if (pAiEffectTemplate == null)
                    {
                        CLogProcessor.Instance().LOG_CRI("Read {0} format error in row:{1}", "Effect", i + 2);
                        return false;
                    }
                    CAiEffect pAiEffect = pAiEffectTemplate.Create();
                    string strParam = string.Empty;
                    if (nLBracket < strSingleEffect.Length)
                    {
                        nRBracket = strSingleEffect.LastIndexOf(')');
                        if (nRBracket < 0)
                        {
                            CLogProcessor.Instance().LOG_CRI("Read {0} format error in row:{1}", "Effect", i + 2);
                            return false;
                        }
                        if (nLBracket >= nRBracket)
                        {
                            CLogProcessor.Instance().LOG_CRI("Read {0} error in row:{1}", "Effect", i + 2);
                            return false;
                        }
                        strParam = strSingleEffect.Substring(nLBracket + 1, nRBracket - nLBracket - 1);
                    }
                    if (!pAiEffect.Param(strParam))
                    {
                        CLogProcessor.Instance().LOG_CRI("Read {0} Param error in row:{1}", "Effect", i + 2);
                        return false;
                    }
                    pAiTimeInfo.m_oVecAiEffect.Add(pAiEffect);
                }
                // The time info is attached only after every condition and effect in the row has
                // parsed.
                pAiCfg.m_oVecAiTimeInfo.Add(pAiTimeInfo);
            }
            return true;
        }
        /// <summary>
        /// Returns null for an unknown ID.
        /// </summary>
        public CAiCfg GetAiCfg(UInt32 dwAiID)
        {
            CAiCfg pAiCfg = null;
            if(!m_oMapAiCfg.TryGetValue(dwAiID,out pAiCfg))
            {
                return null;
            }
            return pAiCfg;
        }
    }
}
