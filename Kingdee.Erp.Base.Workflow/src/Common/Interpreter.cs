/*
 * Parses a text expression into a tree of nodes and evaluates it against a Hashtable of named
 * values, giving a bool for comparisons and "and"/"or", or a number or string for arithmetic.
 * GetTokens makes one left-to-right pass over the characters and yields Token objects, each
 * holding its text and a TokenType. Express.GetExpress then splits the token list at its loosest
 * operator and recurses into both parts, building LiteralExpress, VariableExpress, PairExpress and
 * ThirdExpress nodes. Eval on the root walks the tree, reads variables from the context and
 * converts operand types per operator.
 */
namespace Kingdee.Erp.Base.Workflow.Common
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// The class has no fields; parsing and evaluation go through its static members and the nested
    /// Express types.
    /// </summary>
    internal class Interpreter
    {
        public Interpreter()
        {
        }

        /// <summary>
        /// Tokenizes, builds a fresh tree and evaluates it once. Example: with context a = 2 (an
        /// int), "a + 1" gives the tokens a, + and 1, which become a ThirdExpress over a variable
        /// and the decimal literal 1. EvalPlus picks decimal because one side is decimal, so the
        /// result is the decimal 3. A key absent from the context reads as null.
        /// </summary>
        public static object Eval(string expression, Hashtable context)
        {
            Token[] tokens = GetTokens(expression);
            return Eval(tokens, context);
        }
        /// <summary>
        /// Builds the tree for an already tokenized list and evaluates it once; the tree is not
        /// kept after the call.
        /// </summary>
        private static object Eval(Token[] tokens, Hashtable context)
        {
            Express exp = Express.GetExpress(tokens);
            return exp.Eval(context);
        }

        public string[] GetVariableNames()
        {
            throw new WfException("TODO");
        }

        /// <summary>
        /// Scans left to right with one StringBuilder holding the token being read. Letters,
        /// digits, '.', ',' and other characters without a case collect in the buffer. An operator,
        /// parenthesis or space ends the buffer: its text is emitted as a NumberLiteral when it
        /// starts with a digit and as a Variant otherwise, and then the operator follows as its own
        /// token. Spaces are dropped, and text between double quotes stays whole, quotes included.
        /// Example: "a &gt;= 1.5" gives a (Variant), &gt;= (CompareOperator) and 1.5
        /// (NumberLiteral).
        /// </summary>
        public static Token[] GetTokens(string express)
        {
            ArrayList list = new ArrayList();
            Token token = null;
            // Type of the next token to emit. Operator cases set it before the commit step uses
            // it, and the last-character step sets it for a trailing name or number.
            TokenType lastTokenType = TokenType.StringLiteral;
            // True while the buffer is still open. False means the current character ends it, so
            // the next iteration starts a fresh buffer.
            bool needCommit = true;
            bool isInQuotationMarks = false;

            StringBuilder sb = null;
            int count = express.Length;
            for (int i = 0; i < count; i++)
            {
                char c = express[i];

                // Starts a new buffer after any emit, so no characters of an emitted token carry
                // over into the next one.
                if (!needCommit || sb == null)
                {
                    sb = new StringBuilder();
                    needCommit = true;
                    isInQuotationMarks = false;
                }

                // Closing quote: the literal, with both quote characters, is emitted as
                // StringLiteral and the buffer is closed. LiteralExpress strips the quotes later.
                if (c == '"' && isInQuotationMarks != false)
                {
                    sb.Append(c);
                    isInQuotationMarks = false;
                    token = new Token(sb.ToString(), lastTokenType);
                    list.Add(token);
                    needCommit = false;
                    continue;
                }

                // Opening quote: there is no continue here, so the quote falls into the in-quotes
                // step and is appended as the literal's first character.
                if (c == '"' && !isInQuotationMarks)
                {
                    lastTokenType = TokenType.StringLiteral;
                    isInQuotationMarks = true;
                }

                // Inside quotes every character, including spaces and operator characters, goes
                // into the literal unchanged, so "\"a and b\"" stays one token.
                if (isInQuotationMarks)
                {
                    sb.Append(c);
                    continue;
                }

                // Each operator case records its type and closes the buffer. ',' and '.' change
                // nothing, so they stay inside the current name or number, as in 1.5. Any
                // character without a case also stays in the buffer.
                switch (c)
                {
                    case '!':
                        lastTokenType = TokenType.LogicOperator;
                        needCommit = false;
                        // Looks one character ahead. "!=" is emitted as a single LogicOperator
                        // token, after any pending operand.
                        if (express[i + 1] == '=')
                        {
                            // A name or number directly in front of a two-character operator, as
                            // in "a>=1", is emitted first. Its type is NumberLiteral if it starts
                            // with a digit, and Variant otherwise.
                            if (sb.Length > 0)
                            {
                                token = new Token(sb.ToString(), char.IsNumber(sb[0]) ? TokenType.NumberLiteral : TokenType.Variant);
                                list.Add(token);
                                sb = new StringBuilder();
                            }
                            token = new Token("!=", lastTokenType);
                            list.Add(token);
                            // Skips the '=' already taken into "!=".
                            i++;
                            continue;
                        }
                        // A "!" not followed by '=' is emitted alone by the commit step below, as
                        // a LogicOperator.
                        break;
                    case '(':
                        lastTokenType = TokenType.Sperator;
                        needCommit = false;
                        break;

                    case ')':
                        lastTokenType = TokenType.Sperator;
                        needCommit = false;
                        break;

                    case '+':
                        lastTokenType = TokenType.AlgorithmOperator;
                        needCommit = false;
                        break;

                    case ',':
                        break;

                    case '-':
                        lastTokenType = TokenType.AlgorithmOperator;
                        needCommit = false;
                        break;

                    case '.':
                        break;

                    case '/':
                        lastTokenType = TokenType.AlgorithmOperator;
                        needCommit = false;
                        break;

                    case '*':
                        lastTokenType = TokenType.AlgorithmOperator;
                        needCommit = false;
                        break;

                    case '>':
                        lastTokenType = TokenType.CompareOperator;
                        needCommit = false;
                        // Same lookahead as for "!=": ">=" becomes one CompareOperator token.
                        if (express[i + 1] == '=')
                        {
                            if (sb.Length > 0)
                            {
                                token = new Token(sb.ToString(), char.IsNumber(sb[0]) ? TokenType.NumberLiteral : TokenType.Variant);
                                list.Add(token);
                                sb = new StringBuilder();
                            }
                            token = new Token(">=", lastTokenType);
                            list.Add(token);
                            i++;
                            continue;
                        }
                        break;

                    case '<':
                        lastTokenType = TokenType.CompareOperator;
                        needCommit = false;
                        // "<>" is tested before "<=", and both become single CompareOperator
                        // tokens. A plain "<" is emitted alone below.
                        if (express[i + 1] == '>')
                        {
                            if (sb.Length > 0)
                            {
                                token = new Token(sb.ToString(), char.IsNumber(sb[0]) ? TokenType.NumberLiteral : TokenType.Variant);
                                list.Add(token);
                                sb = new StringBuilder();
                            }
                            token = new Token("<>", lastTokenType);
                            list.Add(token);
                            i++;
                            continue;
                        }
                        if (express[i + 1] == '=')
                        {
                            if (sb.Length > 0)
                            {
                                token = new Token(sb.ToString(), char.IsNumber(sb[0]) ? TokenType.NumberLiteral : TokenType.Variant);
                                list.Add(token);
                                sb = new StringBuilder();
                            }
                            token = new Token("<=", lastTokenType);
                            list.Add(token);
                            i++;
                            continue;
                        }
                        break;

                    // There is no two-character form for '='; each '=' becomes its own
                    // CompareOperator token.
                    case '=':
                        lastTokenType = TokenType.CompareOperator;
                        needCommit = false;
                        break;

                    // A space closes the buffer but leaves lastTokenType alone. The space itself
                    // is never emitted.
                    case ' ':
                        needCommit = false;
                        break;
                }

                // An operator or space arrived while the buffer held an operand, so the operand is
                // emitted and then the operator. Example: at '+' in "a+1", "a" is emitted as a
                // Variant and then "+" as an AlgorithmOperator.
                if ((sb.Length > 0) && !needCommit)
                {
                    string sbString = sb.ToString();
                    // A buffer holding just a space is not an operand.
                    if (sbString != " ")
                    {
                        // The type comes from the first character only. So "2x" becomes a
                        // NumberLiteral, and decimal.Parse in LiteralExpress throws
                        // FormatException for it.
                        if (char.IsNumber(sbString[0]))
                        {
                            token = new Token(sbString, TokenType.NumberLiteral);
                        }
                        else
                        {
                            token = new Token(sbString, TokenType.Variant);
                        }
                        list.Add(token);
                    }

                    // The space that ends an operand is not emitted. Any other delimiter is
                    // emitted, with the type its case set.
                    if (c != ' ')
                    {
                        token = new Token(c.ToString(), lastTokenType);
                        list.Add(token);
                    }
                }
                else
                {
                    // Reached when the character continues an operand, or when an operator or
                    // space arrives with an empty buffer. In that second case the single character
                    // is emitted or dropped just below.
                    sb.Append(c);
                    string tokenString = sb.ToString();

                    // The final character closes whatever is buffered. A trailing name or number
                    // takes its type from its first character, while a trailing ")" keeps the
                    // Sperator type its case set.
                    if (i == (count - 1))
                    {
                        if ((c != ')') && (tokenString.Length > 0) && (tokenString != " "))
                        {
                            if (char.IsNumber(tokenString[0]))
                            {
                                lastTokenType = TokenType.NumberLiteral;
                            }
                            else
                            {
                                lastTokenType = TokenType.Variant;
                            }
                        }
                        needCommit = false;
                    }

                    // Still inside an operand: decide whether it is already complete.
                    if (needCommit)
                    {
                        // The buffer holds only whitespace other than a space, such as a tab. It
                        // is dropped, because the next iteration starts a new buffer.
                        if (tokenString.TrimEnd().Length == 0)
                        {
                            needCommit = false;
                            continue;
                        }

                        // "and"/"or" is matched in any letter case when the buffer equals it and
                        // the next character ends a token. A name such as "order" therefore
                        // stays whole.
                        if (tokenString.ToLower(CultureInfo.CurrentCulture) == "and" && "!()+-/*<>= ".IndexOf(express[i + 1]) >= 0)
                        {
                            lastTokenType = TokenType.ConditionalOperator;
                            needCommit = false;
                        }
                        else if (tokenString.ToLower(CultureInfo.CurrentCulture) == "or" && "!()+-/*<>= ".IndexOf(express[i + 1]) >= 0)
                        {
                            lastTokenType = TokenType.ConditionalOperator;
                            needCommit = false;
                        }
                        else if (tokenString.Length > 1)
                        {
                            if (c == ' ')
                            {
                                needCommit = false;
                            }
                        }
                    }

                    // Emits a lone operator or parenthesis, an "and"/"or", or the last operand.
                    // Blank text, such as a single space, is not emitted.
                    if (!needCommit && tokenString.TrimEnd().Length != 0)
                    {
                        token = new Token(tokenString, lastTokenType);
                        list.Add(token);
                    }
                }
            }

            // Copies the tokens to a typed array in the order they were found.
            Token[] all = new Token[list.Count];
            list.CopyTo(all, 0);
            return all;
        }

        /// <summary>
        /// Compares the token text, not its TokenType. It is true only for + - * / = &gt; &lt; and
        /// &lt;&gt;, so "&gt;=", "&lt;=", "!=", "!", "and" and "or" return false.
        /// </summary>
        internal static bool IsOperator(string token)
        {
            if ((((token == "+") || (token == "-")) || ((token == "*") || (token == "/"))) || ((token == "=") || (token == ">") || (token == "<") || (token == "<>")))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// One token: its exact source text, with the quotes kept on string literals, and its
        /// TokenType. Both are set once, in the constructor.
        /// </summary>
        public class Token
        {
            private string _name;
            private TokenType _type;

            public Token(string name, TokenType type)
            {
                this._name = name;
                this._type = type;
            }

            public string Name
            {
                get
                {
                    return this._name;
                }
            }

            public TokenType Type
            {
                get
                {
                    return this._type;
                }
            }
        }

        /// <summary>
        /// Each member is its own bit, so Literal and Operator are unions of members. Operator
        /// covers comparison, "and"/"or" and "!", but not arithmetic or parentheses.
        /// </summary>
        public enum TokenType
        {
            Variant = 1,
            CompareOperator = 2,
            AlgorithmOperator = 4,
            ConditionalOperator = 8,
            LogicOperator = 0x10,
            StringLiteral = 0x20,
            NumberLiteral = 0x40,
            /// <summary>
            /// Used for both "(" and ")"; code that needs to tell them apart compares Name.
            /// </summary>
            Sperator = 0x80,

            Literal = StringLiteral|NumberLiteral,
            Operator = CompareOperator|ConditionalOperator|LogicOperator,            
        }

        /// <summary>
        /// A node of the parsed tree. Eval takes the variable context and returns a boxed value,
        /// and the static GetExpress methods build trees from token arrays. The constructor is
        /// internal, so node types can only be defined in this assembly.
        /// </summary>
        public abstract class Express
        {

            internal Express()
            {
            }

            public abstract object Eval(System.Collections.Hashtable context);

            /// <summary>
            /// Wraps one token in an array so it goes through the same single-token rules.
            /// </summary>
            private static Express GetExpress(Token token)
            {
                Token[] tokens = new Token[] { token };
                return GetExpress(tokens);
            }

            /// <summary>
            /// Parses by splitting. It finds the operator that binds loosest, copies the tokens on
            /// each side into new arrays, recurses into both, and joins the results in a
            /// ThirdExpress. Without parentheses the order of splitting is "or", then "and", then
            /// the first comparison, then arithmetic. The input array is only read, never changed,
            /// and lists that fit no rule throw an Exception.
            /// </summary>
            public static Express GetExpress(Token[] tokens)
            {
                Token token = null;
                int sperTokenCount = 0;
                int compareTokenCount = 0;
                int conditionalTokenCount = 0;
                foreach (Token t in tokens)
                {
                    if (t.Type == TokenType.Sperator)
                    {
                        sperTokenCount++;
                    }
                    if (t.Type == TokenType.CompareOperator)
                    {
                        compareTokenCount++;
                    }
                    if (t.Type == TokenType.ConditionalOperator)
                    {
                        conditionalTokenCount++;
                    }
                }

                // An odd count of parentheses is rejected at once. An even count does not prove
                // the parentheses are matched.
                if ((sperTokenCount % 2) != 0)
                {
                    throw new Exception("非法表达式");
                }

                int i;
                // No parentheses: fixed shapes are chosen by length first, then splitting.
                if (sperTokenCount == 0)
                {
                    Token[] ts = tokens;
                    int count = ts.Length;
                    // One token: numbers and strings become literals. Any other token, even a
                    // stray operator, becomes a VariableExpress named by its text.
                    if (count == 1)
                    {
                        token = ts[0];
                        if (token.Type == TokenType.NumberLiteral || token.Type == TokenType.StringLiteral)
                        {
                            return new LiteralExpress(token.Name, token.Type);
                        }
                        return new VariableExpress(token.Name);
                    }

                    // Two tokens are accepted only as a unary "!" with one operand, as in "!done";
                    // anything else throws.
                    if (count == 2)
                    {
                        if (ts[0].Type == TokenType.LogicOperator)
                        {
                            Token[] es = new Token[] { ts[1] };
                            Express operandExpress = GetExpress(es);
                            return new PairExpress(ts[0].Name,operandExpress);
                        }
                        else
                        {
                            throw new Exception("非法表达式");
                        }
                    }

                    // Three tokens are read as operand, operator, operand, as in "a > 1" or "x and
                    // y". A "!" or any other token type in the middle throws.
                    if (count == 3)
                    {
                        Token[] es= new Token[]{ts[0]};
                        Express left = GetExpress(es);
                        Token operatorType = ts[1];
                                es= new Token[]{ts[2]};
                        Express right = GetExpress(es);
                        switch (operatorType.Type)
                        {
                            case Interpreter.TokenType.CompareOperator:
                            case Interpreter.TokenType.AlgorithmOperator:
                            case Interpreter.TokenType.ConditionalOperator:
                                return new ThirdExpress(left, right, operatorType.Name);
                        }
                        throw new Exception("非法表达式 : 中间的Token类型是" + operatorType.Type.ToString());
                    }

                    // With no "and"/"or", a comparison splits before arithmetic. The arithmetic
                    // path below runs only when neither kind is present.
                    if (conditionalTokenCount == 0)
                    {
                        if (compareTokenCount == 0)
                        {
                            // Arithmetic must begin with an operand, so a list that starts with an
                            // operator such as "-" is rejected.
                            if ((tokens[0].Type == TokenType.Variant) || (tokens[0].Type == TokenType.StringLiteral) || (tokens[0].Type == TokenType.NumberLiteral))
                            {
                                Express left;
                                if (tokens[0].Type == TokenType.Variant)
                                {
                                    left = new VariableExpress(tokens[0].Name);
                                }
                                else if (tokens[0].Type == TokenType.StringLiteral || tokens[0].Type == TokenType.NumberLiteral)
                                {
                                    left = new LiteralExpress(tokens[0].Name, tokens[0].Type);
                                }
								else
								{
								    throw new Exception("TODO");
								}
                                
                                if (tokens.Length == 1)
                                {
                                    return left;
                                }
                                int algorithmTokenCount1 = 0;
                                int algorithmTokenCount2 = 0;
                                int z;
                                // With no "and"/"or" and no comparison, precedence comes from the
                                // split point. If both kinds of operator appear, the list is split
                                // at the last "+" or "-" (line 520), so "a * b + c" becomes (a *
                                // b) + (c). If only one kind appears, the operators are folded
                                // left to right, so "a - b - c" becomes (a - b) - c.
                                for (z = 0; ((z < tokens.Length)); z++)
                                {
                                    if (tokens[z].Name == "*" || tokens[z].Name == "/")
                                    {
                                        algorithmTokenCount1 += 1;
                                    }

                                    if ((tokens[z].Name == "+") || (tokens[z].Name == "-"))
                                    {
                                        algorithmTokenCount2 += 1;
                                    }
                                }

                                int allAlgorithmTokenCount = algorithmTokenCount1 + algorithmTokenCount2;
                                // Only one kind of arithmetic operator is present: either one
                                // operator splits the list, or several are folded left to right.
                                if ((algorithmTokenCount1 == 0) || (algorithmTokenCount2 == 0))
                                {
                                    if (tokens.Length <= 3)
                                    {
                                        throw new Exception("error");
                                    }

                                    // One operator in four or more tokens: the right side is every
                                    // token after it, parsed on its own, so "a + !b" parses as a +
                                    // (!b).
                                    if (allAlgorithmTokenCount == 1)
                                    {
                                        int j;
                                        for (j = 0; ((j < tokens.Length)); j++)
                                        {
                                            if (tokens[j].Type == TokenType.AlgorithmOperator)
                                            {
                                                Token[] rs = new Token[(tokens.Length - j) - 1];
                                                System.Array.Copy(tokens, (j + 1), rs, 0, (tokens.Length - j) - 1);
                                                Express right = GetExpress(rs);
                                                return new ThirdExpress(left, right, tokens[j].Name);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        int index = -1;
                                        int lastIndex = 0;
                                        Token[] ls = null;
                                        Token[] rs = null;
                                        Token lastToken = null;
                                        Express leftExpress = null;
                                        Express rightExpress = null;
                                        int k;
                                        // index counts the operators seen so far, and lastIndex
                                        // and lastToken remember the previous operator. Each new
                                        // operator closes the segment between the two and folds it
                                        // into leftExpress. For "a * b / c": at "*", leftExpress
                                        // is a; at "/", the segment b makes (a * b), and since "/"
                                        // is the last operator, c is its right side, giving ((a *
                                        // b) / c).
                                        for (k = 0; ((k < tokens.Length)); k++)
                                        {
                                            if ((tokens[k].Type == TokenType.AlgorithmOperator))
                                            {
                                                index += 1;
                                                if ((leftExpress == null))
                                                {
                                                    ls = (new Token[k]);
                                                    System.Array.Copy(tokens, 0, ls, 0, k);
                                                    leftExpress = (GetExpress(ls));
                                                }
                                                else
                                                {
                                                    rs = (new Token[(((k - lastIndex) - 1))]);
                                                    System.Array.Copy(tokens, (lastIndex + 1), rs, 0, (((k - lastIndex) - 1)));
                                                    rightExpress = (GetExpress(rs));
                                                    leftExpress = (new ThirdExpress(leftExpress, rightExpress, lastToken.Name));
                                                    // At the last operator, the tokens after it form the
                                                    // final right side and the whole chain returns.
                                                    if ((index == (allAlgorithmTokenCount - 1)))
                                                    {
                                                        rs = (new Token[(((tokens.Length - k) - 1))]);
                                                        System.Array.Copy(tokens, (k + 1), rs, 0, (((tokens.Length - k) - 1)));
                                                        rightExpress = (GetExpress(rs));
                                                        return (new ThirdExpress(leftExpress, rightExpress, tokens[k].Name));
                                                    }
                                                }
                                                lastIndex = k;
                                                lastToken = tokens[k];
                                            }
                                        }
                                        throw new Exception("TODO");
                                    }
                                }
                                else
                                {
                                    // Splitting at the last "+" or "-" leaves every "*" and "/"
                                    // inside one side, so they bind tighter. With two additive
                                    // operators the left side is parsed again, so "a + b * c - d"
                                    // becomes (a + (b * c)) - d, the same operand order as the
                                    // left fold at line 486.
                                    for (i = tokens.Length - 1; i >= 0; i--)
                                    {
                                        if ((tokens[i].Name == "+") || (tokens[i].Name == "-"))
                                        {
                                            Token[] ls = (new Token[i]);
                                            Token[] rs = (new Token[(((tokens.Length - i) - 1))]);
                                            System.Array.Copy(tokens, 0, ls, 0, i);
                                            System.Array.Copy(tokens, (i + 1), rs, 0, (((tokens.Length - i) - 1)));
                                            Express leftExpress = (GetExpress(ls));
                                            Express rightExpress = (GetExpress(rs));
                                            return (new ThirdExpress(leftExpress, rightExpress, tokens[i].Name));
                                        }
                                    }
                                    throw new Exception("TODO");
                                }
                            }
                            else
                            {
                                throw new Exception("TODO");
                            }
                        }
                        else
                        {
                            // A comparison with no "and"/"or": the split is at the first
                            // comparison, and both sides are parsed as arithmetic below it. So "a
                            // + 1 > b" becomes (a + 1) > b, and in "a = b = c" the second "=" ends
                            // up in the right part, as b = c.
                            for (i = 0; ((i < tokens.Length)); i++)
                            {
                                if ((tokens[i].Type == TokenType.CompareOperator))
                                {
                                    Token[] ls = (new Token[i]);
                                    Token[] rs = (new Token[(((tokens.Length - i) - 1))]);
                                    System.Array.Copy(tokens, 0, ls, 0, i);
                                    System.Array.Copy(tokens, (i + 1), rs, 0, (((tokens.Length - i) - 1)));
                                    Express leftExpress = (GetExpress(ls));
                                    Express rightExpress = (GetExpress(rs));
                                    return (new ThirdExpress(leftExpress, rightExpress, tokens[i].Name));
                                }
                            }
                        }
                    }
                    else
                    {
                        // "and"/"or" is split before anything else, so it has the lowest
                        // precedence. The split is at the first "or", or at the first "and" when
                        // there is no "or", so "a and b or c" becomes (a and b) or c.
                        bool hasOr = false;
                        // Any "or" anywhere makes "or" the split point; "and" is used only when
                        // there is no "or".
                        foreach (Token t in tokens)
                        {
                            if ((t.Type == TokenType.ConditionalOperator) && (t.Name.ToLower(CultureInfo.CurrentCulture) == "or"))
                            {
                                hasOr = true;
                            }
                        }
                        // The split is at the first matching operator and the right side recurses.
                        // So "a or b or c" becomes a or (b or c), and "a and b and c" becomes a
                        // and (b and c).
                        for (i = (0); ((i < tokens.Length)); i++)
                        {
                            if ((tokens[i].Type == TokenType.ConditionalOperator) && (!hasOr || (tokens[i].Name.ToLower(CultureInfo.CurrentCulture) == "or")))
                            {
                                Token[] ls = (new Token[i]);
                                Token[] rs = (new Token[(((tokens.Length - i) - 1))]);
                                System.Array.Copy(tokens, 0, ls, 0, i);
                                System.Array.Copy(tokens, (i + 1), rs, 0, (((tokens.Length - i) - 1)));
                                Express leftExpress = (GetExpress(ls));
                                Express rightExpress = (GetExpress(rs));
                                return (new ThirdExpress(leftExpress, rightExpress, tokens[i].Name));
                            }
                        }
                        throw new System.Exception("TODO");
                    }
                    throw (new Exception("TODO"));
                }
                else
                {
                    // Any parenthesis sends the whole list to the depth-aware parser.
                    return GetExpressHasSperatoer(tokens);
                }
            }

            /// <summary>
            /// Handles lists that contain parentheses. The order of steps is: strip one enclosing
            /// pair, then a unary operator in front of a group, then "and"/"or" outside all groups,
            /// then a comparison outside all groups, then arithmetic.
            /// </summary>
            private static Express GetExpressHasSperatoer(Token[] tokens)
            {
                int sperTokenCount = 0;
                int compareTokenCount = 0;
                int conditionalTokenCount = 0;
                foreach (Token t in tokens)
                {
                    if (t.Type == TokenType.Sperator)
                    {
                        sperTokenCount++;
                    }
                    if (t.Type == TokenType.CompareOperator)
                    {
                        compareTokenCount++;
                    }
                    if (t.Type == TokenType.ConditionalOperator)
                    {
                        conditionalTokenCount++;
                    }
                }

                // The whole list is one parenthesized group, as in "(a + b)": the outer pair is
                // dropped and "a + b" is parsed again. "(a) + (b)" is not stripped, because the
                // first group closes before the end.
                if (CanRemoveOperator(tokens))
                {
                    Token[] newTokens = new Token[tokens.Length - 2];
                    System.Array.Copy(tokens, 1, newTokens, 0, tokens.Length - 2);
                    return GetExpress(newTokens);
                }
                else
                {
                    // Exactly one pair of parentheses and no enclosing group: handle a unary
                    // operator in front of the group. "!(a = 1)" becomes PairExpress("!", a = 1)
                    // after the group's own parentheses are stripped.
                    if (sperTokenCount == 2)
                    {
                        if (tokens[0].Type == TokenType.Sperator && tokens[tokens.Length - 1].Type == TokenType.Sperator)
                        {
                            Token[] newTokens = new Token[tokens.Length - 2];
                            System.Array.Copy(tokens, 1, newTokens, 0, tokens.Length - 2);
                            return GetExpress(newTokens);
                        }
                        else if((tokens[0].Type == TokenType.AlgorithmOperator || tokens[0].Type == TokenType.LogicOperator)
							 && tokens[1].Type == TokenType.Sperator && tokens[tokens.Length-1].Type == TokenType.Sperator)
                        {
                            Token[] newTokens = new Token[tokens.Length - 1];
                            System.Array.Copy(tokens, 1, newTokens, 0, tokens.Length - 1);
							Express operandExpress = GetExpress(newTokens);
                            return new PairExpress(tokens[0].Name, operandExpress);
                        }
                    }
                    // From here on, operators inside any group are skipped by tracking depth, so a
                    // split happens only at depth 0.
                    bool hasConditionalNotInSperator = HasConditionalOperatorNotInSperator(tokens);
                    if (hasConditionalNotInSperator)
                    {
                        // Depth counter shared by both loops below.
                        int innerSpr = 0;
                        // As without parentheses, the first "or" at depth 0 splits before any
                        // "and", so "(a) and (b) or (c)" becomes ((a) and (b)) or (c).
                        bool hasOr = false;
                        foreach (Token t in tokens)
                        {
                            if (t.Name == "(")
                            {
                                innerSpr += 1;
                            }
                            if (t.Name == ")")
                            {
                                innerSpr -= 1;
                            }
                            if ((t.Type == TokenType.ConditionalOperator) && (innerSpr == 0) && (t.Name.ToLower(CultureInfo.CurrentCulture) == "or"))
                            {
                                hasOr = true;
                            }
                        }
                        // Counts depth again from the start; with balanced parentheses the first
                        // loop left innerSpr back at 0. Example: in "(a or b) and c" the "or" is
                        // at depth 1, so hasOr stays false and the split is at "and".
                        for (int i = 0; i < tokens.Length; i++)
                        {
                            if (tokens[i].Name == "(")
                            {
                                innerSpr += 1;
                            }
                            if (tokens[i].Name == ")")
                            {
                                innerSpr -= 1;
                            }
                            if ((tokens[i].Type == TokenType.ConditionalOperator) && (!hasOr || (tokens[i].Name.ToLower(CultureInfo.CurrentCulture) == "or")))
                            {
                                if (innerSpr == 0)
                                {
                                    Token[] ls = new Token[i];
                                    Token[] rs = new Token[(tokens.Length - i) - 1];
                                    System.Array.Copy(tokens, 0, ls, 0, i);
                                    System.Array.Copy(tokens, (i + 1), rs, 0, (tokens.Length - i) - 1);
                                    Express leftExpress = GetExpress(ls);
                                    Express rightExpress = GetExpress(rs);
                                    return new ThirdExpress(leftExpress, rightExpress, tokens[i].Name);
                                }
                            }
                        }
                    }
                    else
                    {
                        // No "and"/"or" at depth 0, so the first comparison at depth 0 splits
                        // next. "(a + b) > c" becomes (a + b) > c, with the group parsed on its
                        // own.
                        int compareDepth = 0;
                        for (int i = 0; i < tokens.Length; i++)
                        {
                            if (tokens[i].Name == "(")
                            {
                                compareDepth += 1;
                            }
                            if (tokens[i].Name == ")")
                            {
                                compareDepth -= 1;
                            }
                            if (tokens[i].Type == TokenType.CompareOperator && compareDepth == 0)
                            {
                                Token[] cls = new Token[i];
                                Token[] crs = new Token[(tokens.Length - i) - 1];
                                System.Array.Copy(tokens, 0, cls, 0, i);
                                System.Array.Copy(tokens, (i + 1), crs, 0, (tokens.Length - i) - 1);
                                return new ThirdExpress(GetExpress(cls), GetExpress(crs), tokens[i].Name);
                            }
                        }
                        int definePosition = 0;
                        // st maps the ordinal (0, 1, ...) of each depth-0 arithmetic operator to
                        // its index in tokens, and definePosition ends as their count. Token does
                        // not override Equals, so Array.IndexOf finds this exact instance.
                        System.Collections.Hashtable st = new System.Collections.Hashtable();


                        int index = -1;
                        int lastIndex =0;

                        Token[] ls = null;
                        Token[] rs = null;
                        Token lastToken = null;
                        Express leftExpress = null;
                        Express rightExpress = null;

                        int innerSpr = 0;
                        foreach (Token t in tokens)
                        {
                            if (t.Name == "(")
                            {
                                innerSpr += 1;
                            }
                            if (t.Name == ")")
                            {
                                innerSpr -= 1;
                            }
                            if (t.Type == TokenType.AlgorithmOperator && innerSpr == 0)
                            {
                                st.Add(definePosition, System.Array.IndexOf(tokens, t));
                                definePosition++;
                            }
                        }



                        // Depth-0 arithmetic operators are applied left to right in the order they
                        // appear, so "(a) - b - c" becomes ((a) - b) - c. Operators inside a group
                        // are not in st; they are parsed when that group recurses.
                        for (int i = 0; i < tokens.Length; i++)
                        {
                            if (tokens[i].Type == TokenType.AlgorithmOperator && st.ContainsValue(i))
                            {

                                index++;
                                if (leftExpress == null)
                                {
                                    ls = new Token[i];
                                    System.Array.Copy(tokens, 0, ls, 0, i);
                                    leftExpress = GetExpress(ls);
                                    // With a single depth-0 operator, its left and right sides are
                                    // complete at once, as in "(a) + b".
                                    if (index == (definePosition - 1))
                                    {
                                        rs = new Token[(tokens.Length - i) - 1];
                                        System.Array.Copy(tokens, i + 1, rs, 0, (tokens.Length - i) - 1);
                                        rightExpress = GetExpress(rs);
                                        return new ThirdExpress(leftExpress, rightExpress, tokens[i].Name);
                                    }
                                }
                                else
                                {
                                    rs = new Token[(i - lastIndex) - 1];
                                    System.Array.Copy(tokens, lastIndex + 1, rs, 0, (i - lastIndex) - 1);
                                    rightExpress = GetExpress(rs);
                                    leftExpress = new ThirdExpress(leftExpress, rightExpress, lastToken.Name);
                                    // At the last depth-0 operator, the rest of the list becomes
                                    // its right side.
                                    if (index == (definePosition - 1))
                                    {
                                        rs = new Token[(tokens.Length - i) - 1];
                                        System.Array.Copy(tokens, i + 1, rs, 0, (tokens.Length - i) - 1);
                                        rightExpress = GetExpress(rs);
                                        return new ThirdExpress(leftExpress, rightExpress, tokens[i].Name);
                                    }
                                }
                                lastIndex = i;
                                lastToken = tokens[i];
                            }
                        }
                        throw new System.Exception("TODO");
                    }
                }
                throw new System.Exception("TODO");
            }


            /// <summary>
            /// Joins the token names with a space on each side of each, so a, + and 1 give " a  +
            /// 1 ".
            /// </summary>
            private static string TokenArrayToString(Token[] tokens)
            {
                StringBuilder sb = new StringBuilder();
                foreach (Token t in tokens)
                {
                    sb.Append(' ');
                    sb.Append(t.Name);
                    sb.Append(' ');
                }
                return sb.ToString();
            }

            /// <summary>
            /// True only when the first token is "(" and the parenthesis that closes it is the last
            /// token. Depth is counted by Name, and the first token after index 0 that brings depth
            /// back to 0 decides. "(a + b)" gives true, while "(a) + (b)" gives false at its first
            /// ")". A list whose groups never close returns false, and an empty array throws at the
            /// first index.
            /// </summary>
            public static bool CanRemoveOperator(Token[] tokens)
            {
                int deep = 0;
                int j = 0;

                if (tokens[0].Name != "(")
                {
                    return false;
                }

                foreach (Token t in tokens)
                {
                    if (t.Name == "(")
                    {
                        deep++;
                    }
                    if (t.Name == ")")
                    {
                        deep--;
                    }
                    if (j != 0 && deep == 0)//表达式从0开始，如果第0个就是最后一个，那么就认为这两个括号可以去掉
                    {
                        if (j == (tokens.Length - 1))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    j++;
                }
                return false;
            }

            /// <summary>
            /// True if any "and"/"or" lies outside every group: true for "(a) and b", false for "(a
            /// and b)".
            /// </summary>
            public static bool HasConditionalOperatorNotInSperator(Token[] tokens)
            {
                int deep = 0;

                foreach (Token t in tokens)
                {
                    if (t.Name == "(")
                    {
                        deep++;
                    }
                    if (t.Name == ")")
                    {
                        deep--;
                    }
                    if ((t.Type == TokenType.ConditionalOperator) && (deep == 0))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Leaf for a constant. Eval ignores the context and returns the same object every time.
        /// </summary>
        public class LiteralExpress : Express
        {
            /// <summary>
            /// A decimal for number literals, or the unquoted string for string literals.
            /// </summary>
            private object _literal;

            /// <summary>
            /// Number literals are parsed as decimal using the invariant culture, so every numeric
            /// literal evaluates as decimal. For string literals the first and last characters are
            /// cut off, so "\"abc\"" becomes abc. The text must be at least two characters long.
            /// </summary>
            public LiteralExpress(string literal, TokenType type)
            {
                if (type == TokenType.NumberLiteral)
                {
                    _literal = decimal.Parse(literal, CultureInfo.InvariantCulture);
                }
                else
                {
                    _literal = literal.Substring(1, literal.Length - 2);
                }
            }

            public override object Eval(Hashtable context)
            {
                return _literal;
            }
            /// <summary>
            /// String values get their quotes back, so the text reads like the source; numbers
            /// print through decimal.ToString.
            /// </summary>
            public override string ToString()
            {
                if (_literal is string)
                {
                    return ("\"" + _literal.ToString() + "\"");
                }
                return _literal.ToString();
            }

        }
        /// <summary>
        /// Node for a prefix operator and its one operand.
        /// </summary>
        internal class PairExpress : Express
        {
            private string _operatorType;
            private Express _express;

            public PairExpress(string operatorType, Express express)
            {
                _operatorType = operatorType;
                _express = express;
            }

            /// <summary>
            /// The operand is evaluated first. For "!" it must be a boxed bool, so a missing
            /// variable (null) or a number fails at the cast.
            /// </summary>
            public override object Eval(Hashtable context)
            {
                object right = _express.Eval(context);
                if (_operatorType == "!")
                {
                    return !(bool)right;
                }
                throw new Exception("TODO");
            }
            /// <summary>
            /// The prefix and the operand text with no space between them, as in "!done".
            /// </summary>
            public override string ToString()
            {
                return _operatorType + _express.ToString();
            }

        }
        /// <summary>
        /// Node for a binary operator: both subtrees and the operator text.
        /// </summary>
        internal class ThirdExpress : Express
        {
            private Express _left;
            private Express _right;
            private string _operatorType;

            public ThirdExpress(Express left, Express right, string operatorType)
            {
                this._left = left;
                this._right = right;
                // Lower-cased so that "AND" and "Or" match the "and"/"or" branches in Eval; symbol
                // operators are unaffected.
                this._operatorType = operatorType.ToLower(CultureInfo.CurrentCulture);
            }

            /// <summary>
            /// Both sides are evaluated before the operator is looked at, so "and"/"or" do not
            /// short-circuit, and an error on either side always surfaces. The operator text picks
            /// the helper, and "&lt;&gt;" and "!=" share one. Each helper converts both operands to
            /// one type, chosen from the runtime types of the two values.
            /// </summary>
            public override object Eval(Hashtable context)
            {
                object leftResult = _left.Eval(context);
                object rightResult = _right.Eval(context);
                if (_operatorType == "=")
                {
                    return EvalEqual(leftResult, rightResult);
                }

                if ((_operatorType == "<>") || (_operatorType == "!="))
                {
                    return EvalNotEqual(leftResult, rightResult);
                }

                if (_operatorType == "<")
                {
                    return EvalLessThan(leftResult, rightResult);
                }

                if (_operatorType == "<=")
                {
                    return EvalLessEqual(leftResult, rightResult);
                }

                if (_operatorType == ">")
                {
                    return EvalGreatThan(leftResult, rightResult);
                }

                if (_operatorType == ">=")
                {
                    return EvalGreatEqual(leftResult, rightResult);
                }

                if (_operatorType == "+")
                {
                    return EvalPlus(leftResult, rightResult);
                }

                if (_operatorType == "-")
                {
                    return EvalSub(leftResult, rightResult);
                }

                if (_operatorType == "*")
                {
                    return EvalMultiple(leftResult, rightResult);
                }

                if (_operatorType == "/")
                {
                    return EvalDivide(leftResult, rightResult);
                }

                if (_operatorType == "and")
                {
                    return EvalAnd(leftResult, rightResult);
                }

                if (_operatorType == "or")
                {
                    return EvalOr(leftResult, rightResult);
                }

                throw new System.Exception("TODO. operator is : " + _operatorType);
            }

            /// <summary>
            /// Both sides are converted to the first type in this order that either side has:
            /// DateTime, string, decimal, float, long, int. So 5 = "5" compares the text "5" with
            /// "5" and is true. Other types, including bool, are compared with Equals.
            /// </summary>
            private bool EvalEqual(object leftResult, object rightResult)
            {
                if (leftResult is DateTime || rightResult is DateTime)
                {
                    return Convert.ToDateTime(leftResult) == Convert.ToDateTime(rightResult);
                }
                // A missing variable is null, which Convert.ToString turns into "", so name = ""
                // is true when name is absent from the context.
                if (leftResult is string || rightResult is string)
                {
                    return Convert.ToString(leftResult) == Convert.ToString(rightResult);
                }

                // With one side decimal the other is converted, so an int variable 3 equals the
                // literal 3.
                if (leftResult is decimal || rightResult is decimal)
                {
                    return Convert.ToDecimal(leftResult) == Convert.ToDecimal(rightResult);
                }

                if (leftResult is float || rightResult is float)
                {
                    return Convert.ToSingle(leftResult) == Convert.ToSingle(rightResult);
                }
                if (leftResult is long || rightResult is long)
                {
                    return Convert.ToInt64(leftResult) == Convert.ToInt64(rightResult);
                }

                if (leftResult is int || rightResult is int)
                {
                    return Convert.ToInt32(leftResult) == Convert.ToInt32(rightResult);
                }
                // Reached for bool, null and any other type, so two missing variables compare
                // equal.
                return object.Equals(leftResult, rightResult);
            }

            /// <summary>
            /// Uses the same conversion order as EvalEqual, so for the same operands it returns the
            /// opposite result.
            /// </summary>
            private bool EvalNotEqual(object leftResult, object rightResult)
            {
                if (leftResult is DateTime || rightResult is DateTime)
                {
                    return Convert.ToDateTime(leftResult) != Convert.ToDateTime(rightResult);
                }
                if (leftResult is string || rightResult is string)
                {
                    return Convert.ToString(leftResult) != Convert.ToString(rightResult);
                }

                if (leftResult is decimal || rightResult is decimal)
                {
                    return Convert.ToDecimal(leftResult) != Convert.ToDecimal(rightResult);
                }

                if (leftResult is float || rightResult is float)
                {
                    return (Convert.ToSingle(leftResult) != Convert.ToSingle(rightResult));
                }
                if (leftResult is long || rightResult is long)
                {
                    return (Convert.ToInt64(leftResult) != Convert.ToInt64(rightResult));
                }

                if (leftResult is int || rightResult is int)
                {
                    return (Convert.ToInt32(leftResult) != Convert.ToInt32(rightResult));
                }
                return !object.Equals(leftResult, rightResult);
            }

            /// <summary>
            /// Tries decimal, float, long, int, then DateTime. There is no string case, so two
            /// strings throw. When one side is decimal, Convert.ToDecimal turns the other into a
            /// number: text is parsed with the current culture and null becomes 0, so "amount &lt;
            /// 100" with amount missing is true.
            /// </summary>
            private bool EvalLessThan(object leftResult, object rightResult)
            {
                if (leftResult is decimal || rightResult is decimal)
                {
                    return Convert.ToDecimal(leftResult) < Convert.ToDecimal(rightResult);
                }
                if (leftResult is float || rightResult is float)
                {
                    return Convert.ToSingle(leftResult) < Convert.ToSingle(rightResult);
                }
                if (leftResult is long || rightResult is long)
                {
                    return Convert.ToInt64(leftResult) < Convert.ToInt64(rightResult);
                }

                if (leftResult is int || rightResult is int)
                {
                    return Convert.ToInt32(leftResult) < Convert.ToInt32(rightResult);
                }
                if (leftResult is DateTime || rightResult is DateTime)
                {
                    return Convert.ToDateTime(leftResult) < Convert.ToDateTime(rightResult);
                }

                throw new Exception("TODO");
            }

            /// <summary>
            /// Same type order and null handling as EvalLessThan.
            /// </summary>
            private bool EvalLessEqual(object leftResult, object rightResult)
            {
                if (leftResult is decimal || rightResult is decimal)
                {
                    return Convert.ToDecimal(leftResult) <= Convert.ToDecimal(rightResult);
                }
                if (leftResult is float || rightResult is float)
                {
                    return Convert.ToSingle(leftResult) <= Convert.ToSingle(rightResult);
                }
                if (leftResult is long || rightResult is long)
                {
                    return Convert.ToInt64(leftResult) <= Convert.ToInt64(rightResult);
                }

                if (leftResult is int || rightResult is int)
                {
                    return Convert.ToInt32(leftResult) <= Convert.ToInt32(rightResult);
                }
                if (leftResult is DateTime || rightResult is DateTime)
                {
                    return Convert.ToDateTime(leftResult) <= Convert.ToDateTime(rightResult);
                }

                throw new Exception("TODO");
            }

            /// <summary>
            /// Same rules as EvalLessThan; with amount missing, "amount &gt; 100" compares 0 with
            /// 100 and is false.
            /// </summary>
            private bool EvalGreatThan(object leftResult, object rightResult)
            {
                if (leftResult is decimal || rightResult is decimal)
                {
                    return Convert.ToDecimal(leftResult) > Convert.ToDecimal(rightResult);
                }
                if (leftResult is float || rightResult is float)
                {
                    return Convert.ToSingle(leftResult) > Convert.ToSingle(rightResult);
                }
                if (leftResult is long || rightResult is long)
                {
                    return Convert.ToInt64(leftResult) > Convert.ToInt64(rightResult);
                }

                if (leftResult is int || rightResult is int)
                {
                    return Convert.ToInt32(leftResult) > Convert.ToInt32(rightResult);
                }
                if (leftResult is DateTime || rightResult is DateTime)
                {
                    return Convert.ToDateTime(leftResult) > Convert.ToDateTime(rightResult);
                }

                throw new Exception("TODO");
            }

            /// <summary>
            /// Same rules as EvalGreatThan, with &gt;= applied to the converted values.
            /// </summary>
            private bool EvalGreatEqual(object leftResult, object rightResult)
            {
                if (leftResult is decimal || rightResult is decimal)
                {
                    return Convert.ToDecimal(leftResult) >= Convert.ToDecimal(rightResult);
                }
                if (leftResult is float || rightResult is float)
                {
                    return Convert.ToSingle(leftResult) >= Convert.ToSingle(rightResult);
                }
                if (leftResult is long || rightResult is long)
                {
                    return Convert.ToInt64(leftResult) >= Convert.ToInt64(rightResult);
                }

                if (leftResult is int || rightResult is int)
                {
                    return Convert.ToInt32(leftResult) >= Convert.ToInt32(rightResult);
                }
                if (leftResult is DateTime || rightResult is DateTime)
                {
                    return Convert.ToDateTime(leftResult) >= Convert.ToDateTime(rightResult);
                }

                throw new Exception("TODO");
            }

            /// <summary>
            /// Convert.ToBoolean maps null to false and a number to true when it is nonzero, and it
            /// parses "true"/"false" text; other text throws FormatException.
            /// </summary>
            private bool EvalAnd(object leftResult, object rightResult)
            {
                return (Convert.ToBoolean(leftResult) && Convert.ToBoolean(rightResult));
            }

            /// <summary>
            /// Same conversions as EvalAnd.
            /// </summary>
            private bool EvalOr(object leftResult, object rightResult)
            {
                return (Convert.ToBoolean(leftResult) || Convert.ToBoolean(rightResult));
            }

            /// <summary>
            /// Strings win over numbers: if either side is a string, both are turned into text and
            /// joined, so "\"n\" + 1" gives "n1". Number literals are decimal, so adding a literal
            /// to an int variable gives a decimal.
            /// </summary>
            private object EvalPlus(object leftResult, object rightResult)
            {
                if (leftResult is string || rightResult is string)
                {
                    return Convert.ToString(leftResult) + Convert.ToString(rightResult);
                }
                if (leftResult is decimal || rightResult is decimal)
                {
                    return Convert.ToDecimal(leftResult) + Convert.ToDecimal(rightResult);
                }
                if (leftResult is float || rightResult is float)
                {
                    return Convert.ToSingle(leftResult) + Convert.ToSingle(rightResult);
                }
                if (leftResult is long || rightResult is long)
                {
                    return Convert.ToInt64(leftResult) + Convert.ToInt64(rightResult);
                }

                if (leftResult is int || rightResult is int)
                {
                    return Convert.ToInt32(leftResult) + Convert.ToInt32(rightResult);
                }
                throw new Exception("TODO");
            }

            /// <summary>
            /// There is no string case, but text beside a decimal is parsed as a number, so "\"5\"
            /// - 2" gives 3.
            /// </summary>
            private object EvalSub(object leftResult, object rightResult)
            {
                if (leftResult is decimal || rightResult is decimal)
                {
                    return Convert.ToDecimal(leftResult) - Convert.ToDecimal(rightResult);
                }
                if (leftResult is float || rightResult is float)
                {
                    return Convert.ToSingle(leftResult) - Convert.ToSingle(rightResult);
                }
                if (leftResult is long || rightResult is long)
                {
                    return Convert.ToInt64(leftResult) - Convert.ToInt64(rightResult);
                }

                if (leftResult is int || rightResult is int)
                {
                    return Convert.ToInt32(leftResult) - Convert.ToInt32(rightResult);
                }
                throw new Exception("TODO");
            }

            /// <summary>
            /// Same type order as EvalSub.
            /// </summary>
            private object EvalMultiple(object leftResult, object rightResult)
            {
                if (leftResult is decimal || rightResult is decimal)
                {
                    return Convert.ToDecimal(leftResult) * Convert.ToDecimal(rightResult);
                }
                if (leftResult is float || rightResult is float)
                {
                    return Convert.ToSingle(leftResult) * Convert.ToSingle(rightResult);
                }
                if (leftResult is long || rightResult is long)
                {
                    return Convert.ToInt64(leftResult) * Convert.ToInt64(rightResult);
                }

                if (leftResult is int || rightResult is int)
                {
                    return Convert.ToInt32(leftResult) * Convert.ToInt32(rightResult);
                }
                throw new Exception("TODO");
            }

            /// <summary>
            /// The chosen type decides how division behaves. Decimal, long and int throw
            /// DivideByZeroException on zero, while float gives infinity or NaN. Two int or long
            /// values divide with truncation, so context values 7 and 2 give 3, while 7 / 2 written
            /// with literals gives 3.5.
            /// </summary>
            private object EvalDivide(object leftResult, object rightResult)
            {
                if (leftResult is decimal || rightResult is decimal)
                {
                    return Convert.ToDecimal(leftResult) / Convert.ToDecimal(rightResult);
                }
                if (leftResult is float || rightResult is float)
                {
                    return Convert.ToSingle(leftResult) / Convert.ToSingle(rightResult);
                }
                if (leftResult is long || rightResult is long)
                {
                    return Convert.ToInt64(leftResult) / Convert.ToInt64(rightResult);
                }

                if (leftResult is int || rightResult is int)
                {
                    return Convert.ToInt32(leftResult) / Convert.ToInt32(rightResult);
                }
                throw new Exception("TODO");
            }

            /// <summary>
            /// Read-only access to the subtrees; ToString reads them.
            /// </summary>
            public Express Left
            {
                get { return _left; }
            }

            public Express Right
            {
                get { return _right; }
            }
            /// <summary>
            /// Each side is printed in parentheses, so a &gt; 1 prints as "(a) &gt; (1)".
            /// </summary>
            public override string ToString()
            {
                return string.Concat(new string[] { "(", Left.ToString(), ") ", _operatorType, " (", Right.ToString(), ")" });
            }

        }
        /// <summary>
        /// Leaf that looks its name up in the context on every Eval.
        /// </summary>
        public class VariableExpress : Express
        {
            private string _variantName;

            public VariableExpress(string variantName)
            {
                _variantName = variantName;
            }

            /// <summary>
            /// Hashtable returns null for an absent key, so an unknown name evaluates as null. A
            /// null context throws NullReferenceException. Keys are matched by the Hashtable's
            /// comparer, which for string keys is case-sensitive by default.
            /// </summary>
            public override object Eval(Hashtable context)
            {
                return context[_variantName];
            }

            public override string ToString()
            {
                return _variantName;
            }
        }

    }
}
