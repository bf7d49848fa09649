// Part of the stand-in for System.Data.OleDb (see OleDbConnection.cs): runs a T-SQL procedural
// batch (DECLARE @v, SET @v = …, SELECT @v = … FROM …, IF … ELSE, WHILE, BEGIN … END, RETURN,
// EXEC (string), EXEC sp_executesql) on PostgreSQL, one statement after the other as SQL Server runs it. The
// variables live here: each expression, condition and assigning select is translated
// (TSqlTranslator) and run with the variables bound as parameters, and SELECT @v = … assigns row
// by row, so @v = @v + … gathers every row. The statements between are translated and run
// together; EXEC runs the string it builds as a batch of its own, sp_executesql with its parameters as that batch's variables. The rows of the selects are
// the batch's results, in order.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace Stubs.OleDb
{
    internal sealed class TSqlBatch
    {
        sealed class Variable
        {
            public NpgsqlDbType Type;
            public int Length;
            public object Value = DBNull.Value;
        }

        /// <summary>A statement: plain, declare, set, assign (select @v = …), exec, executesql, return; if and while
        /// (Tokens their condition, Children their statement and the else statement); block (BEGIN … END).</summary>
        sealed class Node
        {
            public string Kind = "plain";
            public List<Token> Tokens;
            public readonly List<Node> Children = new List<Node>();
        }

        static readonly HashSet<string> ControlWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "begin", "end", "if", "else", "while", "declare", "exec", "return" };

        /// <summary>The words after which IF is PostgreSQL's own (create table if not exists, add column if not exists).</summary>
        static readonly HashSet<string> ObjectWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "table", "column" };

        static bool IsIf(List<Token> t, int i)
        {
            int prev = TSqlTranslator.PrevSignificant(t, i);
            return t[i].Is("if") && !(prev >= 0 && t[prev].Kind == TokenKind.Word && ObjectWords.Contains(t[prev].Value));
        }

        readonly OleDbConnection m_connection;
        readonly NpgsqlTransaction m_transaction;
        readonly int m_timeout;
        readonly Dictionary<string, NpgsqlParameter> m_markers;
        readonly Dictionary<string, Variable> m_variables = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, string> m_names = new Dictionary<string, string>();
        bool m_returned;

        /// <summary>The rows of the batch's selects, one table each.</summary>
        public readonly DataSet Results;
        public int RecordsAffected;
        /// <summary>The PostgreSQL text last run (for the error message).</summary>
        public string LastSql = string.Empty;

        /// <param name="markers">the command's parameters by the names of its ? markers (p1, p2, …)</param>
        public TSqlBatch(OleDbConnection connection, NpgsqlTransaction transaction, int timeout, Dictionary<string, NpgsqlParameter> markers, DataSet results)
        {
            m_connection = connection;
            m_transaction = transaction;
            m_timeout = timeout;
            m_markers = markers ?? new Dictionary<string, NpgsqlParameter>();
            Results = results ?? new DataSet();
        }

        /// <summary>Whether the T-SQL is a procedural batch: DECLARE, IF, WHILE, RETURN, BEGIN … END, EXEC (…), EXEC sp_executesql or SET @v.</summary>
        public static bool IsProcedural(string sql)
        {
            List<Token> t = TSqlTranslator.Tokenize(sql ?? string.Empty, new TranslatedSql());
            int depth = 0;
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].IsPunct("(")) depth++;
                else if (t[i].IsPunct(")")) depth--;
                if (depth != 0 || t[i].Kind != TokenKind.Word) continue;
                int next = TSqlTranslator.NextSignificant(t, i);
                if (t[i].Is("declare") || IsIf(t, i) || t[i].Is("while") || t[i].Is("return")) return true;
                if (t[i].Is("exec") && next >= 0 && (t[next].IsPunct("(") || t[next].Is("sp_executesql"))) return true;
                if (t[i].Is("set") && next >= 0 && IsVariable(t[next])) return true;
                if (t[i].Is("begin") && !(next >= 0 && (t[next].Is("tran") || t[next].Is("transaction")))) return true;
            }
            return false;
        }

        public void Run(string sql)
        {
            TranslatedSql written = new TranslatedSql();
            List<Token> t = TSqlTranslator.Tokenize(sql ?? string.Empty, written);
            foreach (KeyValuePair<string, string> name in written.Names) m_names[name.Key] = name.Value;
            List<List<Token>> statements = Statements(t);
            List<Node> nodes = new List<Node>();
            for (int i = 0; i < statements.Count;) nodes.Add(Parse(statements, ref i));
            Execute(nodes);
        }

        static bool IsVariable(Token t)
        {
            return t.Kind == TokenKind.Word && t.Value.StartsWith("@", StringComparison.Ordinal) && !t.Value.StartsWith("@@", StringComparison.Ordinal);
        }

        static bool FirstIs(List<Token> st, string word)
        {
            int first = TSqlTranslator.NextSignificant(st, -1);
            return first >= 0 && st[first].Is(word);
        }

        /// <summary>
        /// The statements of the batch: a ';' goes before each control word outside parentheses and CASE … END
        /// (BEGIN, END and ELSE stand alone), then TSqlTranslator.SplitStatements puts one between the others.
        /// </summary>
        static List<List<Token>> Statements(List<Token> t)
        {
            int depth = 0, cases = 0;
            for (int i = 0; i < t.Count; i++)
            {
                Token tok = t[i];
                if (tok.IsPunct("(")) depth++;
                else if (tok.IsPunct(")")) depth--;
                if (tok.Kind != TokenKind.Word) continue;
                if (tok.Is("case")) { cases++; continue; }
                if (tok.Is("end") && cases > 0) { cases--; continue; }
                if (depth != 0 || cases != 0 || !ControlWords.Contains(tok.Value) || (tok.Is("if") && !IsIf(t, i))) continue;
                t.Insert(i++, new Token(TokenKind.Punct, ";"));
                if (tok.Is("begin") || tok.Is("end") || tok.Is("else")) t.Insert(++i, new Token(TokenKind.Punct, ";"));
            }
            TSqlTranslator.SplitStatements(t);
            List<List<Token>> statements = new List<List<Token>>();
            List<Token> current = new List<Token>();
            depth = 0;
            foreach (Token tok in t)
            {
                if (tok.IsPunct("(")) depth++;
                else if (tok.IsPunct(")")) depth--;
                if (depth == 0 && tok.IsPunct(";"))
                {
                    if (TSqlTranslator.NextSignificant(current, -1) >= 0) statements.Add(current);
                    current = new List<Token>();
                    continue;
                }
                current.Add(tok);
            }
            if (TSqlTranslator.NextSignificant(current, -1) >= 0) statements.Add(current);
            return statements;
        }

        static Node Parse(List<List<Token>> s, ref int i)
        {
            List<Token> st = s[i++];
            int first = TSqlTranslator.NextSignificant(st, -1);
            int next = TSqlTranslator.NextSignificant(st, first);
            Token w = st[first];
            Node n = new Node { Tokens = st };
            if (w.Is("begin"))
            {
                n.Kind = "block";
                while (i < s.Count && !FirstIs(s[i], "end")) n.Children.Add(Parse(s, ref i));
                i++;
            }
            else if (w.Is("if") || w.Is("while"))
            {
                n.Kind = w.Value.ToLowerInvariant();
                n.Tokens = st.GetRange(first + 1, st.Count - first - 1);
                if (i < s.Count) n.Children.Add(Parse(s, ref i));
                if (n.Kind == "if" && i < s.Count && FirstIs(s[i], "else"))
                {
                    i++;
                    if (i < s.Count) n.Children.Add(Parse(s, ref i));
                }
            }
            else if (w.Is("declare") || w.Is("return")) n.Kind = w.Value.ToLowerInvariant();
            else if (w.Is("exec") && next >= 0 && st[next].IsPunct("(")) n.Kind = "exec";
            else if (w.Is("exec") && next >= 0 && st[next].Is("sp_executesql")) n.Kind = "executesql";
            else if (w.Is("set") && next >= 0 && IsVariable(st[next])) n.Kind = "set";
            else if (w.Is("select") && next >= 0 && IsVariable(st[next]))
            {
                int eq = TSqlTranslator.NextSignificant(st, next);
                if (eq >= 0 && st[eq].IsPunct("=")) n.Kind = "assign";
            }
            return n;
        }

        /// <summary>Runs the statements in order; plain statements that follow each other run as one batch.</summary>
        void Execute(List<Node> nodes)
        {
            List<Node> plain = new List<Node>();
            foreach (Node n in nodes)
            {
                if (m_returned) return;
                if (n.Kind == "plain") { plain.Add(n); continue; }
                RunPlain(plain);
                Execute(n);
            }
            RunPlain(plain);
        }

        void Execute(Node n)
        {
            List<Token> t = n.Tokens;
            int first = TSqlTranslator.NextSignificant(t, -1);
            switch (n.Kind)
            {
                case "block":
                    Execute(n.Children);
                    break;
                case "if":
                    if (Test(t)) Execute(n.Children[0]);
                    else if (n.Children.Count > 1) Execute(n.Children[1]);
                    break;
                case "while":
                    while (!m_returned && Test(t)) Execute(n.Children[0]);
                    break;
                case "return":
                    m_returned = true;
                    break;
                case "declare":
                    Declare(t.GetRange(first + 1, t.Count - first - 1));
                    break;
                case "set":
                {
                    int name = TSqlTranslator.NextSignificant(t, first);
                    int eq = TSqlTranslator.NextSignificant(t, name);
                    Assign(t[name].Value, Evaluate(t.GetRange(eq + 1, t.Count - eq - 1)));
                    break;
                }
                case "assign":
                    SelectAssign(t, first);
                    break;
                case "exec":
                {
                    // EXEC (string): the string, built here, runs as a batch of its own (no variables of this one).
                    int open = TSqlTranslator.NextSignificant(t, first);
                    int close = TSqlTranslator.Close(t, open);
                    object text = Evaluate(t.GetRange(open + 1, close - open - 1));
                    TSqlBatch inner = new TSqlBatch(m_connection, m_transaction, m_timeout, null, Results);
                    try { inner.Run(text as string); }
                    finally { LastSql = inner.LastSql; RecordsAffected += inner.RecordsAffected; }
                    break;
                }
                case "executesql":
                {
                    // EXEC sp_executesql N'statement'[, N'@a type, …', @a = value, …]: the statement runs as a batch of its own,
                    // its parameters declared there and holding the values given (read in this batch).
                    List<List<Token>> args = Arguments(t.GetRange(TSqlTranslator.NextSignificant(t, first) + 1, t.Count - TSqlTranslator.NextSignificant(t, first) - 1));
                    TSqlBatch inner = new TSqlBatch(m_connection, m_transaction, m_timeout, null, Results);
                    if (args.Count > 1) inner.Declare(TSqlTranslator.Tokenize(Convert.ToString(Evaluate(args[1]), CultureInfo.InvariantCulture), new TranslatedSql()));
                    for (int a = 2; a < args.Count; a++)
                    {
                        int name = TSqlTranslator.NextSignificant(args[a], -1);
                        int eq = TSqlTranslator.NextSignificant(args[a], name);
                        inner.Assign(args[a][name].Value, Evaluate(args[a].GetRange(eq + 1, args[a].Count - eq - 1)));
                    }
                    try { inner.Run(Evaluate(args[0]) as string); }
                    finally { LastSql = inner.LastSql; RecordsAffected += inner.RecordsAffected; }
                    break;
                }
                case "plain":
                    RunPlain(new List<Node> { n });
                    break;
            }
        }

        /// <summary>The arguments of a call, split at the commas outside parentheses.</summary>
        static List<List<Token>> Arguments(List<Token> t)
        {
            List<List<Token>> args = new List<List<Token>>();
            int depth = 0, start = 0;
            for (int k = 0; k <= t.Count; k++)
            {
                if (k < t.Count && t[k].IsPunct("(")) depth++;
                else if (k < t.Count && t[k].IsPunct(")")) depth--;
                if (k < t.Count && !(depth == 0 && t[k].IsPunct(","))) continue;
                if (TSqlTranslator.NextSignificant(t.GetRange(start, k - start), -1) >= 0) args.Add(t.GetRange(start, k - start));
                start = k + 1;
            }
            return args;
        }

        /// <summary>DECLARE @a [AS] type, @b type …: a variable keeps its value when its DECLARE runs again (in a loop).</summary>
        void Declare(List<Token> t)
        {
            int depth = 0, start = 0;
            for (int k = 0; k <= t.Count; k++)
            {
                if (k < t.Count && t[k].IsPunct("(")) depth++;
                else if (k < t.Count && t[k].IsPunct(")")) depth--;
                if (k < t.Count && !(depth == 0 && t[k].IsPunct(","))) continue;
                List<Token> part = t.GetRange(start, k - start);
                start = k + 1;
                int name = TSqlTranslator.NextSignificant(part, -1);
                if (name < 0) continue;
                int type = TSqlTranslator.NextSignificant(part, name);
                if (type >= 0 && part[type].Is("as")) type = TSqlTranslator.NextSignificant(part, type);
                if (m_variables.ContainsKey(part[name].Value)) continue;
                Variable v = new Variable();
                v.Type = TypeOf(part[type].Value);
                int open = TSqlTranslator.NextSignificant(part, type);
                int length;
                if (open >= 0 && part[open].IsPunct("(") && int.TryParse(part[TSqlTranslator.NextSignificant(part, open)].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out length))
                    v.Length = length;
                m_variables.Add(part[name].Value, v);
            }
        }

        /// <summary>The types the batches declare: int, bit and strings (nvarchar, varchar).</summary>
        static NpgsqlDbType TypeOf(string tsqlType)
        {
            switch (tsqlType.ToLowerInvariant())
            {
                case "int": return NpgsqlDbType.Integer;
                case "bit": return NpgsqlDbType.Boolean;
                default: return NpgsqlDbType.Text;
            }
        }

        /// <summary>Stores a value as the variable's type holds it (a string cut to its declared length).</summary>
        void Assign(string name, object value)
        {
            Variable v;
            if (!m_variables.TryGetValue(name, out v))
                throw new OleDbException("Must declare the scalar variable \"" + name + "\".", null);
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (value == null || value is DBNull) { v.Value = DBNull.Value; return; }
            switch (v.Type)
            {
                case NpgsqlDbType.Integer: v.Value = Convert.ToInt32(value, inv); break;
                case NpgsqlDbType.Boolean: v.Value = Convert.ToBoolean(value, inv); break;
                default:
                    string s = Convert.ToString(value, inv);
                    v.Value = v.Length > 0 && s.Length > v.Length ? s.Substring(0, v.Length) : s;
                    break;
            }
        }

        bool Test(List<Token> condition)
        {
            List<Token> t = new List<Token> { new Token(TokenKind.Word, "case when ") };
            t.AddRange(condition);
            t.Add(new Token(TokenKind.Word, " then 1 else 0 end"));
            return Convert.ToInt32(Evaluate(t), CultureInfo.InvariantCulture) == 1;
        }

        object Evaluate(List<Token> expression)
        {
            List<Token> t = new List<Token> { new Token(TokenKind.Word, "select ") };
            t.AddRange(expression);
            using (NpgsqlCommand cmd = Command(t, null))
            {
                object v = cmd.ExecuteScalar();
                return v ?? DBNull.Value;
            }
        }

        /// <summary>
        /// SELECT @a = x, @b = y [FROM …]: without FROM once; with FROM once a row, in the select's order, each row's
        /// expressions reading the values that the rows before gave.
        /// </summary>
        void SelectAssign(List<Token> t, int select)
        {
            List<string> names = new List<string>();
            List<Token> query = new List<Token> { new Token(TokenKind.Word, "select ") };
            int k = TSqlTranslator.NextSignificant(t, select), end = t.Count;
            while (k >= 0)
            {
                names.Add(t[k].Value);
                int eq = TSqlTranslator.NextSignificant(t, k);
                int depth = 0, m = eq + 1;
                for (; m < t.Count; m++)
                {
                    Token x = t[m];
                    if (x.IsPunct("(")) depth++;
                    else if (x.IsPunct(")")) depth--;
                    else if (depth == 0 && (x.IsPunct(",") || x.Is("from") || x.Is("where") || x.Is("group") || x.Is("order") || x.Is("having") || x.Is("union"))) break;
                }
                if (names.Count > 1) query.Add(new Token(TokenKind.Punct, ","));
                query.AddRange(t.GetRange(eq + 1, m - eq - 1));
                query.Add(new Token(TokenKind.Word, " as tsql_value" + names.Count.ToString(CultureInfo.InvariantCulture) + " "));
                end = m;
                if (m >= t.Count || !t[m].IsPunct(",")) break;
                k = TSqlTranslator.NextSignificant(t, m);
            }
            List<Token> rest = t.GetRange(end, t.Count - end);
            query.AddRange(rest);
            bool rows = TSqlTranslator.NextSignificant(rest, -1) >= 0;
            for (int row = 0; ; row++)
            {
                string wrap = rows ? "select * from ({0}) tsql_rows offset " + row.ToString(CultureInfo.InvariantCulture) + " limit 1" : null;
                using (NpgsqlCommand cmd = Command(query, wrap))
                using (NpgsqlDataReader r = cmd.ExecuteReader())
                {
                    if (!r.Read()) return;
                    object[] values = new object[names.Count];
                    for (int c = 0; c < names.Count; c++) values[c] = r.GetValue(c);
                    r.Close();
                    for (int c = 0; c < names.Count; c++) Assign(names[c], values[c]);
                }
                if (!rows) return;
            }
        }

        /// <summary>Statements without control words, translated and run as one batch; their selects' rows are results.</summary>
        void RunPlain(List<Node> plain)
        {
            if (plain.Count == 0) return;
            List<Token> t = new List<Token>();
            foreach (Node n in plain)
            {
                if (t.Count > 0) t.Add(new Token(TokenKind.Punct, ";"));
                t.AddRange(n.Tokens);
            }
            plain.Clear();
            TranslatedSql sql;
            using (NpgsqlCommand cmd = Command(t, null, out sql))
            {
                if (cmd.CommandText.Trim().Trim(';').Trim().Length == 0) return;
                Dictionary<string, string> names = new Dictionary<string, string>(m_names);
                foreach (KeyValuePair<string, string> name in sql.Names) names[name.Key] = name.Value;
                using (OleDbDataReader r = new OleDbDataReader(cmd.ExecuteReader(), names, m_connection))
                {
                    while (!r.IsClosed)
                    {
                        if (r.FieldCount > 0)
                        {
                            // Load reads one result and moves to the next (closing the reader after the last).
                            DataTable table = new DataTable();
                            table.Load(r);
                            Results.Tables.Add(table);
                        }
                        else if (!r.NextResult()) break;
                    }
                    RecordsAffected += Math.Max(r.RecordsAffected, 0);
                }
            }
        }

        NpgsqlCommand Command(List<Token> t, string wrap)
        {
            TranslatedSql sql;
            return Command(t, wrap, out sql);
        }

        /// <summary>
        /// The command for T-SQL tokens: translated (within wrap's {0} when given), the variables and markers it names
        /// bound as parameters (variables by their lower-case names, as T-SQL's names ignore case).
        /// </summary>
        NpgsqlCommand Command(List<Token> t, string wrap, out TranslatedSql sql)
        {
            StringBuilder text = new StringBuilder();
            NpgsqlCommand cmd = new NpgsqlCommand();
            HashSet<string> bound = new HashSet<string>();
            foreach (Token tok in t)
            {
                if (!IsVariable(tok) && tok.Kind != TokenKind.Marker) { text.Append(tok.Value); continue; }
                string name = tok.Value.Substring(1).ToLowerInvariant();
                text.Append('@').Append(name);
                if (!bound.Add(name)) continue;
                Variable v;
                NpgsqlParameter marker;
                if (m_variables.TryGetValue(tok.Value, out v))
                {
                    NpgsqlParameter p = new NpgsqlParameter(name, v.Type);
                    p.Value = v.Value;
                    cmd.Parameters.Add(p);
                }
                else if (m_markers.TryGetValue(name, out marker))
                {
                    cmd.Parameters.Add(marker.Clone());
                }
            }
            sql = TSqlTranslator.Translate(text.ToString());
            cmd.CommandText = wrap == null ? sql.Text : string.Format(CultureInfo.InvariantCulture, wrap, sql.Text);
            cmd.Connection = m_connection.Inner;
            cmd.Transaction = m_transaction;
            cmd.CommandTimeout = m_timeout;
            LastSql = cmd.CommandText;
            return cmd;
        }
    }
}
