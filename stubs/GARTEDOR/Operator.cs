// Stand-in for the formula engine Kingdee.GARTEDOR (outside code, not in the tree): a small working
// replacement with the members its callers use (AttendanceRule, FormulaData). It evaluates the
// formula for real. The formula language is the plain one of the editor's items:
//   statements, one a line or separated by ';':   [item] = expression
//                                                  IF condition THEN statements [ELSE statements] END IF
//   expressions: numbers, 'text' or "text", TRUE/FALSE, [item], ( ), unary -, * /, + - (+ joins text
//   when a side is not a number), = <> != < > <= >= (numbers, else dates, else text), NOT, AND, OR.
// An item that a statement assigns is a left value (LValue); the caller sets the others' values by
// name before Execute. A missing value (null, DBNull) counts as 0 in arithmetic and as '' in text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Kingdee.GARTEDOR
{
    /// <summary>The value of an item.</summary>
    public class ItemData
    {
        public object Value { get; set; }
    }

    /// <summary>An item ([name]) of a formula.</summary>
    public class Item
    {
        internal Item(string name)
        {
            Name = name;
            Data = new ItemData();
            LValueNull = true;
        }

        public string Name { get; private set; }

        /// <summary>The formula assigns this item.</summary>
        public bool LValue { get; internal set; }

        /// <summary>The last Execute gave this left value no value.</summary>
        public bool LValueNull { get; internal set; }

        public ItemData Data { get; private set; }
    }

    /// <summary>A formula: its items by name (enumerated as DictionaryEntry name → Item), a syntax check and its execution.</summary>
    public class Operator : IEnumerable
    {
        string m_formula = string.Empty;
        List<Node> m_program;
        Hashtable m_items = new Hashtable(StringComparer.OrdinalIgnoreCase);
        Exception m_error;
        int m_errorPos = -1;

        public string Formula
        {
            get { return m_formula; }
            set
            {
                m_formula = value ?? string.Empty;
                m_program = null;
                m_error = null;
                m_errorPos = -1;
                m_items = new Hashtable(StringComparer.OrdinalIgnoreCase);
                Parse();
            }
        }

        /// <summary>The position (0-based) in the formula where the syntax error was found, -1 if none.</summary>
        public int ErrorPos { get { return m_errorPos; } }

        public Exception SyntaxError { get { return m_error; } }

        public bool SyntaxCheck()
        {
            return m_error == null;
        }

        public object this[string name]
        {
            get
            {
                Item item = (Item)m_items[name];
                return item == null ? null : item.Data.Value;
            }
            set
            {
                Item item = (Item)m_items[name];
                if (item == null)
                    throw new ArgumentException("The formula has no item [" + name + "].");
                item.Data.Value = value;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        /// <summary>Runs the statements; the left values get their results. False when the formula has a syntax error.</summary>
        public bool Execute()
        {
            if (m_error != null)
                return false;
            foreach (Item item in m_items.Values)
                if (item.LValue)
                    item.LValueNull = true;
            Run(m_program);
            return true;
        }

        #region 解析

        enum Kind { Number, Text, Item, Word, Symbol, End }

        struct Token
        {
            public Kind Kind;
            public string Text;
            public int Pos;
        }

        List<Token> m_tokens;
        int m_next;

        void Parse()
        {
            try
            {
                m_tokens = Tokenize(m_formula);
                m_next = 0;
                m_program = Statements(false);
                if (Peek.Kind != Kind.End)
                    throw Error("Unexpected '" + Peek.Text + "'.");
            }
            catch (FormatException e)
            {
                m_error = e;
                m_program = null;
            }
        }

        FormatException Error(string message)
        {
            m_errorPos = m_next < m_tokens.Count ? m_tokens[m_next].Pos : m_formula.Length;
            return new FormatException(message + " (position " + m_errorPos + ")");
        }

        List<Token> Tokenize(string s)
        {
            List<Token> tokens = new List<Token>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (c == '\n' || c == '\r' || c == ';')
                {
                    tokens.Add(new Token { Kind = Kind.Symbol, Text = ";", Pos = i });
                    i++;
                }
                else if (char.IsWhiteSpace(c))
                    i++;
                else if (c == '[')
                {
                    int end = s.IndexOf(']', i + 1);
                    if (end < 0) { m_errorPos = i; throw new FormatException("An item is not closed with ']' (position " + i + ")"); }
                    tokens.Add(new Token { Kind = Kind.Item, Text = s.Substring(i + 1, end - i - 1).Trim(), Pos = i });
                    i = end + 1;
                }
                else if (c == '\'' || c == '"')
                {
                    int end = s.IndexOf(c, i + 1);
                    if (end < 0) { m_errorPos = i; throw new FormatException("A text is not closed (position " + i + ")"); }
                    tokens.Add(new Token { Kind = Kind.Text, Text = s.Substring(i + 1, end - i - 1), Pos = i });
                    i = end + 1;
                }
                else if (char.IsDigit(c) || c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1]))
                {
                    int start = i;
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    tokens.Add(new Token { Kind = Kind.Number, Text = s.Substring(start, i - start), Pos = start });
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    int start = i;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_')) i++;
                    tokens.Add(new Token { Kind = Kind.Word, Text = s.Substring(start, i - start).ToUpperInvariant(), Pos = start });
                }
                else
                {
                    string two = i + 1 < s.Length ? s.Substring(i, 2) : null;
                    if (two == "<>" || two == "!=" || two == "<=" || two == ">=")
                    {
                        tokens.Add(new Token { Kind = Kind.Symbol, Text = two == "!=" ? "<>" : two, Pos = i });
                        i += 2;
                    }
                    else if ("+-*/()=<>".IndexOf(c) >= 0)
                    {
                        tokens.Add(new Token { Kind = Kind.Symbol, Text = c.ToString(), Pos = i });
                        i++;
                    }
                    else
                    {
                        m_errorPos = i;
                        throw new FormatException("Unexpected character '" + c + "' (position " + i + ")");
                    }
                }
            }
            tokens.Add(new Token { Kind = Kind.End, Text = "", Pos = s.Length });
            return tokens;
        }

        Token Peek { get { return m_tokens[m_next]; } }

        bool IsWord(string word) { return Peek.Kind == Kind.Word && Peek.Text == word; }
        bool IsSymbol(string symbol) { return Peek.Kind == Kind.Symbol && Peek.Text == symbol; }

        void Expect(bool ok, string what)
        {
            if (!ok) throw Error(what + " expected.");
            m_next++;
        }

        Item ItemOf(string name)
        {
            Item item = (Item)m_items[name];
            if (item == null)
            {
                item = new Item(name);
                m_items[name] = item;
            }
            return item;
        }

        /// <summary>Statements up to the end, or (inside IF) up to ELSE / END.</summary>
        List<Node> Statements(bool inIf)
        {
            List<Node> list = new List<Node>();
            while (true)
            {
                while (IsSymbol(";")) m_next++;
                if (Peek.Kind == Kind.End || inIf && (IsWord("ELSE") || IsWord("END")))
                    return list;
                if (IsWord("IF"))
                {
                    m_next++;
                    Node node = new Node { Op = "IF", Left = Expression() };
                    Expect(IsWord("THEN"), "THEN");
                    node.Then = Statements(true);
                    if (IsWord("ELSE"))
                    {
                        m_next++;
                        node.Else = Statements(true);
                    }
                    Expect(IsWord("END"), "END IF");
                    Expect(IsWord("IF"), "END IF");
                    list.Add(node);
                }
                else
                {
                    if (Peek.Kind != Kind.Item)
                        throw Error("An item to assign ([name] = …)");
                    Item target = ItemOf(Peek.Text);
                    target.LValue = true;
                    m_next++;
                    Expect(IsSymbol("="), "'='");
                    list.Add(new Node { Op = ":=", Item = target, Left = Expression() });
                }
                if (Peek.Kind != Kind.End && !IsSymbol(";") && !(inIf && (IsWord("ELSE") || IsWord("END"))))
                    throw Error("End of statement");
            }
        }

        Node Expression()
        {
            Node left = AndExpression();
            while (IsWord("OR")) { m_next++; left = new Node { Op = "OR", Left = left, Right = AndExpression() }; }
            return left;
        }

        Node AndExpression()
        {
            Node left = NotExpression();
            while (IsWord("AND")) { m_next++; left = new Node { Op = "AND", Left = left, Right = NotExpression() }; }
            return left;
        }

        Node NotExpression()
        {
            if (IsWord("NOT")) { m_next++; return new Node { Op = "NOT", Left = NotExpression() }; }
            Node left = Sum();
            if (Peek.Kind == Kind.Symbol && Array.IndexOf(new[] { "=", "<>", "<", ">", "<=", ">=" }, Peek.Text) >= 0)
            {
                string op = Peek.Text;
                m_next++;
                left = new Node { Op = op, Left = left, Right = Sum() };
            }
            return left;
        }

        Node Sum()
        {
            Node left = Product();
            while (IsSymbol("+") || IsSymbol("-")) { string op = Peek.Text; m_next++; left = new Node { Op = op, Left = left, Right = Product() }; }
            return left;
        }

        Node Product()
        {
            Node left = Unary();
            while (IsSymbol("*") || IsSymbol("/")) { string op = Peek.Text; m_next++; left = new Node { Op = op, Left = left, Right = Unary() }; }
            return left;
        }

        Node Unary()
        {
            if (IsSymbol("-")) { m_next++; return new Node { Op = "NEG", Left = Unary() }; }
            Token t = Peek;
            switch (t.Kind)
            {
                case Kind.Number:
                    m_next++;
                    return new Node { Op = "CONST", Value = decimal.Parse(t.Text, CultureInfo.InvariantCulture) };
                case Kind.Text:
                    m_next++;
                    return new Node { Op = "CONST", Value = t.Text };
                case Kind.Item:
                    m_next++;
                    return new Node { Op = "ITEM", Item = ItemOf(t.Text) };
                case Kind.Word:
                    if (t.Text == "TRUE" || t.Text == "FALSE") { m_next++; return new Node { Op = "CONST", Value = t.Text == "TRUE" }; }
                    break;
                case Kind.Symbol:
                    if (t.Text == "(")
                    {
                        m_next++;
                        Node inner = Expression();
                        Expect(IsSymbol(")"), "')'");
                        return inner;
                    }
                    break;
            }
            throw Error("A value");
        }

        #endregion

        #region 执行

        class Node
        {
            public string Op;
            public Node Left, Right;
            public Item Item;
            public object Value;
            public List<Node> Then, Else;
        }

        void Run(List<Node> statements)
        {
            if (statements == null)
                return;
            foreach (Node node in statements)
            {
                if (node.Op == "IF")
                    Run(ToBool(Eval(node.Left)) ? node.Then : node.Else);
                else
                {
                    object value = Eval(node.Left);
                    node.Item.Data.Value = value;
                    node.Item.LValueNull = value == null;
                }
            }
        }

        object Eval(Node node)
        {
            switch (node.Op)
            {
                case "CONST": return node.Value;
                case "ITEM": return node.Item.Data.Value is DBNull ? null : node.Item.Data.Value;
                case "NEG": return -ToDecimal(Eval(node.Left));
                case "NOT": return !ToBool(Eval(node.Left));
                case "AND": return ToBool(Eval(node.Left)) && ToBool(Eval(node.Right));
                case "OR": return ToBool(Eval(node.Left)) || ToBool(Eval(node.Right));
            }
            object a = Eval(node.Left), b = Eval(node.Right);
            decimal x, y;
            bool numbers = TryDecimal(a, out x) && TryDecimal(b, out y);
            switch (node.Op)
            {
                case "+":
                    if (!numbers && (a is string || b is string))
                        return ToText(a) + ToText(b);
                    return ToDecimal(a) + ToDecimal(b);
                case "-": return ToDecimal(a) - ToDecimal(b);
                case "*": return ToDecimal(a) * ToDecimal(b);
                case "/":
                    decimal d = ToDecimal(b);
                    if (d == 0)
                        throw new DivideByZeroException("Division by zero in the formula.");
                    return ToDecimal(a) / d;
            }
            int cmp = Compare(a, b);
            switch (node.Op)
            {
                case "=": return cmp == 0;
                case "<>": return cmp != 0;
                case "<": return cmp < 0;
                case ">": return cmp > 0;
                case "<=": return cmp <= 0;
                default: return cmp >= 0;
            }
        }

        static int Compare(object a, object b)
        {
            decimal x, y;
            if (TryDecimal(a, out x) && TryDecimal(b, out y))
                return x.CompareTo(y);
            DateTime p, q;
            if (TryDate(a, out p) && TryDate(b, out q))
                return p.CompareTo(q);
            return string.Compare(ToText(a), ToText(b), StringComparison.Ordinal);
        }

        static bool TryDecimal(object value, out decimal result)
        {
            result = 0;
            if (value == null || value is DBNull) return true;
            if (value is bool) { result = (bool)value ? 1 : 0; return true; }
            if (value is string)
                return decimal.TryParse((string)value, NumberStyles.Number, CultureInfo.InvariantCulture, out result)
                    || decimal.TryParse((string)value, NumberStyles.Number, CultureInfo.CurrentCulture, out result);
            if (value is IConvertible && !(value is DateTime))
            {
                try { result = Convert.ToDecimal(value, CultureInfo.InvariantCulture); return true; }
                catch (FormatException) { return false; }
            }
            return false;
        }

        static bool TryDate(object value, out DateTime result)
        {
            if (value is DateTime) { result = (DateTime)value; return true; }
            return DateTime.TryParse(ToText(value), out result);
        }

        static decimal ToDecimal(object value)
        {
            decimal result;
            if (!TryDecimal(value, out result))
                throw new InvalidCastException("'" + ToText(value) + "' is not a number.");
            return result;
        }

        static bool ToBool(object value)
        {
            if (value is bool) return (bool)value;
            decimal d;
            if (TryDecimal(value, out d)) return d != 0;
            string text = ToText(value).Trim();
            return text.Length > 0 && string.Compare(text, "false", true) != 0;
        }

        static string ToText(object value)
        {
            if (value == null || value is DBNull) return string.Empty;
            if (value is decimal) return ((decimal)value).ToString(CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
