/*
 * Turns skill script text, or a token list saved earlier in an octets stream, into a
 * BlockStatement tree. Tokenize cuts text into Token records that end in an EOF token. ParseTokens
 * walks them with the cursor pos, using one method per precedence level, each calling the next
 * tighter level. A VariableAllocator follows scopes and function frames as blocks, loops,
 * functions and lambdas open and close, so each EnterScope or EnterFunction is paired with its
 * Leave call. Script-defined functions and registered function classes and enums stay in the
 * parser across Parse calls until Reset, so later scripts see what earlier ones defined.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using OBBENOR;
using core.script.expression;
using core.script.statement;
using core.script.function;

namespace core.script
{
    /// <summary>
    /// Parser of the skill script language. Text is first cut into tokens (Tokenize, which can also
    /// store them in an octets stream, the form BuffBinary.bytes ships in), then the tokens are
    /// parsed into the statement and expression trees of core.script.
    ///
    /// Grammar (statements end with ';', blocks are { ... }):
    ///   var $a := expr;   static var $a := expr;   global var $a := expr;
    ///   function Name(var $a, var $b) { ... }
    ///   if (c) s [else s]   while (c) s   for (init; c; step) s   foreach (var $a in expr) s
    ///   repeat s until (c);   return [expr];   break;   continue;   expr;
    /// Expressions, lowest precedence first: lvalue = expr; c ? a : b; ||; &amp;&amp;;
    ///   == != &lt; &lt;= &gt; &gt;= in; + -; * / %; unary - ! &amp; @(list, item); postfix
    ///   a[i], a.name, f(...); primaries: numbers, "text", `id`, true, false, null, this, $var,
    ///   [a, b], { key = expr, ... }, Enum.Member, Name(args), Name (a function as a value),
    ///   lambdas &lt;$captured, ...&gt;(var $param, ...) { ... }.
    /// Function names are looked up among the registered function classes and the functions the
    /// scripts define (a call to a function defined later is resolved when it first runs); a name
    /// that is neither is an error.
    /// </summary>
    public class ScriptParser
    {
        /// <summary>
        /// Tokenize(string, COctetsStream) stores each token's type as one byte, so these numeric
        /// values are part of the stored format. ReadTokens throws on any byte outside
        /// EOF..Operator. EOF is 0, and both tokenizing paths end their lists with it.
        /// </summary>
        public enum ETokenType : byte
        {
            EOF = 0,
            Identifier,
            Variable,
            Number,
            String,
            /// <summary>
            /// Text written between backticks; ParsePrimary turns it into a StringExpr flagged as
            /// an id string, whereas a double-quoted String gives a plain StringExpr.
            /// </summary>
            IDString,
            /// <summary>
            /// Text holds one entry of the operators table.
            /// </summary>
            Operator,
        }

        public class Token
        {
            public ETokenType Type;
            /// <summary>
            /// For names and operators this is the exact source text; for strings it is the text
            /// without quotes and with escapes resolved. Number tokens read back by ReadTokens
            /// carry no Text.
            /// </summary>
            public string Text;
            /// <summary>
            /// Set only for Number tokens.
            /// </summary>
            public double Number;
            /// <summary>
            /// 1-based line and column of the token's first character, used in ScriptError
            /// messages. The column counts characters, so a tab counts as one.
            /// </summary>
            public int Line;
            public int Column;

            public override string ToString()
            {
                // Number tokens print their value rather than Text because tokens restored by
                // ReadTokens carry only the value. Invariant culture keeps the point as the
                // separator, so 2.5 prints as "2.5" on any locale.
                return Type == ETokenType.Number ? Number.ToString(CultureInfo.InvariantCulture) : Text;
            }
        }

        /// <summary>
        /// Operators, longest first so that "&lt;=" is cut before "&lt;".
        /// </summary>
        static readonly string[] operators =
        {
            ":=", "==", "!=", "<=", ">=", "&&", "||",
            "=", "<", ">", "!", "+", "-", "*", "/", "%", "?", ":", "(", ")", "{", "}", "[", "]", ",", ";", ".", "&", "@",
        };

        /// <summary>
        /// Built-in function classes keyed by exact, case-sensitive name. GetFunction creates a
        /// fresh instance of the type for each use.
        /// </summary>
        Dictionary<string, Type> functionTypes = new Dictionary<string, Type>();
        /// <summary>
        /// Registered enums keyed by short type name and matched without regard to case, so
        /// "EHeroType.X" and "eherotype.X" find the same enum. ParseIdentifier still checks member
        /// names with case-sensitive Enum.IsDefined.
        /// </summary>
        Dictionary<string, Type> enumTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Functions defined by scripts, keyed by name, then parameter count, then definition.
        /// Entries survive between Parse calls and are cleared only by Reset.
        /// </summary>
        Dictionary<string, Dictionary<int, IFunction>> scriptFunctions = new Dictionary<string, Dictionary<int, IFunction>>();

        /// <summary>
        /// Hands out VarExpr slots as scopes and frames open and close. It is replaced on Reset and
        /// after a failed parse; otherwise the same instance serves every Parse call.
        /// </summary>
        VariableAllocator allocator = new VariableAllocator();

        // parse state
        List<Token> tokens;
        /// <summary>
        /// Index of the next token in tokens. Next never moves it past the final EOF token, so Peek
        /// stays in range at the end of input.
        /// </summary>
        int pos;
        /// <summary>
        /// Source text split at '\n', used only to quote the offending line in errors. It is null
        /// when parsing from a stream, which leaves the quoted code empty.
        /// </summary>
        string[] sourceLines;
        /// <summary>
        /// Name shown in errors: "&lt;global&gt;", the function being defined, or "&lt;lambda&gt;".
        /// It is saved and restored around nested definitions.
        /// </summary>
        string currentFunction;
        /// <summary>
        /// Table literals currently being parsed, innermost on top, so 'this' and lambdas bind to
        /// the nearest enclosing table literal.
        /// </summary>
        Stack<TableExpr> tables = new Stack<TableExpr>();
        /// <summary>
        /// Name tokens of calls to script functions that were not yet defined at the call site.
        /// ParseTokens checks them once the whole script has been read.
        /// </summary>
        List<Token> delayedCalls = new List<Token>();

        public ScriptParser()
        {
        }

        #region registry

        /// <summary>
        /// The first registration of a name wins; a second one is logged as a warning and ignored
        /// rather than replacing the first.
        /// </summary>
        public void RegisterFunction(string name, Type type)
        {
            if (functionTypes.ContainsKey(name))
            {
                CLogProcessor.Instance().LOG_WRN("Script function {0} registered twice ({1}, {2})", name, functionTypes[name], type);
                return;
            }
            functionTypes[name] = type;
        }

        /// <summary>
        /// Keyed by the type's short Name, so two enums with the same name in different namespaces
        /// collide, and the first one registered is kept without a warning.
        /// </summary>
        public void RegisterEnum(Type type)
        {
            if (!enumTypes.ContainsKey(type.Name))
            {
                enumTypes[type.Name] = type;
            }
        }

        /// <summary>
        /// A function defined by a script, by name and number of parameters; if the name has a
        /// single definition it is returned for any count, since a function named as a value
        /// carries no argument count. A registered function class gives a new instance.
        /// </summary>
        public IFunction GetFunction(string name, int argc)
        {
            // Script definitions are searched first, so a script function hides a registered class
            // of the same name.
            Dictionary<int, IFunction> overloads;
            if (scriptFunctions.TryGetValue(name, out overloads))
            {
                IFunction result;
                if (overloads.TryGetValue(argc, out result))
                {
                    return result;
                }
                // With exactly one definition the count is ignored: if only f($a) exists,
                // GetFunction("f", 0) and GetFunction("f", 3) both return it. If f($a) and f($a,
                // $b) are both defined, a count of 3 gives null.
                if (overloads.Count == 1)
                {
                    // The loop just takes the single value out of the dictionary.
                    foreach (IFunction f in overloads.Values)
                    {
                        return f;
                    }
                }
                // A script name with no fitting overload gives null, without falling back to a
                // registered class.
                return null;
            }

            Type type;
            if (functionTypes.TryGetValue(name, out type))
            {
                // Creates a new instance for each call through the type's parameterless
                // constructor. The as-cast yields null if the type does not implement IFunction.
                return Activator.CreateInstance(type) as IFunction;
            }

            return null;
        }

        /// <summary>
        /// Forgets the functions and global variables earlier scripts defined.
        /// </summary>
        public void Reset()
        {
            // Registered function classes and enums are kept; only what scripts added is dropped.
            scriptFunctions.Clear();
            delayedCalls.Clear();
            tables.Clear();
            // A new allocator drops every variable slot handed out so far.
            allocator = new VariableAllocator();
        }

        /// <summary>
        /// Runs a script function with host values as its arguments and returns its value as T
        /// (numbers are converted, so a script's 1.0 comes back as int 1 or true).
        /// </summary>
        public T CallFunction<T>(IFunction function, Runtime rt, params object[] parameters)
        {
            // A null parameters array is treated as no arguments.
            IExpression[] args = new IExpression[parameters == null ? 0 : parameters.Length];
            for (int i = 0; i < args.Length; i++)
            {
                // Each host value is wrapped as an expression, so the function reads it the same
                // way it reads a script argument.
                args[i] = new ExpressionWrapper<object>(parameters[i]);
            }

            // Init reports whether the function accepts this argument count. A false result
            // becomes an exception naming the function's class.
            if (!function.Init(args))
            {
                throw new Exception(string.Format("Function {0} does not take {1} parameters", function.GetType().Name, args.Length));
            }
            function.Execute(rt);

            object value = function.Value;
            // A value that already is a T is returned unchanged; only other types go through
            // conversion.
            if (value is T)
            {
                return (T)value;
            }
            if (value == null)
            {
                // A null result gives default(T), for example 0 for int or null for a reference
                // type, rather than reaching Convert.
                return default(T);
            }
            // Convert.ChangeType works on IConvertible values. A script's 2.0 requested as int
            // gives 2, and 0.0 requested as bool gives false. It throws if no conversion exists.
            return (T)Convert.ChangeType(value, typeof(T));
        }

        #endregion

        #region tokenizer

        /// <summary>
        /// Cuts the script into tokens and appends them to os: per token its type byte, line and
        /// column (compact uint) and its text (string) or value (double); an EOF token ends the
        /// list.
        /// </summary>
        public void Tokenize(string script, COctetsStream os)
        {
            // The whole text is tokenized first, so a tokenizer error throws before anything is
            // written to os.
            List<Token> list = Tokenize(script);
            foreach (Token t in list)
            {
                // Each token is stored as a type byte, then line, then column, then a payload that
                // depends on the type. ReadTokens reads the fields in this same order.
                os.Marshal((byte)t.Type);
                os.PushBackCompactUint32((uint)t.Line);
                os.PushBackCompactUint32((uint)t.Column);
                switch (t.Type)
                {
                    // EOF has no payload.
                    case ETokenType.EOF:
                        break;
                    case ETokenType.Number:
                        // Numbers are stored as their double value only; the source text is not
                        // written.
                        os.Marshal(t.Number);
                        break;
                    default:
                        os.Marshal(t.Text);
                        break;
                }
            }
        }

        /// <summary>
        /// Reads tokens written by Tokenize(string, COctetsStream) until the first EOF token or the
        /// end of the stream. If the stream ends first, an EOF with line and column 0 is appended
        /// so the parser still finds an end marker; Error raises that column to 1.
        /// </summary>
        List<Token> ReadTokens(COctetsStream os)
        {
            List<Token> list = new List<Token>();
            while (!os.eos())
            {
                Token t = new Token();
                byte type = 0;
                uint line = 0, column = 0;
                os.UnMarshal(ref type);
                os.PopFrontCompactUint32(ref line);
                os.PopFrontCompactUint32(ref column);
                t.Type = (ETokenType)type;
                t.Line = (int)line;
                t.Column = (int)column;
                switch (t.Type)
                {
                    // Returns at the first EOF, leaving any later bytes in the stream unread.
                    case ETokenType.EOF:
                        list.Add(t);
                        return list;
                    case ETokenType.Number:
                        os.UnMarshal(ref t.Number);
                        break;
                    case ETokenType.Identifier:
                    case ETokenType.Variable:
                    case ETokenType.String:
                    case ETokenType.IDString:
                    case ETokenType.Operator:
                        os.UnMarshal(ref t.Text);
                        break;
                    default:
                        // An unknown type byte stops reading. The error names "<tokens>" as the
                        // function and quotes no source line, because none is available.
                        throw new ScriptError(t.Line, t.Column, "<tokens>", string.Empty, "Bad token type " + type);
                }
                list.Add(t);
            }

            Token eof = new Token();
            eof.Type = ETokenType.EOF;
            eof.Text = string.Empty;
            list.Add(eof);
            return list;
        }

        /// <summary>
        /// Single pass over the text with i as the cursor. line and lineStart follow the current
        /// line so that each token records its line and a column of i - lineStart + 1.
        /// </summary>
        List<Token> Tokenize(string script)
        {
            List<Token> list = new List<Token>();
            int i = 0, line = 1, lineStart = 0;
            int n = script.Length;

            while (i < n)
            {
                char c = script[i];

                // Only '\n' ends a line; a '\r' before it is skipped as whitespace, so CRLF and LF
                // texts give the same positions.
                if (c == '\n')
                {
                    line++;
                    i++;
                    lineStart = i;
                    continue;
                }
                // U+FEFF is the byte order mark, which char.IsWhiteSpace does not count as
                // whitespace, so it is skipped explicitly.
                if (char.IsWhiteSpace(c) || c == '\uFEFF')
                {
                    i++;
                    continue;
                }
                // comments
                if (c == '/' && i + 1 < n && script[i + 1] == '/')
                {
                    // Stops on the '\n' without consuming it, so the next iteration counts the
                    // line.
                    while (i < n && script[i] != '\n')
                        i++;
                    continue;
                }
                if (c == '/' && i + 1 < n && script[i + 1] == '*')
                {
                    // The start position is kept for the error, because the cursor will have
                    // reached the end of the text by the time an unterminated comment is detected.
                    int startLine = line, startCol = i - lineStart + 1;
                    i += 2;
                    while (i < n && !(script[i] == '*' && i + 1 < n && script[i + 1] == '/'))
                    {
                        // Newlines inside the comment still advance the line count, so later
                        // tokens keep correct positions.
                        if (script[i] == '\n')
                        {
                            line++;
                            lineStart = i + 1;
                        }
                        i++;
                    }
                    if (i >= n)
                        throw Error(startLine, startCol, "Unterminated comment");
                    i += 2;
                    continue;
                }

                Token t = new Token();
                t.Line = line;
                t.Column = i - lineStart + 1;

                // Identifiers and variables share one scan: a leading letter, '_' or '$', then
                // letters, digits or '_'. Keywords such as if or var stay Identifier tokens, and
                // the parser tells them apart by their text.
                if (char.IsLetter(c) || c == '_' || c == '$')
                {
                    int start = i;
                    i++;
                    while (i < n && (char.IsLetterOrDigit(script[i]) || script[i] == '_'))
                        i++;
                    t.Text = script.Substring(start, i - start);
                    if (c == '$')
                    {
                        // A lone "$" is rejected. A Variable token's text keeps its '$', for
                        // example "$hp".
                        if (t.Text.Length == 1)
                            throw Error(t.Line, t.Column, "Variable name expected after '$'");
                        t.Type = ETokenType.Variable;
                    }
                    else
                    {
                        t.Type = ETokenType.Identifier;
                    }
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(script[i + 1])))
                {
                    // A number is a run of digits with an optional fraction, and a leading '.' is
                    // allowed when a digit follows. "12" gives 12 and ".5" gives 0.5. "3.x" gives
                    // 3, then the operator '.', then x, because the fraction needs a digit after
                    // the point. There is no sign or exponent; ParseUnary handles minus.
                    int start = i;
                    while (i < n && char.IsDigit(script[i]))
                        i++;
                    if (i < n && script[i] == '.' && i + 1 < n && char.IsDigit(script[i + 1]))
                    {
                        i++;
                        while (i < n && char.IsDigit(script[i]))
                            i++;
                    }
                    t.Type = ETokenType.Number;
                    t.Text = script.Substring(start, i - start);
                    // Invariant culture makes '.' the decimal separator regardless of the
                    // machine's locale.
                    t.Number = double.Parse(t.Text, CultureInfo.InvariantCulture);
                }
                else if (c == '"' || c == '`')
                {
                    // Both quote kinds share this scanner. A string may not span lines, and the
                    // error points at the opening quote.
                    char quote = c;
                    StringBuilder sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= n || script[i] == '\n')
                            throw Error(t.Line, t.Column, "Unterminated string");
                        char ch = script[i];
                        if (ch == quote)
                        {
                            i++;
                            break;
                        }
                        // \n, \t and \r become control characters, and any other escaped character
                        // stands for itself, so \" gives a quote and \\ gives a backslash.
                        if (ch == '\\' && i + 1 < n)
                        {
                            i++;
                            switch (script[i])
                            {
                                case 'n': sb.Append('\n'); break;
                                case 't': sb.Append('\t'); break;
                                case 'r': sb.Append('\r'); break;
                                default: sb.Append(script[i]); break;
                            }
                            i++;
                            continue;
                        }
                        sb.Append(ch);
                        i++;
                    }
                    // Double quotes give String; backticks give IDString.
                    t.Type = quote == '"' ? ETokenType.String : ETokenType.IDString;
                    t.Text = sb.ToString();
                }
                else
                {
                    // The first table entry that matches wins, which is why longer operators come
                    // first: "<=" is tried and matched before "<".
                    string op = null;
                    foreach (string o in operators)
                    {
                        if (string.CompareOrdinal(script, i, o, 0, o.Length) == 0)
                        {
                            op = o;
                            break;
                        }
                    }
                    if (op == null)
                        throw Error(t.Line, t.Column, string.Format("Unexpected character '{0}'", c));
                    t.Type = ETokenType.Operator;
                    t.Text = op;
                    i += op.Length;
                }

                list.Add(t);
            }

            // The EOF token sits just past the last character, so an error about a missing '}' or
            // ';' points at the end of the script.
            Token eof = new Token();
            eof.Type = ETokenType.EOF;
            eof.Text = string.Empty;
            eof.Line = line;
            eof.Column = i - lineStart + 1;
            list.Add(eof);
            return list;
        }

        #endregion

        #region parse entry

        /// <summary>
        /// Errors from parsing text quote the offending source line.
        /// </summary>
        public IStatement Parse(string script)
        {
            sourceLines = script.Split('\n');
            return ParseTokens(Tokenize(script));
        }

        /// <summary>
        /// Parses a token list stored by Tokenize(string, COctetsStream). Errors carry positions
        /// but no source line.
        /// </summary>
        public IStatement Parse(COctetsStream os)
        {
            sourceLines = null;
            return ParseTokens(ReadTokens(os));
        }

        /// <summary>
        /// Per-script parse state is reset here, but script functions and the allocator carry over
        /// from earlier scripts until Reset.
        /// </summary>
        IStatement ParseTokens(List<Token> list)
        {
            tokens = list;
            pos = 0;
            currentFunction = "<global>";
            tables.Clear();
            delayedCalls.Clear();

            BlockStatement block = new BlockStatement();
            try
            {
                // This outer scope wraps all top-level statements of the script.
                allocator.EnterScope();
                while (Peek.Type != ETokenType.EOF)
                {
                    block.AddStatement(ParseStatement());
                }
                allocator.LeaveScope();
            }
            catch
            {
                // A failed parse leaves the allocator's frames half open.
                allocator = new VariableAllocator();
                throw;
            }

            // Calls of functions not yet defined where they were called must be defined by now.
            foreach (Token t in delayedCalls)
            {
                // This check runs after the whole script has been parsed, so a function may be
                // called above its definition, as long as it is defined somewhere in this script
                // or an earlier one.
                if (!scriptFunctions.ContainsKey(t.Text))
                    throw Error(t, "Unknown function " + t.Text);
            }
            delayedCalls.Clear();

            return block;
        }

        #endregion

        #region helpers

        /// <summary>
        /// Returns the current token without consuming it. This is in range because every token
        /// list ends with EOF and pos never passes it.
        /// </summary>
        Token Peek
        {
            get { return tokens[pos]; }
        }

        Token PeekAt(int offset)
        {
            int i = pos + offset;
            // Looking past the end yields the last token, the EOF, instead of throwing.
            return i < tokens.Count ? tokens[i] : tokens[tokens.Count - 1];
        }

        /// <summary>
        /// Consumes the current token except at EOF, so repeated calls at the end of input keep
        /// returning EOF. Loops must test for EOF themselves, as ParseBlock does.
        /// </summary>
        Token Next()
        {
            Token t = tokens[pos];
            if (t.Type != ETokenType.EOF)
                pos++;
            return t;
        }

        bool IsOp(Token t, string op)
        {
            return t.Type == ETokenType.Operator && t.Text == op;
        }

        /// <summary>
        /// Keywords are plain Identifier tokens, compared here by exact, case-sensitive text.
        /// </summary>
        bool IsKeyword(Token t, string word)
        {
            return t.Type == ETokenType.Identifier && t.Text == word;
        }

        /// <summary>
        /// Consumes the operator only if it comes next. The returned bool lets callers parse
        /// optional parts and comma-separated lists.
        /// </summary>
        bool Accept(string op)
        {
            if (IsOp(Peek, op))
            {
                pos++;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the consumed operator token, or throws with what was found instead, such as "';'
        /// expected but 'end of script' found".
        /// </summary>
        Token Expect(string op)
        {
            if (!IsOp(Peek, op))
                throw Error(Peek, string.Format("'{0}' expected but '{1}' found", op, Describe(Peek)));
            return Next();
        }

        void ExpectKeyword(string word)
        {
            if (!IsKeyword(Peek, word))
                throw Error(Peek, string.Format("'{0}' expected but '{1}' found", word, Describe(Peek)));
            Next();
        }

        Token ExpectVariable()
        {
            if (Peek.Type != ETokenType.Variable)
                throw Error(Peek, string.Format("Variable expected but '{0}' found", Describe(Peek)));
            return Next();
        }

        /// <summary>
        /// EOF tokens may have null or empty text, so they are described in words.
        /// </summary>
        static string Describe(Token t)
        {
            return t.Type == ETokenType.EOF ? "end of script" : t.ToString();
        }

        ScriptError Error(Token t, string message)
        {
            return Error(t.Line, t.Column, message);
        }

        ScriptError Error(int line, int column, string message)
        {
            string code = string.Empty;
            // A source line is quoted only if the line number falls within the split text. Stream
            // parses and out-of-range positions give an empty code string.
            if (sourceLines != null && line >= 1 && line <= sourceLines.Length)
                code = sourceLines[line - 1].TrimEnd('\r');
            // The column is raised to at least 1, which covers the column 0 of an EOF token
            // synthesized by ReadTokens.
            return new ScriptError(line, Math.Max(column, 1), currentFunction ?? "<global>", code, message);
        }

        #endregion

        #region statements

        /// <summary>
        /// Dispatches on the first token: '{', ';' and statement keywords have their own forms.
        /// Anything else is parsed as an expression followed by ';', and the expression itself
        /// serves as the statement.
        /// </summary>
        IStatement ParseStatement()
        {
            Token t = Peek;

            if (IsOp(t, "{"))
            {
                return ParseBlock();
            }
            if (IsOp(t, ";"))
            {
                Next();
                return NullStatement.Instance;
            }

            if (t.Type == ETokenType.Identifier)
            {
                switch (t.Text)
                {
                    case "var":
                        Next();
                        return ParseVarDeclaration(Runtime.EVarScope.Local);
                    case "static":
                        Next();
                        // After static or global, the word var is optional, so "static $n := 0;"
                        // and "static var $n := 0;" parse the same way.
                        if (IsKeyword(Peek, "var")) Next();
                        return ParseVarDeclaration(Runtime.EVarScope.Static);
                    case "global":
                        Next();
                        if (IsKeyword(Peek, "var")) Next();
                        return ParseVarDeclaration(Runtime.EVarScope.Global);
                    case "function":
                        Next();
                        // A definition produces no statement: it is stored in scriptFunctions and
                        // null is returned.
                        ParseFunctionDefinition();
                        return null;
                    case "if":
                        return ParseIf();
                    case "while":
                        {
                            Next();
                            Expect("(");
                            IExpression cond = ParseExpression();
                            Expect(")");
                            // The condition is parsed before the body's scope opens, so it sees
                            // only variables declared outside the loop.
                            return new WhileStatement(cond, ParseScopedStatement());
                        }
                    case "for":
                        return ParseFor();
                    case "foreach":
                        return ParseForeach();
                    case "repeat":
                        {
                            Next();
                            // The body gets its own scope, so until's condition is parsed after
                            // that scope closes and cannot see variables declared in the body.
                            IStatement body = ParseScopedStatement();
                            ExpectKeyword("until");
                            Expect("(");
                            IExpression cond = ParseExpression();
                            Expect(")");
                            Expect(";");
                            return new RepeatStatement(body, cond);
                        }
                    case "return":
                        {
                            Next();
                            IExpression value = null;
                            // Both "return;" and "return expr;" are accepted; a missing value
                            // stays null.
                            if (!IsOp(Peek, ";"))
                                value = ParseExpression();
                            Expect(";");
                            return new ReturnStatement(value);
                        }
                    case "break":
                        Next();
                        Expect(";");
                        return new BreakStatement();
                    case "continue":
                        Next();
                        Expect(";");
                        return new ContinueStatement();
                }
            }

            IExpression expr = ParseExpression();
            Expect(";");
            return expr;
        }

        BlockStatement ParseBlock()
        {
            // The scope opens after '{' and closes before '}' is consumed, so variables declared
            // inside are not visible after the block.
            Expect("{");
            BlockStatement block = new BlockStatement();
            allocator.EnterScope();
            while (!IsOp(Peek, "}"))
            {
                // Needed because Next does not advance past EOF; without this check, a missing '}'
                // would loop forever.
                if (Peek.Type == ETokenType.EOF)
                    throw Error(Peek, "'}' expected but end of script found");
                block.AddStatement(ParseStatement());
            }
            allocator.LeaveScope();
            Next();
            return block;
        }

        /// <summary>
        /// The body of if/while/for: variables declared in it live only there.
        /// </summary>
        IStatement ParseScopedStatement()
        {
            // A body that is not a block, such as the x in "if (c) var $x := 1;", also gets a
            // scope of its own.
            allocator.EnterScope();
            IStatement stmt = ParseStatement();
            allocator.LeaveScope();
            // A function definition used as a body returns null, which is replaced by an empty
            // statement.
            return stmt ?? NullStatement.Instance;
        }

        IStatement ParseVarDeclaration(Runtime.EVarScope scope)
        {
            Token name = ExpectVariable();
            IExpression value = NullExpr.Instance;
            // Both ":=" and "=" introduce the initial value; without either, the variable starts
            // as null.
            if (Accept(":=") || Accept("="))
            {
                value = ParseExpression();
            }
            Expect(";");

            // The slot is allocated after the initializer is parsed. In "var $a := $a + 1;", the
            // right-hand $a is an earlier variable of that name, or an error if none exists.
            VarExpr variable = allocator.AllocateVariable(name.Text, scope);
            return new VarStatement(variable, value);
        }

        IStatement ParseIf()
        {
            Next();
            Expect("(");
            IExpression cond = ParseExpression();
            Expect(")");
            IStatement thenStmt = ParseScopedStatement();
            IStatement elseStmt = null;
            // else is checked right after the inner statement is parsed. In "if (a) if (b) x; else
            // y;", the else therefore belongs to the inner if.
            if (IsKeyword(Peek, "else"))
            {
                Next();
                elseStmt = ParseScopedStatement();
            }
            return new IfStatement(cond, thenStmt, elseStmt);
        }

        IStatement ParseFor()
        {
            Next();
            Expect("(");
            // One scope covers init, condition, step and body, so a variable declared in init is
            // visible in all of them but not after the loop.
            allocator.EnterScope();

            IStatement init = null;
            if (IsKeyword(Peek, "var"))
            {
                Next();
                // A var init is a full declaration and consumes its own ';'. Any other init relies
                // on the ';' expected below.
                init = ParseVarDeclaration(Runtime.EVarScope.Local);
            }
            else
            {
                if (!IsOp(Peek, ";"))
                    init = ParseExpression();
                Expect(";");
            }

            // An empty condition, as in for (;;), becomes the constant true.
            IExpression cond = new ConstBoolExpr(true);
            if (!IsOp(Peek, ";"))
                cond = ParseExpression();
            Expect(";");

            IStatement step = null;
            if (!IsOp(Peek, ")"))
                step = ParseExpression();
            Expect(")");

            IStatement body = ParseScopedStatement();
            allocator.LeaveScope();
            return new ForStatement(init, cond, step, body);
        }

        IStatement ParseForeach()
        {
            Next();
            Expect("(");
            ExpectKeyword("var");
            Token name = ExpectVariable();
            ExpectKeyword("in");
            // The collection is parsed before the loop variable exists, so it cannot refer to that
            // variable. The scope opened here holds only the loop variable, and the body gets
            // another scope inside it.
            IExpression collection = ParseExpression();
            Expect(")");

            allocator.EnterScope();
            VarExpr variable = allocator.AllocateVariable(name.Text, Runtime.EVarScope.Local);
            IStatement body = ParseScopedStatement();
            allocator.LeaveScope();
            return new ForeachStatement(variable, collection, body);
        }

        void ParseFunctionDefinition()
        {
            if (Peek.Type != ETokenType.Identifier)
                throw Error(Peek, string.Format("Function name expected but '{0}' found", Describe(Peek)));
            Token name = Next();

            // Names of registered function classes are reserved and cannot be defined by a script.
            if (functionTypes.ContainsKey(name.Text))
                throw Error(name, "Function " + name.Text + " is a built-in function");

            string lastFunction = currentFunction;
            currentFunction = name.Text;

            // A new frame holds the parameters and the body's locals, separate from the enclosing
            // script's variables.
            allocator.EnterFunction();
            VarExpr[] paramNames = ParseParameterList();

            // The function is stored before its body is parsed, so a call to itself inside the
            // body finds the name in scriptFunctions and is not added to delayedCalls. The body is
            // attached afterwards.
            FunctionStatement function = new FunctionStatement(name.Text, paramNames, null);
            Dictionary<int, IFunction> overloads;
            if (!scriptFunctions.TryGetValue(name.Text, out overloads))
            {
                overloads = new Dictionary<int, IFunction>();
                scriptFunctions[name.Text] = overloads;
            }
            // A later definition with the same parameter count replaces the earlier one.
            overloads[paramNames.Length] = function;

            function.Statement = ParseBlock();
            allocator.LeaveFunction();

            // Restored so that errors after this definition name the enclosing context again.
            currentFunction = lastFunction;
        }

        /// <summary>
        /// Parameters become Local variables of the frame the caller has just entered. The list may
        /// be empty, as in f().
        /// </summary>
        VarExpr[] ParseParameterList()
        {
            List<VarExpr> result = new List<VarExpr>();
            Expect("(");
            if (!IsOp(Peek, ")"))
            {
                do
                {
                    // "var" before a parameter is optional
                    if (IsKeyword(Peek, "var"))
                        Next();
                    Token p = ExpectVariable();
                    result.Add(allocator.AllocateVariable(p.Text, Runtime.EVarScope.Local));
                }
                while (Accept(","));
            }
            Expect(")");
            return result.ToArray();
        }

        #endregion

        #region expressions

        IExpression ParseExpression()
        {
            return ParseAssignment();
        }

        /// <summary>
        /// Assignment is right-associative: "$a = $b = 1" parses as "$a = ($b = 1)" because the
        /// right side recurses into ParseAssignment. Both '=' and ':=' assign.
        /// </summary>
        IExpression ParseAssignment()
        {
            IExpression lhs = ParseTernary();
            if (IsOp(Peek, "=") || IsOp(Peek, ":="))
            {
                Token op = Next();
                // This check runs after the left side is parsed, so an error such as "1 = 2" is
                // reported at the '=' token.
                if (!(lhs is ILValueExpr))
                    throw Error(op, "Left side of '=' cannot be assigned");
                IExpression rhs = ParseAssignment();
                return new AssignExpr(lhs, rhs);
            }
            return lhs;
        }

        IExpression ParseTernary()
        {
            // Branches are parsed at the assignment level, so they may hold assignments or further
            // ternaries: "a ? b : c ? d : e" groups as "a ? b : (c ? d : e)".
            IExpression cond = ParseOr();
            if (Accept("?"))
            {
                IExpression thenExpr = ParseAssignment();
                Expect(":");
                IExpression elseExpr = ParseAssignment();
                return new TernaryExpr(cond, thenExpr, elseExpr);
            }
            return cond;
        }

        /// <summary>
        /// Left-associative: "a || b || c" builds OrExpr(OrExpr(a, b), c). '&amp;&amp;' binds
        /// tighter because its operands come from ParseAnd.
        /// </summary>
        IExpression ParseOr()
        {
            IExpression lhs = ParseAnd();
            while (Accept("||"))
            {
                lhs = new OrExpr(lhs, ParseAnd());
            }
            return lhs;
        }

        IExpression ParseAnd()
        {
            IExpression lhs = ParseComparison();
            while (Accept("&&"))
            {
                lhs = new AndExpr(lhs, ParseComparison());
            }
            return lhs;
        }

        /// <summary>
        /// All comparisons share one level and chain left to right, so "1 &lt; 2 &lt; 3" becomes
        /// "(1 &lt; 2) &lt; 3". 'in' is an Identifier token, matched by its text like the other
        /// keywords.
        /// </summary>
        IExpression ParseComparison()
        {
            IExpression lhs = ParseAdditive();
            while (true)
            {
                ECompareOperator op;
                Token t = Peek;
                if (IsOp(t, "==")) op = ECompareOperator.EQ;
                else if (IsOp(t, "!=")) op = ECompareOperator.NE;
                else if (IsOp(t, "<")) op = ECompareOperator.LT;
                else if (IsOp(t, "<=")) op = ECompareOperator.LTEQ;
                else if (IsOp(t, ">")) op = ECompareOperator.GT;
                else if (IsOp(t, ">=")) op = ECompareOperator.GTEQ;
                else if (IsKeyword(t, "in")) op = ECompareOperator.IN;
                else return lhs;

                Next();
                lhs = new CompareExpr(op, lhs, ParseAdditive());
            }
        }

        /// <summary>
        /// Left-associative: "10 - 4 - 3" becomes "(10 - 4) - 3", which is 3, not 9.
        /// </summary>
        IExpression ParseAdditive()
        {
            IExpression lhs = ParseMultiplicative();
            while (true)
            {
                if (Accept("+"))
                    lhs = new AddExpr(lhs, ParseMultiplicative());
                else if (Accept("-"))
                    lhs = new SubExpr(lhs, ParseMultiplicative());
                else
                    return lhs;
            }
        }

        /// <summary>
        /// Same left-to-right pattern one level tighter, so "2 + 3 * 4" groups as "2 + (3 * 4)".
        /// </summary>
        IExpression ParseMultiplicative()
        {
            IExpression lhs = ParseUnary();
            while (true)
            {
                if (Accept("*"))
                    lhs = new MulExpr(lhs, ParseUnary());
                else if (Accept("/"))
                    lhs = new DivExpr(lhs, ParseUnary());
                else if (Accept("%"))
                    lhs = new ModExpr(lhs, ParseUnary());
                else
                    return lhs;
            }
        }

        /// <summary>
        /// Prefix operators bind looser than postfix ones: "-$a[1]" negates $a[1], and "&amp;f(x)"
        /// applies '&amp;' to the result of the call.
        /// </summary>
        IExpression ParseUnary()
        {
            if (Accept("-"))
            {
                IExpression operand = ParseUnary();
                // A negated number literal is folded into a constant: "-5" yields
                // ConstArithExpr(-5), and "--5" folds twice back to 5.
                if (operand is ConstArithExpr)
                    return new ConstArithExpr(-(double)operand.Value);
                return new NegativeExpr(operand);
            }
            if (Accept("!"))
            {
                return new NotExpr(ParseUnary());
            }
            if (Accept("&"))
            {
                return new AddressExpr(ParseUnary());
            }
            // @(list, item) builds an AppendExpr, and postfix operators may follow it, as in
            // "@($a, 1)[0]".
            if (Accept("@"))
            {
                Expect("(");
                IExpression array = ParseExpression();
                Expect(",");
                IExpression item = ParseExpression();
                Expect(")");
                return ParsePostfix(new AppendExpr(array, item));
            }
            return ParsePostfix(ParsePrimary());
        }

        /// <summary>
        /// Applies indexing, member access and calls from left to right, so "$t.list[2](1)" reads
        /// list, indexes it, then calls the result.
        /// </summary>
        IExpression ParsePostfix(IExpression expr)
        {
            while (true)
            {
                if (Accept("["))
                {
                    IExpression index = ParseExpression();
                    Expect("]");
                    // Only a literal string index selects table access: $t["hp"] equals $t.hp,
                    // whereas $t[$k] builds an ArrayVarExpr even when $k holds a string.
                    if (index is StringExpr)
                        expr = new TableVarExpr(expr, index);
                    else
                        expr = new ArrayVarExpr(expr, index);
                }
                else if (IsOp(Peek, ".") && PeekAt(1).Type == ETokenType.Identifier)
                {
                    // A '.' not followed by a name is left in place and ends the postfix chain;
                    // only name tokens are accepted as members.
                    Next();
                    Token member = Next();
                    expr = new TableVarExpr(expr, new StringExpr(member.Text));
                }
                else if (IsOp(Peek, "("))
                {
                    // Calling what an expression yields: a function held in a variable or a table.
                    IExpression[] args = ParseArguments();
                    // The arguments are parsed before the functor is built, so "f(1)(2)" calls
                    // whatever f(1) returns.
                    Functor functor = new Functor(expr);
                    functor.Init(args);
                    expr = functor;
                }
                else
                {
                    return expr;
                }
            }
        }

        /// <summary>
        /// Comma-separated argument expressions between parentheses; "()" gives an empty array.
        /// </summary>
        IExpression[] ParseArguments()
        {
            List<IExpression> args = new List<IExpression>();
            Expect("(");
            if (!IsOp(Peek, ")"))
            {
                do
                {
                    args.Add(ParseExpression());
                }
                while (Accept(","));
            }
            Expect(")");
            return args.ToArray();
        }

        IExpression ParsePrimary()
        {
            Token t = Peek;

            switch (t.Type)
            {
                case ETokenType.Number:
                    Next();
                    return new ConstArithExpr(t.Number);

                case ETokenType.String:
                    Next();
                    return new StringExpr(t.Text);

                case ETokenType.IDString:
                    Next();
                    return new StringExpr(t.Text, true);

                case ETokenType.Variable:
                    {
                        Next();
                        // Variables are resolved while parsing, so a name FindVariable cannot
                        // resolve is an error here rather than at run time.
                        VarExpr v = allocator.FindVariable(t.Text);
                        if (v == null)
                            throw Error(t, "Undefined variable " + t.Text);
                        return v;
                    }

                case ETokenType.Identifier:
                    return ParseIdentifier();

                case ETokenType.Operator:
                    if (t.Text == "(")
                    {
                        Next();
                        IExpression inner = ParseExpression();
                        Expect(")");
                        return inner;
                    }
                    if (t.Text == "[")
                    {
                        Next();
                        // An array literal: "[]" is empty, otherwise it holds comma-separated
                        // expressions. A trailing comma before ']' is rejected as an unexpected
                        // token.
                        ArrayExpr array = new ArrayExpr();
                        if (!IsOp(Peek, "]"))
                        {
                            do
                            {
                                array.Add(ParseExpression());
                            }
                            while (Accept(","));
                        }
                        Expect("]");
                        return array;
                    }
                    if (t.Text == "{")
                    {
                        return ParseTable();
                    }
                    // A '<' where an operand is expected can only start a lambda, because
                    // comparisons consume '<' only after a left operand.
                    if (t.Text == "<")
                    {
                        return ParseLambda();
                    }
                    break;
            }

            // Any other token, including EOF or an operator such as ')', cannot start an operand.
            throw Error(t, string.Format("Unexpected '{0}'", Describe(t)));
        }

        /// <summary>
        /// An identifier in expression position is checked in this order: literal words,
        /// Enum.Member, registered function classes, then script functions.
        /// </summary>
        IExpression ParseIdentifier()
        {
            Token t = Next();

            switch (t.Text)
            {
                case "true":
                    return new ConstBoolExpr(true);
                case "false":
                    return new ConstBoolExpr(false);
                case "null":
                    return NullExpr.Instance;
                case "this":
                    // 'this' is valid only inside a table literal and refers to the innermost one
                    // being parsed.
                    if (tables.Count == 0)
                        throw Error(t, "'this' used outside a table");
                    return new ThisExpr(tables.Peek());
            }

            // Enum.Member
            Type enumType;
            // Only names registered with RegisterEnum count here. For any other name, "Name.x" is
            // parsed as a function value followed by a table access.
            if (IsOp(Peek, ".") && PeekAt(1).Type == ETokenType.Identifier && enumTypes.TryGetValue(t.Text, out enumType))
            {
                Next();
                Token member = Next();
                // The member name must match exactly in case, although the enum's own name need
                // not.
                if (!Enum.IsDefined(enumType, member.Text))
                    throw Error(member, string.Format("{0} has no member {1}", enumType.Name, member.Text));

                // GetEnum<T> is built for the enum through reflection and given the enum name and
                // member name as two string arguments.
                IFunction getEnum = Activator.CreateInstance(typeof(GetEnum<>).MakeGenericType(enumType)) as IFunction;
                getEnum.Init(new IExpression[] { new StringExpr(enumType.Name), new StringExpr(member.Text) });
                return getEnum;
            }

            bool isCall = IsOp(Peek, "(");
            // The arguments are parsed first so that their count is known when choosing a
            // registered function.
            IExpression[] args = isCall ? ParseArguments() : null;

            // A registered function class, unless a script defined a function of the same name
            if (!scriptFunctions.ContainsKey(t.Text) && functionTypes.ContainsKey(t.Text))
            {
                // Without a call, this asks for zero arguments, and GetFunction then returns a new
                // instance of the class.
                IFunction function = GetFunction(t.Text, args == null ? 0 : args.Length);
                if (!isCall)
                {
                    // A bare name yields the function as a value, without Init, since no arguments
                    // are known.
                    return new FunctorExpr(function);
                }
                // Init decides whether the argument count fits; a false result is a parse error at
                // the function name.
                if (!function.Init(args))
                    throw Error(t, string.Format("Function {0} does not take {1} parameters", t.Text, args.Length));
                return function;
            }

            // A script function: looked up when it first runs, so it may be defined later, or be
            // the function being defined (recursion).
            if (!scriptFunctions.ContainsKey(t.Text))
            {
                // Only names still unknown at this point are recorded; ParseTokens rejects any of
                // them that remain undefined after the whole script.
                delayedCalls.Add(t);
            }

            // The finder holds the name and this parser for the later lookup. As a bare value, it
            // serves a function whose parameter count is unknown here.
            DelayFunctionFinder finder = new DelayFunctionFinder(t.Text, this);
            if (!isCall)
            {
                return finder;
            }

            Functor functor = new Functor(finder);
            functor.Init(args);
            return functor;
        }

        /// <summary>
        /// A table literal "{ key = expr, ... }" takes names or quoted strings as keys, both stored
        /// as plain strings, so "{ hp = 1 }" and "{ "hp" = 1 }" use the same key. Only '='
        /// separates key and value, and "{}" is an empty table.
        /// </summary>
        IExpression ParseTable()
        {
            Expect("{");
            TableExpr table = new TableExpr();
            // The table is pushed before its values are parsed, so 'this' and lambdas inside them
            // refer to it; nested literals push their own tables.
            tables.Push(table);

            if (!IsOp(Peek, "}"))
            {
                do
                {
                    Token key = Next();
                    if (key.Type != ETokenType.Identifier && key.Type != ETokenType.String && key.Type != ETokenType.IDString)
                        throw Error(key, string.Format("Table key expected but '{0}' found", Describe(key)));
                    Expect("=");
                    table[new StringExpr(key.Text)] = ParseExpression();
                }
                while (Accept(","));
            }
            Expect("}");

            // On a parse error the table is never popped; ParseTokens clears the stack before the
            // next script.
            tables.Pop();
            return table;
        }

        /// <summary>
        /// &lt;$a, $b&gt;(var $x) { ... }: $a and $b are copied from the defining scope when the
        /// lambda expression runs, $x is bound when it is called.
        /// </summary>
        IExpression ParseLambda()
        {
            Expect("<");

            List<Token> captured = new List<Token>();
            // The capture list may be empty: "<>(var $x) { ... }" captures nothing.
            if (!IsOp(Peek, ">"))
            {
                do
                {
                    captured.Add(ExpectVariable());
                }
                while (Accept(","));
            }
            Expect(">");

            string lastFunction = currentFunction;
            currentFunction = "<lambda>";

            // Like a named function, the lambda gets its own frame, which holds the captured
            // copies, the parameters and the body's locals.
            allocator.EnterFunction();

            // The captured values are read one frame further out than the lambda's own frame.
            List<VarStatement> capturedVars = new List<VarStatement>();
            List<KeyValuePair<Token, VarExpr>> outer = new List<KeyValuePair<Token, VarExpr>>();
            // All lookups finish before the first inner copy is allocated, so every captured name
            // resolves to the outer variable rather than to a copy already made for an earlier
            // entry with the same name.
            foreach (Token c in captured)
            {
                VarExpr v = allocator.FindVariable(c.Text);
                if (v == null)
                    throw Error(c, "Undefined variable " + c.Text);
                outer.Add(new KeyValuePair<Token, VarExpr>(c, v));
            }
            foreach (KeyValuePair<Token, VarExpr> kv in outer)
            {
                VarExpr inner = allocator.AllocateVariable(kv.Key.Text, Runtime.EVarScope.Local);
                // Each copy is a VarStatement initialized from the outer VarExpr; "<$hp>" gives an
                // inner $hp set from the outer $hp.
                capturedVars.Add(new VarStatement(inner, kv.Value));
            }

            // Parameters are allocated after the captured copies, in the same frame.
            VarExpr[] paramNames = ParseParameterList();
            BlockStatement body = ParseBlock();

            allocator.LeaveFunction();
            currentFunction = lastFunction;

            // The lambda is tied to the innermost enclosing table literal, or to null when it is
            // defined outside any table literal.
            TableExpr table = tables.Count > 0 ? tables.Peek() : null;
            return new LambdaExpr(table, capturedVars.ToArray(), paramNames, body);
        }

        #endregion
    }
}
