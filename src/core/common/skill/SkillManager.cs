using System;
using System.IO;
using System.Collections.Generic;

using OBBENOR;

using GameCore;

using core.script;
using core.script.statement;
using core.skill;

namespace core.common.skill
{
    /// <summary>
    /// Holds the skills of the core: their table rows (Skill.txt) and, loaded on demand per scene,
    /// their sections from the skill scripts (skill/&lt;ID&gt;.z.bytes, whose CreateSkill calls add
    /// the sections). The functions of skill/SkillFunction.z.bytes are defined once at Init, so
    /// every skill script can call them.
    /// </summary>
    public class SkillManager
    {
        const string binaryExt = ".z.bytes";

        private CCore core;
        private String tablePath;
        private String skillFile;
        private String skillFunctionFile;

        private Dictionary<ushort, Skill> skillMap = new Dictionary<ushort, Skill>();

        public SkillManager(CCore core)
        {
            this.core = core;
        }

        public ScriptParser Parser
        {
            get;
            private set;
        }

        /// <summary>
        /// Each cast runs on a clone of this runtime.
        /// </summary>
        public Runtime Runtime
        {
            get;
            private set;
        }

        public bool Init(String path)
        {
            tablePath = path;
            skillFile = Path.Combine(path, "Skill.txt");
            skillFunctionFile = Path.Combine(path, "skill/SkillFunction" + binaryExt);

            this.Parser = new SkillScriptParser(this.core);
            this.Runtime = new Runtime();

            return LoadSkillTable() && LoadSkillFunction();
        }

        public Skill Find(ushort id)
        {
            Skill result = null;
            skillMap.TryGetValue(id, out result);
            return result;
        }

        /// <summary>
        /// Runs the skill's script, which adds its sections. A skill that already has sections is
        /// left as it is.
        /// </summary>
        public void LoadSkill(ushort id)
        {
            Skill skill = Find(id);
            if (skill == null)
            {
                CLogProcessor.Instance().LOG_CRI("SkillManager::LoadSkill, skill {0} not found", id);
                return;
            }

            if (skill.SectionCount > 0)
            {
                return;
            }

            string file = Path.Combine(tablePath, "skill/" + id + binaryExt);
            string script = this.core.ReadFile(file);
            if (string.IsNullOrEmpty(script))
            {
                CLogProcessor.Instance().LOG_CRI("SkillManager::LoadSkill, script '{0}' of skill {1} is empty", file, id);
                return;
            }

            try
            {
                IStatement statement = this.Parser.Parse(script);
                statement.Execute(this.Runtime);
            }
            catch (Exception e)
            {
                // Sections added before the failure are dropped, so the skill reads as not loaded.
                skill.ClearSections();
                CLogProcessor.Instance().LOG_CRI("SkillManager::LoadSkill, skill {0} script error: {1}", id, e.Message);
            }
        }

        /// <summary>
        /// Drops the skill's sections and runs its script again.
        /// </summary>
        public bool Reload(ushort id)
        {
            Skill skill = Find(id);
            if (skill == null)
            {
                return false;
            }

            skill.ClearSections();
            LoadSkill(id);
            return skill.SectionCount > 0;
        }

        public void UnloadAllSkills()
        {
            foreach (Skill skill in skillMap.Values)
            {
                skill.ClearSections();
            }
        }

        private bool LoadSkillTable()
        {
            CLogProcessor.Instance().LOG_INF("Loading file '{0}'...", this.skillFile);

            this.skillMap.Clear();

            String content = this.core.ReadFile(this.skillFile);
            TxtTabFile table = new TxtTabFile(false);
            if (!table.LoadContent(content))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", this.skillFile);
                return false;
            }

