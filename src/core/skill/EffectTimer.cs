/*
 * Timer that runs one stored script statement against its stored Runtime each time OnTimer is
 * called.
 */
using core.script.statement;
using core.script;
using OBBENOR;

namespace core.skill {
    public class EffectTimer : CTimer {
        IStatement stmt;
        Runtime rt;

        public EffectTimer(IStatement stmt, Runtime rt) {
            this.stmt = stmt;
            this.rt = rt;
        }

        public override void OnTimer() {
            stmt.Execute(rt);
        }
    }
}
