/*
 * Loads AI scripts from an in-memory file map into a CAiStateMachineMgr, binds the named machine
 * to run-time data and drives it with fake 10 ms frames. Load must come before Pass, because Load
 * initialises the shared timer manager at the current fake clock and Pass then advances that clock
 * and updates the manager. The Flag condition reads a one-element array the test owns, so flipping
 * it mid-run changes what the script sees on its next check. Value reads script variables back
 * through WatchVariable. The last two tests load the shipped tables through the client's reader
 * and check that a script error names its file and line on the console.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using OBBENOR;
using Xunit;
using static TestSupport;

/// <summary>
/// In the "Engine" collection: the shipped-files test sets the Resources folder and the console is
/// captured, both global.
/// </summary>
[Collection("Engine")]
public class AiTests
{
    /// <summary>Files by name, as the client's resource reader hands them over.</summary>
    class MemoryFileReader : IFileReader
    {
        /// <summary>
        /// Keys are the exact path strings the manager asks for; the import test stores npc.txt as
        /// ai/npc.txt, next to the list file.
        /// </summary>
        public Dictionary<string, string> Files = new Dictionary<string, string>();
        /// <summary>
        /// An unknown path gives an empty string, not null, so a missing file reaches the parser as
        /// empty text.
        /// </summary>
        public string ReadFile(string strPath) { string s; return Files.TryGetValue(strPath, out s) ? s : string.Empty; }
        /// <summary>
        /// Binary reads always report failure; only text scripts are served.
        /// </summary>
        public bool ReadOctetsFile(string strFilePath, IOctetsStream roOctetsStream) { return false; }
    }

    /// <summary>A condition the test switches on and off.</summary>
    class Flag : CConditionBase
    {
        /// <summary>
        /// Shared by reference with the test, so a change to element 0 is seen by this condition
        /// and by every copy of it.
        /// </summary>
        public bool[] m_pValue;
        public Flag(bool[] pValue) { m_pValue = pValue; }
        public override string GetConditionName() { return "Flag"; }
        /// <summary>
        /// The copy gets the same array rather than its current value, so copies made by the
        /// manager stay linked to the test's switch.
        /// </summary>
        public override CConditionBase CreateCopy() { return new Flag(m_pValue); }
        /// <summary>
        /// Takes no parameters; it accepts the table without reading anything from it.
        /// </summary>
        protected override bool _DefineParam(CStringTable roStringTable) { return true; }
        protected override bool _Check(IAiUnit pAiUnit) { return m_pValue[0]; }
    }

    /// <summary>
    /// Each test gets its own instance under xUnit, so the flag starts false in every test.
    /// </summary>
    bool[] m_bFlag = new bool[1];
    /// <summary>
    /// Load initialises it and Pass updates it; the run-time data is built on it, so the script's
    /// sleeps, waits and polls advance only when Pass runs.
    /// </summary>
    CTimerMgr m_oTimerMgr = new CTimerMgr();
    /// <summary>
    /// Fake clock in milliseconds; Load initialises the timer manager at this value and Pass moves
    /// it forward.
    /// </summary>
    ulong m_qwNow = 1000;

    /// <summary>
    /// Returns run-time data that is not started yet; each test calls Start itself. The default
    /// machine name matches the machine m that most scripts declare.
    /// </summary>
    CAiRunTimeData Load(string strScript, string strMachine = "m", Dictionary<string, string> oMoreFiles = null)
    {
        MemoryFileReader oReader = new MemoryFileReader();
        oReader.Files["ai/ailist.txt"] = strScript;
        if (oMoreFiles != null)
            foreach (var kv in oMoreFiles) oReader.Files[kv.Key] = kv.Value;
        CActionMgr oActionMgr = new CActionMgr();
        // Every Init is asserted so that a failed setup stops the test here, not later at the
        // machine lookup.
        Assert.True(oActionMgr.Init());
        CConditionMgr oConditionMgr = new CConditionMgr();
        // Registered under the name Flag, which is how the scripts call it.
        Assert.True(oConditionMgr.RegisterCondition(new Flag(m_bFlag)));
        COperatorProcessor oOperatorProcessor = new COperatorProcessor();
        Assert.True(oOperatorProcessor.Init());
        CAiStateMachineMgr oMgr = new CAiStateMachineMgr();
        // The action, condition and operator managers are all ready before this call, which parses
        // the scripts against them.
        Assert.True(oMgr.Init("ai/ailist.txt", oActionMgr, oConditionMgr, oReader, oOperatorProcessor));
        m_oTimerMgr.Init(m_qwNow);
        CAiStateMachine pMachine = oMgr.GetAiStateMachine(strMachine);
        Assert.NotNull(pMachine);
        // Binding the shared timer manager is what lets Pass drive this machine's timers.
        return new CAiRunTimeData(new CAiController(), pMachine, null, m_oTimerMgr);
    }

    /// <summary>Frames of 10 ms, as the client's update would run them.</summary>
    void Pass(uint dwMsec)
    {
        // Runs ceil(dwMsec / 10) frames: 100 gives i = 0..90, ten frames and +100 ms; 95 also
        // gives ten frames; 0 gives none.
        for (uint i = 0; i < dwMsec; i += 10)
        {
            m_qwNow += 10;
            m_oTimerMgr.Update(m_qwNow);
        }
    }

    static double Value(CAiRunTimeData rt, string strName)
    {
        double d;
        // Fails the test when the script has no variable of that name, instead of returning a
        // default.
        Assert.True(rt.WatchVariable(strName, out d));
        return d;
    }

    [Fact]
    public void MachineStartsInItsInitState()
    {
        CAiRunTimeData rt = Load(@"
machine m
{
    var $n
    initstate B
    state A { init { $n = 1 } }
    state B { init { $n = 2 } }
}");
        // Start enters the declared initstate B, so only B's init runs and $n is 2; A's init never
        // runs.
        Assert.True(rt.Start());
        Assert.Equal("B", rt.GetCurState().GetName());
        Assert.Equal(2, Value(rt, "$n"));
    }

    [Fact]
    public void EventSwitchesStateRunningUnInitAndInit()
    {
        CAiRunTimeData rt = Load(@"
machine m
{
    var $left, $entered
    initstate Idle
    state Idle
    {
        uninit { $left = 1 }
        event OnDead { SwitchState(""Dead""); $left = 5 }
    }
    state Dead { init { $entered = $left + 10 } }
}");
        Assert.True(rt.Start());
        // No state handles OnActivate, so FireEvent reports false.
        Assert.False(rt.FireEvent("OnActivate"));
        // SwitchState runs Idle's uninit ($left = 1) and then Dead's init ($entered = 1 + 10 =
        // 11); the $left = 5 after SwitchState in the handler is not run, which is why $left stays
        // 1.
        Assert.True(rt.FireEvent("OnDead"));
        Assert.Equal("Dead", rt.GetCurState().GetName());
        Assert.Equal(11, Value(rt, "$entered"));
        Assert.Equal(1, Value(rt, "$left"));
    }

    [Fact]
    public void PollRunsItsBlockOnlyWhileItsConditionHolds()
    {
        CAiRunTimeData rt = Load(@"
machine m
{
    var $hits
    initstate S
    state S
    {
        init { StartPoll(""P"", 100) }
        poll P (Flag() and $hits < 2) { $hits = $hits + 1 }
    }
}");
        Assert.True(rt.Start());
        // Flag is false for 300 ms, so three polls find the condition false and the block never
        // runs.
        Pass(300);
        Assert.Equal(0, Value(rt, "$hits"));
        m_bFlag[0] = true;
        // The poll firing within the next 100 ms sees Flag true and $hits 0 < 2, so the block runs
        // once.
        Pass(100);
        Assert.Equal(1, Value(rt, "$hits"));
        // After $hits reaches 2 the $hits < 2 half fails, so 500 more ms stop at 2.
        Pass(500);
        Assert.Equal(2, Value(rt, "$hits"));
    }

    [Fact]
    public void SleepResumesAtTheNextStatement()
    {
        CAiRunTimeData rt = Load(@"
machine m
{
    var $a, $b
    initstate S
    state S
    {
        init
        {
            $a = 1
            SyncRandSleep(100, 100)
            $a = 2
        }
        event E { $b = 1 }
    }
}");
        Assert.True(rt.Start());
        Assert.Equal(1, Value(rt, "$a"));
        // An event fired during a sync sleep is held: $b stays 0 until the sleep ends.
        rt.FireEvent("E");
        Assert.Equal(0, Value(rt, "$b"));
        Pass(90);
        Assert.Equal(1, Value(rt, "$a"));
        // Min and max are both 100, so the sleep ends after exactly 100 ms; then $a = 2 runs and
        // the held event E sets $b.
        Pass(10);
        Assert.Equal(2, Value(rt, "$a"));
        Assert.Equal(1, Value(rt, "$b"));
    }

    [Fact]
    public void AsyncSleepHoldsOnlyItsBlockAndASwitchDropsIt()
    {
        CAiRunTimeData rt = Load(@"
machine m
{
    var $a, $b
    initstate S
    state S
    {
        init
        {
            AsyncRandSleep(100, 100)
            $a = 1
        }
        event E { $b = 1 }
        event Go { SwitchState(""T"") }
    }
    state T { }
}");
        Assert.True(rt.Start());
        // An async sleep holds only its own block, so E runs at once.
        rt.FireEvent("E");
        Assert.Equal(1, Value(rt, "$b"));
        rt.FireEvent("Go");
        // After the switch to T, the pending rest of S's init is dropped, so $a stays 0 even after
        // the 100 ms sleep has passed.
        Pass(200);
        Assert.Equal("T", rt.GetCurState().GetName());
        Assert.Equal(0, Value(rt, "$a"));
    }

    [Fact]
    public void WaitResumesAtTheNextStatementWhenItsConditionHoldsOrTimesOut()
    {
        CAiRunTimeData rt = Load(@"
machine m
{
    var $a, $b
    initstate S
    state S
    {
        init
        {
            SyncWait(Flag(), 50, 0)
            $a = 1
            AsyncWait(Flag() == 2, 50, 200)
            $b = 1
        }
    }
}");
        Assert.True(rt.Start());
        // With 0 as its last argument the sync wait does not time out within 500 ms while Flag
        // stays false.
        Pass(500);
        Assert.Equal(0, Value(rt, "$a"));
        m_bFlag[0] = true;
        // Checked every 50 ms, the wait sees Flag true within one interval and resumes at $a = 1.
        Pass(50);
        Assert.Equal(1, Value(rt, "$a"));
        // Flag() == 2 never holds, so the async wait ends only by its 200 ms limit: 150 ms in, $b
        // is still 0; 50 ms later it is 1.
        Pass(150);
        Assert.Equal(0, Value(rt, "$b"));
        Pass(50);
        Assert.Equal(1, Value(rt, "$b"));
    }

    [Fact]
    public void WhileIfElseAndBreak()
    {
        CAiRunTimeData rt = Load(@"
machine m
{
    var $i, $odd, $even
    initstate S
    state S
    {
        init
        {
            while (1)
            {
                $i = $i + 1
                if ($i % 2 == 1) { $odd = $odd + 1 }
                else if ($i >= 7) { break }
                else { $even = $even + 1 }
            }
        }
    }
}");
        // Trace: $i 1,3,5,7 are odd (4); $i 2,4,6 are even and below 7 (3); at $i = 8 the else-if
        // holds and break leaves the loop.
        Assert.True(rt.Start());
        Assert.Equal(8, Value(rt, "$i"));
        Assert.Equal(4, Value(rt, "$odd"));
        Assert.Equal(3, Value(rt, "$even"));
    }

    [Fact]
    public void ImportedMachineIsFound()
    {
        // The root list only imports npc.txt; machine n lives in the imported file, written with
        // semicolons as statement separators.
        CAiRunTimeData rt = Load("import \"npc.txt\"\n", "n", new Dictionary<string, string> {
            { "ai/npc.txt", "machine n { initstate S; state S { } }" } });
        Assert.True(rt.Start());
    }

    /// <summary>
    /// The shipped files, read as the client reads them (CoreCallBack over Resources), load with
    /// the functions CAiRegisterMgr registers and the aitable conditions and effects of the core.
    /// </summary>
    [Fact]
    public void ShippedFilesLoadWithTheGameFunctionsAndHaveEveryMachineTheGameCreates()
    {
        UnityEngine.Resources.RootPath = ShippedDir();
        // ResMgr is created once and then reused by later tests in the process.
        if (BRAVANIA.ResMgr.Instance == null)
            new UnityEngine.GameObject("ResMgr").AddComponent<BRAVANIA.ResMgr>();

        IAiController pAiController = AI.CreateAiController();
        pAiController.SetFileReader(BRAVANIA.CoreCallBack.Instance);
        Assert.True(CAiRegisterMgr.RegisterAllAi(pAiController));
        Assert.True(pAiController.Init("Tables/ai/ailist.txt", m_oTimerMgr, null, null));
        foreach (string strName in "npccommonai npcnoaction npctrapai autoplay autoattack arenaauto bulletskill pointwalk followhero skillcharge freecharge roomscene arenascene".Split(' '))
        {
            // CreateAi returns 0 when a machine of that name cannot be made, so every listed name
            // must be present in the shipped files.
            Assert.NotEqual(0u, pAiController.CreateAi(strName, null));
        }

        GameCore.CCore pCore = new GameCore.CCore();
        // The core gets the client callback before any manager is built, and each manager is set
        // into the core before the aitable is read.
        Set(pCore, "m_oClientCallBack", BRAVANIA.CoreCallBack.Instance);
        GameCore.CAiConditionMgr pAiConditionMgr = new GameCore.CAiConditionMgr(pCore);
        Assert.True(pAiConditionMgr.Init());
        Set(pCore, "m_pAiConditionMgr", pAiConditionMgr);
        GameCore.CAiEffectMgr pAiEffectMgr = new GameCore.CAiEffectMgr(pCore);
        Assert.True(pAiEffectMgr.Init());
        Set(pCore, "m_pAiEffectMgr", pAiEffectMgr);
        GameCore.CAiCfgMgr pAiCfgMgr = new GameCore.CAiCfgMgr(pCore);
        Assert.True(pAiCfgMgr.Init("Tables/ai/aitable.txt"));
        // Config id 1 must exist in the shipped aitable.
        Assert.NotNull(pAiCfgMgr.GetAiCfg(1));
    }

    [Fact]
    public void ScriptErrorIsReportedWithItsLine()
    {
        StringWriter oOut = new StringWriter();
        TextWriter oOld = Console.Out;
        // The error is reported only on the console, so output is captured; the finally restores
        // the old writer even if Init throws.
        Console.SetOut(oOut);
        bool bRet;
        try
        {
            MemoryFileReader oReader = new MemoryFileReader();
            oReader.Files["bad.txt"] = "machine m\n{\n  initstate S\n  state S\n  {\n    init { NoSuchAction(1) }\n  }\n}\n";
            CActionMgr oActionMgr = new CActionMgr();
            oActionMgr.Init();
            COperatorProcessor oOperatorProcessor = new COperatorProcessor();
            oOperatorProcessor.Init();
            // No conditions are registered; the script uses none.
            bRet = new CAiStateMachineMgr().Init("bad.txt", oActionMgr, new CConditionMgr(), oReader, oOperatorProcessor);
        }
        finally
        {
            Console.SetOut(oOld);
        }
        Assert.False(bRet);
        // Report format is file(line): message.
        Assert.Contains("bad.txt(6): unknown action NoSuchAction", oOut.ToString());
    }
}
