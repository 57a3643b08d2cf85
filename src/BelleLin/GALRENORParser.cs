/*
 * Runs a table-driven LR parser over tokens from a lexer, and uses its reductions to read a
 * yacc-style grammar file into a second table. The constructor aliases the grammar, rule set,
 * productions and the action and goto transitions of tab, then calls the virtual install, which a
 * subclass overrides to fill those tables and to supply Action(int) with one semantic action per
 * production. The driver loops in Loading and Parse shift tokens and reduce productions on a
 * shared stack, copying the popped right-hand values into T1 upward before each semantic action.
 * Those actions call Output, RAdd and GAdd, which build tab1. Loading stops on the first error by
 * throwing, while Parse hands errors to ErrorRecovery.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace BelleLin
{
    public class GALRENORParser
    {
        private string outFn;
        /// <summary>
        /// T1 upward receive the values of a production's right-hand symbols in left-to-right order
        /// just before its semantic action runs; T0 is the result that Action(int) returns, and it
        /// is cleared to "" before each call, so a production whose action sets nothing yields an
        /// empty value.
        /// </summary>
        protected string T0;
        protected string T1;
        protected string T2;
        protected string T3;
        protected string T4;
        protected string T5;
        protected string T6;
        protected string T7;
        protected string T8;
        protected string T9;
        protected string T10;
        protected string T11;
        protected string T12;
        protected string T13;
        protected string T14;
        protected string T15;
        protected Productions P;
        protected ParsingRule R;
        protected Grammar G;
        protected Transition A;
        protected Transition O;
        private string yaccSourceFn;
        private string ParserLexFn;
        private string ParsingTableFn;
        public string strTemp;
        #region generatedCode
        /// <summary>
        /// Semantic action for production number pn, which is 1-based as stored in reduce entries.
        /// The base does nothing and returns null, so without an override each reduction's value
        /// item has a null Value.
        /// </summary>
        virtual protected string Action(int pn)
        {
            return null;
        }

        /// <summary>
        /// Called at the end of the constructor, after A, O, G and P point into tab, so an override
        /// can fill the action table, goto table and grammar through those aliases.
        /// </summary>
        virtual protected void install()
        {
        }
        #endregion

        /// <summary>
        /// Scratch list rebuilt at each reduction with the popped right-hand values, oldest first.
        /// </summary>
        ArrayList ActionBuf = new ArrayList();
        /// <summary>
        /// tab drives this parser, while the semantic helpers below (Output, D, RAdd, GAdd) write
        /// only to tab1, the table for the grammar being read.
        /// </summary>
        public LALRParsingTable tab = new LALRParsingTable();
        public LALRParsingTable tab1 = new LALRParsingTable();
        public GALRENORLexicalAnalyzer lexan = new GALRENORParserLex();
        /// <summary>
        /// Number handed to parsingRule.Add; it rises by one for each % declaration other than
        /// token, so later declarations get higher numbers.
        /// </summary>
        int pre = 0;
        /// <summary>
        /// Indices of productions added with an empty left side (alternatives after '|') that wait
        /// for their rule's name in GAdd.
        /// </summary>
        ArrayList blankLeftList = new ArrayList();

        public GALRENORParser()
        {
            G = tab.G;
            R = tab.parsingRule;
            P = G.P;
            A = tab.ActionTable.transition;
            O = tab.GotoTable.transition;
            // install runs last because it writes through the aliases set just above.
            install();
        }
        protected void Output(string t)
        {
            // Only the %{ and %} brackets are removed, so "%{ using X; %}" appends " using X; " to
            // tab1's output buffer.
            t = t.Replace("%{", "");
            t = t.Replace("%}", "");
            tab1.OutputBuffer += t;
        }
        protected void D(string t)
        {
            t = t.Replace("%{", "");
            t = t.Replace("%}", "");
            // Unlike Output, this also strips "%[" and hands the text to tab1.Save instead of the
            // output buffer.
            t = t.Replace("%[", "");
            tab1.Save(t);
        }
        protected void FillLeft(string symbol)
        {
            Console.WriteLine("FillLeft(" + symbol + ")");
        }
        protected void RAdd(string symbol, string attr)
        {
            // The name is accepted with or without its leading %; "token" sends the
            // space-separated names in attr to AddToken, and any other name becomes a parsing rule
            // with the next number from pre.
            if (symbol[0] == '%') symbol = symbol.Substring(1);
            if (symbol == "token")
                AddToken(attr);
            else
                tab1.parsingRule.Add(symbol, attr, pre++);
        }
        protected void GAdd(string prod, string action)
        {
            tab1.G.P.Add(prod, action);
            // The whole grammar is printed after every addition.
            tab1.G.Display();
        }
        private void AddToken(string tks)
        {
            string[] R = tks.Split(' ');
            // Splits on single spaces and adds a name only if it is not already a terminal, so
            // repeated token declarations add no duplicates.
            for (int i = 0; i < R.Length; i++) if (tab1.G.T.IndexOf(R[i]) < 0)
                    tab1.G.T.Add(R[i]);

        }
        protected void GAdd(string left, string right, string action)
        {

            // An empty action is replaced by one that passes S[1] on as S[0].
            if (action == "") action = "{ S[0]=S[1]; }";
            int pd = tab1.G.P.Add(left, right, action);

            // An alternative after '|' arrives with no rule name and is remembered until the named
            // production of the same rule is added.
            if (left == "") blankLeftList.Add(pd);
            else
            {
                if (blankLeftList.Count == 0) return;
                int p = (int)blankLeftList[0];
                int q = pd;
                for (int i = 0; i < blankLeftList.Count; ++i)
                {
                    // Only entries that are still blank get the rule name.
                    Production Pp = (Production)tab1.G.P[(int)blankLeftList[i]];
                    if (Pp.left == "") Pp.left = left;
                }
                // The rule grammar is right-recursive, so alternatives reduce last first: for A :
                // x | y | z ; the adds come as z, y, then x with left side A, at indices k, k+1
                // and k+2. Swapping inward from both ends turns k..k+2 into x, y, z, the source
                // order. This relies on the waiting blank productions sitting directly before pd.
                while (p < q)
                {
                    Production changep = (Production)tab1.G.P[p];
                    tab1.G.P[p] = tab1.G.P[q];
                    tab1.G.P[q] = changep;
                    p++;
                    q--;
                }
                // Cleared so the next rule starts with no pending alternatives.
                blankLeftList.Clear();
            }
        }
        /// <summary>
        /// At end of input the token is always "$"; a last token read up to the end comes first. A
        /// null symbol from the lexer makes the raw text the token name.
        /// </summary>
        PToken nextToken()
        {
            PToken ret;
            string sym = (string)lexan.lexan();
            if (sym == null && lexan.IsDone())
            {
                sym = "$";
                ret = new PToken("$", "$");
            }
            else
            {
                ret = new PToken(sym, lexan.lexbuf);
            }
            if (sym == null) ret.Name = lexan.lexbuf;
            return ret;
        }
        public bool Loading(string sourcefn, out String STACKTYPE)
        {
            lexan.install(sourcefn);
            // A stack type is reported only when the source has exactly one [STACKTYPE=Name]
            // marker with a letters-only name; none or several give "".
            MatchCollection mc = Regex.Matches(lexan.sourceFile, "\\[STACKTYPE=(?<stacktype>[a-zA-Z]+)\\]");
            STACKTYPE = (mc.Count == 1) ? mc[0].Groups["stacktype"].Value : "";
            return Loading();
        }
        /// <summary>
        /// Runs the LR driver from state 0 over the installed lexer, using this instance's semantic
        /// actions, and returns true on accept; a token with no table entry throws through error.
        /// </summary>
        public bool Loading()
        {
            Grammar G = tab.G;
            int sp = 0;
            // Start state 0 sits at the bottom with no value item under it.
            stack.Push(new PItem(sp.ToString(), ""));
            PToken inputToken = nextToken();
            String s = inputToken.Name;

            while (true)
            {
                s = inputToken.Name;
                // Peeks the current state by popping the top item and pushing it back.
                PItem topElem = (PItem)stack.Pop();
                stack.Push(topElem);
                sp = int.Parse(topElem.Value);
                // Whitespace and quote tokens are dropped before lookup, so the tables never need
                // entries for them.
                if (s == "WS" || s == "'")
                {
                    inputToken = nextToken();
                    s = inputToken.Name;
                    continue;
                }
                // A missing entry comes back with action 'n' and falls through to error.
                Trans action = Action(sp, s);


                if (action.action == 's')
                {
                    // Shift pushes the token text as a value item, with the token name as its
                    // description, then the target state on top.
                    PItem st = new PItem(inputToken.Value, inputToken.Name);
                    st.tr = action;
                    stack.Push(st);
                    stack.Push(new PItem(action.q.ToString(), action.ToString()));
                    inputToken = nextToken();
                    continue;
                }
                if (action.action == 'r')
                {
                    int p = action.q;
                    // Reduce numbers are 1-based, so an entry 'r' 5 uses G.P[4].
                    Production pElem = (Production)G.P[p - 1];

                    ActionBuf.Clear();
                    for (int i = 0; i < pElem.rights.Count; ++i)
                    {
                        string temp = (string)pElem.rights[i];
                        // Blank right-hand entries, as in an empty production, pop nothing. Every
                        // other symbol pops its state item and then its value item, and inserting
                        // at the front leaves ActionBuf oldest first: for list -> list ID the ID
                        // value comes off first, giving [list, ID].
                        if (temp == "" || temp == " " || temp == null) { continue; }
                        stack.Pop();
                        PItem px = (PItem)stack.Pop();
                        ActionBuf.Insert(0, px.Value);

                    }
                    T0 = "";T1 = ""; T2 = ""; T3 = ""; T4 = "" ; T5 = ""; 
                    // This overload copies at most seven values, into T1..T7.
                    for (int i = 0; i < ActionBuf.Count; ++i)
                    {
                        string val = (string)ActionBuf[i];
                        if (i == 0) T1 = val;
                        if (i == 1) T2 = val;
                        if (i == 2) T3 = val;
                        if (i == 3) T4 = val;
                        if (i == 4) T5 = val;
                        if (i == 5) T6 = val;
                        if (i == 6) T7 = val;
                    }
                    // The state now on top is the one from before the production; its goto on the
                    // left side gives the new state.
                    PItem cur = (PItem)stack.Pop();
                    stack.Push(cur);
                    sp = int.Parse(cur.Value);
                    int gotof = Goto(sp, pElem.left);
                    // The semantic action's result becomes the value item of the left-hand
                    // nonterminal, so a later reduction that covers it finds it in ActionBuf.
                    string action_str = Action(p);
                    PItem tempp = new PItem(action_str, pElem.ToString());
                    tempp.prod = pElem;
                    tempp.tr = action;
                    stack.Push(tempp);
                    stack.Push(new PItem(gotof.ToString(), ""));
                    continue;
                }
                if (action.action == 'a')
                {
                    break;
                }
                error("Parsing Error : " + inputToken.Name + " " + inputToken.Value, action);
                return false;
            }
            return true;
        }
        ArrayList inputBuf= new ArrayList() ;
       /// <summary>
       /// Items alternate between value items and state items, with a state item always on top; a
       /// state item's Value holds its state number as text.
       /// </summary>
       System.Collections.Stack stack = new System.Collections.Stack();

        /// <summary>
        /// Same driver as Loading(), but semantic actions come from p, and up to fifteen values are
        /// copied, into T1..T15.
        /// </summary>
        public bool Loading(GALRENORParserTab p)
        {
            Grammar G = tab.G;
            int sp = 0;
            stack.Push(new PItem(sp.ToString(), ""));
            PToken inputToken = nextToken();
            String s = inputToken.Name;

            while (true)
            {
                s = inputToken.Name;
                PItem topElem = (PItem)stack.Pop();
                stack.Push(topElem);
                sp = int.Parse(topElem.Value);
                if (s == "WS" || s == "'")
                {
                    inputToken = nextToken();
                    s = inputToken.Name;
                    continue;
                }
                Trans action = Action(sp, s);

                if (action.action == 's')
                {
                    PItem st = new PItem(inputToken.Value, inputToken.Name);
                    st.tr = action;
                    stack.Push(st);
                    stack.Push(new PItem(action.q.ToString(), action.ToString()));
                    inputToken = nextToken();
                    continue;
                }
                if (action.action == 'r')
                {
                    int p1 = action.q;
                    Production pElem = (Production)G.P[p1 - 1];

                    ActionBuf.Clear();
                    for (int i = 0; i < pElem.rights.Count; ++i)
                    {
                        string temp = (string)pElem.rights[i];
                        if (temp == "" || temp == " " || temp == null) { continue; }
                        stack.Pop();
                        PItem px = (PItem)stack.Pop();
                        ActionBuf.Insert(0, px.Value);

                    }

                    // All sixteen slots are reset, so values from an earlier, longer production
                    // can't reach this action.
                    T0="";T1=""; T2=""; T3=""; T4=""; T5=""; T6=""; T7="";
                    T8="";T9=""; T10=""; T11=""; T12=""; T13=""; T14=""; T15="";
                    
                    for (int i = 0; i < ActionBuf.Count; ++i)
                    {
                        string val = (string)ActionBuf[i];
                        if (i == 0) T1 = val;
                        if (i == 1) T2 = val;
                        if (i == 2) T3 = val;
                        if (i == 3) T4 = val;
                        if (i == 4) T5 = val;
                        if (i == 5) T6 = val;
                        if (i == 6) T7 = val;
                        if (i == 7) T8 = val;
                        if (i == 8) T9 = val;
                        if (i == 9) T10 = val;
                        if (i == 10) T11 = val;
                        if (i == 11) T12 = val;
                        if (i == 12) T13 = val;
                        if (i == 13) T14 = val;
                        if (i == 14) T15 = val;
                    }
                    PItem cur = (PItem)stack.Pop();
                    stack.Push(cur);
                    sp = int.Parse(cur.Value);
                    int gotof = Goto(sp, pElem.left);
                    // p.Action dispatches virtually, so p's generated switch runs while the tables
                    // and the stack stay this instance's.
                    string action_str = p.Action(p1);
                    PItem tempp = new PItem(action_str, pElem.ToString());
                    tempp.prod = pElem;
                    tempp.tr = action;
                    stack.Push(tempp);
                    stack.Push(new PItem(gotof.ToString(), ""));
                    continue;
                }
                if (action.action == 'a')
                {
                    break;
                }
                error("Parsing Error : " + inputToken.Name + " " + inputToken.Value, action);
                inputToken = nextToken();
            }
            return true;
        }
        /// <summary>
        /// Uses this instance's own Action override for the semantic actions.
        /// </summary>
        public bool Parse()
        { return Parse(this); }
        /// <summary>
        /// Unlike Loading, parse errors go through ErrorRecovery rather than throwing. It returns
        /// false when ErrorRecovery gives up without accept.
        /// </summary>
        public bool Parse(GALRENORParser p)
        {
            Grammar G = tab.G;
            int sp = 0;
            stack.Push(new PItem(sp.ToString(), ""));
            PToken inputToken = nextToken();
            String s = inputToken.Name;

            // Every continue goes to the loop test, and the loop runs while the current token has
            // a non-empty name; only ErrorRecovery returns an empty token, so the loop ends on
            // accept or when recovery fails.
            do
            {
                s = inputToken.Name;
                PItem topElem = (PItem)stack.Pop();
                stack.Push(topElem);
                sp = int.Parse(topElem.Value);
                if (s == "WS" || s == "'")
                {
                    inputToken = nextToken();
                    s = inputToken.Name;
                    continue;
                }
                Trans action = Action(sp, s);

                if (action.action == 's')
                {
                    PItem st = new PItem(inputToken.Value, inputToken.Name);
                    st.tr = action;
                    stack.Push(st);
                    stack.Push(new PItem(action.q.ToString(), action.ToString()));
                    inputToken = nextToken();
                    continue;
                }
                if (action.action == 'r')
                {
                    int p1 = action.q;
                    Production pElem = (Production)G.P[p1 - 1];

                    ActionBuf.Clear();
                    for (int i = 0; i < pElem.rights.Count; ++i)
                    {
                        string temp = (string)pElem.rights[i];
                        if (temp == "" || temp == " " || temp == null) { continue; }
                        stack.Pop();
                        PItem px = (PItem)stack.Pop();
                        ActionBuf.Insert(0, px.Value);

                    }
                    
                    T0 = "";T1 = ""; T2 = ""; T3 = ""; T4 = ""; T5 = ""; T6 = ""; T7 = "";
                    T8 = ""; T9 = ""; T10 = ""; T11 = ""; T12 = ""; T13 = ""; T14 = ""; T15 = "";

                    for (int i = 0; i < ActionBuf.Count; ++i)
                    {
                        string val = (string)ActionBuf[i];
                        if (i == 0) T1 = val;
                        if (i == 1) T2 = val;
                        if (i == 2) T3 = val;
                        if (i == 3) T4 = val;
                        if (i == 4) T5 = val;
                        if (i == 5) T6 = val;
                        if (i == 6) T7 = val;
                        if (i == 7) T8 = val;
                        if (i == 8) T9 = val;
                        if (i == 9) T10 = val;
                        if (i == 10) T11 = val;
                        if (i == 11) T12 = val;
                        if (i == 12) T13 = val;
                        if (i == 13) T14 = val;
                        if (i == 14) T15 = val;
                    }
                    PItem cur = (PItem)stack.Pop();
                    stack.Push(cur);
                    sp = int.Parse(cur.Value);
                    int gotof = Goto(sp, pElem.left);
                    string action_str = p.Action(p1);
                    PItem tempp = new PItem(action_str, pElem.ToString());
                    tempp.prod = pElem;
                    tempp.tr = action;
                    stack.Push(tempp);
                    stack.Push(new PItem(gotof.ToString(), ""));
                    continue;
                }
                if (action.action == 'a')
                {
                    return true;
                }
                // After recovery trims the stack back to an error state, parsing resumes with the
                // token it returns.
                inputToken=ErrorRecovery(inputToken) ;
            } while (inputToken.Name != "");
            return false;
        }
        /// <summary>
        /// Pops state and value pairs until a state listed in P.ErrorStates is on top, then
        /// discards input up to that state's lookahead symbol. An empty token is returned if input
        /// or the stack runs out first.
        /// </summary>
        private PToken ErrorRecovery(PToken token)
        {
            // The first pop removes the state item on top. Each later pass pops a value item and
            // then the state item beneath it, so popped always holds a state.
            PItem popped=(PItem)stack.Pop()  ;
            do
            {
                // ErrorStates and ErrorLookaheadSymbols are parallel lists: the position of the
                // state picks its lookahead.
                int index = P.ErrorStates.IndexOf(int.Parse(popped.Value));
                if (index > -1)
                {
                    // The matching state goes back on top so the driver resumes from it.
                    stack.Push(popped);
                    string errorLookahead = P.ErrorLookaheadSymbols[index].ToString();
                    PToken tok ;
                    if (!lexan.IsDone()) tok = nextToken();
                    else  break;
                    // Tokens are skipped until one is named like the lookahead; if input ends
                    // first, the last token read is returned as it is.
                    while (tok.Name != errorLookahead)
                    {
					  if (!lexan.IsDone()) tok = nextToken();
                        else break;
                    }

                    return tok;
                }
                // Fewer than two items means no value and state pair is left to unwind.
                if (stack.Count < 2) break;
                popped = (PItem)stack.Pop();
                popped = (PItem)stack.Pop();
            } while (!lexan.IsDone());
            return new PToken("", "");
        }
        
        /// <summary>
        /// Prints the lexer's error text and the stack, then always throws, so callers never carry
        /// on past it.
        /// </summary>
        private void error(string msg, Trans tr)
        {
            string res = "";
            res += "\n\n\nERROR in parsing\n";
            res += "\n" + lexan.ConsoleWrtieError(msg);
            Display(stack);
            Console.WriteLine(res);
            throw (new Exception(res));
        }
        /// <summary>
        /// Pops every item to print it top first (stack[0] is the top) while collecting them bottom
        /// first, then pushes them back in that order so the stack ends as it started.
        /// </summary>
        private void Display(System.Collections.Stack st)
        {
            Console.WriteLine("\n STACK*****************************************");
            ArrayList list = new ArrayList();
            for (int i = 0; st.Count > 0; i++)
            {
                PItem ppp = (PItem)st.Pop();
                list.Insert(0, ppp);
                Console.WriteLine(String.Format("stack[{0}] : {1} {2}", i, ppp.Value, ppp.desc));
            }
            for (int i = 0; i < list.Count; i++)
            {
                st.Push((PItem)list[i]);
            }
            Console.WriteLine("\n STACK End*****************************************");

        }
        /// <summary>
        /// Linear scan in which the first entry for state s and symbol a wins. A miss returns a
        /// Trans with action 'n' and target -1, which the drivers treat as an error.
        /// </summary>
        public Trans Action(int s, string a)
        {//Try to find the next transition for the s and a
            for (int i = 0; i < tab.ActionTable.transition.transs.Count; i++)
            {
                Trans t = (Trans)tab.ActionTable.transition.transs[i];
                if (t.p == s && t.edge == a) return t;
            }
            return new Trans(s, a, -1, 'n', null);
        }
        public int Goto(int s, string E)
        {//Try to find the next transition for the s and e
            Trans t;
            for (int i = 0; i < tab.GotoTable.transition.transs.Count; i++)
            {
                t = (Trans)tab.GotoTable.transition.transs[i];
                if (t.p == s && t.edge == E) return t.q;
            }
            // -1 means state s has no goto on E.
            return -1;
        }
    }
}