            int errorCount = 0;
            for (int i = 0; i < table.GetRowCount(); i++)
            {
                ushort id = 0;
                if (!table.GetValue<ushort>(i, "ID", id, out id) || id == 0 || this.skillMap.ContainsKey(id))
                {
                    CLogProcessor.Instance().LOG_CRI("Invalid skill id {0} at line {1}", id, i + 3);
                    errorCount++;
                    continue;
                }

                Skill skill = new Skill(id);

                uint sp = 0;
                table.GetValue<uint>(i, "SP", sp, out sp);
                skill.SP = sp;

                uint duration = 0;
                if (!table.GetValue<uint>(i, "Duration", duration, out duration))
                {
                    CLogProcessor.Instance().LOG_CRI("Invalid skill duration at line {0}", i + 3);
                    errorCount++;
                }
                skill.Duration = duration;

                uint castTime = 0;
                table.GetValue<uint>(i, "CastTime", castTime, out castTime);
                skill.CastTime = castTime;

                // The skill's own cool-down is registered under the skill's ID, so
                // StartSkillCoolDown finds its time; a skill without one keeps InvalidID.
                uint coolDown = 0;
                table.GetValue<uint>(i, "CoolDown", coolDown, out coolDown);
                skill.CoolDownID = CoolDownManager.InvalidID;
                if (coolDown > 0)
                {
                    skill.CoolDownID = this.core.CoolDownManager.Register(CoolDownType.Skill, id, coolDown, false, false);
                }

                // Skills of one shared group (SharedCoolDownID in the table, 0 for none) share a
                // cool-down; its time comes with each skill (SharedCoolDown).
                int sharedGroup = 0;
                table.GetValue<int>(i, "SharedCoolDownID", sharedGroup, out sharedGroup);
                skill.SharedCoolDownID = CoolDownManager.InvalidID;
                if (sharedGroup > 0)
                {
                    skill.SharedCoolDownID = this.core.CoolDownManager.GetCoolDownID(CoolDownType.Shared, sharedGroup);
                }

                uint sharedCoolDown = 0;
                table.GetValue<uint>(i, "SharedCoolDown", sharedCoolDown, out sharedCoolDown);
                skill.SharedCoolDown = sharedCoolDown;

                float aiDistance = 0;
                table.GetValue<float>(i, "AiDistance", aiDistance, out aiDistance);
                skill.AiDistance = aiDistance;

                skill.Exclusive = table.GetBoolean(i, "Exclusive", false);
                skill.IsRegular = table.GetBoolean(i, "IsRegular", false);
                skill.Interruptible = table.GetBoolean(i, "Interruptible", false);
                skill.Movable = table.GetBoolean(i, "Movable", false);
                skill.CanBeAccelerated = table.GetBoolean(i, "CanBeAccelerated", false);
                skill.CanChangeForward = table.GetBoolean(i, "CanChangeForward", false);
                skill.CanJumpAfter = table.GetBoolean(i, "CanJumpAfter", false);
                skill.CheckStatus = table.GetBoolean(i, "CheckStatus", true);
                skill.AutoSteering = table.GetBoolean(i, "AutoSteering", true);
                skill.NeedToLearn = table.GetBoolean(i, "NeedToLearn", false);
                skill.ShowCastSlider = table.GetBoolean(i, "ShowCastSlider", false);

                this.skillMap[id] = skill;
            }

            CLogProcessor.Instance().LOG_INF("{0} errors in {1}", errorCount, this.skillFile);

            return errorCount == 0;
        }

        /// <summary>
        /// Defines the shared script functions; the parser keeps them for every later skill script.
        /// </summary>
        private bool LoadSkillFunction()
        {
            CLogProcessor.Instance().LOG_INF("Loading {0}...", this.skillFunctionFile);

            String script = this.core.ReadFile(this.skillFunctionFile);
            try
            {
                IStatement statement = this.Parser.Parse(script ?? String.Empty);
                statement.Execute(this.Runtime);
                return true;
            }
            catch (Exception e)
            {
                CLogProcessor.Instance().LOG_CRI("Load {0} fail: \n{1}", this.skillFunctionFile, e.Message);
            }

            return false;
        }
    }
}
