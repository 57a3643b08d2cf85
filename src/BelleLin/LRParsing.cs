/*
 * Runs table-driven LR parsing over a grammar given as text. LRGrammar stores terminals,
 * nonterminals and productions parsed from "A -> x y" strings. LRParsingTable is built on that
 * grammar and answers action and goto lookups, while LRParser drives the shift-reduce loop on a
 * stack of state numbers, with reduce entries carrying 1-based production numbers. ParsePure and
 * ParsePure0 read tokens from the input list starting at its last element. ParseSDD pulls tokens
 * from the lexical analyzer and keeps a second stack of semantic values, which a subclass combines
 * in Action. A subclass fills the grammar and the table in install, which the constructor calls,
 * either directly or through the Add overloads of the nested obj class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BelleLin
{
    public class LRParser
    {

        protected LRGrammar grammar = new LRGrammar();

        private LRParsingTable parsingTable;

        /// <summary>
        /// State stack; state 0 is pushed at the start of each parse.
        /// </summary>
        private Stack<int> stack = new Stack<int>();
        /// <summary>
        /// Tokens for ParsePure and ParsePure0, consumed from the last element to the first, so the
        /// end marker $ goes at index 0.
        /// </summary>
        public List<Terminal> input = new List<Terminal>();

        //Synthesized Attribute에 대한 값을 저장하기 위한 Stack
        private Stack<Object> stackSDD = new Stack<Object>();

        //보고서 출력을 위한 string 변수
        private string statusMsg = "";

        public GALRENORLexicalAnalyzer lexan = new GALRENORParserLex();
        public SymbolTable symbolTable = new SymbolTable();

        //object 역할을 하기 위한 동적 배열
        protected Object[] S;

        protected int nSymPtr;

        /// <summary>
        /// Helper whose Add overloads forward to the owning parser's table and grammar, choosing
        /// the target by argument types.
        /// </summary>
        protected class obj
        {
            private LRParser parser;
            public obj(LRParser parser)
            {
                this.parser = parser;
            }
            public Nonterminal N = new Nonterminal("");
            public Terminal T = new Terminal(":");

            //Automatically-generated Parser의 오류로 인해 정의한 메소드
            public void Add(int state, string symbol, char action, int nextState)
            {
                // A state, a symbol, an action letter and a target become one action entry.
                parser.parsingTable.ActionAdd(state, symbol, action, nextState);
            }

            //Automatically-generated Parser의 오류로 인해 정의한 메소드
            public void Add(int state, string symbol, int nextState)
            {
                // Three arguments with an int last become a goto entry.
                parser.parsingTable.GotoAdd(state, symbol, nextState);
            }

            //Automatically-generated Parser의 오류로 인해 정의한 메소드
            public void Add(Nonterminal n, string nonterminalList)
            {
                // The Nonterminal argument only selects this overload; the whole space-separated
                // list goes to the grammar.
                parser.grammar.NonterminalAdd(nonterminalList);
            }

            //Automatically-generated Parser의 오류로 인해 정의한 메소드
            public void Add(Terminal t, string nonterminalList)
            {
                // Same for terminals: only the argument's type matters.
                parser.grammar.TerminalAdd(nonterminalList);
            }

            //Automatically-generated Parser의 오류로 인해 정의한 메소드
            public void Add(string prod)
            {
                parser.grammar.ProdAdd(prod);
            }

            //Automatically-generated Parser의 오류로 인해 정의한 메소드
            public void Add(string prod, int errorState)
            {
                // errorState is accepted, but only the production text reaches the grammar.
                parser.grammar.ProdAdd(prod);
            }

            //Automatically-generated Parser의 오류로 인해 정의한 메소드
            public void Add(string symbol, string associativity, int priority)
            {
                // The argument order changes here: associativity comes first in the call on
                // parsingRule.
                parser.parsingTable.parsingRule.Add(associativity, symbol, priority);
            }
        }
        //Automatically-generated Parser의 오류로 인해 정의한 변수
        protected obj A, O, G, P, R;

        //Syntax값을 리턴하기 위한 변수
        public object yyoval
        {
            // Semantic value of the current token, stored in the lexer; ParseSDD reads it on each
            // shift.
            set { lexan.yyoval = value; }
            get { return lexan.yyoval; }
        }

        //생성자
        //
        //[Usage] 
        //1. 객체가 생성되면 호출함
        //2. 객체가 생성되는 시점에 기본 초기값을 설정함
        public LRParser()
        {
            // The grammar is made before the table because the table is constructed from it.
            grammar = new LRGrammar();
            stack = new Stack<int>();
            input = new List<Terminal>();
            parsingTable = new LRParsingTable(grammar);
            // All five names refer to one obj instance.
            A = O = G = P = R= new obj(this);
            // install is virtual and is called from here, so a subclass override runs before that
            // subclass's own constructor body.
            install();
        }


        /// <summary>
        /// Fills the classic expression grammar and an SLR table, then parses. Productions are
        /// numbered 1 to 6 in the order added, so "2 + r 2" reduces by E -&gt; T.
        /// </summary>
        public void Test11()
        {
            //        list of nonterminals
            grammar.NonterminalAdd("E T");
            grammar.NonterminalAdd("F");

            //        list of terminals
            grammar.TerminalAdd("id + * ( )");
            grammar.TerminalAdd("$");

            grammar.ProdAdd("E -> E + T");
            grammar.ProdAdd("E -> T");
            grammar.ProdAdd("T -> T * F");
            grammar.ProdAdd("T -> F");
            grammar.ProdAdd("F -> ( E )");
            grammar.ProdAdd("F -> id");

            System.Console.WriteLine(grammar.ToString());

            //        action table
            parsingTable.ActionAdd("0 id s 5");
            parsingTable.ActionAdd("0 ( s 4");

            parsingTable.ActionAdd("1 + s 6");
            parsingTable.ActionAdd("1 $ a 0");

            parsingTable.ActionAdd("2 + r 2");
            parsingTable.ActionAdd("2 * s 7");
            parsingTable.ActionAdd("2 ) r 2");
            parsingTable.ActionAdd("2 $ r 2");

            parsingTable.ActionAdd("3 + r 4");
            parsingTable.ActionAdd("3 * r 4");
            parsingTable.ActionAdd("3 ) r 4");
            parsingTable.ActionAdd("3 $ r 4");

            parsingTable.ActionAdd("4 id s 5");
            parsingTable.ActionAdd("4 ( s 4");

            parsingTable.ActionAdd("5 + r 6");
            parsingTable.ActionAdd("5 * r 6");
            parsingTable.ActionAdd("5 ) r 6");
            parsingTable.ActionAdd("5 $ r 6");

            parsingTable.ActionAdd("6 id s 5");
            parsingTable.ActionAdd("6 ( s 4");

            parsingTable.ActionAdd("7 id s 5");
            parsingTable.ActionAdd("7 ( s 4");

            parsingTable.ActionAdd("8 + s 6");
            parsingTable.ActionAdd("8 ) s 11");

            parsingTable.ActionAdd("9 + r 1");
            parsingTable.ActionAdd("9 * s 7");
            parsingTable.ActionAdd("9 ) r 1");
            parsingTable.ActionAdd("9 $ r 1");

            parsingTable.ActionAdd("10 + r 3");
            parsingTable.ActionAdd("10 * r 3");
            parsingTable.ActionAdd("10 ) r 3");
            parsingTable.ActionAdd("10 $ r 3");

            parsingTable.ActionAdd("11 + r 5");
            parsingTable.ActionAdd("11 * r 5");
            parsingTable.ActionAdd("11 ) r 5");
            parsingTable.ActionAdd("11 $ r 5");


            //        goto table
            parsingTable.GotoAdd("0 E  1");
            parsingTable.GotoAdd("0 T 2");
            parsingTable.GotoAdd("0 F 3");

            parsingTable.GotoAdd("4 E 8");
            parsingTable.GotoAdd("4 T 2");
            parsingTable.GotoAdd("4 F 3");

            parsingTable.GotoAdd("6 T 9");
            parsingTable.GotoAdd("6 F 3");

            parsingTable.GotoAdd("7 F 10");

            System.Console.WriteLine(parsingTable.ToString());


            //input
            input.Add(new Terminal("$"));
            // Because ParsePure reads from the last element down, this list is parsed as id * id +
            // id followed by $.
            input.Add(new Terminal("id"));
            input.Add(new Terminal("+"));
            input.Add(new Terminal("id"));
            input.Add(new Terminal("*"));
            input.Add(new Terminal("id"));


            //파싱
            string output = ParsePure();
            System.Console.WriteLine(output);

        }



        //-------------------------------------------------------------
        //   parser
        //-------------------------------------------------------------
        public string ParsePure()
        {
            // Returns each reduction on its own line, which gives a rightmost derivation in
            // reverse, followed by a success or error line.
            string returnStr = "";

            stack.Push(0);
            Terminal symbol = new Terminal("");
            int state;
            // ind points at the current token; each shift moves it one element toward index 0.
            int ind = input.Count - 1;
            symbol = input[ind];

            while (true)
            {
                state = stack.Peek();


                LRParsingTable.ActionItem action = parsingTable.Action(state, symbol);
                // A shift pushes the target state and takes the next token.
                if (action.action == 's')
                {
                    stack.Push(action.no);
                    symbol = input[ind = ind - 1];
                }
                else if (action.action == 'r')
                {
                    // Production numbers are 1-based. Example: "r 4" in Test11 uses Prods[3], T ->
                    // F, and pops one state.
                    Prod prod = grammar.Prods[action.no - 1];
                    // One state is popped per body symbol; a production whose body holds one
                    // empty-named symbol pops nothing, as in ParseSDD.
                    for (int i = 0; i < prod.body.Count && prod.body[i].ToString() != ""; i++)
                        stack.Pop();

                    // After the pops, the exposed state decides the goto on the head.
                    int state2 = stack.Peek();

                    stack.Push(parsingTable.Goto(state2, prod.head));

                    returnStr += "\n" + prod.ToString();
                }
                else if (action.action == 'a')
                {
                    returnStr += "\n Completed succefully.";
                    return returnStr;
                }
                else
                {
                    // Any entry other than s, r or a ends the parse.
                    returnStr += "\n stopped in Error State.";
                    return returnStr;
                }
            }
        }

        //SDD
        //Override method
        protected virtual void Action(int state) { }


        //SDD2
        //Override method
        protected virtual void install() { }

        //SDD2 based parser
        public string Parse()
        {
            // Runs ParseSDD and turns a thrown error into a console message; in that case the
            // result is "", otherwise it is the success line.
            string returnStr = "";
            try
            {
                returnStr = ParseSDD();

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return returnStr;
        }

        //Lexical analyzing 결과를 받아오기 위해 정의한 메소드
        public virtual Terminal NextToken()
        {
            // Calls the lexer until it returns a string that names a declared terminal, skipping
            // any others. Once the lexer reports done without such a token, the end marker $ is
            // returned. The lexer is called at least once.
            string t = "";
            do
            {
                t = (string)lexan.lexan( );
                if (grammar.IsInT(t))
                {
                    return new Terminal(t);
                }
            }
            while (!lexan.IsDone());
            return new Terminal("$");
        }

        //SDD
        public string ParseSDD()
        {
            // Same loop as ParsePure, but tokens come from NextToken, and each state above the
            // bottom 0 has a matching value on stackSDD.
            string returnStr = "";

            stack.Push(0);
            Terminal symbol = new Terminal("");
            int state;
            int ind = input.Count - 1;

            // S must hold a result slot plus one value per body symbol. Example: if the longest
            // body is E + T, S gets four slots: S[0] for the result and S[1..3] for E, + and T.
            int maxBodyCount = 0;
            for (int i = 0; i < grammar.Prods.Count; i++)
                if (grammar.Prods[i].body.Count > maxBodyCount)
                    maxBodyCount = grammar.Prods[i].body.Count;
            S = new Object[maxBodyCount + 1];

            //lex로 부터 받아옴
            symbol = NextToken();

            while (true)
            {
                state = stack.Peek();


                LRParsingTable.ActionItem action = parsingTable.Action(state, symbol);

                //[Debugging]을 위해 처리과정 출력
                AddMsg("\nSTACK: ");
                for (int i = stack.Count - 1; i >= 0; i--)
                    AddMsg(stack.ToArray()[i].ToString() + " ");

                // The trace of each step builds up in statusMsg.
                AddMsg("   " + symbol.name + "(" + (lexan.lexbuf == "\n" ? "\\n" : lexan.lexbuf) + ")");

                // ind keeps its starting value in this method, so the whole input list is listed
                // at each step.
                for (int i = ind; i >= 0; i--)
                    AddMsg(input.ToArray()[i].ToString() + " ");

                //[Debugging]을 위해 처리과정 출력
                string sDebug = "({0},{1},{2},{3})";
                AddMsg(String.Format(sDebug, state, symbol.name, action.action, action.no));

                if (action.action == 's')
                {
                    stack.Push(action.no);
                    // The shifted token's value is taken from yyoval before NextToken moves on, so
                    // it belongs to the token just shifted.
                    S[0] = yyoval;
                    stackSDD.Push(S[0]);
                    symbol = NextToken();
                }
                else if (action.action == 'r')
                {
                    Prod prod = grammar.Prods[action.no - 1];

                    //[Debugging]을 위해 처리과정 출력
                    AddMsg("   " + prod.ToString());

                    // A production whose first body symbol has an empty name counts as empty and
                    // pops nothing; the body must hold at least one entry for this check.
                    int count = prod.body.Count;
                    if (prod.body[0].ToString() == "") count = 0;
                    // Values are popped top first into the highest slot, so S[i] holds the i-th
                    // body symbol. Example: reducing E -> E + T sets S[3] to T's value, S[2] to
                    // that of + and S[1] to E's.
                    for (int i = count; i >= 1; i--)
                    {
                        stack.Pop();
                        S[i] = stackSDD.Pop();
                    }

                    // The subclass reads S[1..n] and writes the result to S[0]; if it writes
                    // nothing, S[0] keeps its previous contents, which are then pushed.
                    Action(action.no);

                    // Pushing one value after popping n keeps one value per state above the
                    // bottom, matching the state stack.
                    stackSDD.Push(S[0]);

                    int state2 = stack.Peek();

                    stack.Push(parsingTable.Goto(state2, prod.head));
                }
                else if (action.action == 'a')
                {
                    returnStr += "\n Completed succefully.";
                    return returnStr;
                }
                else
                {
                    // Error throws, so the parse leaves through the catch in Parse.
                    Error("Parsing has been aborted.  Syantax Error. ");
                    return returnStr;
                }

                // The trace then prints the value stack from bottom to top, skipping nulls.
                AddMsg(" " + yyoval + " ");
                //[Debugging]을 위해 처리과정 출력
                for (int i = stackSDD.Count - 1; i >= 0; i--)
                    if (stackSDD.ToArray()[i]!=null)
                        AddMsg(stackSDD.ToArray()[i].ToString() + " ");
            }
        }




        /// <summary>
        /// Same as ParsePure, but it also writes each step to the console: the stack from bottom to
        /// top, the remaining tokens, then (state, symbol, action, number) and any reduction.
        /// </summary>
        public string ParsePure0()
        {
            string returnStr = "";

            stack.Push(0);
            Terminal symbol = new Terminal("");
            int state;
            int ind = input.Count - 1;
            symbol = input[ind];

            while (true)
            {
                //[Debugging]을 위해 처리과정 출력
                Console.Write("\nSTACK: ");
                // ToArray lists a stack top first, so walking it from the end prints from the
                // bottom.
                for (int i = stack.Count - 1; i >= 0; i--)
                    Console.Write(stack.ToArray()[i].ToString() + " ");

                Console.Write("   ");
                for (int i = ind; i >= 0; i--)
                    Console.Write(input.ToArray()[i].ToString() + " ");


                state = stack.Peek();


                LRParsingTable.ActionItem action = parsingTable.Action(state, symbol);

                //[Debugging]을 위해 처리과정 출력
                Console.Write(String.Format("({0},{1},{2},{3})", state, symbol, action.action, action.no));


                if (action.action == 's')
                {
                    stack.Push(action.no);
                    symbol = input[ind = ind - 1];
                }
                else if (action.action == 'r')
                {
                    Prod prod = grammar.Prods[action.no - 1];
                    for (int i = 0; i < prod.body.Count && prod.body[i].ToString() != ""; i++)
                        stack.Pop();

                    int state2 = stack.Peek();

                    stack.Push(parsingTable.Goto(state2, prod.head));

                    returnStr += "\n" + prod.ToString();

                    //[Debugging]을 위해 처리과정 출력
                    Console.Write("   " + prod.ToString());
                }
                else if (action.action == 'a')
                {
                    returnStr += "\n Completed succefully.";
                    return returnStr;
                }
                else
                {
                    returnStr += "\n stopped in Error State.";
                    return returnStr;
                }
            }

        }


        //[Error Processor] - recovery를 무시하고 즉시 중단함
        private void Error(string msg)
        {
            // Prefixes the message, appends what lexan.GetPreviousLines(5) returns, and throws; no
            // recovery is tried.
            msg = "\nERROR :\n"+msg+"\n";
            msg += lexan.GetPreviousLines(5);
                                       
            throw new Exception(msg);
        }


        //[Debugging]을 위해 처리과정 출력
        private void AddMsg(string msg)
        {
            statusMsg += msg;
        }
    }




    //-------------------------------------------------------------
    //   Grammar
    //-------------------------------------------------------------
    public class LRGrammar : ILRGrammar
    {
        public List<Terminal> T = new List<Terminal>();
        public List<Nonterminal> N = new List<Nonterminal>();
        public List<Prod> Prods = new List<Prod>();
        public Nonterminal Start;

        //Grammar symbol만 처리해야 됨
        public IGrammarSymbol ConvertCheckGrammarSymbol(string s)
        {
            // Terminals win: a name in both T and N becomes a Terminal. Unknown names throw.
            if (IsInT(s))
                return new Terminal(s);
            else if (N.Exists(n => n.name == s))
                return new Nonterminal(s);
            else
                throw new Exception(s + " is not included in nonterminal or terminal symbols.");
        }

        public bool IsInT(string a)
        {
            for (int i = 0; i < T.Count; i++)
                if (T[i].name == a)
                    return true;

            return false;

        }

        public void ProdAdd(string prod)
        {
            // Prod's string constructor stores every body symbol as a Terminal object,
            // nonterminals included.
            Prods.Add(new Prod(prod));
        }

        public void NonterminalAdd(string symbolList)
        {
            // One replacement pass turns each double space into one, so "E  T" gives E and T.
            // Three spaces, or a trailing space, still leave an empty-named symbol.
            symbolList = symbolList.Replace("  ", " ");
            string[] ss = symbolList.Split(new Char[] { ' ' });
            foreach (string s in ss)
                N.Add(new Nonterminal(s));
        }

        public void TerminalAdd(string symbolList)
        {
            
                // Same splitting as NonterminalAdd.
                symbolList = symbolList.Replace("  ", " ");
                string[] ss = symbolList.Split(new Char[] { ' ' });
                foreach (string s in ss)
                    T.Add(new Terminal(s));
            
        }


        /// <summary>
        /// Lists N, T and P. It is declared without override, so it runs only when called through
        /// an LRGrammar reference.
        /// </summary>
        public string ToString()
        {
            string r = "";
            r += "N: ";
            for (int i = 0; i < N.Count; i++)
                r += N[i].name + " ";
            r += "\nT:";
            for (int i = 0; i < T.Count; i++)
                r += T[i].name + " ";
            r += "\nP:";
            for (int i = 0; i < Prods.Count; i++)
                r += Prods[i].ToString() + " ";
            return r;
        }
    }


    //-------------------------------------------------------------
    //   Grammar
    //-------------------------------------------------------------
    public class Terminal : IGrammarSymbol
    {
        public string name = "";
        public Terminal(string n)
        {
            name = n;
        }
        public override string ToString()
        {
            return name;
        }
        /// <summary>
        /// Lets (Terminal)"id" build a terminal.
        /// </summary>
        public static explicit operator Terminal(string val)
        {
            return new Terminal(val);
        }
    }

    public class Nonterminal : IGrammarSymbol
    {
        public string name = "";
        public Nonterminal(string n)
        {
            name = n;
        }
        public string ToString()
        {
            return name;
        }
        public static explicit operator Nonterminal(string val)
        {
            return new Nonterminal(val);
        }
    }

    public class Prod
    {

        public Prod()
        {

        }
        public Nonterminal head;
        public List<IGrammarSymbol> body = new List<IGrammarSymbol>();
        /// <summary>
        /// Builds a production directly from a head and terminal objects.
        /// </summary>
        public Prod(Nonterminal left, params Terminal[] list)
        {
            head = left;
            for (int i = 0; i < list.Length; i++)
                body.Add(list[i]);
        }
        /// <summary>
        /// Parses "A -&gt; x y" and skips ss[1], the arrow. Example: "E -&gt; E + T" gives head E
        /// and body E, +, T. "A -&gt;" gives an empty body, while "A -&gt; " with a trailing space
        /// gives one empty-named symbol, the form the parsers treat as an empty production.
        /// </summary>
        public Prod(string sprod)
        {
            sprod = sprod.Replace("  ", " ");
            string[] ss = sprod.Split(new Char[] { ' ' });
            head = new Nonterminal(ss[0]);
            for (int i = 2; i < ss.Length; i++)
                body.Add(new Terminal(ss[i]));
        }

        /// <summary>
        /// Example: head E with body E, +, T renders as "(E-&gt;E + T )".
        /// </summary>
        public override string ToString()
        {
            string r = "(" + head.name + "->";
            for (int i = 0; i < body.Count; i++)
                r += body[i].ToString() + " ";
            r += ")";
            r = r.Replace(",)", ")");
            return r;
        }

    }

}
