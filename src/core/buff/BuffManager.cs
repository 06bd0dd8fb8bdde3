/*
 * Loads buff definitions and the compiled buff script for one core. Init builds file paths under a
 * table directory and calls Reload, which reads Buff.txt into buffMap keyed by ID and then parses
 * BuffBinary.bytes and executes it into a shared Runtime. Build produces that binary: it turns the
 * rows of BuffEffect.txt and YokeBuffEffect.txt into script text with one CreateBuff call per run
 * of rows sharing an ID, places the skill function script before that text, tokenizes the result
 * and passes text and bytes to writers supplied by the caller. CallFunction and ExecFunction run
 * script functions with CurrentBuff set to the given wrapper.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Collections.Generic;

using OBBENOR;

using GameCore;

using core.script;
using core.script.statement;
using core.script.function;
using core.unit;
using core.message;

namespace core.buff
{
    /// <summary>
    /// buff管理经理，每个核心对象挂载一个，谨记！！！
    /// </summary>
    public class BuffManager
    {
        /// <summary>
        /// Extension of the tokenized skill function file that Build reads and places before the
        /// buff script text.
        /// </summary>
        const string binaryExt = ".z.bytes";
        const string textExt = ".zero.txt";

        private CCore core;
        private String tablePath;
        private String skillFunctionFile;
        private String buffFile;
        private String buffEffectFile;
        private String yokeBuffEffectFile;
        private String buffScriptFile;

        /// <summary>
        /// Tokenized buff script read by LoadBuffScript and written through the binary writer by
        /// Build.
        /// </summary>
        private String buffBinaryFile;

        /// <summary>
        /// Buff列表
        /// </summary>
        private Dictionary<ushort, Buff/* Id */> buffMap = new Dictionary<ushort, Buff>();

        /// <summary>
        /// Single stream shared by LoadBuffScript and BuildBinary. Each clears it first, so the two
        /// must not overlap.
        /// </summary>
        private COctetsStream os = new COctetsStream();

        public BuffManager(CCore core)
        {
            this.core = core;
        }

        /// <summary>
        /// Replaced by each LoadBuffEffect and Build call together with Runtime.
        /// </summary>
        private core.script.ScriptParser Parser
        {
            get;
            set;
        }

        /// <summary>
        /// 执行堆栈
        /// </summary>
        public core.script.Runtime Runtime
        {
            get;
            private set;
        }

        /// <summary>
        /// The wrapper whose script is currently running. Nested calls save the previous value and
        /// restore it afterwards, so an inner call hands control back with the outer wrapper
        /// current again.
        /// </summary>
        public IBuffWrapper CurrentBuff
        {
            get;
            private set;
        }

        /// <summary>
        /// 初始化表格路径, 加载初始表格
        /// </summary>
        public bool Init(String path)
        {
            tablePath = path;
            buffFile = Path.Combine(path, "Buff.txt");
            buffEffectFile = Path.Combine(path, "BuffEffect.txt");
            yokeBuffEffectFile = Path.Combine(path, "YokeBuffEffect.txt");
            skillFunctionFile = Path.Combine(path, "skill/SkillFunction" + binaryExt);

            buffScriptFile = Path.Combine(path, "BuffScript.txt");

            buffBinaryFile = Path.Combine(path, "BuffBinary.bytes");

            // The paths must be set before Reload, because both loaders read these fields.
            return Reload();
        }

        /// <summary>
        /// 反初始化
        /// </summary>
        public void UnInit() { }

        /// <summary>
        /// 重新加载表格
        /// </summary>
        public bool Reload()
        {
            // Buff.txt is read first; if it reports errors, the && skips loading the script
            // entirely.
            this.buffMap.Clear();

            return LoadBuffTable() && LoadBuffEffect();
        }

        /// <summary>
        /// 获得buff
        /// </summary>
        public Buff GetBuff(int id)
        {
            // The int id is cast to ushort, so in an unchecked context 65537 becomes key 1.
            ushort key = (ushort)id;
            Buff result = null;

            buffMap.TryGetValue(key, out result);
            return result;
        }

        /// <summary>
        /// Exceptions thrown by the script are logged and swallowed, and the caller then receives
        /// default(T).
        /// </summary>
        public T CallFunction<T>(IBuffWrapper bw, IFunction function, params object[] parameters)
        {
            T result = default(T);

            IBuffWrapper lastBuff = this.CurrentBuff;
            this.CurrentBuff = bw;
            try
            {
                result = this.Parser.CallFunction<T>(function, bw.Runtime, parameters);
            }
            catch (Exception e)
            {
                // CurrentBuff is still bw here; it is restored in the finally block.
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Something wrong in buff script (id: {0}): {1}\r\n{2}", this.CurrentBuff.Buff.ID, e.ToString(), e.StackTrace);
            }
            finally
            {
                this.CurrentBuff = lastBuff;
            }

            return result;
        }

        /// <summary>
        /// Same save-and-restore of CurrentBuff as CallFunction. Exceptions are logged and
        /// swallowed.
        /// </summary>
        public void ExecFunction(IBuffWrapper bw, IFunction function)
        {
            IBuffWrapper lastBuff = this.CurrentBuff;
            this.CurrentBuff = bw;
            try
            {
                function.Execute(bw.Runtime);
            }
            catch (Exception e)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Something wrong in buff script (id: {0}): {1}\r\n{2}", this.CurrentBuff.Buff.ID, e.ToString(), e.StackTrace);
            }
            this.CurrentBuff = lastBuff;
        }

        /// <summary>
        /// 加载表格
        /// </summary>
        private bool LoadBuffTable()
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("Loading file '{0}'...", this.buffFile);

            String content = this.core.ReadFile(this.buffFile);
            OBBENOR.TxtTabFile table = new OBBENOR.TxtTabFile(false);
            if (!table.LoadContent(content))
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", this.buffFile);
                return false;
            }

            int errorCount = 0;
            ushort lastID = 0;

            for (int i = 0; i < table.GetRowCount(); i++)
            {
                Buff buff = new Buff();

                ushort id = 0;
                // A missing, invalid or duplicate ID counts as an error, but the row is still
                // stored below; a duplicate overwrites the earlier entry. Any counted error makes
                // LoadBuffTable return false.
                if (!table.GetValue<ushort>(i, "ID", id, out id) || id == Buff.InvalidID || this.buffMap.ContainsKey(id))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("Invalid buff id {0} at line {1}", id, i + 3);
                    errorCount++;
                }

                uint type = 1;

                if (!table.GetValue<uint>(i, "Type", type, out type))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("Invalid buff type {0} at line {1}", id, i + 3);
                    errorCount++;
                }

                String skillType = String.Empty;
                table.GetUtf16String(i, "SkillType", skillType, out skillType);
                // An empty SkillType becomes ESKILL_TYPE_UNKNOWN. Enum.Parse throws on a name
                // outside ESkillType, and this method does not catch that.
                if (skillType.Length == 0)
                    skillType = "ESKILL_TYPE_UNKNOWN";

                ESkillType eSkillType = (ESkillType)Enum.Parse(typeof(ESkillType), skillType);

                String buffName = String.Empty;
                table.GetUtf16StringWithoutEmpty(i, "BuffName", buffName, out buffName);
                buffName = buffName.Trim();

                String desc0 = String.Empty;
                table.GetUtf16String(i, "Desc0", desc0, out desc0);

                String lvupDesc = String.Empty;
                table.GetUtf16String(i, "LevelupDesc", lvupDesc, out lvupDesc);

                String desc = String.Empty;
                table.GetUtf16StringWithoutEmpty(i, "Desc", desc, out desc);
                desc = desc.Trim();

                int iconID = 0;
                table.GetValue<int>(i, "IconID", iconID, out iconID);

                int fxID = 0;
                table.GetValue<int>(i, "FxID", fxID, out fxID);

                String chainEffectDesc = String.Empty;
                table.GetUtf16String(i, "ChainEffectDesc", String.Empty, out chainEffectDesc);

                String specialEffectIDsStr = String.Empty;
                table.GetUtf16String(i, "SpecialEffectID", String.Empty, out specialEffectIDsStr);

                // Unlike the other column errors, a bad SpecialEffectID list ends loading at once,
                // leaving only the rows before it in buffMap.
                if (!specialEffectIDsStr.ToArray('|', buff.SpecialEffectIDs))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("SkillTable::Load, Column name 'SpecialEffectID' is error in Row {0}!", i + 3);
                    return false;
                }

                buff.ID = id;
                buff.Type = type;
                buff.IconID = iconID;
                buff.FxID = fxID;
                buff.BuffName = buffName;
                buff.Desc = desc;
                buff.Desc0 = desc0;
                buff.SkillType = eSkillType;
                buff.ChainEffectDesc = chainEffectDesc;
                buff.LevelupDesc = lvupDesc;

                // The indexer is used rather than Add, so a duplicate ID replaces the earlier row
                // instead of throwing.
                this.buffMap[id] = buff;
                lastID = id;
            }

            OBBENOR.CLogProcessor.Instance().LOG_INF("{0} errors in {1}", errorCount, this.buffFile);

            return errorCount == 0;
        }

        /// <summary>
        /// 加载buff脚本
        /// </summary>
        private bool LoadBuffEffect()
        {
            // A fresh parser and runtime are created on every reload, so nothing from the previous
            // script stays in the runtime.
            this.Parser = new core.script.SkillScriptParser(this.core);
            this.Runtime = new core.script.Runtime();

            return LoadBuffScript();

        }
        /// <summary>
        /// Succeeds only when Parse returns a statement and executing it into Runtime does not
        /// throw; any exception is logged and yields false.
        /// </summary>
        private bool LoadBuffScript()
        {
            this.os.Clear();

            OBBENOR.CLogProcessor.Instance().LOG_INF("Loading {0}...", buffBinaryFile);
            this.core.ReadOctetsFile(this.buffBinaryFile, this.os);
            try
            {
                IStatement statement = this.Parser.Parse(this.os);
                if (statement != null)
                {
                    statement.Execute(this.Runtime);
                    return true;
                }
            }
            catch (Exception e)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Load {0} fail: \n{1}\n{2}", this.buffBinaryFile, e.Message, e.StackTrace);
            }

            return false;
        }

        /// <summary>
        /// Regenerates the script text and binary from the effect tables. Either writer may be
        /// null, in which case that output is skipped.
        /// </summary>
        public void Build(Action<String, byte[]> binaryWriter, Action<String, String, Encoding> textWriter)
        {
            this.Parser = new SkillScriptParser(core);
            this.Runtime = new Runtime();

            bool needRebuild = true;
            if (CSingletonCore.Instance().IsSimulator)
            {
                needRebuild = true;
                if (!needRebuild)
                {
                    FileInfo scriptFileInfo = new FileInfo(this.buffEffectFile);
                    FileInfo binaryFileInfo = new FileInfo(this.buffBinaryFile);

                    if (binaryFileInfo.LastWriteTime < scriptFileInfo.LastWriteTime)
                    {
                        needRebuild = true;
                    }
                }
            }

            if (needRebuild)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("Building buff script file {0}...", this.buffBinaryFile);
                String script = this.BuildScript();

                // The generated script text is written as UTF-16 through Encoding.Unicode.
                if (textWriter != null)
                    textWriter(this.buffScriptFile, script, Encoding.Unicode);

                StringBuilder builder = new StringBuilder();
                // The skill function script comes first in the same text that is tokenized, so the
                // buff script follows it in one binary.
                builder.Append(core.ReadFile(skillFunctionFile));
                builder.Append(script);

                byte[] result = BuildBinary(builder.ToString());
                if (binaryWriter != null)
                    binaryWriter(this.buffBinaryFile, result);

                OBBENOR.CLogProcessor.Instance().LOG_INF("Building buff script file done");
            }
        }

        /// <summary>
        /// 把脚本转为二进制流
        /// </summary>
        private byte[] BuildBinary(String script)
        {
            this.os.Clear();

            this.Parser.Tokenize(script, this.os);
            // The stream's buffer can be larger than the data, so only the first Size() bytes are
            // copied out.
            return this.os.Data().Take((int)this.os.Size()).ToArray();
        }

        /// <summary>
        /// Returns an empty string if either table fails to load. The error count is only logged.
        /// Group state passes through ref parameters across both tables, so a buff whose rows
        /// continue from the end of BuffEffect.txt into the start of YokeBuffEffect.txt with the
        /// same ID becomes one group.
        /// </summary>
        private String BuildScript()
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("Loading file '{0}'...", buffEffectFile);

            String content = GameCore.CSingletonCore.Instance().Core.ReadFile(this.buffEffectFile);
            OBBENOR.TxtTabFile table = new OBBENOR.TxtTabFile(false);
            if (!table.LoadContent(content))
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", this.buffEffectFile);
                return String.Empty;
            }

            int errorCount = 0;
            ushort lastID = 0;
            // Used as the duration of a group whose rows give no Duration value.
            String duration = UInt32.MaxValue.ToString();
            Buff buff = null;

            StringBuilder buffBuilder = new StringBuilder();
            StringBuilder buffScript = new StringBuilder();

            for (int i = 0; i < table.GetRowCount(); i++)
            {
                BuildEffect(table, ref errorCount, ref lastID, ref duration, ref buff, buffBuilder, buffScript, i);
            }

            content = GameCore.CSingletonCore.Instance().Core.ReadFile(this.yokeBuffEffectFile);
            OBBENOR.TxtTabFile yokeBuffEffectTable = new OBBENOR.TxtTabFile(false);

            if (!yokeBuffEffectTable.LoadContent(content))
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", this.yokeBuffEffectFile);
                return String.Empty;
            }

            for (int i = 0; i < yokeBuffEffectTable.GetRowCount(); i++)
            {
                BuildEffect(yokeBuffEffectTable, ref errorCount, ref lastID, ref duration, ref buff, buffBuilder, buffScript, i);
            }

            // expand the last buff's script function
            if (lastID != 0)
            {
                buffScript.AppendLine("    }");
                // Output shape: for ID 101 with duration 5000 this emits CreateBuff(101, <>(var
                // $buff, var $caster, var $target) { return 5000; }, followed by the function
                // whose body is the accumulated effect lines.
                buffBuilder.AppendFormat("CreateBuff({0}, {1}, {2});\n\n", lastID, 
                    String.Format("\r\n    <>(var $buff, var $caster, var $target)\r\n    {{\r\n        return {0};\r\n    }}", duration),
                    buffScript.ToString());
            }

            OBBENOR.CLogProcessor.Instance().LOG_INF("{0} errors in {1}", errorCount, this.buffEffectFile);

            return buffBuilder.ToString();
        }

        /// <summary>
        /// Handles one effect row. Rows of one buff must be contiguous: a row with a different
        /// valid ID closes the open group. An ID that reappears later therefore produces a second
        /// CreateBuff call.
        /// </summary>
        private void BuildEffect(TxtTabFile table, ref int errorCount, ref ushort lastID, ref string duration, ref Buff buff, StringBuilder buffBuilder, StringBuilder buffScript, int i)
        {
            ushort id = 0;
            if (!table.GetValue<ushort>(i, "ID", id, out id) || id == Buff.InvalidID)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Invalid buff id {0} at line {1}", id, i + 3);
                errorCount++;
            }

            // A row with an invalid ID neither opens nor closes a group, but its effect is still
            // appended to the open group.
            if (id != Buff.InvalidID && id != lastID)
            {
                // 新的buff编号，完结上一个buff的脚本函数
                if (lastID != 0)
                {
                    buffScript.AppendLine("    }");
                    buffBuilder.AppendFormat("CreateBuff({0}, {1}, {2});\n\n", lastID,
                        String.Format("\r\n    <>(var $buff, var $caster, var $target)\r\n    {{\r\n        return {0};\r\n    }}", duration), buffScript.ToString());

                    // Duration is reset only when a group closes. The Duration read below passes
                    // the current value as its default, so within one buff a row without a
                    // Duration keeps the earlier row's value.
                    duration = UInt32.MaxValue.ToString();
                }

                // 重置脚本内容
                buffScript.Length = 0;
                // Opens the body function that collects this buff's effect lines until the group
                // closes.
                buffScript.AppendLine("\n    <>(var $buff, var $caster, var $target)\n    {");
            }

            String trigger = String.Empty;
            table.GetUtf16StringWithoutEmpty(i, "Trigger", trigger, out trigger);
            trigger = trigger.Trim();

            uint interval = 0;
            table.GetValue<uint>(i, "TriggerInterval", interval, out interval);

            int count = -1;
            table.GetValue<int>(i, "TriggerCount", count, out count);

            // The literal text null is emitted into the script when the row has no condition.
            String condition = "null";
            table.GetUtf16StringWithoutEmpty(i, "Condition", condition, out condition);
            condition = condition.Trim();

            String conditionFunc = condition;
            if (condition != "null")
            {
                // A condition is wrapped into a function of $data that captures $buff, $caster and
                // $target; trigger installs receive this form.
                conditionFunc = String.Format("\r\n            <$buff, $caster, $target>(var $data)\r\n            {{ \r\n                return {0}; \r\n            }}", conditionFunc);
            }

            bool isReplace = false;
            table.GetBoolean(i, "Replace", isReplace, out isReplace);

            // -1 is the default stack limit, which the existing comment marks as infinite.
            int stackLimit = -1; // infinite
            table.GetValue<int>(i, "StackLimit", stackLimit, out stackLimit);

            // Replace overrides any StackLimit value with 0.
            if (isReplace)
                stackLimit = 0;

            table.GetUtf16StringWithoutEmpty(i, "Duration", duration, out duration);

            String triggerInterval = String.Empty;
            table.GetUtf16String(i, "Interval", triggerInterval, out triggerInterval);

            int triggerCount = -1;
            table.GetInt32(i, "Count", triggerCount, out triggerCount);

            String effect = String.Empty;
            table.GetUtf16StringWithoutEmpty(i, "Effect", effect, out effect);
            effect = effect.Trim();

            // Ensures each effect ends in a semicolon, so effects appended one after another stay
            // separate statements.
            if (effect != String.Empty && !effect.EndsWith(";"))
                effect = effect + ";";

            // Four shapes are emitted. Trigger plus Interval installs a trigger whose handler
            // starts a timer running the effect. Trigger alone installs a trigger whose handler
            // runs the effect. Interval alone creates a timer with the condition inlined as an if.
            // Neither emits the effect directly, guarded by the condition. A row with no effect
            // emits nothing but can still set Duration.
            if (effect != String.Empty)
            {
                if (trigger != String.Empty)
                {
                    if (triggerInterval != String.Empty)
                    {
                        buffScript.AppendFormat("        InstallBuffTrigger($buff, CreateTrigger({0}, {1}, {2}, {3}, {4}, \r\n            <$buff, $caster, $target>(var $trigger, var $data)\r\n            {{\r\n                CreateTimer({5}, {6}, <$buff, $caster, $target, $trigger, $data>()\r\n                {{\r\n                    {7}\r\n                }});\r\n            }}));\r\n\r\n",
                            trigger, count, interval, stackLimit, conditionFunc, triggerInterval, triggerCount, effect);
                    }
                    else
                    {
                        buffScript.AppendFormat("        InstallBuffTrigger($buff, CreateTrigger({0}, {1}, {2}, {3}, {4},\r\n            <$buff, $caster, $target>(var $trigger, var $data)\r\n            {{\r\n                {5}\r\n            }}));\r\n\r\n",
                            trigger, count, interval, stackLimit, conditionFunc, effect);
                    }
                }
                else if (triggerInterval != String.Empty)
                {
                    if (condition != "null")
                    {
                        // Without a trigger there is no $data to pass to a condition function, so
                        // the condition text is inlined as an if instead.
                        effect = String.Format("if ({0})\r\n            {{\r\n                {1}\r\n            }} ", condition, effect);
                    }

                    buffScript.AppendFormat("        CreateTimer({0}, {1}, <$buff, $caster, $target>()\r\n        {{\r\n            {2}\r\n        }});\r\n\r\n", triggerInterval, triggerCount, effect);
                }
                else
                {
                    if (condition != "null")
                    {
                        effect = String.Format("if ({0})\r\n        {{\r\n            {1}\r\n        }}", condition, effect);
                    }

                    buffScript.AppendFormat("        {0}\n", effect);
                }
            }

            // The definition is looked up only on the first row of each buff and only while no
            // error has been counted. A missing Buff.txt entry is logged but not counted. The
            // group's own ID is the CreateBuff id when this group is closed.
            if (errorCount == 0 && id != lastID && !buffMap.TryGetValue(id, out buff))
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Invalid buff id {0} at line {1}", id, i + 3);
            }

            // lastID is not updated for an ID of 0, so the open group stays current across such
            // rows.
            if (id != 0)
                lastID = id;
        }
    }
}
