/*
 * An exception that carries where a script failed (line, column, function name and the source
 * line). Its Message formats these as a header line, then the source line, then a caret placed
 * under the failing column.
 */
using System;
using System.Text;

namespace core.script
{
    public class ScriptError : Exception
    {
        string msg = null;

        public ScriptError(int line, int column, string function, string code, string message)
        {
            this.Line = line;
            this.Column = column;
            this.Function = function;
            this.Code = code;
            this.msg = message;
        }

        public int Line { get; private set; }
        public int Column { get; private set; }
        public string Code { get; private set; }
        public string Function { get; private set; }

        public override string Message
        {
            get
            {
                StringBuilder msg = new StringBuilder();

                msg.AppendFormat("Line: {0}, Function: {1}, {2}\n", this.Line, this.Function, this.msg);

                msg.AppendLine(this.Code);
                // Column is 1-based: PadLeft(Column - 1) puts Column - 1 spaces before the caret,
                // so Column 5 gives four spaces then "^". A Column of 0 or less makes the width
                // negative, and PadLeft throws.
                msg.AppendLine(String.Empty.PadLeft(this.Column - 1) + "^");

                return msg.ToString();
            }
        }
    }
}
