// Part of the stand-in for System.Data.OleDb (see OleDbConnection.cs): turns the T-SQL that the
// program sends into PostgreSQL. Only what cannot be a function in db/schema/00-functions.sql is
// rewritten here: ? markers, [names], top n, isnull, convert, cast types, date parts, #temp
// tables, identity columns, char(n), @@identity, SET TRANSACTION, dbo. prefixes, CLUSTERED and
// ON [PRIMARY] of a key, and statements of a batch without ';'. Procedural batches (DECLARE, IF,
// WHILE, SET @v, EXEC (…)) run through TSqlBatch.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Stubs.OleDb
{
    internal enum TokenKind { Space, Word, Name, Text, Number, Marker, Punct }

    internal sealed class Token
    {
        public TokenKind Kind;
        public string Value;
        public Token(TokenKind kind, string value) { Kind = kind; Value = value; }
        public bool Is(string word) { return Kind == TokenKind.Word && string.Equals(Value, word, StringComparison.OrdinalIgnoreCase); }
        public bool IsPunct(string p) { return Kind == TokenKind.Punct && Value == p; }
        public override string ToString() { return Value; }
    }

    internal sealed class TranslatedSql
    {
        public string Text;
        /// <summary>Number of ? markers, bound in order as @p1, @p2 ...</summary>
        public int MarkerCount;
        /// <summary>Identifiers as the SQL writes them, keyed by lower case (result column names).</summary>
        public Dictionary<string, string> Names = new Dictionary<string, string>();
    }

    internal static class TSqlTranslator
    {
        public const string MarkerPrefix = "p";

        static readonly HashSet<string> StatementStarts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "insert", "update", "delete", "create", "drop", "truncate", "alter", "select", "set" };

        static readonly Dictionary<string, string> TypeNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "nvarchar", "varchar" }, { "nchar", "char" }, { "ntext", "text" }, { "datetime", "timestamp" },
            { "smalldatetime", "timestamp" }, { "bit", "boolean" }, { "money", "numeric" }, { "smallmoney", "numeric" },
            { "tinyint", "smallint" }, { "uniqueidentifier", "uuid" }, { "image", "bytea" }, { "varbinary", "bytea" },
            { "float", "float8" }, { "sysname", "varchar" },
        };

        public static TranslatedSql Translate(string sql)
        {
            TranslatedSql result = new TranslatedSql();
            List<Token> tokens = Tokenize(sql ?? string.Empty, result);
            SplitStatements(tokens);
            IdentityColumns(tokens);
            Rewrite(tokens, result);
            MoveTopToLimit(tokens);
            SelectAssignments(tokens, result);
            UnqualifyUnionOrderBy(tokens);
            BlankUnionColumns(tokens);
            StringBuilder sb = new StringBuilder(sql == null ? 16 : sql.Length + 32);
            foreach (Token t in tokens) sb.Append(t.Value);
            result.Text = sb.ToString();
            return result;
        }

        #region tokens
        internal static List<Token> Tokenize(string s, TranslatedSql result)
        {
            List<Token> list = new List<Token>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < n && char.IsWhiteSpace(s[i])) i++;
                    list.Add(new Token(TokenKind.Space, s.Substring(start, i - start)));
                }
                else if (c == '-' && i + 1 < n && s[i + 1] == '-')
                {
                    while (i < n && s[i] != '\n') i++;
                    list.Add(new Token(TokenKind.Space, s.Substring(start, i - start)));
                }
                else if (c == '/' && i + 1 < n && s[i + 1] == '*')
                {
                    int end = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? n : end + 2;
                    list.Add(new Token(TokenKind.Space, s.Substring(start, i - start)));
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\''))
                {
                    i = c == '\'' ? i + 1 : i + 2;
                    while (i < n)
                    {
                        if (s[i] == '\'' && i + 1 < n && s[i + 1] == '\'') { i += 2; continue; }
                        if (s[i] == '\'') { i++; break; }
                        i++;
                    }
                    // PostgreSQL reads N'...' too; the prefix is dropped so the literal stays untyped.
                    string lit = s.Substring(start, i - start);
                    if (lit[0] != '\'') lit = lit.Substring(1);
                    list.Add(new Token(TokenKind.Text, lit));
                }
                else if (c == '[')
                {
                    int end = s.IndexOf(']', i + 1);
                    if (end < 0) end = n;
                    string name = s.Substring(i + 1, end - i - 1);
                    i = Math.Min(end + 1, n);
                    Remember(result, name);
                    // [Name] is the unquoted Name, which PostgreSQL folds to lower case.
                    list.Add(new Token(TokenKind.Name, "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\""));
                }
                else if (c == '"')
                {
                    int end = s.IndexOf('"', i + 1);
                    i = end < 0 ? n : end + 1;
                    list.Add(new Token(TokenKind.Name, s.Substring(start, i - start)));
                }
                else if (char.IsLetter(c) || c == '_' || c == '#' || c == '@')
                {
                    i++;
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '@' || s[i] == '$')) i++;
                    string word = s.Substring(start, i - start);
                    Remember(result, word);
                    list.Add(new Token(TokenKind.Word, word));
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    list.Add(new Token(TokenKind.Number, s.Substring(start, i - start)));
                    // T-SQL reads a word right after a number ("Status = 1AND ...") as the next word; PostgreSQL refuses it.
                    if (i < n && char.IsLetter(s[i]) && !((s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+')))
                        list.Add(new Token(TokenKind.Space, " "));
                }
                else if (c == '?')
                {
                    i++;
                    result.MarkerCount++;
                    list.Add(new Token(TokenKind.Marker, "@" + MarkerPrefix + result.MarkerCount.ToString(CultureInfo.InvariantCulture)));
                }
                else
                {
                    i++;
                    if (i < n && ((c == '<' && (s[i] == '=' || s[i] == '>')) || ((c == '>' || c == '!') && s[i] == '=')))
                        i++;
                    list.Add(new Token(TokenKind.Punct, s.Substring(start, i - start)));
                }
            }
            return list;
        }

        /// <summary>An alias written as a string ('Alias'): the name in lower case as [Alias] is (T-SQL's names ignore case), remembered as written.</summary>
        static string StringAlias(string text, TranslatedSql result)
        {
            string name = text.Substring(1, text.Length - 2).Replace("''", "'");
            Remember(result, name);
            return "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";
        }

        static void Remember(TranslatedSql result, string word)
        {
            string key = word.ToLowerInvariant();
            if (!result.Names.ContainsKey(key)) result.Names.Add(key, word);
        }

        internal static int NextSignificant(List<Token> t, int i)
        {
            for (int k = i + 1; k < t.Count; k++) if (t[k].Kind != TokenKind.Space) return k;
            return -1;
        }

        internal static int PrevSignificant(List<Token> t, int i)
        {
            for (int k = i - 1; k >= 0; k--) if (t[k].Kind != TokenKind.Space) return k;
            return -1;
        }

        /// <summary>Index of the ')' that closes the '(' at open, or -1.</summary>
        internal static int Close(List<Token> t, int open)
        {
            int depth = 0;
            for (int k = open; k < t.Count; k++)
            {
                if (t[k].IsPunct("(")) depth++;
                else if (t[k].IsPunct(")") && --depth == 0) return k;
            }
            return -1;
        }
        #endregion

        /// <summary>
        /// T-SQL runs the statements of a batch one after the other without ';' between them;
        /// PostgreSQL needs it. A ';' goes before a statement keyword at the outer level that does
        /// not continue the statement before it (an UPDATE's one SET continues it; a second SET begins a new statement).
        /// </summary>
        internal static void SplitStatements(List<Token> t)
        {
            int depth = 0;
            string first = null;
            bool values = false, selected = false, updateSet = false;
            for (int i = 0; i < t.Count; i++)
            {
                Token tok = t[i];
                if (tok.IsPunct("(")) { depth++; continue; }
                if (tok.IsPunct(")")) { depth--; continue; }
                if (tok.IsPunct(";")) { if (depth == 0) first = null; continue; }
                if (tok.Kind == TokenKind.Space || depth != 0) continue;
                if (first == null) { first = tok.Kind == TokenKind.Word ? tok.Value.ToLowerInvariant() : ""; values = false; selected = false; updateSet = false; continue; }
                if (tok.Is("values")) values = true;
                if (tok.Kind != TokenKind.Word || !StatementStarts.Contains(tok.Value)) continue;
                int p = PrevSignificant(t, i);
                Token prev = p < 0 ? null : t[p];
                string w = tok.Value.ToLowerInvariant();
                bool continues =
                    (w == "select" && (((first == "insert" || first == "with") && !values && !selected) || (prev != null && (prev.Is("union") || prev.Is("all") || prev.Is("except") || prev.Is("intersect") || prev.Is("as")))))
                    || (w == "set" && ((first == "update" && !updateSet) || (prev != null && (prev.Is("null") || prev.Is("default") || prev.Is("on")))))
                    || ((w == "delete" || w == "update") && prev != null && (prev.Is("on") || prev.Is("for")))
                    || (w == "select" && first == "set" && prev != null && prev.IsPunct("="))
                    || (first == "set" && prev != null && (prev.Is("level") || prev.Is("transaction")))
                    || ((w == "alter" || w == "drop") && first == "alter" && NextSignificant(t, i) >= 0 && (t[NextSignificant(t, i)].Is("column") || t[NextSignificant(t, i)].Is("constraint")));
                if (w == "select") selected = true;
                if (w == "set" && first == "update") updateSet = true;
                if (continues) continue;
                t.Insert(i, new Token(TokenKind.Punct, ";"));
                i++;
                first = w;
                values = false;
                selected = w == "select";
                updateSet = false;
            }
        }

        /// <summary>
        /// create table T (… c int identity[(seed, step)] …): c becomes PostgreSQL's identity column, and an insert into T
        /// without a column list (T-SQL leaves the identity column out) names T's other columns.
        /// </summary>
        static void IdentityColumns(List<Token> t)
        {
            Dictionary<string, string> others = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < t.Count; i++)
            {
                int table = t[i].Is("create") ? NextSignificant(t, i) : -1;
                int name = table >= 0 && t[table].Is("table") ? NextSignificant(t, table) : -1;
                int open = name >= 0 ? NextSignificant(t, name) : -1;
                int close = open >= 0 && t[open].IsPunct("(") ? Close(t, open) : -1;
                if (close < 0) continue;
                List<string> columns = new List<string>();
                bool identity = false, start = true;
                int depth = 0;
                for (int k = open + 1; k < close; k++)
                {
                    if (t[k].IsPunct("(")) depth++;
                    else if (t[k].IsPunct(")")) depth--;
                    else if (depth == 0 && t[k].IsPunct(",")) start = true;
                    else if (depth == 0 && t[k].Kind != TokenKind.Space && start)
                    {
                        start = false;
                        if (!(t[k].Is("constraint") || t[k].Is("primary") || t[k].Is("unique") || t[k].Is("foreign") || t[k].Is("check"))) columns.Add(t[k].Value);
                    }
                    else if (depth == 0 && t[k].Is("identity"))
                    {
                        identity = true;
                        columns.RemoveAt(columns.Count - 1);
                        t[k].Value = "generated by default as identity";
                        int seed = NextSignificant(t, k);
                        if (seed >= 0 && t[seed].IsPunct("("))
                        {
                            int end = Close(t, seed);
                            t.RemoveRange(seed, end - seed + 1);
                            close -= end - seed + 1;
                        }
                    }
                }
                if (identity) others[t[name].Value] = string.Join(", ", columns);
            }
            for (int i = 0; i < t.Count && others.Count > 0; i++)
            {
                int name = t[i].Is("insert") ? NextSignificant(t, i) : -1;
                if (name >= 0 && t[name].Is("into")) name = NextSignificant(t, name);
                string list;
                if (name < 0 || !others.TryGetValue(t[name].Value, out list)) continue;
                int next = NextSignificant(t, name);
                if (next >= 0 && (t[next].Is("select") || t[next].Is("values")))
                    t.Insert(name + 1, new Token(TokenKind.Word, " (" + list + ")"));
            }
        }

        /// <summary>
        /// The ORDER BY of a UNION names result columns; T-SQL lets it write them as alias.column
        /// of the first query, PostgreSQL does not: the alias is dropped there, and where the first query
        /// names that column with AS (B.Name As EName), the ORDER BY takes that name.
        /// </summary>
        static void UnqualifyUnionOrderBy(List<Token> t)
        {
            int depth = 0;
            bool union = false, order = false;
            for (int i = 0; i < t.Count; i++)
            {
                Token tok = t[i];
                if (tok.IsPunct("(")) depth++;
                else if (tok.IsPunct(")")) depth--;
                else if (depth != 0 || tok.Kind == TokenKind.Space) continue;
                else if (tok.IsPunct(";")) union = order = false;
                else if (tok.Is("union")) union = true;
                else if (tok.Is("order") && union) order = true;
                else if (order && (tok.Kind == TokenKind.Word || tok.Kind == TokenKind.Name) && i + 2 < t.Count && t[i + 1].IsPunct(".")
                    && (t[i + 2].Kind == TokenKind.Word || t[i + 2].Kind == TokenKind.Name))
                {
                    for (int k = 0, d = 0; k + 2 < i && !(d == 0 && t[k].Is("union")); k++)
                    {
                        if (t[k].IsPunct("(")) d++;
                        else if (t[k].IsPunct(")")) d--;
                        else if (d == 0 && string.Equals(t[k].Value, t[i].Value, StringComparison.OrdinalIgnoreCase) && t[k + 1].IsPunct(".")
                            && string.Equals(t[k + 2].Value, t[i + 2].Value, StringComparison.OrdinalIgnoreCase))
                        {
                            int a = NextSignificant(t, k + 2), n = a < 0 ? -1 : NextSignificant(t, a);
                            if (n >= 0 && t[a].Is("as")) t[i + 2] = new Token(t[n].Kind, t[n].Value);
                        }
                    }
                    t.RemoveRange(i, 2);
                }
            }
        }

        /// <summary>
        /// A blank ' ' as a column of a UNION's selects: T-SQL converts it to the column's type (0 of a number), PostgreSQL
        /// refuses it for a number. It becomes null, which a desc order puts last, where T-SQL's 0 goes.
        /// </summary>
        static void BlankUnionColumns(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                int p = PrevSignificant(t, i), n = NextSignificant(t, i);
                if (t[i].Kind != TokenKind.Text || t[i].Value != "' '" || p < 0 || !(t[p].Is("select") || t[p].IsPunct(","))
                    || !(n < 0 || t[n].IsPunct(",") || t[n].Kind == TokenKind.Word || t[n].Kind == TokenKind.Name)) continue;
                // A UNION at the select's own level, before or after the column.
                for (int dir = -1; dir <= 1; dir += 2)
                    for (int k = i + dir, depth = 0; k >= 0 && k < t.Count && depth >= 0 && !(depth == 0 && t[k].IsPunct(";")); k += dir)
                    {
                        if (t[k].IsPunct(dir < 0 ? ")" : "(")) depth++;
                        else if (t[k].IsPunct(dir < 0 ? "(" : ")")) depth--;
                        else if (depth == 0 && t[k].Is("union")) { t[i].Kind = TokenKind.Word; t[i].Value = "null"; }
                    }
            }
        }

        static void Rewrite(List<Token> t, TranslatedSql result)
        {
            // For each open '(': 'c' in cast(...), 't' around the columns of create table, else ' '.
            Stack<char> parens = new Stack<char>();
            for (int i = 0; i < t.Count; i++)
            {
                Token tok = t[i];
                if (tok.IsPunct("("))
                {
                    int p = PrevSignificant(t, i);
                    int pp = p < 0 ? -1 : PrevSignificant(t, p);
                    int ppp = pp < 0 ? -1 : PrevSignificant(t, pp);
                    bool ddl = pp >= 0 && t[pp].Is("table") && ppp >= 0 && (t[ppp].Is("create") || t[ppp].Value.Trim().Equals("temp", StringComparison.OrdinalIgnoreCase));
                    parens.Push(p >= 0 && t[p].Is("cast") ? 'c' : ddl ? 't' : ' ');
                    continue;
                }
                if (tok.IsPunct(")")) { if (parens.Count > 0) parens.Pop(); continue; }
                int next = NextSignificant(t, i);
                if ((tok.Is("dbo") || (tok.Kind == TokenKind.Name && tok.Value == "\"dbo\"")) && next >= 0 && t[next].IsPunct("."))
                {
                    // Tables live in PostgreSQL's default schema; the owner prefix is dropped.
                    t.RemoveRange(i, next - i + 1);
                    i--;
                    continue;
                }
                if (tok.Kind == TokenKind.Text)
                {
                    // select ... as 'Alias': a column alias written as a string.
                    int p = PrevSignificant(t, i);
                    if (p >= 0 && t[p].Is("as") && (parens.Count == 0 || parens.Peek() != 'c'))
                    {
                        tok.Kind = TokenKind.Name;
                        tok.Value = StringAlias(tok.Value, result);
                    }
                    continue;
                }
                if (tok.Kind != TokenKind.Word) continue;

                bool call = next >= 0 && t[next].IsPunct("(");
                string w = tok.Value.ToLowerInvariant();

                if (w == "isnull" && call) { tok.Value = "coalesce"; continue; }
                // T-SQL's NULL is its lowest value: last in a desc order (PostgreSQL's is first).
                if (w == "desc") { tok.Value += " nulls last"; continue; }
                // primary key clustered (…) on [PRIMARY]: PostgreSQL has no clustered keys and no filegroups.
                if (w == "clustered" && PrevSignificant(t, i) >= 0 && (t[PrevSignificant(t, i)].Is("key") || t[PrevSignificant(t, i)].Is("unique")))
                {
                    t.RemoveAt(i--);
                    continue;
                }
                if (w == "on" && next >= 0 && t[next].Value == "\"primary\"" && (NextSignificant(t, next) < 0 || t[NextSignificant(t, next)].IsPunct(";")))
                {
                    t.RemoveRange(i, next - i + 1);
                    i--;
                    continue;
                }
                if ((w == "char" || w == "nchar") && call && (parens.Count == 0 || parens.Peek() == ' '))
                {
                    // char(n) in an expression is the character of code n (a type after a column's name or AS).
                    int prev = PrevSignificant(t, i);
                    if (prev < 0 || (t[prev].Kind == TokenKind.Punct && !t[prev].IsPunct(".")) || t[prev].Is("select") || t[prev].Is("when")
                        || t[prev].Is("then") || t[prev].Is("else"))
                        tok.Value = "chr";
                    continue;
                }
                // limit used as a name (T-SQL has no limit clause; a reserved word in PostgreSQL).
                if (w == "limit")
                {
                    int prev = PrevSignificant(t, i);
                    if ((prev >= 0 && (t[prev].Is("as") || t[prev].IsPunct("."))) || (next >= 0 && (t[next].Is("as") || t[next].Is("from")
                        || t[next].IsPunct(",") || t[next].IsPunct(")") || t[next].IsPunct("="))))
                    {
                        tok.Kind = TokenKind.Name; tok.Value = "\"limit\"";
                    }
                    continue;
                }
                if (w == "insert" && next >= 0 && !t[next].Is("into") && (t[next].Kind == TokenKind.Word || t[next].Kind == TokenKind.Name)) { t.Insert(next, new Token(TokenKind.Word, "into ")); continue; }
                if (w == "delete" && next >= 0 && !t[next].Is("from") && (t[next].Kind == TokenKind.Word || t[next].Kind == TokenKind.Name))
                {
                    RewriteDelete(t, i, next);
                    continue;
                }
                if (w == "update" && next >= 0 && (t[next].Kind == TokenKind.Word || t[next].Kind == TokenKind.Name))
                {
                    RewriteUpdateFrom(t, i, next);
                    continue;
                }
                if (w == "@@identity") { tok.Value = "lastval()"; continue; }
                if ((w == "clustered" || w == "nonclustered") && next >= 0 && t[next].Is("index"))
                {
                    // create [unique] clustered index: PostgreSQL's index has no such kind (its table is a heap).
                    t.RemoveRange(i, next - i);
                    i--;
                    continue;
                }
                if (w.StartsWith("#", StringComparison.Ordinal))
                {
                    // #temp tables: a temporary table of the session, named with its '#'.
                    tok.Kind = TokenKind.Name;
                    tok.Value = "\"" + w + "\"";
                    int p = PrevSignificant(t, i);
                    if (p >= 0 && t[p].Is("table"))
                    {
                        int pp = PrevSignificant(t, p);
                        if (pp >= 0 && t[pp].Is("create")) t.Insert(p, new Token(TokenKind.Word, "temp "));
                    }
                    else if (p >= 0 && t[p].Is("into"))
                    {
                        int pp = PrevSignificant(t, p);
                        if (pp < 0 || !t[pp].Is("insert")) t.Insert(i, new Token(TokenKind.Word, "temp "));
                    }
                    continue;
                }
                if (w == "set" && next >= 0 && t[next].Is("nocount"))
                {
                    // SET NOCOUNT has no meaning here: the counts are not sent as results.
                    int onOff = NextSignificant(t, next);
                    int to = onOff >= 0 && (t[onOff].Is("on") || t[onOff].Is("off")) ? onOff : next;
                    int semi = NextSignificant(t, to);
                    if (semi >= 0 && t[semi].IsPunct(";")) to = semi;
                    t.RemoveRange(i, to - i + 1);
                    i--;
                    continue;
                }
                if (w == "set" && next >= 0 && t[next].Is("transaction"))
                {
                    // SET TRANSACTION outside a transaction is the session's level in T-SQL.
                    t.Insert(next, new Token(TokenKind.Word, "session characteristics as "));
                    continue;
                }
                if ((w == "datediff" || w == "dateadd" || w == "datepart" || w == "datename") && call)
                {
                    int part = NextSignificant(t, next);
                    if (part >= 0 && t[part].Kind == TokenKind.Word)
                    {
                        t[part].Kind = TokenKind.Text;
                        t[part].Value = "'" + t[part].Value + "'";
                    }
                    continue;
                }
                if (w == "convert" && call)
                {
                    RewriteConvert(t, i, next);
                    continue;
                }
                if (parens.Count > 0 && parens.Peek() != ' ' && TypeNames.ContainsKey(w))
                {
                    // The type of a cast, or of a column (the word after the column's name).
                    int p = PrevSignificant(t, i);
                    if (p >= 0 && (parens.Peek() == 'c' ? t[p].Is("as") : (t[p].Kind == TokenKind.Word || t[p].Kind == TokenKind.Name)))
                        tok.Value = TypeNames[w];
                }
            }
        }

        /// <summary>convert(type, value[, style]) becomes cast(value as type), dates formatted by style.</summary>
        static void RewriteConvert(List<Token> t, int at, int open)
        {
            int close = Close(t, open);
            if (close < 0) return;
            List<int> commas = new List<int>();
            int depth = 0;
            for (int k = open + 1; k < close; k++)
            {
                if (t[k].IsPunct("(")) depth++;
                else if (t[k].IsPunct(")")) depth--;
                else if (depth == 0 && t[k].IsPunct(",")) commas.Add(k);
            }
            if (commas.Count == 0) return;
            StringBuilder type = new StringBuilder();
            for (int k = open + 1; k < commas[0]; k++) type.Append(t[k].Value);
            string typeText = type.ToString().Trim();
            string baseType = typeText.Split('(')[0].Trim();
            string mapped;
            if (TypeNames.TryGetValue(baseType, out mapped)) typeText = mapped + typeText.Substring(baseType.Length);
            bool textType = mapped == "varchar" || mapped == "char" || baseType.Equals("varchar", StringComparison.OrdinalIgnoreCase)
                || baseType.Equals("char", StringComparison.OrdinalIgnoreCase);
            // T-SQL's char without a length in convert is char(30); PostgreSQL's would be char(1).
            if (typeText.Equals("char", StringComparison.OrdinalIgnoreCase)) typeText = "char(30)";
            int valueEnd = commas.Count > 1 ? commas[1] : close;

            List<Token> repl = new List<Token>();
            repl.Add(new Token(TokenKind.Word, "cast"));
            repl.Add(new Token(TokenKind.Punct, "("));
            bool styled = commas.Count > 1 && textType;
            if (styled)
            {
                repl.Add(new Token(TokenKind.Word, "tsql_style"));
                repl.Add(new Token(TokenKind.Punct, "("));
            }
            for (int k = commas[0] + 1; k < valueEnd; k++) repl.Add(t[k]);
            if (styled)
            {
                for (int k = valueEnd; k < close; k++) repl.Add(t[k]);
                repl.Add(new Token(TokenKind.Punct, ")"));
            }
            repl.Add(new Token(TokenKind.Space, " "));
            repl.Add(new Token(TokenKind.Word, "as"));
            repl.Add(new Token(TokenKind.Space, " "));
            repl.Add(new Token(TokenKind.Word, typeText));
            repl.Add(new Token(TokenKind.Punct, ")"));
            t.RemoveRange(at, close - at + 1);
            t.InsertRange(at, repl);
        }

        /// <summary>
        /// delete T where ... becomes delete from T where ...; delete T from S ... where ... becomes
        /// delete from T using S ... where ... (S not naming T again).
        /// </summary>
        static void RewriteDelete(List<Token> t, int at, int target)
        {
            int prev = PrevSignificant(t, at);
            if (prev >= 0 && t[prev].Is("on")) return;
            string name = t[target].Value;
            t.Insert(target, new Token(TokenKind.Word, "from "));
            target++;
            int k = NextSignificant(t, target);
            if (k >= 0 && t[k].IsPunct("."))
            {
                name = t[NextSignificant(t, k)].Value;
                k = NextSignificant(t, NextSignificant(t, k));
            }
            if (k < 0 || !t[k].Is("from")) return;
            // delete T from T A join ...: T again among the sources would make PostgreSQL delete every
            // row of T; that form is left as it is (and fails).
            int source = NextSignificant(t, k);
            if (source >= 0 && string.Equals(t[source].Value.Trim('"'), name.Trim('"'), StringComparison.OrdinalIgnoreCase)) return;
            t[k].Value = "using";
        }

        /// <summary>
        /// update T set ... from T join ... where ... (T again as the first source, no alias) becomes
        /// update T set ... where T.ctid in (select T.ctid from T join ... where ...): PostgreSQL
        /// refuses T named twice. update T set ... from T, X ... where ... drops T from the sources.
        /// </summary>
        static void RewriteUpdateFrom(List<Token> t, int at, int target)
        {
            int prev = PrevSignificant(t, at);
            if (prev >= 0 && (t[prev].Is("on") || t[prev].Is("for"))) return;
            string name = t[target].Value.Trim('"');
            int from = -1, end = t.Count, depth = 0;
            for (int m = target + 1; m < t.Count; m++)
            {
                if (t[m].IsPunct("(")) depth++;
                else if (t[m].IsPunct(")")) depth--;
                else if (depth == 0 && t[m].IsPunct(";")) { end = m; break; }
                else if (depth == 0 && from < 0 && t[m].Is("from")) from = m;
            }
            if (from < 0) return;
            int source = NextSignificant(t, from);
            if (source < 0 || !string.Equals(t[source].Value.Trim('"'), name, StringComparison.OrdinalIgnoreCase)) return;
            int after = NextSignificant(t, source);
            if (after >= 0 && after < end && !(t[after].Is("join") || t[after].Is("left") || t[after].Is("right") || t[after].Is("inner")
                || t[after].Is("full") || t[after].Is("cross") || t[after].Is("where") || t[after].IsPunct(","))) return;
            if (after >= 0 && after < end && (t[after].Is("inner") || t[after].Is("join")) && UpdateFromInnerJoins(t, source, after, end)) return;
            if (after >= 0 && after < end && t[after].IsPunct(","))
            {
                // from T, X ... where ...: PostgreSQL's own from X ... where ..., so the set clause may read X.
                t.RemoveRange(source, NextSignificant(t, after) - source);
                return;
            }
            string key = (name.StartsWith("#", StringComparison.Ordinal) ? "\"" + name.ToLowerInvariant() + "\"" : t[target].Value) + ".ctid";
            t.Insert(end, new Token(TokenKind.Punct, ")"));
            t.InsertRange(from, new[] { new Token(TokenKind.Word, "where"), new Token(TokenKind.Space, " "), new Token(TokenKind.Word, key),
                new Token(TokenKind.Space, " "), new Token(TokenKind.Word, "in"), new Token(TokenKind.Space, " "), new Token(TokenKind.Punct, "("),
                new Token(TokenKind.Word, "select"), new Token(TokenKind.Space, " "), new Token(TokenKind.Word, key), new Token(TokenKind.Space, " ") });
        }

        /// <summary>
        /// from T inner join X on c1 inner join Y on c2 ... [where w], only inner joins, becomes PostgreSQL's own
        /// from X, Y ... where (c1) and (c2) ... [and (w)], so the set clause may read the joined tables (PostgreSQL
        /// lets no join condition name T).
        /// </summary>
        static bool UpdateFromInnerJoins(List<Token> t, int source, int after, int end)
        {
            List<List<Token>> tables = new List<List<Token>>(), conditions = new List<List<Token>>();
            List<Token> part = null;
            int where = end, depth = 0;
            for (int m = after; m < end; m++)
            {
                Token x = t[m];
                if (depth == 0)
                {
                    if (x.Is("left") || x.Is("right") || x.Is("full") || x.Is("cross") || x.IsPunct(",")) return false;
                    if (x.Is("inner")) continue;
                    if (x.Is("join")) { part = new List<Token>(); tables.Add(part); continue; }
                    if (x.Is("on")) { part = new List<Token>(); conditions.Add(part); continue; }
                    if (x.Is("where")) { where = m; break; }
                }
                if (x.IsPunct("(")) depth++;
                else if (x.IsPunct(")")) depth--;
                if (part != null) part.Add(x);
            }
            if (tables.Count == 0 || tables.Count != conditions.Count) return false;
            List<Token> replaced = new List<Token>();
            for (int k = 0; k < tables.Count; k++)
            {
                if (k > 0) replaced.Add(new Token(TokenKind.Punct, ","));
                replaced.AddRange(tables[k]);
            }
            replaced.Add(new Token(TokenKind.Word, " where"));
            for (int k = 0; k < conditions.Count; k++)
            {
                replaced.Add(new Token(TokenKind.Word, k == 0 ? " (" : " and ("));
                replaced.AddRange(conditions[k]);
                replaced.Add(new Token(TokenKind.Punct, ")"));
            }
            if (where < end)
            {
                replaced.Add(new Token(TokenKind.Word, " and ("));
                replaced.AddRange(t.GetRange(where + 1, end - where - 1));
                replaced.Add(new Token(TokenKind.Punct, ")"));
            }
            t.RemoveRange(source, end - source);
            t.InsertRange(source, replaced);
            return true;
        }

        /// <summary>select Alias = expression (or 'Alias' = ...), ... becomes select expression as Alias, ...</summary>
        static void SelectAssignments(List<Token> t, TranslatedSql result)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("select")) continue;
                int start = NextSignificant(t, i);
                if (start >= 0 && (t[start].Is("distinct") || t[start].Is("all"))) start = NextSignificant(t, start);
                while (start >= 0)
                {
                    // One item of the select list: up to ',' or the end of the list at this level.
                    int depth = 0, end = -1;
                    for (int m = start; m < t.Count; m++)
                    {
                        Token x = t[m];
                        if (x.IsPunct("(")) depth++;
                        else if (x.IsPunct(")")) { if (depth == 0) { end = m; break; } depth--; }
                        else if (depth == 0 && (x.IsPunct(",") || x.IsPunct(";") || x.Is("from") || x.Is("into") || x.Is("where")
                            || x.Is("union") || x.Is("order") || x.Is("group") || x.Is("having") || x.Is("limit"))) { end = m; break; }
                    }
                    if (end < 0) end = t.Count;
                    int eq = NextSignificant(t, start);
                    if ((t[start].Kind == TokenKind.Word || t[start].Kind == TokenKind.Name || t[start].Kind == TokenKind.Text) && !t[start].Value.StartsWith("@", StringComparison.Ordinal)
                        && eq >= 0 && eq < end && t[eq].IsPunct("="))
                    {
                        Token alias = t[start];
                        // 'Alias' = expr: the alias written as a string.
                        if (alias.Kind == TokenKind.Text)
                            alias = new Token(TokenKind.Name, StringAlias(alias.Value, result));
                        int exprStart = eq + 1;
                        List<Token> tail = new List<Token>();
                        tail.Add(new Token(TokenKind.Space, " "));
                        tail.Add(new Token(TokenKind.Word, "as"));
                        tail.Add(new Token(TokenKind.Space, " "));
                        tail.Add(alias);
                        tail.Add(new Token(TokenKind.Space, " "));
                        t.InsertRange(end, tail);
                        t.RemoveRange(start, exprStart - start);
                        end += tail.Count - (exprStart - start);
                    }
                    if (end >= t.Count || !t[end].IsPunct(",")) break;
                    start = NextSignificant(t, end);
                }
            }
        }

        /// <summary>select [distinct] top n ... becomes select [distinct] ... limit n.</summary>
        static void MoveTopToLimit(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("select")) continue;
                int k = NextSignificant(t, i);
                if (k >= 0 && (t[k].Is("distinct") || t[k].Is("all"))) k = NextSignificant(t, k);
                if (k < 0 || !t[k].Is("top")) continue;
                int from = k;
                int n = NextSignificant(t, k);
                if (n < 0) continue;
                List<Token> count = new List<Token>();
                int last;
                if (t[n].IsPunct("("))
                {
                    last = Close(t, n);
                    if (last < 0) continue;
                    for (int m = n; m <= last; m++) count.Add(t[m]);
                }
                else
                {
                    last = n;
                    count.Add(t[n]);
                }
                int after = NextSignificant(t, last);
                if (after >= 0 && t[after].Is("percent"))
                {
                    // top 100 percent: every row.
                    t.RemoveRange(from, after - from + 1);
                    continue;
                }
                t.RemoveRange(from, last - from + 1);
                // The end of this select: a ')' or ';' at its own level, or the end of the text.
                int depth = 0, end = t.Count;
                for (int m = from; m < t.Count; m++)
                {
                    if (t[m].IsPunct("(")) depth++;
                    else if (t[m].IsPunct(")")) { if (depth == 0) { end = m; break; } depth--; }
                    else if (t[m].IsPunct(";") && depth == 0) { end = m; break; }
                }
                List<Token> limit = new List<Token>();
                limit.Add(new Token(TokenKind.Space, " "));
                limit.Add(new Token(TokenKind.Word, "limit"));
                limit.Add(new Token(TokenKind.Space, " "));
                limit.AddRange(count);
                limit.Add(new Token(TokenKind.Space, " "));
                t.InsertRange(end, limit);
            }
        }
    }
}
