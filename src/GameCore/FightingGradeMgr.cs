/*
 * Loads a fighting-grade script through the core's file reader, parses it with a skill script
 * parser and executes the parsed statement once against a runtime owned by this manager. Init
 * records the path and does the first load, and Reload can be called later to parse the same file
 * again.
 */
using System;
using System.Text;
using core.script;
using OBBENOR;

namespace GameCore
{
	public class FightingGradeMgr
	{
		#region msg 客户端脚本变量
		string fightingGradeScriptFile;
        CCore core ;
		#endregion
		#region Method msg
		public FightingGradeMgr( CCore core )
        {
            this.core = core;
            Parser = new SkillScriptParser(core);
            Runtime = new global::core.script.Runtime();
        }

        public ScriptParser Parser { get; private set; }
        public global::core.script.Runtime Runtime { get; private set; }


        public bool Init(string fightingGradeScriptFile)
        {
            this.fightingGradeScriptFile = fightingGradeScriptFile;
            return Reload();
        }

        /// <summary>
        /// The parser is reset before each parse, but the Runtime created in the constructor is
        /// reused, so every reload executes against that same instance. Returns false when the file
        /// reads as null or empty, or when parsing or execution throws, in which case the exception
        /// message is logged at critical level. A null parse result runs nothing and still returns
        /// true.
        /// </summary>
        public bool Reload()
        {
            Parser.Reset();
            StringBuilder builder = new StringBuilder();
            string str;
            str = this.core.ReadFile(fightingGradeScriptFile);
            if (str == null || str == String.Empty)
            {
                return false;
            }
            builder.AppendLine(str);
            try
            {
                global::core.script.statement.IStatement statement = Parser.Parse(builder.ToString());
                if (statement != null)
                {
                    statement.Execute(Runtime);
                }
            }
            catch (Exception e)
            {
                CLogProcessor.Instance().LOG_CRI("Something wrong in FightingGradeScript: {0}", e.Message);
                return false;
            }
            return true;
        }
		#endregion
	}
}
