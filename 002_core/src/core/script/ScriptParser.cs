/*
 * Turns script source text into a tree of IStatement and IExpression nodes. A hand-written
 * character lexer (getToken) feeds a recursive-descent parser that starts at createMain and
 * descends from statements through assignment, ternary, or, and, comparison, additive,
 * multiplicative and unary levels down to primary and postfix expressions. Tokens can instead be
 * read from, or recorded to, an IOctetsStream as one byte per token plus text for identifiers,
 * strings and numbers, so Tokenize can store a lexed script that Parse(stream) replays without the
 * source. Script functions and registered native IFunction factories are kept in dictionaries
 * keyed by name and argument count, and a VariableAllocator tracks variable scopes while parsing.
 * Static helpers expose a .NET object's methods and fields as a TableExpr, and CallFunction looks
 * a function up by name and runs it against a Runtime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Runtime = core.script.Runtime;
using core.script.expression;
using core.script.statement;
using core.script.function;
using System.Collections;

namespace core.script
{
    /// <summary>
    /// Lexer position, lookahead and scope state live in instance fields, so an instance handles
    /// one parse at a time.
    /// </summary>
    public class ScriptParser
    {
        /// <summary>
        /// Tokens are written to and read from streams as the byte value of their position in this
        /// enum, so inserting, removing or reordering members changes the stream format and makes
        /// previously tokenized scripts decode into different tokens.
        /// </summary>
        private enum Token
        {
            If, Else, While,
            Do, Repeat, Until,
            Break, Continue,
            Switch, Case,
            For, Foreach, Var,
            Const, Global, Null, Assign,
            Return, Function, And,
            Or, Not, In,
            True, False,
            LParen, RParen,
            LBrace, RBrace,
            LBracket, RBracket,
            LT, GT, EQ, LTEQ, GTEQ, NE,
            Plus, Minus, Star, Slash, Percent, BackSlash,
            Comma, Semi, Colon, ID,
            String, Number,
            Dollar, Dot, Question,
            Tilde, At, EoF, Error,
            Override
        };


        /// <summary>
        /// Lexer states for getToken: Start skips blanks and picks a state from the first
        /// character; ID, Number and String collect text; LT, GT, NE and Assign look one character
        /// ahead for '='; the comment states swallow text; Done ends the loop.
        /// </summary>
        private enum State
        {
            Start,
            ID, Number, String,
            LT, GT, NE, Assign,
            BeginComment, EndComment,
            BlockComment, LineComment, Done
        };

        /// <summary>
        /// currentToken is the lookahead the parser decides on; lastToken is the one before it,
        /// which createStatements and createIf read to tell whether the statement just parsed ended
        /// with '}' or ';'.
        /// </summary>
        private Token currentToken;
        private Token lastToken;
        /// <summary>
        /// Text of the current token: identifier, digits, or string contents without quotes; for
        /// operators it holds the characters read, such as "&lt;=", and match shows it in its error
        /// message.
        /// </summary>
        private string currentTokenString;
        /// <summary>
        /// Keyword spellings to tokens, shared by all instances and filled once by the static
        /// constructor; lookup uses the default case-sensitive comparer, so "If" stays an
        /// identifier.
        /// </summary>
        private static Dictionary<string, Token> tokenMap = new Dictionary<string, Token>();
        private static int indent = 0;
        /// <summary>
        /// Cache, shared by every parser in the process, from an already exposed object to the
        /// TableExpr built for it. Keys compare with Equals and GetHashCode, so distinct objects
        /// that are equal share one entry.
        /// </summary>
        private static Hashtable registeredObjects = new Hashtable();
        /// <summary>
        /// The lexer reads a whole identifier first and only then swaps it for a keyword token from
        /// this map. createVar and the '$' lookup expect an ID after '$', so a reserved word cannot
        /// name a variable either: "$if" is rejected.
        /// </summary>
        static ScriptParser()
        {
            tokenMap.Add("if", Token.If);
            tokenMap.Add("else", Token.Else);
            tokenMap.Add("while", Token.While);
            tokenMap.Add("do", Token.Do);
            tokenMap.Add("repeat", Token.Repeat);
            tokenMap.Add("until", Token.Until);
            tokenMap.Add("for", Token.For);
            tokenMap.Add("foreach", Token.Foreach);
            tokenMap.Add("break", Token.Break);
            tokenMap.Add("continue", Token.Continue);
            tokenMap.Add("switch", Token.Switch);
            tokenMap.Add("case", Token.Case);
            tokenMap.Add("var", Token.Var);
            tokenMap.Add("const", Token.Const);
            tokenMap.Add("global", Token.Global);
            tokenMap.Add("return", Token.Return);
            tokenMap.Add("function", Token.Function);
            tokenMap.Add("override", Token.Override);
            tokenMap.Add("null", Token.Null);

            tokenMap.Add("and", Token.And);
            tokenMap.Add("or", Token.Or);
            tokenMap.Add("not", Token.Not);
            tokenMap.Add("true", Token.True);
            tokenMap.Add("false", Token.False);
            tokenMap.Add("in", Token.In);
        }

        /// <summary>
        /// Native function factories keyed by name; each lookup calls the factory again.
        /// </summary>
        private Dictionary<string, Func<IFunction>> ctors = new Dictionary<string, Func<IFunction>>();
        /// <summary>
        /// Script-defined functions: name, then argument count, then a factory producing a fresh
        /// FunctionStatement. Overloads are told apart only by argument count.
        /// </summary>
        private Dictionary<string, Dictionary<int, Func<FunctionStatement>>> functions = new Dictionary<string, Dictionary<int, Func<FunctionStatement>>>();
        /// <summary>
        /// FunctionStatements handed out for a name and argument count, possibly while that
        /// function's body is still being parsed; resolveRecursive later attaches the finished body
        /// to each of them.
        /// </summary>
        private Dictionary<string, Dictionary<int, List<FunctionStatement>>> recursiveFunctions = new Dictionary<string, Dictionary<int, List<FunctionStatement>>>();
        /// <summary>
        /// Names of the functions being parsed, innermost on top, with "main" at the bottom for
        /// top-level code; its top is the function name given to each ScriptError.
        /// </summary>
        private Stack<string> functionStack = new Stack<string>();
        VariableAllocator va = new VariableAllocator();
        /// <summary>
        /// Table literals currently being parsed, innermost on top. A '$' with no name after it and
        /// lambdas created inside a table use the top entry, and an identifier followed by ':='
        /// becomes a string key only while this stack is non-empty.
        /// </summary>
        Stack<TableExpr> tableStack = new Stack<TableExpr>();
        /// <summary>
        /// Seeds functionStack so Peek has an entry when an error is raised in top-level code.
        /// </summary>
        public ScriptParser()
        {
            functionStack.Push("main");
        }

        /// <summary>
        /// Adds a native function under an explicit name. Returns false and keeps the existing
        /// factory if the name is taken; script functions live in a separate dictionary and are not
        /// checked here.
        /// </summary>
        public bool RegisterFunction(string name, Func<IFunction> ctor)
        {
            if (ctors.ContainsKey(name))
            {
                return false;
            }
            ctors.Add(name, ctor);
            return true;
        }

        /// <summary>
        /// Registers T under its simple type name, without namespace, so two types with the same
        /// Name in different namespaces collide and the second call returns false.
        /// </summary>
        public bool RegisterFunction<T>() where T : IFunction, new()
        {
            if (ctors.ContainsKey(typeof(T).Name))
            {
                return false;
            }
            ctors.Add(typeof(T).Name, () =>
            {
                T f = default(T) != null ? default(T) : new T();
                return f;
            });
            return true;
        }

        /// <summary>
        /// Registers a runtime Type keyed by type.Name; the instance is created through reflection
        /// each time the factory runs.
        /// </summary>
        public bool RegisterFunction(Type type)
        {
            if (ctors.ContainsKey(type.Name))
            {
                return false;
            }

            ctors.Add(type.Name, () =>
            {
                // Both failures surface when the factory is called, not at registration: with no
                // public parameterless constructor GetConstructor returns null and the Invoke call
                // throws NullReferenceException, and a type that does not implement IFunction
                // yields null from the 'as' cast.
                return type.GetConstructor(Type.EmptyTypes).Invoke(null) as IFunction;
            });
            return true;
        }

        /// <summary>
        /// Exposes obj as table entries: "this" holds the object, each method is reachable under
        /// its name (property accessors under the property name), and field entries follow, with
        /// non-scalar field values expanded into nested tables. Passing an existing table adds
        /// entries to it; passing null creates a new one.
        /// </summary>
        public static TableExpr RegisterObject(TableExpr table, object obj, Runtime.EVarScope scope)
        {
            if (table == null)
            {
                table = new TableExpr();
            }
            table[new StringExpr("this")] = new ExpressionWrapper(obj);
            // Instance and static members, public and non-public alike, are included.
            registerMethods(table, obj.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic));
            registerFields(table, obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic), obj);
            return table;
        }

        /// <summary>
        /// Each kept method becomes a FunctorExpr stored in a per-key dictionary indexed by
        /// parameter count, the key being shared by all methods of that name.
        /// </summary>
        static TableExpr registerMethods(TableExpr table, IEnumerable<MethodInfo> methods)
        {
            foreach (var m in methods)
            {
                // Methods with these names, and event add_/remove_ accessors, are dropped whatever
                // their parameters.
                if (m.Name == "GetType" || m.Name == "Equals"
                    || m.Name == "Clone" || m.Name == "Dispose"
                    || m.Name == "GetEnumerator" || m.Name == "CopyTo"
                    || m.Name.StartsWith("add_", StringComparison.Ordinal) || m.Name.StartsWith("remove_", StringComparison.Ordinal))
                {
                    continue;
                }

                ParameterInfo[] pi = m.GetParameters();
                Type[] types = new Type[pi.Length];

                for (int i = 0; i < pi.Length; ++i)
                {
                    types[i] = pi[i].ParameterType;
                }

                var key = new StringExpr(m.Name);

                // Accessor prefixes are cut so getter and setter land under the property name and
                // are separated by parameter count: for a property Count, get_Count goes in slot 0
                // and set_Count in slot 1. An indexer's get_Item and set_Item end up under "Item"
                // in slots 1 and 2.
                if (m.Name.StartsWith("get_", StringComparison.Ordinal) || m.Name.StartsWith("set_", StringComparison.Ordinal))
                {
                    key = new StringExpr(m.Name.Substring(4));
                }

                Dictionary<int, IExpression> table2;

                if (table.ContainsKey(key))
                {
                    // The existing entry is expected to be the per-count dictionary created for an
                    // earlier method with the same key.
                    table2 = table[key] as Dictionary<int, IExpression>;
                }
                else
                {
                    table2 = new Dictionary<int, IExpression>();
                    table[key] = table2;
                }

                // Overloads with equal parameter counts share a slot, so the one GetMethods
                // returns last wins. The receiver is passed as an expression reading "this" from
                // the table rather than as the object itself.
                table2[pi.Length] = new FunctorExpr(new MethodWrapper(table, new TableVarExpr(new ThisExpr(table), new StringExpr("this")), m, types));
            }
            return table;
        }

        /// <summary>
        /// Adds one entry per field of obj. The value is read here only to choose the kind of
        /// entry: scalars and strings get a FieldWrapper bound to the field and object, other
        /// non-null values become nested tables, and null values become NullExpr.
        /// </summary>
        static TableExpr registerFields(TableExpr table, IEnumerable<FieldInfo> fields, object obj)
        {
            ++indent;
            foreach (var f in fields)
            {
                object value = f.GetValue(obj);
                // Only these boxed types count as scalar; char, enums and other structs fall
                // through to the object path and are expanded as tables. A null string field takes
                // the null branch below, since 'is' is false for null.
                if (value is sbyte || value is byte
                    || value is short || value is ushort
                    || value is int || value is uint
                    || value is long || value is ulong
                    || value is float || value is double || value is decimal
                    || value is string || value is bool)
                {
                    table[new StringExpr(f.Name)] = new FieldWrapper(f, obj);
                }
                else if(f.FieldType != typeof(IntPtr))
                {
                    if (value != null)
                    {
                        TableExpr t = new TableExpr();
                        // The lookup and the insert run under one lock, so only one table is
                        // recorded per object even with concurrent callers; the nested
                        // registration itself runs outside the lock.
                        lock (registeredObjects.SyncRoot)
                        {
                            if (registeredObjects.ContainsKey(value))
                            {
                                // A repeated object reuses its cached table, stored wrapped in an
                                // ExpressionWrapper rather than directly.
                                table[new StringExpr(f.Name)] = new ExpressionWrapper(registeredObjects[value] as TableExpr);
                                continue;
                            }
                            // The empty table is cached before it is filled, so a cycle back to
                            // this object finds it instead of recursing without end. If a.Child is
                            // b and b.Parent is a, registering a caches and expands b, expands a
                            // again for Parent, and that copy's Child reuses b's table.
                            registeredObjects.Add(value, t);
                        }
                        RegisterObject(t, value, Runtime.EVarScope.Local);
                        table[new StringExpr(f.Name)] = t;
                    }
                    else
                    {
                        table[new StringExpr(f.Name)] = NullExpr.Instance;
                    }
                }
            }
            --indent;
            return table;
        }

        /// <summary>
        /// Records a script function's factory for a name and argument count. Raises a ScriptError
        /// when a native function of that name is registered and override was not written, or when
        /// a script function with the same argument count already exists, whether or not override
        /// was given.
        /// </summary>
        private bool addFunction(string name, int argCount, Func<FunctionStatement> func, bool overrided)
        {
            if (ctors.ContainsKey(name) && !overrided)
            {
                throw new ScriptError(line, column, functionStack.Peek(), currentLine,
                    string.Format("Function {0} already exists, missing override keyword?", name));
            }
            else if (functions.ContainsKey(name))
            {
                if (functions[name].ContainsKey(argCount))
                {
                    throw new ScriptError(line, column, functionStack.Peek(), currentLine,
                        string.Format("Function {0} with {1} arguments already exists", name, argCount));
                }
            }
            else
            {
                functions[name] = new Dictionary<int, Func<FunctionStatement>>();
            }
            functions[name][argCount] = func;
            return true;
        }

        /// <summary>
        /// Replaces the factory of an overload that addFunction already recorded; createFunction
        /// calls it once the body is parsed. An unknown name or argument count raises a
        /// ScriptError.
        /// </summary>
        private void setFunction(string name, int argCount, Func<FunctionStatement> func)
        {
            if (functions.ContainsKey(name))
            {
                if (!functions[name].ContainsKey(argCount))
                {
                    throw new ScriptError(line, column, functionStack.Peek(), currentLine,
                        string.Format("Function {0} with {1} arguments already exists", name, argCount));
                }
                functions[name][argCount] = func;
            }
            else
            {
                throw new ScriptError(line, column, functionStack.Peek(), currentLine,
                    string.Format("Function {0} with {1} arguments already exists", name, argCount));
            }
        }

        /// <summary>
        /// Returns a new FunctionStatement for the exact argument count. When no overload matches
        /// but the name has exactly one, that one is returned for any count: with only function
        /// f(var $a) defined, f(1, 2) resolves to it. Otherwise, and for unknown names, null.
        /// </summary>
        private IFunction getFunction(string name, int argCount)
        {
            Func<FunctionStatement> f;
            if (functions.TryGetValue(name, out var overloads))
            {
                if (overloads.TryGetValue(argCount, out f))
                {
                    return f();
                }
                else if (overloads.Count == 1)
                {
                    return overloads.First().Value();
                }
            }
            return null;
        }

        /// <summary>
        /// Clears the variable allocator, the recursive-call records and the source position.
        /// Native registrations and script functions are kept, so a later parse can call functions
        /// an earlier one defined, and redefining one with the same argument count raises a
        /// ScriptError.
        /// </summary>
        public void Reset()
        {
            va.Reset();
            recursiveFunctions.Clear();
            line = 0;
            column = 0;
            currentLine = null;
            codeLines = null;
        }

        /// <summary>
        /// Parses source text; tokens come from the text, and if Stream is set, getToken also
        /// writes each lexed token to it.
        /// </summary>
        public IStatement Parse(string code)
        {
            // Splitting on CRLF and LF strips the line endings; getNextChar then supplies a single
            // '\n' after each line.
            codeLines = code.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
            line = 0;
            column = 0;
            currentLine = null;
            tokenized = false;
            var stmt = createMain();
            codeLines = null;
            return stmt;
        }

        /// <summary>
        /// Parses a token stream in the format Tokenize writes. Stream stays assigned after this
        /// call.
        /// </summary>
        public IStatement Parse(OBBENOR.IOctetsStream os)
        {
            Stream = os;
            tokenized = true;
            var stmt = createMain();
            return stmt;
        }

        /// <summary>
        /// Lexes the whole text into os without parsing: one byte per token, followed by the text
        /// for ID, String and Number tokens; keywords are already resolved, so they are stored as
        /// their own tokens. Returns true after writing EoF and false right after writing an Error
        /// token, leaving the rest unread. If Stream is also set, getToken writes each token there
        /// as well.
        /// </summary>
        public bool Tokenize(string code, OBBENOR.IOctetsStream os)
        {
            codeLines = code.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
            line = 0;
            column = 0;
            currentLine = null;
            tokenized = false;
            while (true)
            {
                var t = getToken();
                os.Marshal((byte)t);
                switch (t)
                {
                    case Token.ID:
                    case Token.String:
                    case Token.Number:
                        os.Marshal(currentTokenString);
                        break;
                    case Token.EoF:
                        return true;
                    case Token.Error:
                        return false;
                }
            }
        }

        /// <summary>
        /// Passes straight through to the allocator's GlobalSP in both directions.
        /// </summary>
        public int GlobalSP
        {
            get
            {
                return va.GlobalSP;
            }
            set
            {
                va.GlobalSP = value;
            }
        }

        /// <summary>
        /// line is the index of the next line to load, so after getNextLine it is one past
        /// currentLine's index; column is the index of the next character in currentLine.
        /// </summary>
        private int line = 0;
        private int column = 0;
        private string currentLine = null;
        private string[] codeLines = null;
        /// <summary>
        /// Loads the next source line and restarts column at 0; returns false once all lines have
        /// been consumed.
        /// </summary>
        private bool getNextLine()
        {
            if (line < codeLines.Length)
            {
                currentLine = codeLines[line++];
                column = 0;
                return true;
            }
            else
            {
                // eof
                return false;
            }
        }

        /// <summary>
        /// Returns the characters of currentLine, then one '\n' when column equals the line length
        /// (pushing column one past the end), then moves on to the next line, and gives '\0' at end
        /// of input. Because the last line also ends with this '\n', an identifier or number there
        /// is closed before '\0' appears.
        /// </summary>
        private char getNextChar()
        {
            if (currentLine != null)
            {
                if (column < currentLine.Length)
                {
                    return currentLine[column++];
                }
                else if (column == currentLine.Length)
                {
                    ++column;
                    return '\n';
                }
            }
            // currentLine is null before the first read, and a line is used up once column has
            // passed the synthetic newline; both cases load the next line.
            if (getNextLine())
            {
                return getNextChar();
            }

            return '\0';
        }

        /// <summary>
        /// Steps back one character so the next getNextChar returns it again; the lexer calls it
        /// after reading one character past the end of a token. If column drops below zero, line is
        /// decremented and column set to the length of codeLines[line].
        /// </summary>
        private void ungetNextChar()
        {
            --column;
            if (column < 0)
            {
                --line;
                currentLine = codeLines[line];
                column = currentLine.Length;
            }
        }

        /// <summary>
        /// When true, getToken reads tokens from Stream instead of lexing codeLines.
        /// </summary>
        bool tokenized = false;
        /// <summary>
        /// With tokenized set this is the token source; otherwise, while non-null, getToken writes
        /// each token it lexes here in the Tokenize format.
        /// </summary>
        public OBBENOR.IOctetsStream Stream { get; set; } = null;
        /// <summary>
        /// Advances to the next token, updating lastToken, currentToken and currentTokenString, and
        /// returns it. Text is lexed by a state machine over getNextChar: each character read is
        /// appended unless its step cleared save, and a character that ends a token without
        /// belonging to it is pushed back with ungetNextChar.
        /// </summary>
        private Token getToken()
        {
            lastToken = currentToken;

            currentToken = Token.Error;
            currentTokenString = "";

            // Replay path: one byte for the token, then text only for ID, String and Number,
            // mirroring what Tokenize writes. Returning here also skips the write at the end, so
            // replayed tokens are not written again.
            if (tokenized && Stream != null)
            {
                byte t = 0;
                Stream.UnMarshal(ref t);
                currentToken = (Token)Enum.ToObject(typeof(Token), t);
                switch (currentToken)
                {
                    case Token.ID:
                    case Token.String:
                    case Token.Number:
                        Stream.UnMarshal(ref currentTokenString);
                        break;
                }
                return currentToken;
            }
            State state = State.Start;

            bool save = true;
            // isPoint records whether the number being read already has its decimal point.
            bool isPoint = false;
            while (state != State.Done)
            {
                save = true;
                char c = getNextChar();
                // End of input ends any token in progress as EoF and drops its text, so an
                // unterminated string or block comment ends the token stream without an Error
                // token.
                if (c == '\0')
                {
                    save = false;
                    currentToken = Token.EoF;
                    break;
                }

                switch (state)
                {
                    case State.Start:
                        // Char.IsLetter accepts any Unicode letter, so identifiers may start with
                        // non-ASCII letters.
                        if (Char.IsLetter(c) || c == '_')
                        {
                            state = State.ID;
                        }
                        else if (Char.IsDigit(c))
                        {
                            state = State.Number;
                        }
                        else if (c == ' ' || c == '\t'
                            || c == '\r' || c == '\n')
                        {
                            // Blanks, tabs and line ends between tokens are skipped without being
                            // saved.
                            save = false;
                        }
                        else
                        {
                            // Single-character tokens finish at once; '<', '>', '!', ':' and '/'
                            // need one more character, and a quote starts a string.
                            state = State.Done;
                            switch (c)
                            {
                                // Full-width forms of parentheses, comma, semicolon, plus, star,
                                // question mark, exclamation mark and colon, and typographic
                                // quotes, lex to the same tokens as their ASCII forms.
                                case '(':
                                case '（':
                                    currentToken = Token.LParen;
                                    break;
                                case ')':
                                case '）':
                                    currentToken = Token.RParen;
                                    break;
                                case '{':
                                    currentToken = Token.LBrace;
                                    break;
                                case '}':
                                    currentToken = Token.RBrace;
                                    break;
                                case '[':
                                    currentToken = Token.LBracket;
                                    break;
                                case ']':
                                    currentToken = Token.RBracket;
                                    break;
                                // A lone '=' is the equality test; assignment is ':=', built by
                                // the Assign state.
                                case '=':
                                    currentToken = Token.EQ;
                                    break;
                                case ',':
                                case '，':
                                    currentToken = Token.Comma;
                                    break;
                                case ';':
                                case '；':
                                    currentToken = Token.Semi;
                                    break;
                                case '+':
                                case '＋':
                                    currentToken = Token.Plus;
                                    break;
                                case '-':
                                    currentToken = Token.Minus;
                                    break;
                                case '*':
                                case '＊':
                                    currentToken = Token.Star;
                                    break;
                                // '/' is not saved yet because it may open a comment; BeginComment
                                // decides.
                                case '/':
                                    state = State.BeginComment;
                                    save = false;
                                    break;
                                case '\\':
                                    currentToken = Token.BackSlash;
                                    break;
                                case '.':
                                    currentToken = Token.Dot;
                                    break;
                                case '?':
                                case '？':
                                    currentToken = Token.Question;
                                    break;
                                case '%':
                                    currentToken = Token.Percent;
                                    break;
                                case '~':
                                    currentToken = Token.Tilde;
                                    break;
                                case '$':
                                    currentToken = Token.Dollar;
                                    break;
                                case '@':
                                    currentToken = Token.At;
                                    break;
                                case '<':
                                    state = State.LT;
                                    break;
                                case '>':
                                    state = State.GT;
                                    break;
                                case '!':
                                case '！':
                                    state = State.NE;
                                    break;
                                // Any of the three quote characters opens a string and any of them
                                // closes it, so an opening typographic quote may be closed by an
                                // ASCII one.
                                case '"':
                                case '“':
                                case '”':
                                    state = State.String;
                                    save = false;
                                    break;
                                case ':':
                                case '：':
                                    state = State.Assign;
                                    break;
                                case '\0':
                                    save = false;
                                    currentToken = Token.EoF;
                                    break;
                                default:
                                    currentToken = Token.Error;
                                    break;
                            }
                        }
                        break;
                    // An identifier runs over letters, digits and '_'; the first other character
                    // is pushed back and not saved. Keywords are checked after the loop.
                    case State.ID:
                        if (!char.IsLetterOrDigit(c) && c != '_')
                        {
                            ungetNextChar();
                            save = false;
                            state = State.Done;
                            currentToken = Token.ID;
                        }
                        break;
                    case State.String:
                        // After a backslash the next character is saved translated: n, r and t
                        // become newline, carriage return and tab, and any other character, a
                        // quote or backslash included, is saved as written, so a backslash-quote
                        // puts a quote in the string without ending it; "\s" gives a plain s.
                        if (c == '\\')
                        {
                            c = getNextChar();
                            switch (c)
                            {
                                case 's':
                                    break;
                                case 'n':
                                    c = '\n';
                                    break;
                                case 'r':
                                    c = '\r';
                                    break;
                                case 't':
                                    c = '\t';
                                    break;
                                default:
                                    break;
                            }
                            break;
                        }
                        else if (c == '"' || c == '“' || c == '”')
                        {
                            save = false;
                            state = State.Done;
                            currentToken = Token.String;
                            break;
                        }

                        save = true;
                        break;
                    // Digits with at most one '.': the first point is taken, and a second point or
                    // any non-digit ends the number. For "3.5+" the '+' is pushed back and the
                    // text is "3.5".
                    case State.Number:
                        if (c == '.' && !isPoint)
                        {
                            isPoint = true;
                        }
                        else if (!char.IsDigit(c) ||
                            (isPoint && c == '.'))
                        {
                            
                            ungetNextChar();
                            // When the number ended right after its point, as in "2.x", the point
                            // is pushed back too so it is lexed again as a Dot token; the saved
                            // text keeps it, giving "2.".
                            if (currentTokenString[currentTokenString.Length - 1] == '.')
                            {
                                ungetNextChar();
                            }
                            isPoint = false;
                            save = false;
                            state = State.Done;
                            currentToken = Token.Number;
                        }
                        break;
                    // '<' and '>' become LTEQ or GTEQ when '=' follows; otherwise the extra
                    // character is pushed back and the single-character token stands.
                    case State.LT:
                        if (c == '=')
                        {

                            state = State.Done;
                            currentToken = Token.LTEQ;
                        }
                        else
                        {
                            ungetNextChar();
                            save = false;
                            state = State.Done;
                            currentToken = Token.LT;
                        }
                        break;
                    case State.GT:
                        if (c == '=')
                        {

                            state = State.Done;
                            currentToken = Token.GTEQ;
                        }
                        else
                        {
                            ungetNextChar();
                            save = false;
                            state = State.Done;
                            currentToken = Token.GT;
                        }
                        break;
                    // '!' is valid only as part of '!='; alone it yields an Error token. Negation
                    // is the keyword not.
                    case State.NE:
                        if (c == '=')
                        {

                            state = State.Done;
                            currentToken = Token.NE;
                        }
                        else
                        {
                            ungetNextChar();
                            save = false;
                            state = State.Done;
                            currentToken = Token.Error;
                        }
                        break;
                    // ':=' is assignment; a ':' followed by anything else is the Colon of a
                    // ternary.
                    case State.Assign:
                        if (c == '=')
                        {

                            state = State.Done;
                            currentToken = Token.Assign;
                        }
                        else
                        {
                            ungetNextChar();
                            save = false;
                            state = State.Done;
                            currentToken = Token.Colon;
                        }
                        break;
                    case State.BeginComment:
                        save = false;
                        if (c == '*')
                        {
                            state = State.BlockComment;
                        }
                        else if (c == '/')
                        {
                            state = State.LineComment;
                        }
                        else
                        {
                            ungetNextChar();
                            state = State.Done;
                            currentToken = Token.Slash;
                            currentTokenString = "/";
                        }
                        break;
                    case State.EndComment:
                        save = false;
                        if (c == '/')
                        {
                            // Returning to Start after a comment lets the same getToken call go on
                            // to the token that follows it.
                            state = State.Start;
                        }
                        else if (c != '*')
                        {
                            state = State.BlockComment;
                        }
                        break;
                    case State.BlockComment:
                        save = false;
                        if (c == '*')
                        {
                            state = State.EndComment;
                        }
                        break;
                    // A line comment runs to the synthetic '\n' at the end of the line.
                    case State.LineComment:
                        save = false;
                        if (c == '\r' || c == '\n')
                        {
                            state = State.Start;
                        }
                        break;
                }

                // save is set to true at the top of each pass, so a character is kept unless this
                // pass cleared it.
                if (save)
                {
                    this.currentTokenString += c;
                }
            }

            // Keywords are recognised only once the identifier is complete, so "iffy" stays an ID
            // while "if" becomes Token.If.
            if (currentToken == Token.ID)
            {
                if (tokenMap.ContainsKey(currentTokenString))
                {
                    currentToken = tokenMap[currentTokenString];
                }
            }

            // While Stream is set, lexed tokens are also recorded in the Tokenize format, so
            // parsing text can build a replayable token stream as a side effect.
            if (Stream != null)
            {
                Stream.Marshal((byte)currentToken);
                switch (currentToken)
                {
                    case Token.ID:
                    case Token.String:
                    case Token.Number:
                        Stream.Marshal(currentTokenString);
                        break;
                }
            }
            return currentToken;
        }

        /// <summary>
        /// Consumes the current token, which must equal expected, by reading the next one; on a
        /// mismatch raises a ScriptError showing the current token's text and the expected token's
        /// name.
        /// </summary>
        private void match(Token expected)
        {
            if (currentToken == expected)
            {
                getToken();
            }
            else throw new ScriptError(line, column, functionStack.Peek(), currentLine,
                string.Format("Unexpected token `{0}', expect `{1}'."
                , currentTokenString, expected.ToString()));
        }

        /// <summary>
        /// Shared by both Parse overloads: loads the first token, parses statements in a new scope
        /// until EoF, and simplifies the result.
        /// </summary>
        private IStatement createMain()
        {
            getToken();
            va.EnterScope();
            IStatement ret = createStatements();
            // createStatements also stops at '}', so an unmatched closing brace at top level ends
            // up here.
            if (currentToken != Token.EoF)
            {
                throw new ScriptError(line, column, functionStack.Peek(), currentLine,
                    string.Format("Unexpected end of file"));
            }
            // A one-statement program returns that statement itself and an empty program returns
            // NullStatement, instead of a block.
            if ((ret as BlockStatement).StatementCount == 1)
            {
                ret = (ret as BlockStatement)[0];
            }
            else if ((ret as BlockStatement).StatementCount == 0)
            {
                ret = NullStatement.Instance;
            }
            va.LeaveScope();
            return ret;
        }

        /// <summary>
        /// Dispatches on the first token of a statement. A '{' here is always a block, so a table
        /// literal can only appear inside an expression; tokens without a statement case fall to
        /// createExpr.
        /// </summary>
        private IStatement createStatement()
        {
            IStatement exp = null;
            switch (currentToken)
            {
                case Token.If:
                    exp = createIf();
                    break;
                case Token.While:
                    exp = createWhile();
                    break;
                case Token.Repeat:
                    exp = createRepeat();
                    break;
                case Token.For:
                    exp = createFor();
                    break;
                case Token.Foreach:
                    exp = createForeach();
                    break;
                case Token.Var:
                    exp = createVar();
                    break;
                case Token.Global:
                    exp = createGlobalVar();
                    break;
                case Token.Return:
                    exp = createReturn();
                    break;
                case Token.Function:
                    exp = createFunction();
                    break;
                case Token.LBrace:
                    exp = createBlockStatement();
                    break;
                case Token.Break:
                    exp = createBreak();
                    break;
                case Token.Continue:
                    exp = createContinue();
                    break;
                // Empty statement; the ';' is left for the semicolon check in createStatements.
                case Token.Semi:
                    exp = NullStatement.Instance;
                    break;
                default:
                    exp = createExpr(); break;
            }
            return exp;
        }

        private IStatement createBreak()
        {
            // Nothing here checks that break or continue sits inside a loop.
            match(Token.Break);
            return new BreakStatement();
        }

        private IStatement createContinue()
        {
            match(Token.Continue);
            return new ContinueStatement();
        }

        /// <summary>
        /// Parses '{' statements '}' in its own variable scope, which is left before the closing
        /// brace is matched. An empty block collapses to NullStatement.
        /// </summary>
        private IStatement createBlockStatement()
        {
            match(Token.LBrace);

            va.EnterScope();
            BlockStatement stmts = createStatements();
            va.LeaveScope();

            match(Token.RBrace);
            if(stmts.StatementCount == 0)
            {
                return NullStatement.Instance;
            }
            return stmts;
        }

        /// <summary>
        /// Collects statements until '}' or end of input, leaving that token for the caller.
        /// NullStatement results, from empty statements and function definitions, are not added.
        /// </summary>
        private BlockStatement createStatements()
        {
            BlockStatement block = new BlockStatement();
            while (currentToken != Token.RBrace
                && currentToken != Token.EoF)
            {
                var s = createStatement();
                // "$a = 1;" lexes '=' as equality and yields a CompareExpr, which is reported here
                // instead of being kept as a statement.
                if(s as CompareExpr != null)
                {
                    throw new ScriptError(line, column, functionStack.Peek(), currentLine,
                        "Compare expression found, do you want assignment?");
                }
                // A statement that ended with '}', or with the ';' an if's then-branch consumes,
                // needs no semicolon but may have one. Every other statement must be followed by ';'.
                if((lastToken != Token.RBrace && lastToken != Token.Semi) || currentToken == Token.Semi)
                {
                    match(Token.Semi);
                }
                if (s != NullStatement.Instance)
                {
                    block.AddStatement(s);
                }
                if (s == null)
                {
                    throw new ScriptError(line, column, functionStack.Peek(), currentLine, "Invalid statement");
                }
            }
            
            return block;
        }

        /// <summary>
        /// "return;" leaves the expression null.
        /// </summary>
        private IStatement createReturn()
        {
            match(Token.Return);
            IExpression e = null;
            if (currentToken != Token.Semi)
            {
                e = createExpr();
            }
            ReturnStatement s = new ReturnStatement(e);
            return s;
        }

        private IStatement createIf()
        {
            match(Token.If);
            // Parentheses are required around an if condition, unlike while.
            match(Token.LParen);
            IExpression e = createExpr();
            match(Token.RParen);
            IStatement stmt = createStatement();
            // The then-branch needs a ';' unless it ended with '}'. Because of this,
            // createStatements does not also demand one before the else, nor after the if.
            if(lastToken != Token.RBrace)
            {
                match(Token.Semi);
            }
            IStatement otherwise = NullStatement.Instance;
            // An if parsed as the then-branch has already taken a following else, so else binds to
            // the nearest if.
            if (currentToken == Token.Else)
            {
                match(Token.Else);
                otherwise = createStatement();
            }
            return new IfStatement(e, stmt, otherwise);
        }

        /// <summary>
        /// No parentheses are matched here; "while ($i &lt; 3) { ... }" works because the
        /// parenthesised condition is parsed as a unary expression. Without them a '{' after the
        /// condition would be read as a table index by createPostExpr, so a block body needs the
        /// parentheses.
        /// </summary>
        private IStatement createWhile()
        {
            match(Token.While);
            IExpression e = createExpr();
            IStatement stmt = createStatement();
            return new WhileStatement(e, stmt);
        }

        /// <summary>
        /// The body is a single statement, so several need braces; the ';' after the until
        /// condition is left to createStatements.
        /// </summary>
        private IStatement createRepeat()
        {
            match(Token.Repeat);
            IStatement stmt = createStatement();
            match(Token.Until);
            IExpression e = createExpr();
            return new RepeatStatement(stmt, e);
        }

        /// <summary>
        /// for (init; condition; step) body, with each of the three parts optional. Unlike foreach,
        /// no variable scope is entered, so a var declared in init is allocated in whatever scope
        /// is current.
        /// </summary>
        private IStatement createFor()
        {
            match(Token.For);
            match(Token.LParen);
            IStatement init = null;
            if (currentToken != Token.Semi)
            {
                init = createStatement();
            }
            match(Token.Semi);

            IExpression condition = null;
            if (currentToken != Token.Semi)
            {
                condition = createExpr();
            }
            match(Token.Semi);

            IStatement step = null;
            if (currentToken != Token.RParen)
            {
                step = createStatement();
            }
            match(Token.RParen);

            IStatement stmt = createStatement();
            return new ForStatement(init, condition, step, stmt);
        }

        /// <summary>
        /// Syntax is foreach (var $name; list) body, with ';' rather than a keyword between
        /// variable and list. The loop variable gets its own scope, entered before it is allocated
        /// and left after the body, so the variable is already allocated when the list expression
        /// is parsed.
        /// </summary>
        private IStatement createForeach()
        {
            match(Token.Foreach);
            match(Token.LParen);

            match(Token.Var);
            if (currentToken != Token.Dollar)
            {
                throw new ScriptError(line, column - currentTokenString.Length + 1, functionStack.Peek(), currentLine, "variable must begin with '$'");
            }
            match(Token.Dollar);
            string varName = currentTokenString;
            va.EnterScope();
            VarExpr var = addVar(varName, Runtime.EVarScope.Local);
            match(Token.ID);

            match(Token.Semi);
            var listExpr = createExpr();
            match(Token.RParen);
            var loopStmt = createStatement();
            va.LeaveScope();
            return new ForeachStatement(var, listExpr, loopStmt);
        }

        private VarExpr addVar(string name, Runtime.EVarScope scope = Runtime.EVarScope.Local)
        {
            return va.AllocateVariable(name, scope);
        }

        /// <summary>
        /// Returns whatever FindVariable gives; createPrimaryExpr treats null as an undeclared
        /// variable.
        /// </summary>
        private VarExpr getVar(string name)
        {
            return va.FindVariable(name);
        }

        /// <summary>
        /// Returns 1 when the name resolves to a variable whose Depth is 0 and -1 otherwise,
        /// including when it is not declared at all; createVar treats a non-negative result as a
        /// redeclaration.
        /// </summary>
        private int varInCurrentScope(string name)
        {
            var v = va.FindVariable(name);
            if(v != null && v.Depth == 0)
            {
                return 1;
            }
            return -1;
        }
        /// <summary>
        /// Parses 'var $name' with an optional ':= value'; without one the variable starts as
        /// NullExpr. The variable is allocated before its initializer is parsed. createGlobalVar
        /// calls it with Global scope.
        /// </summary>
        private IStatement createVar(Runtime.EVarScope scope = Runtime.EVarScope.Local)
        {
            match(Token.Var);
            if (currentToken != Token.Dollar)
            {
                throw new ScriptError(line, column - currentTokenString.Length + 1, functionStack.Peek(), currentLine, "variable must begin with '$'");
            }
            match(Token.Dollar);

            string varName = currentTokenString;
            int found = varInCurrentScope(varName);
            if (found >= 0)
            {
                throw new ScriptError(line, column, functionStack.Peek(), currentLine, string.Format("var {0} already defined at line {1}",
                    varName,
                    found));
            }
            VarExpr var = addVar(varName, scope);
            match(Token.ID);
            IExpression e = NullExpr.Instance;
            if (currentToken == Token.Assign)
            {
                match(Token.Assign);
                e = createExpr();
            }
            else if (currentToken == Token.EQ)
            {
                throw new ScriptError(line, column, functionStack.Peek(), currentLine, "Please use ':=' for assignment, not '='");
            }
            VarStatement s = new VarStatement(var, e);
            return s;
        }

        /// <summary>
        /// Syntax is 'global var $name ...': the keyword is followed by an ordinary var
        /// declaration, allocated with Global scope.
        /// </summary>
        private IStatement createGlobalVar()
        {
            match(Token.Global);
            VarStatement vs = createVar(Runtime.EVarScope.Global) as VarStatement;
            return vs;
        }

        /// <summary>
        /// Files fs under name and argument count, creating the inner containers on first use; a
        /// function collects one entry per FunctionStatement handed out for it.
        /// </summary>
        private void addRecursive(string name, int argCount, FunctionStatement fs)
        {
            if (!recursiveFunctions.TryGetValue(name, out var t1))
            {
                t1 = new Dictionary<int, List<FunctionStatement>>();
                recursiveFunctions.Add(name, t1);
            }
            if (!t1.TryGetValue(argCount, out var t2))
            {
                t2 = new List<FunctionStatement>();
                t1.Add(argCount, t2);
            }
            t2.Add(fs);
        }

        /// <summary>
        /// Sets the body on every FunctionStatement recorded for this name and count, including
        /// those produced while the body did not yet exist. Does nothing when none were recorded.
        /// </summary>
        private void resolveRecursive(string name, int argCount, IStatement stmt)
        {
            if (recursiveFunctions.TryGetValue(name, out var t1)
                && t1.TryGetValue(argCount, out var t2))
            {
                foreach (var fs in t2)
                {
                    fs.Statement = stmt;
                }
            }
        }


        /// <summary>
        /// A registered native name wins here over a script function of the same name (GetFunction
        /// checks in the opposite order). Otherwise the script overload from getFunction is used
        /// and recorded for resolveRecursive, and an unknown name raises a ScriptError.
        /// </summary>
        private IFunction findFunction(string name, IExpression[] arguments)
        {
            IFunction f = null;
            if (ctors.ContainsKey(name))
            {
                f = ctors[name]();
            }
            else if((f = getFunction(name, arguments.Length)) != null)
            {
                addRecursive(name, arguments.Length, f as FunctionStatement);
            }
            else
            {
                throw new ScriptError(line, column, functionStack.Peek(), currentLine,
                    string.Format("Unknown function name '{0}' with {1} arguments", name, arguments.Length));
            }
            return f;
        }

        /// <summary>
        /// Parses 'function name(var $a, ...) [override] { ... }' as a definition: it returns
        /// NullStatement, so nothing is added to the enclosing block, and the closing '}' means no
        /// ';' is required after it.
        /// </summary>
        private IStatement createFunction()
        {
            match(Token.Function);
            string functionName = currentTokenString;
            match(Token.ID);
            functionStack.Push(functionName);
            va.EnterFunction();
            VarExpr[] arguments = createParams();

            bool overrided = false;

            // 'override' is written after the parameter list.
            if (currentToken == Token.Override)
            {
                match(currentToken);
                overrided = true;
            }

            // First registration uses a null body so that getFunction can already find this
            // function while its own body is parsed; FunctionStatements created in that time are
            // completed by resolveRecursive below.
            addFunction(functionName, arguments.Length, () => { return new FunctionStatement(functionName, arguments, null); }, overrided);

            match(Token.LBrace);
            // cyclic calls
            BlockStatement stmt = createStatements();
            match(Token.RBrace);

            va.LeaveFunction();
            functionStack.Pop();

            // Each call of the final factory creates a new FunctionStatement sharing the same
            // parameter array and body.
            setFunction(functionName, arguments.Length, () => { return new FunctionStatement(functionName, arguments, stmt); });
            resolveRecursive(functionName, arguments.Length, stmt);

            return NullStatement.Instance;
        }

        private IStatement createUFCS()
        {
            IStatement retValue = null;

            return retValue;
        }

        private IExpression createExpr()
        {
            return createAssignExpr();
        }

        /// <summary>
        /// Assignment binds loosest and does not chain: both sides are ternary expressions, so in
        /// "$a := $b := 1" the second ':=' is left unconsumed and the following token check reports
        /// it.
        /// </summary>
        private IExpression createAssignExpr()
        {
            IExpression l = createTernaryExpr();
            IExpression e = l;
            if (currentToken == Token.Assign)
            {
                match(Token.Assign);
                IExpression r = createTernaryExpr();
                e = new AssignExpr(l, r);
            }
            return e;
        }

        /// <summary>
        /// Right-associative: both branches are full ternaries, so "a ? b : c ? d : e" groups as a
        /// ? b : (c ? d : e). With a literal true or false condition the choice is made now and
        /// only the chosen branch is kept, so "true ? 1 : 2" yields the constant 1.
        /// </summary>
        private IExpression createTernaryExpr()
        {
            IExpression a = createBoolExpr();
            IExpression e = a;
            if (currentToken == Token.Question)
            {
                match(Token.Question);
                IExpression b = createTernaryExpr();
                match(Token.Colon);
                IExpression c = createTernaryExpr();
                var boolExpr = a as ConstBoolExpr;
                if(boolExpr != null)
                {
                    if ((bool)boolExpr.Value)
                    {
                        e = b;
                    }
                    else
                    {
                        e = c;
                    }
                }
                else
                {
                    e = new TernaryExpr(a, b, c);
                }
            }
            return e;
        }

        /// <summary>
        /// 'or' chains left to right over and-terms. Bool literals, or sides already folded to one,
        /// are combined now, so "true or false or $x" becomes an OrExpr of the constant true and
        /// $x.
        /// </summary>
        private IExpression createBoolExpr()
        {
            IExpression l = createBoolTerm();
            IExpression r = l;
            while (currentToken == Token.Or)
            {
                match(Token.Or);
                IExpression l2 = l;
                IExpression r2 = createBoolTerm();

                if (l2 == null || r2 == null)
                {
                    throw new ScriptError(line, column, functionStack.Peek(), currentLine, string.Format("Bool expression expected"));
                }
                if (l2 is ConstBoolExpr && r2 is ConstBoolExpr)
                {
                    r = new ConstBoolExpr((bool)l2.Value || (bool)r2.Value);
                }
                else
                {
                    r = new OrExpr(l2, r2);
                }

                l = r;
            }
            return r;
        }

        /// <summary>
        /// Same shape one level down, so 'and' binds tighter than 'or': "$a or $b and $c" is $a or
        /// ($b and $c).
        /// </summary>
        private IExpression createBoolTerm()
        {
            IExpression l = createCompareExpr();
            IExpression r = l;
            while (currentToken == Token.And)
            {
                match(Token.And);
                IExpression l2 = l;
                IExpression r2 = createCompareExpr();

                if (l2 == null || r2 == null)
                {
                    throw new ScriptError(line, column, functionStack.Peek(), currentLine, string.Format("Bool expression expected"));
                }
                if (l2 is ConstBoolExpr && r2 is ConstBoolExpr)
                {
                    r = new ConstBoolExpr((bool)l2.Value && (bool)r2.Value);
                }
                else
                {
                    r = new AndExpr(l2, r2);
                }
                l = r;
            }
            return r;
        }

        /// <summary>
        /// Parses '(' arguments ')'. A trailing comma is accepted, since after it the loop sees ')'
        /// and stops, so f(1, 2,) passes two arguments. An empty slot as in f(1, , 2) parses to
        /// null and is rejected.
        /// </summary>
        private IExpression[] createExprList()
        {
            match(Token.LParen);
            List<IExpression> ret = new List<IExpression>();
            while (currentToken != Token.RParen)
            {
                IExpression e = createExpr();
                if (e == null)
                {
                    throw new ScriptError(line, column, functionStack.Peek(), currentLine, string.Format("empty argument is not allowed"));
                }
                ret.Add(e);
                if (currentToken != Token.RParen)
                {
                    match(Token.Comma);
                }
            }
            match(Token.RParen);
            return ret.ToArray();
        }

        /// <summary>
        /// Array literal '[a, b, ...]'; a trailing comma is accepted as in createExprList, and '[]'
        /// gives an empty ArrayExpr.
        /// </summary>
        private IExpression createArrayExpr()
        {
            match(Token.LBracket);
            List<IExpression> exprs = new List<IExpression>();
            while (currentToken != Token.RBracket)
            {
                IExpression e = createExpr();
                exprs.Add(e);
                if (currentToken != Token.RBracket)
                {
                    match(Token.Comma);
                }
            }
            match(Token.RBracket);
            ArrayExpr ret = new ArrayExpr();
            ret.AddRange(exprs.ToArray());

            return ret;
        }

        /// <summary>
        /// Parses '(var $a, var $b)' for functions and lambdas, allocating each name with addVar in
        /// the frame the caller has just opened with EnterFunction. Each parameter needs both 'var'
        /// and '$'; a trailing comma is accepted and the array keeps declaration order.
        /// </summary>
        private VarExpr[] createParams()
        {
            match(Token.LParen);
            List<VarExpr> exprs = new List<VarExpr>();
            while (currentToken != Token.RParen)
            {
                match(Token.Var);

                if (currentToken != Token.Dollar)
                {
                    throw new ScriptError(line, column - currentTokenString.Length + 1, functionStack.Peek(), currentLine, "parameter name must begin with '$'");
                }
                match(Token.Dollar);
                
                VarExpr name = addVar(currentTokenString);
                exprs.Add(name);
                match(Token.ID);
                if (currentToken != Token.RParen)
                {
                    match(Token.Comma);
                }
            }
            match(Token.RParen);
            return exprs.ToArray();
        }

        /// <summary>
        /// At most one comparison operator is consumed, so "$a &lt; $b &lt; $c" is not a chain: the
        /// second '&lt;' is left for the caller, which then fails on it. 'in' is treated as a
        /// comparison with ECompareOperator.IN.
        /// </summary>
        private IExpression createCompareExpr()
        {
            IExpression l = createArithExpr();
            IExpression r = l;

            if (currentToken == Token.LT
                || currentToken == Token.LTEQ
                || currentToken == Token.EQ
                || currentToken == Token.NE
                || currentToken == Token.GT
                || currentToken == Token.GTEQ
                || currentToken == Token.In)
            {
                Token t = currentToken;
                match(currentToken);
                IExpression r2 = createArithExpr();
                ECompareOperator op = ECompareOperator.EQ;
                switch (t)
                {
                    case Token.LT:
                        op = ECompareOperator.LT;
                        break;
                    case Token.LTEQ:
                        op = ECompareOperator.LTEQ;
                        break;
                    case Token.EQ:
                        op = ECompareOperator.EQ;
                        break;
                    case Token.NE:
                        op = ECompareOperator.NE;
                        break;
                    case Token.GT:
                        op = ECompareOperator.GT;
                        break;
                    case Token.GTEQ:
                        op = ECompareOperator.GTEQ;
                        break;
                    case Token.In:
                        op = ECompareOperator.IN;
                        break;
                }
                r = new CompareExpr(op, l, r2);
            }
            return r;
        }

        /// <summary>
        /// '+', '-' and '~' share one precedence, left to right. Two numeric literals, or sides
        /// already folded, are combined now: "1 + 2 * 3" becomes the single constant 7 because
        /// createTerm folds 2 * 3 to 6 first.
        /// </summary>
        private IExpression createArithExpr()
        {
            IExpression l = createTerm();
            IExpression r = l;
            // The do-while enters the switch once even when no operator follows; no case matches,
            // r stays l and the loop exits.
            do
            {
                switch (currentToken)
                {
                    case Token.Plus:
                        {
                            match(currentToken);
                            IExpression l2 = l;
                            IExpression r2 = createTerm();
                            if (l2 is ConstArithExpr && r2 is ConstArithExpr)
                            {
                                r = new ConstArithExpr((double)l2.Value + (double)r2.Value);
                            }
                            else
                            {
                                r = new AddExpr(l2, r2);
                            }

                            if (l2 == null || r2 == null)
                            {
                                throw new ScriptError(line, column, functionStack.Peek(), currentLine, string.Format("Arith expression expected"));
                            }
                        }
                        break;
                    case Token.Minus:
                        {
                            match(currentToken);
                            IExpression l2 = l;
                            IExpression r2 = createTerm();
                            if (l2 is ConstArithExpr && r2 is ConstArithExpr)
                            {
                                r = new ConstArithExpr((double)l2.Value - (double)r2.Value);
                            }
                            else
                            {
                                r = new SubExpr(l2, r2);
                            }

                            if (l2 == null || r2 == null)
                            {
                                throw new ScriptError(line, column, functionStack.Peek(), currentLine, string.Format("Arith expression expected"));
                            }
                        }
                        break;
                    // '~' always builds an AppendExpr and is never folded.
                    case Token.Tilde:
                        {
                            match(currentToken);
                            IExpression l2 = l;
                            IExpression r2 = createTerm();

                            r = new AppendExpr(l2, r2);
                        }
                        break;
                }
                l = r;
            } while (currentToken == Token.Plus || currentToken == Token.Minus || currentToken == Token.Tilde);
            return r;
        }

        /// <summary>
        /// '*', '/' and '%' bind tighter than '+', left to right, with the same literal folding: "7
        /// % 4 * 2" becomes 6. Folding uses double arithmetic, so "1 / 0" folds to positive
        /// infinity rather than failing at parse time.
        /// </summary>
        private IExpression createTerm()
        {
            IExpression l = createUnaryExpr();
            IExpression r = l;
            while (currentToken == Token.Star || currentToken == Token.Slash || currentToken == Token.Percent)
            {
                switch (currentToken)
                {
                    case Token.Star:
                        {
                            match(currentToken);
                            IExpression l2 = l;
                            IExpression r2 = createUnaryExpr();
                            if (l2 is ConstArithExpr && r2 is ConstArithExpr)
                            {
                                r = new ConstArithExpr((double)l2.Value * (double)r2.Value);
                            }
                            else
                            {
                                r = new MulExpr(l2, r2);
                            }

                            if (l2 == null || r2 == null)
                            {
                                throw new ScriptError(line, column, functionStack.Peek(), currentLine, string.Format("Arith expression expected"));
                            }
                        }
                        break;
                    case Token.Slash:
                        {
                            match(currentToken);
                            IExpression l2 = l;
                            IExpression r2 = createUnaryExpr();
                            if (l2 is ConstArithExpr && r2 is ConstArithExpr)
                            {
                                r = new ConstArithExpr((double)l2.Value / (double)r2.Value);
                            }
                            else
                            {
                                r = new DivExpr(l2, r2);
                            }

                            if (l2 == null || r2 == null)
                            {
                                throw new ScriptError(line, column, functionStack.Peek(), currentLine, string.Format("Arith expression expected"));
                            }
                        }
                        break;
                    case Token.Percent:
                        {
                            match(currentToken);
                            IExpression l2 = l;
                            IExpression r2 = createUnaryExpr();
                            if (l2 is ConstArithExpr && r2 is ConstArithExpr)
                            {
                                r = new ConstArithExpr((double)l2.Value % (double)r2.Value);
                            }
                            else
                            {
                                r = new ModExpr(l2, r2);
                            }

                            if (l2 == null || r2 == null)
                            {
                                throw new ScriptError(line, column, functionStack.Peek(), currentLine, string.Format("Arith expression expected"));
                            }
                        }
                        break;
                }
                l = r;
            }
            return r;
        }

        /// <summary>
        /// Prefix forms and bracketed literals. Unary minus wraps its operand in NegativeExpr
        /// without folding, so "-2 * 3" stays a MulExpr of NegativeExpr(2) and 3. 'not' also sits
        /// at this level, so "not $a = $b" is (not $a) = $b.
        /// </summary>
        private IExpression createUnaryExpr()
        {
            IExpression e = null;
            switch (currentToken)
            {
                case Token.Plus:
                    match(Token.Plus);
                    e = createUnaryExpr();
                    break;
                case Token.Minus:
                    match(Token.Minus);
                    e = new NegativeExpr(createUnaryExpr());
                    break;
                // '@' takes a primary together with its postfix chain, so "@$t.x" addresses the
                // member, not $t alone.
                case Token.At:
                    match(Token.At);
                    e = createPrimaryExpr();
                    e = createPostExpr(e);
                    e = new AddressExpr(e);
                    break;
                // A parenthesised expression gets no postfix step, so a '.', '[' or '(' written
                // right after ')' is not applied to it.
                case Token.LParen:
                    match(Token.LParen);
                    e = createExpr();
                    match(Token.RParen);
                    break;
                case Token.Not:
                    match(Token.Not);
                    e = new NotExpr(createUnaryExpr());
                    break;
                // '[' and '{' in operand position are array and table literals; '{' reaches here
                // only inside an expression, since createStatement takes it as a block first.
                case Token.LBracket:
                    e = createArrayExpr();
                    break;
                case Token.LBrace:
                    e = createTableExpr();
                    break;
                default:
                    e = createPrimaryExpr();
                    e = createPostExpr(e);
                    break;
            }
            return e;
        }

        /// <summary>
        /// Atoms. Returns null for a token that cannot start an operand, leaving a caller's check
        /// or the next match to report it.
        /// </summary>
        private IExpression createPrimaryExpr()
        {
            IExpression e = null;
            switch (currentToken)
            {
                case Token.Null:
                    match(Token.Null);
                    e = NullExpr.Instance;
                    break;
                case Token.Function:
                    match(Token.Function);
                    e = createLambda();
                    break;
                // A bare identifier names a function, resolved through DelayFunctionFinder;
                // variables are always written with '$'.
                case Token.ID:
                    var functionName = currentTokenString;
                    match(Token.ID);
                    // Inside a table literal, 'name := value' uses the identifier as a string key,
                    // so {x := 1} has key "x"; '.name' access in createPostExpr builds the same
                    // two-argument StringExpr.
                    if(tableStack.Count > 0 && currentToken == Token.Assign)
                    {
                        e = new StringExpr(functionName, true);
                        break;
                    }
                    e = new DelayFunctionFinder(functionName, this);
                    break;
                case Token.Number:
                    // Parsed with the invariant culture, so '.' is the decimal separator
                    // regardless of the machine's locale.
                    e = new ConstArithExpr(Convert.ToDouble(currentTokenString, System.Globalization.CultureInfo.InvariantCulture));
                    match(Token.Number);
                    break;
                case Token.String:
                    e = new StringExpr(currentTokenString);
                    match(Token.String);
                    break;
                // '$name' resolves a declared variable or raises a ScriptError. A '$' with no name
                // after it refers to the innermost table literal being parsed; outside any table
                // literal tableStack is empty and Peek throws InvalidOperationException.
                case Token.Dollar:
                    match(Token.Dollar);
                    if(currentToken == Token.ID)
                    {
                        e = getVar(currentTokenString);
                        if(e == null)
                        {
                            throw new ScriptError(line, column, functionStack.Peek(), currentLine,
                                string.Format("var {0} not found", currentTokenString));
                        }
                        match(Token.ID);
                    }
                    else
                    {
                        e = new ThisExpr(tableStack.Peek());
                    }
                    break;
                case Token.True:
                    match(Token.True);
                    e = new ConstBoolExpr(true);
                    break;
                case Token.False:
                    match(Token.False);
                    e = new ConstBoolExpr(false);
                    break;
                // '<' in operand position opens a lambda's capture list; the Function case above
                // reaches the same createLambda, so both 'function <...>(...) {...}' and
                // '<...>(...) {...}' are lambdas.
                case Token.LT:
                    e = createLambda();
                    break;
                default:
                    break;
            }

            return e;
        }

        /// <summary>
        /// Applies postfix operators left to right: '.name' member access, '{expr}' table index,
        /// '[expr]' array index and '(args)' calls. Each handled case ends with continue, which in
        /// a do-while jumps to the condition; stop is still true there, so the loop runs again, and
        /// only a token with no case reaches the code that clears it.
        /// </summary>
        private IExpression createPostExpr(IExpression e)
        {
            IExpression ret = e;
            bool stop = true;
            do
            {
                switch (currentToken)
                {
                    case Token.Dot:
                        match(Token.Dot);
                        // With no identifier after the '.', nothing more is consumed and the loop
                        // goes on with the current token.
                        if(currentToken != Token.ID)
                        {
                            continue;
                        }
                        // 'name.member' on a bare identifier is resolved now: the finder receives
                        // both names as string arguments and is executed with no runtime, its
                        // Value must be the function to use, and that function is initialised with
                        // the same two strings. For "a.b" those arguments are "a" and "b".
                        if (ret is DelayFunctionFinder)
                        {
                            var name = (ret as DelayFunctionFinder).Name;
                            var arr = new IExpression[]
                            {
                                new StringExpr(name),
                                new StringExpr(currentTokenString)
                            };
                            (ret as DelayFunctionFinder).Parameters = arr;
                            (ret as DelayFunctionFinder).Execute(null);
                            ret = ret.Value as IExpression;
                            if(ret == null)
                            {
                                throw new ScriptError(line, column, functionStack.Peek(), currentLine,
                                    string.Format("Unknown function {0}", name));
                            }
                            if(!(ret as IFunction).Init(arr))
                            {
                                throw new ScriptError(line, column, functionStack.Peek(), currentLine,
                                    string.Format("init function {0} fail", name));
                            }
                        }
                        else
                        {
                            // On any other expression, '.name' reads member "name" of a table, as
                            // in $t.x.
                            ret = new TableVarExpr(ret, new StringExpr(currentTokenString, true));
                        }
                        match(Token.ID);
                        continue;
                    // '{expr}' indexes a table by a computed key, as in $t{$k}; '[expr]' below
                    // indexes an array.
                    case Token.LBrace:
                        match(Token.LBrace);
                        var e1 = createExpr();
                        ret = new TableVarExpr(ret, e1);
                        match(Token.RBrace);
                        continue;
                    case Token.LBracket:
                        match(Token.LBracket);
                        var e2 = createExpr();
                        ret = new ArrayVarExpr(ret, e2);
                        match(Token.RBracket);
                        continue;
                    // A call. An expression that already is an IFunction is initialised with the
                    // arguments; a bare name is resolved at parse time by running its finder with
                    // the arguments and then initialised; anything else, such as a variable or
                    // member holding a lambda, is wrapped in a Functor initialised with the
                    // arguments.
                    case Token.LParen:
                        var list = createExprList();
                        if(ret as IFunction != null)
                        {
                            if (!(ret as IFunction).Init(list))
                            {
                                throw new ScriptError(line, column, functionStack.Peek(), currentLine,
                                    string.Format("init function {0} fail",
                                    (ret as DelayFunctionFinder).Name));
                            }
                        }
                        else if(ret as DelayFunctionFinder != null)
                        {
                            (ret as DelayFunctionFinder).Parameters = list;
                            (ret as DelayFunctionFinder).Execute(null);
                            var functionName = (ret as DelayFunctionFinder).Name;
                            ret = ret.Value as IExpression;
                            if (ret == null)
                            {
                                throw new ScriptError(line, column, functionStack.Peek(), currentLine,
                                    string.Format("Unknown function {0}", functionName));
                            }
                            if (!(ret as IFunction).Init(list))
                            {
                                throw new ScriptError(line, column, functionStack.Peek(), currentLine,
                                    string.Format("init function {0} fail", functionName));
                            }
                        }
                        else
                        {
                            ret = new Functor(ret);
                            (ret as Functor).Init(list);
                        }
                        continue;
                }
                // A name used without '(' or '.' is still resolved here, so an unknown function
                // name fails at parse time; the finder itself is what gets returned.
                if (ret as DelayFunctionFinder != null)
                {
                    var func = ret as DelayFunctionFinder;
                    func.Execute(null);
                    if(func.Value == null)
                    {
                        throw new ScriptError(line, column, functionStack.Peek(), currentLine,
                            string.Format("Unknown function {0}", func.Name));
                    }
                }
                stop = false;
            } while (stop);
            return ret;
        }

        /// <summary>
        /// Parses a lambda's capture list '&lt;...&gt;'. '$x' pairs a new lambda variable x with
        /// the outer variable x as its initial expression; 'var $y := expr' creates lambda variable
        /// y initialised by expr. '&lt;&gt;' is an empty list.
        /// </summary>
        private VarStatement[] captureVar()
        {
            match(Token.LT);
            List<VarStatement> exprs = new List<VarStatement>();
            while (currentToken != Token.GT)
            {
                bool renameAssign = currentToken == Token.Var;
                if (renameAssign)
                {
                    match(Token.Var);
                }
                if(currentToken != Token.Dollar)
                {
                    throw new ScriptError(line, column - currentTokenString.Length + 1, functionStack.Peek(), currentLine, "capture name must begin with '$'");
                }
                match(Token.Dollar);
                
                IExpression rename = null;
                if(!renameAssign)
                {
                    // Looked up before addVar below, so the lookup runs before the lambda's own
                    // variable of that name exists. If no outer variable has that name, the
                    // initial expression stays null and no error is raised.
                    rename = getVar(currentTokenString);
                }
                VarExpr name = addVar(currentTokenString);
                match(Token.ID);
                if(renameAssign)
                {
                    if(currentToken != Token.Assign)
                    {
                        throw new ScriptError(line, column - currentTokenString.Length + 1, functionStack.Peek(), currentLine, "rename capture must has assignment");
                    }
                    match(Token.Assign);
                    rename = createExpr();
                }
                exprs.Add(new VarStatement(name, rename));
                if (currentToken != Token.GT)
                {
                    match(Token.Comma);
                }
            }
            match(Token.GT);
            return exprs.ToArray();
        }

        /// <summary>
        /// Parses captures, parameters and body inside a frame opened by EnterFunction. Produces a
        /// LambdaExpr, or, when '(' follows the body at once, a LambdaFunction already initialised
        /// with those arguments, as in "&lt;&gt;(var $a){ return $a; }(5)".
        /// </summary>
        private IExpression createLambda()
        {
            va.EnterFunction();
            
            VarStatement[] capture = captureVar();
            VarExpr[] arguments = createParams();

            IStatement stmt = createBlockStatement();
            va.LeaveFunction();

            TableExpr self = null;
            // A lambda written inside a table literal gets the innermost table as self; elsewhere
            // self is null.
            if (tableStack.Count > 0)
            {
                self = tableStack.Peek();
            }

            if (currentToken == Token.LParen)
            {
                IExpression[] list = createExprList();
                var f = new LambdaFunction(self, capture, arguments, stmt);
                f.Init(list);
                return f;
            }
            LambdaExpr lambda = new LambdaExpr(self, capture, arguments, stmt);
            return lambda;
        }

        /// <summary>
        /// Parses "{ k, k := v, ... }". An entry without ':=' is a key whose value is the next
        /// automatic number, as in an enum. For example, {"a", "b" := 5, "c"} maps "a" to 0, "b" to
        /// 5 and "c" to 6, because a constant numeric value moves autoKey to value+1.
        /// </summary>
        private IExpression createTableExpr()
        {
            match(Token.LBrace);
            double autoKey = 0;
            TableExpr tbl = new TableExpr();
            tableStack.Push(tbl);
            while (currentToken != Token.RBrace)
            {
                // Keys are parsed at ternary level, one below assignment, so the ':=' after a key
                // is left for the value.
                IExpression key = createTernaryExpr();
                // For entries without ':=' the written expression is the key and its value is the
                // next automatic number.
                IExpression value = new ConstArithExpr(autoKey++); 
                // Early duplicate check, before the value is parsed: a repeated key passes only
                // when its entry is a method overload dictionary.
                if(tbl.ContainsKey(key))
                {
                    var old = tbl[key];
                    if(!(old is Dictionary<int, IExpression>))
                    {
                        throw new ScriptError(line, column, functionStack.Peek(), currentLine, string.Format("member '{0}' already exists in table", key));
                    }
                }
                if (currentToken == Token.Assign)
                {
                    match(Token.Assign);
                    value = createExpr();
                    if(value is ConstArithExpr)
                    {
                        // Only a literal numeric value moves the auto counter. For {x := 3, "y"}
                        // this means "y" gets the value 4.
                        autoKey = (double)(value as ConstArithExpr).Value + 1;
                    }
                }
                if (currentToken != Token.RBrace)
                {
                    match(Token.Comma);
                }

                // A key already holding an overload dictionary accepts a lambda with a new
                // parameter count: {"f" := <>(var $a){...}, "f" := <>(var $a, var $b){...}} stores
                // both under "f", at counts 1 and 2. A second lambda with the same count, or a
                // non-lambda value, raises a ScriptError.
                if(tbl.ContainsKey(key))
                {
                    var m = tbl[key] as Dictionary<int, IExpression>;
                    if(m != null)
                    {
                        if(value is LambdaExpr)
                        {
                            var argCount = (value as LambdaExpr).ParamsterNames.Length;
                            if (m.ContainsKey(argCount))
                            {
                                throw new ScriptError(line, column, functionStack.Peek(), currentLine, string.Format("method '{0}' with {1} arguments is already exists in table", key, argCount));
                            }
                            m.Add(argCount, value);
                        }
                        else
                        {
                            throw new ScriptError(line, column, functionStack.Peek(), currentLine, string.Format("member '{0}' is not lambda expr", key));
                        }
                    }
                    else
                    {
                        throw new ScriptError(line, column, functionStack.Peek(), currentLine, string.Format("member '{0}' already exists in table", key));
                    }
                }
                else if(key is StringExpr && value is LambdaExpr)
                {
                    Dictionary<int, IExpression> maps = new Dictionary<int, IExpression>();
                    maps[(value as LambdaExpr).ParamsterNames.Length] = value;
                    tbl[key] = maps;
                }
                else
                {
                    tbl[key] = value;
                }
            }
            match(Token.RBrace);

            tableStack.Pop();
            return tbl;
        }


        /// <summary>
        /// Script functions come first, by exact argument count or getFunction's single-overload
        /// fallback, then a native factory of that name; null if neither exists. Unlike
        /// findFunction, nothing is recorded for resolveRecursive.
        /// </summary>
        public IFunction GetFunction(string name, int argCount)
        {
            var f = getFunction(name, argCount);
            if(f == null)
            {
                Func<IFunction> func;
                ctors.TryGetValue(name, out func);
                if(func != null)
                {
                    f = func();
                }
            }
            return f;
        }

        /// <summary>
        /// Runs a function by name and converts its result to T. Returns default(T) without running
        /// anything when the name is unknown or Init rejects the arguments, so a null or zero
        /// result can also mean the call never happened.
        /// </summary>
        public T CallFunction<T>(string functionName, Runtime rt, IExpression[] parameters)
        {
            IFunction function = GetFunction(functionName, parameters.Length);
            if(function == null || !function.Init(parameters))
            {
                return default(T);
            }
            function.Execute(rt);
            try
            {
                // Convert.ChangeType handles numeric conversions: a result of 2.5 requested as int
                // becomes 2, because Convert rounds halves to even. When it throws, the plain cast
                // below is tried, which succeeds only when Value already is a T.
                return (T)Convert.ChangeType(function.Value, typeof(T));
            }
            catch
            {
                return (T)function.Value;
            }
        }

        /// <summary>
        /// Wraps each plain .NET argument in an ExpressionWrapper and delegates to the
        /// IExpression[] overload; the argument count used for lookup is the number of values
        /// passed.
        /// </summary>
        public T CallFunction<T>(string functionName, Runtime rt, params object[] parameters)
        {
            List<IExpression> expr = new List<IExpression>();
            foreach (var p in parameters)
            {
                expr.Add(new ExpressionWrapper(p));
            }
            return CallFunction<T>(functionName, rt, expr.ToArray());
        }

        /// <summary>
        /// Same as the name-based overload for a function already in hand, such as one from
        /// GetFunction; a null function returns default(T).
        /// </summary>
        public T CallFunction<T>(IFunction function, Runtime rt, IExpression[] parameters)
        {
            if (function == null || !function.Init(parameters))
            {
                return default(T);
            }
            function.Execute(rt);
            try
            {
                return (T)Convert.ChangeType(function.Value, typeof(T));
            }
            catch
            {
                return (T)function.Value;
            }
        }

        /// <summary>
        /// Wraps plain arguments the same way as the name-based params overload.
        /// </summary>
        public T CallFunction<T>(IFunction function, Runtime rt, params object[] parameters)
        {
            List<IExpression> expr = new List<IExpression>();
            foreach (var p in parameters)
            {
                expr.Add(new ExpressionWrapper(p));
            }
            return CallFunction<T>(function, rt, expr.ToArray());
        }
    }
}
