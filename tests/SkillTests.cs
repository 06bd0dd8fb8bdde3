/*
 * Builds a CCore with only the parts a skill cast uses, setting private fields by reflection, with
 * an ICoreCallBack proxy that serves files from a folder or from bytes written in memory. MakeCore
 * must run first, because AddUnit and SkillManagerOf read the core field it sets and load through
 * its reader. Units are NPCs with 100 HP and 10 physical attack, registered in the unit factory's
 * id map so that scripts can look them up by id. The tests cast skills, add and expire buffs, fire
 * attribute triggers, and check parse errors, the shipped skill and buff data and GM commands. The
 * core also goes into the process-wide singleton, which Dispose clears.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Xunit;

using GameCore;
using OBBENOR;
using core.buff;
using core.process;
using core.script;
using core.skill;
using core.unit;
using static TestSupport;

/// <summary>
/// Skills and buffs through the skill script: a core holding just the parts a cast needs (timers,
/// processes, messages, skill and buff managers), two units, and the data under Data/skills.
/// </summary>
public class SkillTests : IDisposable
{
    /// <summary>
    /// The game's file reader, serving a folder, plus the files Build writes.
    /// </summary>
    public class FolderReader : DispatchProxy
    {
        /// <summary>
        /// The folder that relative paths are resolved against when no written file matches.
        /// </summary>
        public string Root;
        /// <summary>
        /// Keyed by the path exactly as Build passes it; Read checks here before the disk, so
        /// rebuilt binaries take the place of files on disk.
        /// </summary>
        public Dictionary<string, byte[]> Written = new Dictionary<string, byte[]>();

        /// <summary>
        /// Dispatches on the method name alone; any other interface method returns a default value.
        /// </summary>
        protected override object Invoke(MethodInfo method, object[] args)
        {
            if (method.Name == "ReadFile")
            {
                byte[] data = Read((string)args[0]);
                // A missing file reads as an empty string rather than null.
                return data == null ? string.Empty : Encoding.UTF8.GetString(data);
            }
            if (method.Name == "ReadOctetsFile")
            {
                byte[] data = Read((string)args[0]);
                // On a missing file the stream is left untouched and false is returned.
                if (data == null)
                    return false;
                ((IOctetsStream)args[1]).PushBack(data);
                return true;
            }
            // Value types get their zero value, for example false for bool; reference types and
            // void get null.
            return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
        }

        byte[] Read(string path)
        {
            byte[] data;
            if (Written.TryGetValue(path, out data))
                return data;
            string file = Path.Combine(Root, path);
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }
    }

    /// <summary>
    /// CallerFilePath gives the path of this source file at compile time, so the data is found
    /// beside the source whatever the working directory.
    /// </summary>
    static string DataDir([CallerFilePath] string source = "")
    {
        return Path.Combine(Path.GetDirectoryName(source), "Data", "skills");
    }

    CCore core;
    FolderReader reader;

    /// <summary>The process-wide core goes with the test, so a later test's start finds none.</summary>
    public void Dispose()
    {
        CSingletonCore.Instance().Core = null;
    }

    /// <summary>
    /// Sets the timer manager and the frame begin time both to 0, so that a later
    /// SetFrameBeginTime(1500) with TimerMgr.Update(1500) moves both to 1.5 s.
    /// </summary>
    CCore MakeCore(string root)
    {
        core = new CCore();
        CSingletonCore.Instance().Core = core;

        // The proxy created is a FolderReader that implements ICoreCallBack, so the cast to
        // FolderReader succeeds.
        ICoreCallBack callBack = DispatchProxy.Create<ICoreCallBack, FolderReader>();
        reader = (FolderReader)callBack;
        reader.Root = root;
        Set(core, "m_oClientCallBack", callBack);

        CTimerMgr timers = new CTimerMgr();
        timers.Init(0);
        Set(core, "m_pTimerMgr", timers);
        core.SetFrameBeginTime(0);
        Set(core, "processManager", new ProcessManager());
        Set(core, "CoolDownManager", new CoolDownManager());
        Set(core, "MessageDispatcher", new global::core.message.Dispatcher());
        Set(core, "m_poScene", new CScene(1));

        // Tables loaded and empty: no restriction between unit types.
        CTableMgr tables = new CTableMgr();
        Set(tables.RestrictionTable, "m_bRealLoad", true);
        Set(core, "m_oTableMgr", tables);
        return core;
    }

    /// <summary>
    /// Each unit starts at 100/100 HP and 10 physical attack, the baselines that the 70, 60 and 10
    /// in the tests are measured against.
    /// </summary>
    CUnit AddUnit(uint id)
    {
        RoleTableCfg cfg = new RoleTableCfg();
        cfg.m_dwID = id;
        cfg.m_eUnitType = EUnitType.EUT_NPC;
        CUnit unit = new CUnit(core, EUnitType.EUT_NPC, ENpcType.ENT_NORMAL_NPC, id, new RoleItem(cfg), null, 0, 0);

        Attributes attributes = new Attributes();
        attributes.Init(unit);
        unit.SetComponent(EUnitComponentType.Attribute, attributes);
        BuffList buffs = new BuffList();
        unit.SetComponent(EUnitComponentType.BuffList, buffs);
        buffs.Init(unit);

        attributes[EAttribute.ATTR_MAX_HP] = 100;
        attributes[EAttribute.ATTR_HP] = 100;
        attributes[EAttribute.ATTR_PHYSICS_ATTACK] = 10;

        Set(unit, "m_bIsInScene", true);
        // Writing into the factory's private id map lets GetUnitByID(2) in scripts find the
        // target; an existing unit with the same id is replaced.
        object map = typeof(CUnitFactory).GetField("m_oMapID2Unit", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(core.UnitFactory);
        ((SortedDictionary<uint, CUnit>)map)[id] = unit;
        return unit;
    }

    static int Attr(CUnit unit, EAttribute attr)
    {
        // If the component is not IAttributes, the as-cast yields null and the indexer throws.
        return (unit.GetComponent(EUnitComponentType.Attribute) as IAttributes)[attr];
    }

    [Fact]
    public void SkillScriptCastByOneUnitDamagesAnother()
    {
        MakeCore(DataDir());
        SkillManagerOf(core);
        CUnit caster = AddUnit(1);
        CUnit target = AddUnit(2);

        core.SkillManager.LoadSkill(9001);
        Skill skill = core.SkillManager.Find(9001);
        Assert.Equal(1, skill.SectionCount);

        CastSkillProcess cast = new CastSkillProcess(caster, skill, 1, 9001, SkillSource.Client);
        core.ProcessManager.RunImmediately(cast);

        // The script's Attack deals 30, so the target's HP goes from 100 to 70 and the caster's HP
        // stays at 100.
        Assert.Equal(70, Attr(target, EAttribute.ATTR_HP));
        Assert.Equal(100, Attr(caster, EAttribute.ATTR_HP));
    }

    [Fact]
    public void SkillWrittenInTheDocumentedThreeArgumentFormHits()
    {
        MakeCore(DataDir());
        SkillManagerOf(core);
        CUnit caster = AddUnit(1);
        CUnit target = AddUnit(2);

        // Id, start time and action, with no follow-up ids.
        core.SkillManager.Parser.Parse("CreateSkill(9001, 0, <>(var $caster) " +
            "{ Attack($caster, TestTarget(), 30, EDamageType.Physical, 0, ESkillResult.Success); });")
            .Execute(core.SkillManager.Runtime);
        Skill skill = core.SkillManager.Find(9001);
        Assert.Equal(1, skill.SectionCount);

        core.ProcessManager.RunImmediately(new CastSkillProcess(caster, skill, 1, 9001, SkillSource.Client));
        Assert.Equal(70, Attr(target, EAttribute.ATTR_HP));
    }

    [Fact]
    public void StackLimitedTriggerFiresAgainOnceItsStackIsUntriggered()
    {
        MakeCore(DataDir());
        CUnit unit = AddUnit(1);
        int fired = 0;
        // Fires while HP lies in the range 0 to 50, with at most one stack; HP 40 fires, 80 leaves
        // the range and frees the stack, and 40 fires again, so fired is 2; a stack that was not
        // freed would leave it at 1.
        global::core.trigger.AttributeRangeTrigger lowHP = new global::core.trigger.AttributeRangeTrigger(unit, EAttribute.ATTR_HP, 0, 50);
        lowHP.MaxStackCount = 1;
        lowHP.OnTriggered += (trigger, data) => fired++;
        lowHP.OnUntriggered += trigger => { };
        lowHP.Install();

        IAttributes attributes = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
        attributes[EAttribute.ATTR_HP] = 40;
        attributes[EAttribute.ATTR_HP] = 80;
        attributes[EAttribute.ATTR_HP] = 40;
        Assert.Equal(2, fired);
    }

    [Fact]
    public void ServerOrderedCastRunsItsSkillScript()
    {
        MakeCore(DataDir());
        SkillManagerOf(core);
        CUnit caster = AddUnit(1);
        CUnit target = AddUnit(2);

        core.SkillManager.LoadSkill(9001);
        // The constructor that takes a float is the server-ordered form; it has to reach the same
        // 30 damage as the client cast.
        CastSkillProcess cast = new CastSkillProcess(caster, core.SkillManager.Find(9001), 1, 1.0f);
        core.ProcessManager.RunImmediately(cast);

        Assert.Equal(70, Attr(target, EAttribute.ATTR_HP));
    }

    [Fact]
    public void BuffAddedByScriptChangesAttributeUntilItEnds()
    {
        MakeCore(DataDir());
        SkillManagerOf(core);
        BuffManager buffs = new BuffManager(core);
        Set(core, "BuffManager", buffs);
        // No binary yet: Init reads the buff table, Build makes the binary from the tables, and
        // Reload runs it.
        buffs.Init("Tables/");
        // Build's output goes into reader.Written, and Reload reads it back through the same
        // reader.
        buffs.Build((file, bytes) => reader.Written[file] = bytes, null);
        Assert.True(buffs.Reload());

        CUnit caster = AddUnit(1);
        CUnit target = AddUnit(2);

        var addBuff = core.SkillManager.Parser.Parse("AddBuff(GetUnitByID(2), 9101, 1, 1, EBuffSource.Skill, 0);");
        addBuff.Execute(core.SkillManager.Runtime);
        // Attack goes from 10 to 60 with the buff on.
        Assert.Equal(60, Attr(target, EAttribute.ATTR_PHYSICS_ATTACK));
        // Added again, the buff starts over: its effect is undone and done again, not doubled.
        addBuff.Execute(core.SkillManager.Runtime);
        Assert.Equal(60, Attr(target, EAttribute.ATTR_PHYSICS_ATTACK));
        Assert.NotNull((target.GetComponent(EUnitComponentType.BuffList) as BuffList).FindBuffByID(9101));

        core.SetFrameBeginTime(1500);
        // At 1500 ms the buff has ended, so attack is back to 10 and the buff is gone from the
        // list.
        core.TimerMgr.Update(1500);

        Assert.Equal(10, Attr(target, EAttribute.ATTR_PHYSICS_ATTACK));
        Assert.Null((target.GetComponent(EUnitComponentType.BuffList) as BuffList).FindBuffByID(9101));
        Assert.Equal(10, Attr(caster, EAttribute.ATTR_PHYSICS_ATTACK));
    }

    [Fact]
    public void UnknownFunctionIsAParseError()
    {
        // Parsing needs no core, so null is passed.
        ScriptParser parser = new SkillScriptParser(null);

        ScriptError error = Assert.Throws<ScriptError>(() => parser.Parse("var $a := 1;\nvar $b := NoSuchFunction($a);"));
        // The "\n" puts the unknown call on the second line, which the error reports.
        Assert.Equal(2, error.Line);
        Assert.Contains("NoSuchFunction", error.Message);

        // A known function with the wrong argument count is an error too; a script function
        // defined after its call is not.
        Assert.Throws<ScriptError>(() => parser.Parse("Max();"));
        // A call to Later before its definition parses without error, so calls are resolved after
        // the whole text is read.
        parser.Parse("var $c := Later(1); function Later(var $x) { return $x; }");
    }

    [Fact]
    public void ReturnInsideALoopEndsTheFunction()
    {
        ScriptParser parser = new SkillScriptParser(null);
        parser.Parse("function W() { while (true) { return 1; } return 2; }" +
            "function R() { repeat { return 1; } until (false); return 2; }" +
            "function F() { for (;;) { return 1; } return 2; }");
        foreach (string name in new[] { "W", "R", "F" })
        {
            // Each function returns 1 from inside its loop; a 2 would mean the return only left
            // the loop.
            Assert.Equal(1, parser.CallFunction<int>(parser.GetFunction(name, 0), new Runtime()));
        }
    }

    [Fact]
    public void ShippedSkillAndBuffDataLoad()
    {
        MakeCore(ShippedDir());
        SkillManagerOf(core);
        BuffManager buffs = new BuffManager(core);
        Set(core, "BuffManager", buffs);
        Assert.True(buffs.Init("Tables/"));
        FightingGradeMgr grades = new FightingGradeMgr(core);
        Assert.True(grades.Init("Tables/FightingGradeScript.txt"));
        Assert.NotNull(grades.Parser.GetFunction("GetFightingGrade", 1));

        core.SkillManager.LoadSkill(1);
        core.SkillManager.LoadSkill(2);
        Assert.Equal(1, core.SkillManager.Find(1).SectionCount);
        Assert.Equal(2, core.SkillManager.Find(2).SectionCount);
        // Skill 2's own cool-down is registered with its time; skill 1 has none.
        Assert.Equal(5000u, core.CoolDownManager.GetCoolDownInfo(core.SkillManager.Find(2).CoolDownID).Time);
        Assert.Equal(CoolDownManager.InvalidID, core.SkillManager.Find(1).CoolDownID);
    }

    [Fact]
    public void LoadTextBuffRebuildsTheBinaryTheRunningClientReads()
    {
        using (LoggedInClient client = new LoggedInClient())
        {
            // Buff effects emptied: the rebuilt binary gives no buff its script.
            string tables = Path.Combine(UnityEngine.Resources.RootPath, "Tables");
            // The YokeBuffEffect table is copied over BuffEffect in the running client's resources
            // before the rebuild.
            File.Copy(Path.Combine(tables, "YokeBuffEffect.txt"), Path.Combine(tables, "BuffEffect.txt"), true);
            BuffManager buffs = CSingletonCore.Instance().Core.BuffManager;
            Assert.NotNull(buffs.GetBuff(1).Duration);

            Assert.True(Program.RunCommand("LoadTextBuff 1"));

            Assert.Contains("LoadTextBuff OK", client.Log);
            // The same BuffManager object now reports no duration, so the command rebuilt the
            // binary and reloaded the manager in place.
            Assert.Null(buffs.GetBuff(1).Duration);
        }
    }

    [Fact]
    public void ScriptCommandRefusesTextThatDoesNotParse()
    {
        MakeCore(ShippedDir());
        SkillManagerOf(core);
        CGmProcessor gm = new CGmProcessor();
        Assert.True(gm.Init());

        string message;
        // A script that fails to parse makes Execute return false, with the parser's message
        // passed out.
        Assert.False(gm.Execute(core, "Script )))(((", out message));
        Assert.Contains("Unexpected ')'", message);
    }

    /// <summary>
    /// Loads from "Tables/" through the core's reader, so it must run after MakeCore.
    /// </summary>
    void SkillManagerOf(CCore core)
    {
        global::core.common.skill.SkillManager skills = new global::core.common.skill.SkillManager(core);
        Set(core, "m_oSkillManager", skills);
        Assert.True(skills.Init("Tables/"));
    }
}
