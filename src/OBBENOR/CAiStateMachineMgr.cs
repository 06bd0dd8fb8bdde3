/*
 * Turns AI script text into CAiStateMachine objects stored by machine name. Init resets the
 * manager and calls _ReadFile. _ReadFile splits a file into lines, tokenizes all of it, then reads
 * top-level import and machine statements; an import reads another file recursively. Machines are
 * read top-down: _ReadMachine calls _ReadState, then _ReadBlock, then _ReadStatement. Conditions
 * are parsed by a precedence chain that runs from _ReadOr down to _ReadTerm. The methods share a
 * token cursor (m_oVecToken, m_nPos) and per-machine state (m_pCurMachine, m_pCondExpResDeclare,
 * m_nLoopDepth, m_oVecSwitchStateToken), and every error is thrown as CScriptException and caught
 * only in _ReadFile.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace OBBENOR
{
    /// <summary>
    /// Reads the AI list file into state machines. The text, one statement a line or several
    /// parted by ';', with // comments:
    ///
    ///   import "other.txt"                 (path beside the importing file; each file read once)
    ///   machine Name
    ///   {
    ///       var $a, $b                     (machine variables, 0 at start)
    ///       initstate Idle
    ///       state Idle
    ///       {
    ///           var $c                     (state variables)
    ///           init { ... }   uninit { ... }
    ///           event OnDead { ... }
    ///           poll Hunt (condition) { ... }       (started by StartPoll("Hunt", ms))
    ///       }
    ///   }
    ///
    /// Statements: Action(args), $v = Action(args), $v = a, $v = not a, $v = a OP b with OP one
    /// of + - * / % > >= &lt; &lt;= == != and or (the COperatorProcessor operator "=" + OP),
    /// if (condition) { } else if (condition) { } else { }, while (condition) { }, var $v,
    /// break, continue, return. Arguments are $variables, numbers or "strings"; a variable is
    /// declared in the block where it is first assigned. A condition combines registered
    /// conditions Name(args), variables and constants with the same operators and parentheses.
    /// SyncWait/AsyncWait take the condition first: SyncWait(condition, pollMs, timeOutMs).
    /// Print takes one string, in which $v is replaced by the value of $v.
    /// </summary>
    public class CAiStateMachineMgr
    {
        /// <summary>
        /// Kinds of token. There is no keyword kind: words such as machine, if, not and and are
        /// ETT_IDENT and are recognised by their text.
        /// </summary>
        private enum ETokenType
        {
            /// <summary>
            /// Any word that starts with a letter or '_' (or with a digit; see ETT_NUMBER);
            /// keywords, machine, state, action and condition names.
            /// </summary>
            ETT_IDENT,
            /// <summary>
            /// A word that starts with '$'; its text keeps the '$'.
            /// </summary>
            ETT_VARIABLE,
            /// <summary>
            /// A word that starts with a digit and parses as an invariant-culture double; it has no
            /// sign, because '-' is a separate symbol.
            /// </summary>
            ETT_NUMBER,
            /// <summary>
            /// Text between two quotes on one line, stored without the quotes; there are no
            /// escapes.
            /// </summary>
            ETT_STRING,
            ETT_SYMBOL,
            /// <summary>
            /// Appended once after the last line; _Next never moves past it, so reading on at the
            /// end keeps returning it.
            /// </summary>
            ETT_END,
        }

        private class CToken
        {
            public ETokenType m_eType;
            public string m_strText;
            /// <summary>
            /// 1-based source line, used in error messages and for the statement's line text.
            /// </summary>
            public uint m_dwLineNum;

            public CToken(ETokenType eType, string strText, uint dwLineNum)
            {
                m_eType = eType;
                m_strText = strText;
                m_dwLineNum = dwLineNum;
            }
        }

        /// <summary>
        /// Thrown inside the reader to stop at the first error; caught in _ReadFile.
        /// </summary>
        private class CScriptException : Exception
        {
            /// <summary>
            /// 1-based line reported with the file name by _ReadFile's catch.
            /// </summary>
            public uint m_dwLineNum;

            public CScriptException(uint dwLineNum, string strMessage) : base(strMessage)
            {
                m_dwLineNum = dwLineNum;
            }
        }

        /// <summary>
        /// Every machine read since Init, from all files, keyed by name; _ReadMachine rejects a
        /// name that is already here.
        /// </summary>
        private SortedDictionary<string, CAiStateMachine> m_oMapAiStateMachine = new SortedDictionary<string, CAiStateMachine>();
        /// <summary>
        /// File paths already started. A path is added before its file is read, so a repeated or
        /// circular import returns at once instead of recursing.
        /// </summary>
        private SortedSet<string> m_oSetReadFile = new SortedSet<string>();
        private CActionMgr m_pActionMgr;
        private CConditionMgr m_pConditionMgr;
        private IFileReader m_pFileReader;
        private COperatorProcessor m_pOperatorProcessor;

        // state of the file being read
        private string m_strFileName;
        /// <summary>
        /// Lines of the file being read; _GetLineText takes statement text from them.
        /// </summary>
        private string[] m_oVecLine;
        private List<CToken> m_oVecToken;
        /// <summary>
        /// Index of the next token in m_oVecToken.
        /// </summary>
        private int m_nPos;
        /// <summary>
        /// Machine being built; set for the length of one _ReadMachine call.
        /// </summary>
        private CAiStateMachine m_pCurMachine;
        /// <summary>
        /// Number variable declared once per machine; it is the result slot given to every
        /// condition expression of that machine.
        /// </summary>
        private CVariableDeclare m_pCondExpResDeclare;
        /// <summary>
        /// Count of enclosing while bodies; break and continue are accepted only while it is above
        /// 0.
        /// </summary>
        private int m_nLoopDepth;
        /// <summary>
        /// SwitchState string arguments of the current machine. They are checked after all states
        /// are read, because a target state may be defined later in the file.
        /// </summary>
        private List<CToken> m_oVecSwitchStateToken = new List<CToken>();

        public CAiStateMachineMgr()
        {
        }

        /// <summary>
        /// Reads the list file and everything it imports; false at the first error, which is
        /// logged with its file and line.
        /// </summary>
        public bool Init(string strAiListFileName, CActionMgr pActionMgr, CConditionMgr pConditionMgr,
            IFileReader pFileReader, COperatorProcessor pOperatorProcessor)
        {
            // Both collections are emptied first, so a second Init forgets the machines and files
            // of the first.
            m_oMapAiStateMachine.Clear();
            m_oSetReadFile.Clear();
            m_pActionMgr = pActionMgr;
            m_pConditionMgr = pConditionMgr;
            m_pFileReader = pFileReader;
            m_pOperatorProcessor = pOperatorProcessor;
            // Only the file reader is checked here; the other managers are used while the text is
            // parsed.
            if (m_pFileReader == null)
            {
                CLogProcessor.Instance().LOG_CRI("CAiStateMachineMgr::Init, no file reader\n");
                return false;
            }

            // The result is true only if this file and every file it imports read without a script
            // error.
            return _ReadFile(strAiListFileName);
        }

        public CAiStateMachine GetAiStateMachine(string rstrAiName)
        {
            CAiStateMachine pAiStateMachine = null;
            // The name is trimmed before lookup. Stored names come from identifier tokens and hold
            // no whitespace, so this is an exact match on the trimmed name; unknown names give
            // null.
            if (!m_oMapAiStateMachine.TryGetValue(rstrAiName.Trim(), out pAiStateMachine))
            {
                return null;
            }

            return pAiStateMachine;
        }

        private bool _ReadFile(string strFileName)
        {
            // Already read (or being read) in this Init; counts as success so the importer carries
            // on.
            if (m_oSetReadFile.Contains(strFileName))
            {
                return true;
            }

            m_oSetReadFile.Add(strFileName);
            string strText = m_pFileReader.ReadFile(strFileName);
            // An empty file is treated as unreadable and fails the read.
            if (string.IsNullOrEmpty(strText))
            {
                CLogProcessor.Instance().LOG_CRI("AI script {0}: can not read the file\n", strFileName);
                return false;
            }

            // The reader state belongs to one file; an import reads its file in between.
            string strOldFileName = m_strFileName;
            string[] oOldVecLine = m_oVecLine;
            List<CToken> oOldVecToken = m_oVecToken;
            int nOldPos = m_nPos;
            bool bRet = true;
            m_strFileName = strFileName;
            // CRLF is turned into LF first so it does not make an empty extra line; a lone CR
            // still splits lines, which keeps line numbers counting physical lines.
            m_oVecLine = strText.Replace("\r\n", "\n").Split('\n', '\r');
            try
            {
                _Tokenize();
                m_nPos = 0;
                // Top level: only import and machine statements are allowed. Stray semicolons are
                // not skipped here, so a ';' between machines is an error.
                while (_Peek().m_eType != ETokenType.ETT_END)
                {
                    CToken oToken = _Next();
                    if (oToken.m_strText == "import" && oToken.m_eType == ETokenType.ETT_IDENT)
                    {
                        CToken oPath = _Expect(ETokenType.ETT_STRING, "a file name");
                        _SkipSemicolon();
                        // The import path is relative to the importing file's directory. For
                        // example, "ai/boss.txt" importing "common.txt" reads "ai/common.txt";
                        // with no '/' or '\' the name is used as it is.
                        int nSlash = strFileName.LastIndexOfAny(new char[] { '/', '\\' });
                        string strImport = (nSlash >= 0 ? strFileName.Substring(0, nSlash + 1) : string.Empty) + oPath.m_strText;
                        if (!_ReadFile(strImport))
                        {
                            // The failing file has logged its own error already; this adds the
                            // importer's file and line to the log.
                            throw new CScriptException(oPath.m_dwLineNum, "import \"" + oPath.m_strText + "\" failed");
                        }
                    }
                    else if (oToken.m_strText == "machine" && oToken.m_eType == ETokenType.ETT_IDENT)
                    {
                        _ReadMachine();
                    }
                    else
                    {
                        throw new CScriptException(oToken.m_dwLineNum, "import or machine expected, not '" + oToken.m_strText + "'");
                    }
                }
            }
            catch (CScriptException e)
            {
                // m_strFileName still names the file in which the error was thrown, because the
                // restore below comes after this catch.
                CLogProcessor.Instance().LOG_CRI("AI script {0}({1}): {2}\n", m_strFileName, e.m_dwLineNum, e.Message);
                bRet = false;
            }

            m_strFileName = strOldFileName;
            m_oVecLine = oOldVecLine;
            m_oVecToken = oOldVecToken;
            m_nPos = nOldPos;
            return bRet;
        }

        #region tokens

        private static bool _IsIdentChar(char c)
        {
            // Unicode letters and digits count as word characters as well as '_'.
            return c == '_' || char.IsLetterOrDigit(c);
        }

        /// <summary>
        /// Builds the token list for the whole file before parsing starts, so lexical errors stop
        /// the file even if they come after a valid machine.
        /// </summary>
        private void _Tokenize()
        {
            m_oVecToken = new List<CToken>();
            for (int nLine = 0; nLine < m_oVecLine.Length; nLine++)
            {
                string strLine = m_oVecLine[nLine];
                uint dwLineNum = (uint)nLine + 1;
                int i = 0;
                while (i < strLine.Length)
                {
                    char c = strLine[i];
                    // A byte-order mark at the start of the text arrives as U+FEFF and is skipped
                    // like whitespace.
                    if (char.IsWhiteSpace(c) || c == '\uFEFF')
                    {
                        i++;
                    }
                    else if (c == '/' && i + 1 < strLine.Length && strLine[i + 1] == '/')
                    {
                        break;
                    }
                    else if (c == '"')
                    {
                        // Strings cannot span lines: the closing quote is searched for only in the
                        // rest of this line.
                        int nEnd = strLine.IndexOf('"', i + 1);
                        if (nEnd < 0)
                        {
                            throw new CScriptException(dwLineNum, "string without end");
                        }
                        m_oVecToken.Add(new CToken(ETokenType.ETT_STRING, strLine.Substring(i + 1, nEnd - i - 1), dwLineNum));
                        i = nEnd + 1;
                    }
                    else if (c == '$' || _IsIdentChar(c))
                    {
                        int j = i + 1;
                        // A word that starts with a digit is a number, and only numbers may
                        // contain '.': "1.5" is one token. A word like "3ab" is also read whole
                        // and then fails to parse.
                        bool bNumber = char.IsDigit(c);
                        while (j < strLine.Length && (_IsIdentChar(strLine[j]) || (bNumber && strLine[j] == '.')))
                        {
                            j++;
                        }
                        string strWord = strLine.Substring(i, j - i);
                        ETokenType eType = ETokenType.ETT_IDENT;
                        if (c == '$')
                        {
                            if (strWord.Length == 1)
                            {
                                throw new CScriptException(dwLineNum, "variable name expected after '$'");
                            }
                            eType = ETokenType.ETT_VARIABLE;
                        }
                        else if (bNumber)
                        {
                            double dValue;
                            // Invariant culture, so "0.5" parses the same whatever the machine
                            // locale.
                            if (!double.TryParse(strWord, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dValue))
                            {
                                throw new CScriptException(dwLineNum, "bad number '" + strWord + "'");
                            }
                            eType = ETokenType.ETT_NUMBER;
                        }
                        m_oVecToken.Add(new CToken(eType, strWord, dwLineNum));
                        i = j;
                    }
                    else
                    {
                        // Two-character operators are tested before single characters, so ">=" is
                        // one token and not '>' followed by '='.
                        string strTwo = i + 1 < strLine.Length ? strLine.Substring(i, 2) : string.Empty;
                        if (strTwo == ">=" || strTwo == "<=" || strTwo == "==" || strTwo == "!=")
                        {
                            m_oVecToken.Add(new CToken(ETokenType.ETT_SYMBOL, strTwo, dwLineNum));
                            i += 2;
                        }
                        else if ("+-*/%<>=(){},;".IndexOf(c) >= 0)
                        {
                            m_oVecToken.Add(new CToken(ETokenType.ETT_SYMBOL, c.ToString(), dwLineNum));
                            i++;
                        }
                        else
                        {
                            throw new CScriptException(dwLineNum, "unknown character '" + c + "'");
                        }
                    }
                }
            }
            // The end token carries the last line's number, so an error at the end of the file
            // points at its last line.
            m_oVecToken.Add(new CToken(ETokenType.ETT_END, "end of file", (uint)m_oVecLine.Length));
        }

        private CToken _Peek()
        {
            return m_oVecToken[m_nPos];
        }

        /// <summary>
        /// Does not advance past ETT_END, so loops that stop on '}' or ',' end with an error rather
        /// than an index past the list.
        /// </summary>
        private CToken _Next()
        {
            CToken oToken = m_oVecToken[m_nPos];
            if (oToken.m_eType != ETokenType.ETT_END)
            {
                m_nPos++;
            }
            return oToken;
        }

        private bool _IsSymbol(string strSymbol)
        {
            return _Peek().m_eType == ETokenType.ETT_SYMBOL && _Peek().m_strText == strSymbol;
        }

        private bool _IsWord(string strWord)
        {
            return _Peek().m_eType == ETokenType.ETT_IDENT && _Peek().m_strText == strWord;
        }

        private CToken _ExpectSymbol(string strSymbol)
        {
            if (!_IsSymbol(strSymbol))
            {
                throw new CScriptException(_Peek().m_dwLineNum, "'" + strSymbol + "' expected, not '" + _Peek().m_strText + "'");
            }
            return _Next();
        }

        /// <summary>
        /// The strWhat text describes what was expected; the error also quotes the token actually
        /// found.
        /// </summary>
        private CToken _Expect(ETokenType eType, string strWhat)
        {
            if (_Peek().m_eType != eType)
            {
                throw new CScriptException(_Peek().m_dwLineNum, strWhat + " expected, not '" + _Peek().m_strText + "'");
            }
            return _Next();
        }

        /// <summary>
        /// Any number of ';' may follow a statement, and none are needed: statements are delimited
        /// by their own structure.
        /// </summary>
        private void _SkipSemicolon()
        {
            while (_IsSymbol(";"))
            {
                _Next();
            }
        }

        private string _GetLineText(uint dwLineNum)
        {
            // Out of range (0 or beyond the last line) gives an empty text rather than an
            // exception.
            if (dwLineNum == 0 || dwLineNum > m_oVecLine.Length)
            {
                return string.Empty;
            }
            return m_oVecLine[dwLineNum - 1].Trim();
        }

        #endregion

        #region machine, state

        /// <summary>
        /// Reads 'machine Name { ... }' after the 'machine' word. The machine is added to the map
        /// only after its init state and all SwitchState targets are found.
        /// </summary>
        private void _ReadMachine()
        {
            CToken oName = _Expect(ETokenType.ETT_IDENT, "machine name");
            if (m_oMapAiStateMachine.ContainsKey(oName.m_strText))
            {
                throw new CScriptException(oName.m_dwLineNum, "machine " + oName.m_strText + " is defined twice");
            }

            m_pCurMachine = new CAiStateMachine(oName.m_strText);
            // Declared before any script variable, so every condition of the machine can write its
            // result to it.
            m_pCondExpResDeclare = m_pCurMachine.GetTopVariableDeclareTree().AddVariableDeclare(
                AI.COND_EXP_RES, false, EVariableType.EVT_NUMBER, m_pCurMachine.GetVariableDeclareMgr());
            // These are reset per machine: switch targets and loop depth belong to the machine
            // being read.
            m_oVecSwitchStateToken.Clear();
            m_nLoopDepth = 0;
            CToken oInitState = null;
            _ExpectSymbol("{");
            while (!_IsSymbol("}"))
            {
                CToken oToken = _Expect(ETokenType.ETT_IDENT, "var, initstate or state");
                if (oToken.m_strText == "var")
                {
                    _ReadVar(m_pCurMachine.GetTopVariableDeclareTree());
                }
                else if (oToken.m_strText == "initstate")
                {
                    // A later initstate replaces an earlier one. The name is resolved only after
                    // the closing brace, so initstate may come before its state is defined.
                    oInitState = _Expect(ETokenType.ETT_IDENT, "state name");
                }
                else if (oToken.m_strText == "state")
                {
                    _ReadState();
                }
                else
                {
                    throw new CScriptException(oToken.m_dwLineNum, "var, initstate or state expected, not '" + oToken.m_strText + "'");
                }
                _SkipSemicolon();
            }
            CToken oEnd = _ExpectSymbol("}");

            if (oInitState == null)
            {
                throw new CScriptException(oEnd.m_dwLineNum, "machine " + oName.m_strText + " has no initstate");
            }
            m_pCurMachine.SetInitState(m_pCurMachine.GetState(oInitState.m_strText));
            if (m_pCurMachine.GetInitState() == null)
            {
                throw new CScriptException(oInitState.m_dwLineNum, "no state " + oInitState.m_strText);
            }
            // Example: SwitchState("Flee") in state Idle is accepted while parsing, and fails here
            // only if no state Flee is defined anywhere in the machine.
            foreach (CToken oTarget in m_oVecSwitchStateToken)
            {
                if (m_pCurMachine.GetState(oTarget.m_strText) == null)
                {
                    throw new CScriptException(oTarget.m_dwLineNum, "no state " + oTarget.m_strText);
                }
            }

            m_oMapAiStateMachine[oName.m_strText] = m_pCurMachine;
            m_pCurMachine = null;
        }

        /// <summary>
        /// Reads 'state Name { ... }' after the 'state' word; the state is added to the machine
        /// before its body is read.
        /// </summary>
        private void _ReadState()
        {
            CToken oName = _Expect(ETokenType.ETT_IDENT, "state name");
            CAiState pState = new CAiState(m_pCurMachine, oName.m_strText);
            // The state's tree has the machine's top tree as its father, so state code can name
            // machine variables as well as the state's own.
            pState.GetVariableDeclareTree().SetFather(m_pCurMachine.GetTopVariableDeclareTree());
            if (!m_pCurMachine.AddState(pState))
            {
                throw new CScriptException(oName.m_dwLineNum, "state " + oName.m_strText + " is defined twice");
            }

            bool bHasInit = false;
            bool bHasUnInit = false;
            _ExpectSymbol("{");
            while (!_IsSymbol("}"))
            {
                CToken oToken = _Expect(ETokenType.ETT_IDENT, "var, init, uninit, event or poll");
                if (oToken.m_strText == "var")
                {
                    _ReadVar(pState.GetVariableDeclareTree());
                }
                else if (oToken.m_strText == "init" || oToken.m_strText == "uninit")
                {
                    bool bInit = oToken.m_strText == "init";
                    // init and uninit may each appear once per state; a second one is an error.
                    if (bInit ? bHasInit : bHasUnInit)
                    {
                        throw new CScriptException(oToken.m_dwLineNum, oToken.m_strText + " is defined twice");
                    }
                    CSeqStatementBlock pBlock = _ReadBlock(pState.GetVariableDeclareTree(), null);
                    if (bInit)
                    {
                        bHasInit = true;
                        pState.SetInitStatementBlock(pBlock);
                    }
                    else
                    {
                        bHasUnInit = true;
                        pState.SetUnInitStatementBlock(pBlock);
                    }
                }
                else if (oToken.m_strText == "event")
                {
                    CToken oEventName = _Expect(ETokenType.ETT_IDENT, "event name");
                    CAiEvent pEvent = new CAiEvent(oEventName.m_strText);
                    pEvent.SetSeqStatementBlock(_ReadBlock(pState.GetVariableDeclareTree(), null));
                    if (!pState.AddEvent(pEvent))
                    {
                        throw new CScriptException(oEventName.m_dwLineNum, "event " + oEventName.m_strText + " is defined twice");
                    }
                }
                else if (oToken.m_strText == "poll")
                {
                    CToken oPollName = _Expect(ETokenType.ETT_IDENT, "poll name");
                    // A poll reads its parenthesised condition before its block: poll Hunt ($x >
                    // 0) { ... }.
                    CPoll pPoll = new CPoll(oPollName.m_strText, _ReadCondition(pState.GetVariableDeclareTree()));
                    pPoll.SetSeqStatementBlock(_ReadBlock(pState.GetVariableDeclareTree(), null));
                    if (!pState.AddPoll(pPoll))
                    {
                        throw new CScriptException(oPollName.m_dwLineNum, "poll " + oPollName.m_strText + " is defined twice");
                    }
                }
                else
                {
                    throw new CScriptException(oToken.m_dwLineNum, "var, init, uninit, event or poll expected, not '" + oToken.m_strText + "'");
                }
                _SkipSemicolon();
            }
            _ExpectSymbol("}");
        }

        /// <summary>
        /// var $a, $b
        /// </summary>
        private void _ReadVar(CVariableDeclareTree pTree)
        {
            // Reads one or more comma-separated $names into pTree; each starts as a number
            // variable.
            do
            {
                CToken oVar = _Expect(ETokenType.ETT_VARIABLE, "variable");
                if (pTree.AddVariableDeclare(oVar.m_strText, false, EVariableType.EVT_NUMBER, m_pCurMachine.GetVariableDeclareMgr()) == null)
                {
                    throw new CScriptException(oVar.m_dwLineNum, "variable " + oVar.m_strText + " is declared twice");
                }
            }
            while (_IsSymbol(",") && _Next() != null);
        }

        #endregion

        #region statements

        private CSeqStatementBlock _ReadBlock(CVariableDeclareTree pFatherTree, CStatement pFatherStatement)
        {
            // Each block gets a new ID from the machine and hangs its variable tree under
            // pFatherTree.
            CSeqStatementBlock pBlock = new CSeqStatementBlock(m_pCurMachine, pFatherTree, pFatherStatement, m_pCurMachine.NewSeqStatementBlockID());
            _ExpectSymbol("{");
            while (!_IsSymbol("}"))
            {
                _ReadStatement(pBlock);
                _SkipSemicolon();
            }
            _ExpectSymbol("}");
            return pBlock;
        }

        private void _PushStatement(CSeqStatementBlock pBlock, CStatement pStatement, uint dwLineNum)
        {
            // Each statement keeps its line number and the trimmed source line it started on.
            pStatement.SetLineNum(dwLineNum);
            pStatement.SetStatementString(_GetLineText(dwLineNum));
            pBlock.PushStatement(pStatement);
        }

        private void _ReadStatement(CSeqStatementBlock pBlock)
        {
            CVariableDeclareTree pTree = pBlock.GetVariableDeclareTree();
            CToken oToken = _Next();
            if (oToken.m_eType == ETokenType.ETT_VARIABLE)
            {
                // Assignment: '$v =' comes first, and an undeclared $v is declared here in the
                // current block's tree.
                _ExpectSymbol("=");
                CVariableDeclare pOut = pTree.GetVariableDeclare(oToken.m_strText);
                if (pOut == null)
                {
                    pOut = pTree.AddVariableDeclare(oToken.m_strText, false, EVariableType.EVT_NUMBER, m_pCurMachine.GetVariableDeclareMgr());
                }
                // An identifier after '=' is an action call whose result goes into $v; "not" is
                // the one word treated as part of an expression.
                if (_Peek().m_eType == ETokenType.ETT_IDENT && _Peek().m_strText != "not")
                {
                    _ReadActionCall(pBlock, _Next(), pOut, oToken.m_dwLineNum);
                    return;
                }

                // The target is pushed first, then one or two operands. For example, "$v = $a + 1"
                // gives variables [$v, $a, constant 1] and operator "=+", "$v = $a" gives "=", and
                // "$v = not $a" gives "=not".
                CExpStatement pExp = new CExpStatement(m_pOperatorProcessor, m_pCurMachine.NewStatementSeq());
                pExp.PushVariable(pOut);
                string strOperator = "=";
                if (_IsWord("not"))
                {
                    _Next();
                    strOperator = "=not";
                }
                pExp.PushVariable(_ReadOperand(pTree));
                // At most one binary operator is read, and none after "not"; a longer chain such
                // as "$a + $b + 1" leaves tokens that the next statement read rejects.
                if (strOperator == "=" && _IsBinaryOperator())
                {
                    strOperator = _OperatorName(_Next().m_strText);
                    pExp.PushVariable(_ReadOperand(pTree));
                }
                // SetOperatorName returning false means COperatorProcessor has no operator with
                // that name.
                if (!pExp.SetOperatorName(strOperator))
                {
                    throw new CScriptException(oToken.m_dwLineNum, "unknown operator " + strOperator);
                }
                _PushStatement(pBlock, pExp, oToken.m_dwLineNum);
                return;
            }

            if (oToken.m_eType != ETokenType.ETT_IDENT)
            {
                throw new CScriptException(oToken.m_dwLineNum, "statement expected, not '" + oToken.m_strText + "'");
            }

            if (oToken.m_strText == "var")
            {
                _ReadVar(pTree);
            }
            else if (oToken.m_strText == "if")
            {
                CIfStatement pIf = new CIfStatement(m_pCurMachine.NewStatementSeq());
                // The if is pushed before its branches are read, so it stands at its own place in
                // the block and its line is the 'if' line.
                _PushStatement(pBlock, pIf, oToken.m_dwLineNum);
                CConditionExpression pCondition = _ReadCondition(pTree);
                pIf.PushBranch(pCondition, _ReadBlock(pTree, pIf));
                while (_IsWord("else"))
                {
                    CToken oElse = _Next();
                    if (_IsWord("if"))
                    {
                        _Next();
                        pCondition = _ReadCondition(pTree);
                        pIf.PushBranch(pCondition, _ReadBlock(pTree, pIf));
                    }
                    else
                    {
                        // A plain else gets a condition with no node tree and empty text; it ends
                        // the chain, so any 'else' after it begins a new statement.
                        pCondition = new CConditionExpression(m_pCurMachine.NewStatementSeq(), null, m_pCondExpResDeclare, string.Empty);
                        pCondition.SetLineNum(oElse.m_dwLineNum);
                        pIf.PushBranch(pCondition, _ReadBlock(pTree, pIf));
                        break;
                    }
                }
            }
            else if (oToken.m_strText == "while")
            {
                CWhileStatement pWhile = new CWhileStatement(m_pCurMachine.NewStatementSeq());
                _PushStatement(pBlock, pWhile, oToken.m_dwLineNum);
                CConditionExpression pCondition = _ReadCondition(pTree);
                // The depth is raised only around the body, so break and continue are accepted
                // inside it, including in nested ifs.
                m_nLoopDepth++;
                pWhile.SetLoop(pCondition, _ReadBlock(pTree, pWhile));
                m_nLoopDepth--;
            }
            else
            {
                // Any other word is an action call with no result, e.g. break, return or Idle().
                _ReadActionCall(pBlock, oToken, null, oToken.m_dwLineNum);
            }
        }

        /// <summary>
        /// Name(args), with the result into pOut when it is set. The action is a copy of the
        /// registered one, because each call keeps its own parameters.
        /// </summary>
        private void _ReadActionCall(CSeqStatementBlock pBlock, CToken oName, CVariableDeclare pOut, uint dwLineNum)
        {
            CVariableDeclareTree pTree = pBlock.GetVariableDeclareTree();
            CActionBase pPrototype = m_pActionMgr.GetAction(oName.m_strText);
            if (pPrototype == null)
            {
                throw new CScriptException(oName.m_dwLineNum, "unknown action " + oName.m_strText);
            }
            // break and continue are registered actions; this checks that they are inside a while
            // body.
            if ((pPrototype is CBreakAction || pPrototype is CContinueAction) && m_nLoopDepth == 0)
            {
                throw new CScriptException(oName.m_dwLineNum, oName.m_strText + " outside of while");
            }

            CActionBase pAction = pPrototype.CreateCopy();
            // The copy is given the prototype's name explicitly.
            pAction.m_strActionName = pPrototype.m_strActionName;
            CActionStatement pStatement = new CActionStatement(m_pCurMachine.NewStatementSeq());
            pStatement.SetAction(pAction);
            if (pOut != null)
            {
                // The result variable is pushed before any argument, so it is the statement's
                // first variable.
                pStatement.SetNeedReturnResult(true);
                pStatement.PushVariable(pOut);
            }

            // Print takes exactly one string; the string is stored on the action and not declared
            // as a constant.
            if (pAction is CPrintAction)
            {
                _ExpectSymbol("(");
                ((CPrintAction)pAction).m_strText = _Expect(ETokenType.ETT_STRING, "text").m_strText;
                _ExpectSymbol(")");
            }
            else if (_IsSymbol("("))
            {
                _Next();
                if (!_IsSymbol(")"))
                {
                    {
                        bool bFirst = true;
                        do
                        {
                            // The wait's first argument is a bare condition, without its own
                            // parentheses; it ends at the ',' because a comma is not an operator.
                            // Example: SyncWait(HasTarget(), 500, 3000) reads HasTarget() as the
                            // condition and pushes constants 500 and 3000.
                            if (bFirst && (pAction is CSyncWaitAction || pAction is CAsyncWaitAction))
                            {
                                CConditionExpression pWaitCondition = _ReadConditionExpression(pTree, dwLineNum);
                                if (pAction is CSyncWaitAction)
                                    ((CSyncWaitAction)pAction).SetWaitCondition(pWaitCondition);
                                else
                                    ((CAsyncWaitAction)pAction).SetWaitCondition(pWaitCondition);
                            }
                            else
                            {
                                CToken oArg = _Peek();
                                CVariableDeclare pArg = _ReadOperand(pTree);
                                // Only string arguments are recorded as switch targets; a variable
                                // argument cannot be checked when the file is read.
                                if (pAction is CSwitchStateAction && oArg.m_eType == ETokenType.ETT_STRING)
                                {
                                    m_oVecSwitchStateToken.Add(oArg);
                                }
                                pStatement.PushVariable(pArg);
                            }
                            bFirst = false;
                        }
                        while (_IsSymbol(",") && _Next() != null);
                    }
                }
                // When the call has no parentheses there are no arguments, e.g. a bare "return".
                _ExpectSymbol(")");
            }
            _PushStatement(pBlock, pStatement, dwLineNum);
        }

        /// <summary>
        /// A $variable, a number (with its sign) or a "string"; constants are declared once per
        /// machine, under their text.
        /// </summary>
        private CVariableDeclare _ReadOperand(CVariableDeclareTree pTree)
        {
            CToken oToken = _Next();
            // A variable must already be visible from pTree; operands never declare variables.
            if (oToken.m_eType == ETokenType.ETT_VARIABLE)
            {
                CVariableDeclare pDeclare = pTree.GetVariableDeclare(oToken.m_strText);
                if (pDeclare == null)
                {
                    throw new CScriptException(oToken.m_dwLineNum, "variable " + oToken.m_strText + " is not declared");
                }
                return pDeclare;
            }

            string strConst;
            EVariableType eType = EVariableType.EVT_NUMBER;
            if (oToken.m_eType == ETokenType.ETT_NUMBER)
            {
                strConst = oToken.m_strText;
            }
            else if (oToken.m_eType == ETokenType.ETT_SYMBOL && oToken.m_strText == "-" && _Peek().m_eType == ETokenType.ETT_NUMBER)
            {
                strConst = "-" + _Next().m_strText;
            }
            else if (oToken.m_eType == ETokenType.ETT_STRING)
            {
                // Strings also go into the machine's string table.
                m_pCurMachine.GetStringTable().AddString(oToken.m_strText);
                // Strings keep their quotes in the key, so the number 5 ("5") and the string "5"
                // ("\"5\"") are different constants; "3" and "3.0" are different as well.
                strConst = "\"" + oToken.m_strText + "\"";
                eType = EVariableType.EVT_STRING;
            }
            else
            {
                throw new CScriptException(oToken.m_dwLineNum, "variable, number or string expected, not '" + oToken.m_strText + "'");
            }

            CVariableDeclareTree pTop = m_pCurMachine.GetTopVariableDeclareTree();
            // The constant is looked up in the top tree only, where all constants are declared, so
            // each text is declared once per machine.
            CVariableDeclare pConst = pTop.GetVariableDeclareInOnlyTheTree(strConst);
            if (pConst == null)
            {
                pConst = pTop.AddVariableDeclare(strConst, true, eType, m_pCurMachine.GetVariableDeclareMgr());
            }
            return pConst;
        }

        private bool _IsBinaryOperator()
        {
            CToken oToken = _Peek();
            if (oToken.m_eType == ETokenType.ETT_IDENT)
            {
                return oToken.m_strText == "and" || oToken.m_strText == "or";
            }
            // '=' is not included: in an assignment it has already been consumed.
            return oToken.m_eType == ETokenType.ETT_SYMBOL && Array.IndexOf("+ - * / % > >= < <= == !=".Split(' '), oToken.m_strText) >= 0;
        }

        /// <summary>
        /// The COperatorProcessor name of a script operator is "=" before it: "+" is "=+", "==" is
        /// "===", "and" is "=and".
        /// </summary>
        private static string _OperatorName(string strOperator)
        {
            return "=" + strOperator;
        }

        #endregion

        #region conditions

        /// <summary>
        /// ( condition )
        /// </summary>
        private CConditionExpression _ReadCondition(CVariableDeclareTree pTree)
        {
            CToken oOpen = _ExpectSymbol("(");
            CConditionExpression pCondition = _ReadConditionExpression(pTree, oOpen.m_dwLineNum);
            _ExpectSymbol(")");
            return pCondition;
        }

        private CConditionExpression _ReadConditionExpression(CVariableDeclareTree pTree, uint dwLineNum)
        {
            // The start position is recorded so the consumed tokens can be joined into the
            // condition's text.
            int nBegin = m_nPos;
            CConditionNode pRoot = _ReadOr(pTree);
            StringBuilder oText = new StringBuilder();
            // Tokens are joined with single spaces and strings are re-quoted. Because
            // _ReadCondition consumes the outer parentheses outside this range, "(HP() < 30 and
            // not $x)" gives the text "HP ( ) < 30 and not $x".
            for (int i = nBegin; i < m_nPos; i++)
            {
                if (oText.Length > 0)
                    oText.Append(' ');
                CToken oToken = m_oVecToken[i];
                oText.Append(oToken.m_eType == ETokenType.ETT_STRING ? "\"" + oToken.m_strText + "\"" : oToken.m_strText);
            }
            CConditionExpression pCondition = new CConditionExpression(m_pCurMachine.NewStatementSeq(), pRoot, m_pCondExpResDeclare, oText.ToString());
            pCondition.SetLineNum(dwLineNum);
            return pCondition;
        }

        private CConditionNode _MakeOperator(string strOperator, CConditionNode pLeft, CConditionNode pRight)
        {
            // The operator ID is looked up under the "=" name; "not" is built with a null right
            // side.
            return new CConditionOperatorNode(m_pOperatorProcessor, m_pOperatorProcessor.GetOperatorID(_OperatorName(strOperator)), pLeft, pRight);
        }

        /// <summary>
        /// Precedence, lowest first: or, and, not, comparison, + and -, then * / and %. Each binary
        /// level loops, so operators of one level group to the left: "$a - $b - 1" is ($a - $b) -
        /// 1.
        /// </summary>
        private CConditionNode _ReadOr(CVariableDeclareTree pTree)
        {
            CConditionNode pNode = _ReadAnd(pTree);
            while (_IsWord("or"))
            {
                _Next();
                pNode = _MakeOperator("or", pNode, _ReadAnd(pTree));
            }
            return pNode;
        }

        private CConditionNode _ReadAnd(CVariableDeclareTree pTree)
        {
            CConditionNode pNode = _ReadNot(pTree);
            while (_IsWord("and"))
            {
                _Next();
                pNode = _MakeOperator("and", pNode, _ReadNot(pTree));
            }
            return pNode;
        }

        private CConditionNode _ReadNot(CVariableDeclareTree pTree)
        {
            // not binds more loosely than comparison and arithmetic: "not $a == 1" is not ($a ==
            // 1).
            if (_IsWord("not"))
            {
                _Next();
                return _MakeOperator("not", _ReadNot(pTree), null);
            }
            return _ReadCompare(pTree);
        }

        private CConditionNode _ReadCompare(CVariableDeclareTree pTree)
        {
            CConditionNode pNode = _ReadSum(pTree);
            // Comparisons chain to the left as well: "1 < $a < 3" compares (1 < $a) with 3.
            while (_IsSymbol(">") || _IsSymbol(">=") || _IsSymbol("<") || _IsSymbol("<=") || _IsSymbol("==") || _IsSymbol("!="))
            {
                string strOperator = _Next().m_strText;
                pNode = _MakeOperator(strOperator, pNode, _ReadSum(pTree));
            }
            return pNode;
        }

        private CConditionNode _ReadSum(CVariableDeclareTree pTree)
        {
            CConditionNode pNode = _ReadProduct(pTree);
            while (_IsSymbol("+") || _IsSymbol("-"))
            {
                string strOperator = _Next().m_strText;
                pNode = _MakeOperator(strOperator, pNode, _ReadProduct(pTree));
            }
            return pNode;
        }

        private CConditionNode _ReadProduct(CVariableDeclareTree pTree)
        {
            CConditionNode pNode = _ReadTerm(pTree);
            while (_IsSymbol("*") || _IsSymbol("/") || _IsSymbol("%"))
            {
                string strOperator = _Next().m_strText;
                pNode = _MakeOperator(strOperator, pNode, _ReadTerm(pTree));
            }
            return pNode;
        }

        /// <summary>
        /// ( condition ), Condition(args) or an operand.
        /// </summary>
        private CConditionNode _ReadTerm(CVariableDeclareTree pTree)
        {
            if (_IsSymbol("("))
            {
                _Next();
                CConditionNode pNode = _ReadOr(pTree);
                _ExpectSymbol(")");
                return pNode;
            }

            // Variables, numbers (also negative ones) and strings become value nodes.
            if (_Peek().m_eType != ETokenType.ETT_IDENT)
            {
                return new CConditionValueNode(_ReadOperand(pTree));
            }

            CToken oName = _Next();
            // Any other identifier must be a registered condition. "and" and "or" in term position
            // therefore end up here and are reported as unknown conditions.
            CConditionBase pPrototype = m_pConditionMgr.GetCondition(oName.m_strText);
            if (pPrototype == null)
            {
                throw new CScriptException(oName.m_dwLineNum, "unknown condition " + oName.m_strText);
            }

            CVariableList oVariableList = new CVariableList();
            // Parentheses are optional: "IsDead" and "IsDead()" give the same call. Arguments are
            // plain operands only, not nested conditions.
            if (_IsSymbol("("))
            {
                _Next();
                if (!_IsSymbol(")"))
                {
                    do
                    {
                        oVariableList.PushVariable(_ReadOperand(pTree));
                    }
                    while (_IsSymbol(",") && _Next() != null);
                }
                _ExpectSymbol(")");
            }
            // Each call gets its own copy of the registered condition together with its argument
            // list.
            return new CConditionCallNode(pPrototype.CreateCopy(), oVariableList);
        }

        #endregion
    }
}
