/*
 * Holds the ACTION and GOTO tables that LALRParser fills, runs a table-driven shift/reduce parse
 * with them, and writes C# source for a parser class derived from BelleLin.LRParser. The parse
 * keeps states and symbols on one stack, and Action and Goto look up entries by scanning the
 * transition lists in order. Writing has a fixed order. SaveReset creates or overwrites the output
 * file with the using lines and the opening braces. Save(string) appends raw text. Save() appends
 * the Action switch and the install method, whose body ToString partly supplies, and closes every
 * brace.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;

namespace BelleLin
{
    public class LALRParsingTable
    {
        public string SourceFileName;
        public string OutputFileName;
        public Collection Col;
        /// <summary>
        /// Entries are (state, terminal, action, q): for 's', q is the target state; for 'r' and
        /// 'a', q is a production number in G.P.
        /// </summary>
        public NFA ActionTable = new NFA();
        /// <summary>
        /// Entries are (state, nonterminal, q), where q is the next state after a reduction exposes
        /// state and pushes the nonterminal.
        /// </summary>
        public NFA GotoTable = new NFA();
        /// <summary>
        /// Precedence rules consulted when shift/reduce conflicts are resolved, and emitted as
        /// R.Add lines by ToString.
        /// </summary>
        public ParsingRule parsingRule = new ParsingRule();

        /// <summary>
        /// Grammar used by Save for the action cases, symbol lists and productions; Parsing uses
        /// the grammar passed to it instead.
        /// </summary>
        public Grammar G = new Grammar();
        public Grammar Gnew = new Grammar();
        public string NameSpaceName = "";
        public string ClassName = "";

        public string LexClassName = "";

        public string OutputBuffer = "";

        /// <summary>
        /// States (int) and grammar symbols (string) alternate, with a state always on top.
        /// </summary>
        Stack stack = new Stack();
        /// <summary>
        /// A field rather than a local, so each Parsing call appends its tokens after any left by
        /// an earlier call.
        /// </summary>
        ArrayList inputBuf = new ArrayList();

        public void Example()
        {
            parsingRule.Add("NUMBER", "token", 0);
            parsingRule.Add("+", "left", 1);
            parsingRule.Add("-", "left", 1);
            parsingRule.Add("*", "left", 2);
            parsingRule.Add("/", "left", 2);
            parsingRule.Add("UMINUS", "right", 3);
        }

        /// <summary>
        /// Drives the parse over a fixed token sequence ending in "$", which Action must match as a
        /// terminal. A shift pushes the token and the target state and advances ip. A reduce pops
        /// the right-hand side, then pushes the left symbol and its Goto state. An accept entry
        /// returns true. Any other action, including the 'n' that Action returns when no entry
        /// matches, prints an error and returns false.
        /// </summary>
        public bool Parsing(Grammar G)
        {
            int state = 0;
            int ip = 0;
            string[] input = { "id", "*", "(", "id", "+", "id", ")", "$" };

            foreach (string token in input)
                inputBuf.Add(token);

            stack.Push(state);
            while (true)
            {
                string a = (string)inputBuf[ip];
                // Pop followed by Push reads the top state without removing it.
                state = (int)stack.Pop();
                stack.Push(state);
                Trans t = Action(state, a);

                if (t.action == 's')
                {
                    stack.Push(a);
                    stack.Push(t.q);
                    ip++;
                }
                else if (t.action == 'r')
                {
                    Production p = (Production)G.P[t.q];
                    // Two pops per right-hand symbol remove the symbol and the state above it. For
                    // F -> id, this removes "id" and the state pushed after it.
                    for (int i = 0; i < p.rights.Count; i++)
                    {
                        stack.Pop();
                        stack.Pop();
                    }
                    state = (int)stack.Pop();
                    stack.Push(state);
                    // Goto gives -1 when no entry matches, and that -1 is then pushed as a state.
                    int next = Goto(state, p.left);
                    stack.Push(p.left);
                    stack.Push(next);
                    System.Console.WriteLine(t.q + ":" + p.ToString() + " " + p.action);
                }
                else if (t.action == 'a')
                {
                    return true;
                }
                else
                {
                    error("Parsing Error");
                    return false;
                }
            }
        }

        void error(string msg)
        {
            System.Console.WriteLine(msg);
        }

        /// <summary>
        /// Returns the first entry in list order for (s, a), so if several entries remain for one
        /// pair, only the earliest is used. With no match it returns a Trans whose action is 'n'.
        /// </summary>
        public Trans Action(int s, string a)
        {
            for (int i = 0; i < ActionTable.transition.transs.Count; i++)
            {
                Trans t = (Trans)ActionTable.transition.transs[i];
                if (t.p == s && t.edge == a) return t;
            }
            return new Trans(0, "", 0, 'n', null);
        }

        public int Goto(int s, string E)
        {
            for (int i = 0; i < GotoTable.transition.transs.Count; i++)
            {
                Trans t = (Trans)GotoTable.transition.transs[i];
                if (t.p == s && t.edge == E) return t.q;
            }
            return -1;
        }

        /// <summary>
        /// Produces C# statement lines for the generated install method: one R.Add per precedence
        /// rule, one A.Add per action entry and one O.Add per goto entry, each on a new line.
        /// </summary>
        public string ToString()
        {
            string s = "";
            for (int i = 0; i < parsingRule.Count; i++)
            {
                Rule r = (Rule)parsingRule[i];
                s += String.Format("\n            R.Add(\"{0}\",\"{1}\",{2});", r.symbol, r.associativity, r.priority);
            }
            s += "\n";

            for (int i = 0; i < ActionTable.transition.transs.Count; i++)
            {
                Trans t = (Trans)ActionTable.transition.transs[i];
                s += String.Format("\n            A.Add({0},\"{1}\", '{2}' , {3});", t.p, t.edge, t.action, t.q);
            }

            for (int i = 0; i < GotoTable.transition.transs.Count; i++)
            {
                Trans t = (Trans)GotoTable.transition.transs[i];
                s += String.Format("\n          O.Add({0},\"{1}\",{2});", t.p, t.edge, t.q);
            }
            return s;
        }

        /// <summary>
        /// Runs the full write sequence: overwrite with the header, append OutputBuffer, then
        /// append the methods and closing braces.
        /// </summary>
        public void Save(string sourceYaccFn, string NameSpace, string parserClassName, string LexClassName)
        {
            SaveReset(sourceYaccFn, NameSpace, parserClassName, LexClassName, null);
            Save(OutputBuffer);
            Save();
        }

        public void SaveReset(string fn, string nameSpace, string parserClassName, string LexClassName)
        {
            SaveReset(fn, nameSpace, parserClassName, LexClassName, null);
        }

        public void SaveReset(string fn , string className)
        {

           this.SaveReset(fn , this.NameSpaceName ,className,this.LexClassName,null);
        }
        /// <summary>
        /// The output path is fn plus ".cs", so "parser" becomes "parser.cs". A non-null STACKTYPE
        /// such as "int" makes the base class LRParser&lt;int&gt;. If the class, namespace or file
        /// name is null, nothing is written. LexClassName is not checked here.
        /// </summary>
        public void SaveReset(string fn ,  string nameSpace, string parserClassName ,string LexClassName, string STACKTYPE)
        {
            this.SourceFileName = fn;

            this.OutputFileName = fn + ".cs";

            this.NameSpaceName = nameSpace;

            this.ClassName = parserClassName;

            this.LexClassName = LexClassName;

            if (ClassName == null || NameSpaceName == null || SourceFileName ==null)
            {
                System.Console.WriteLine(String.Format("\r\nFileName:{0},NameSpace:{1} ClassName:{2} 을 점검해보세요.\r\n저장하지 못하였습니다.",
            SourceFileName, NameSpaceName, ClassName ));
                return;
            }

            string s = "";

            s += "using System;\r\n";
            s += "using System.Collections.Generic;\r\n";
            s += "using System.Text;\r\n";
            s += "using System.Collections;\r\n";
            s += "using System.IO;\r\n\r\n";



            s += "namespace " + NameSpaceName + "\r\n{";

            s += "\r\n   public  class " + ClassName + " : BelleLin.LRParser";

            s += (STACKTYPE == null ? "" : "<" + STACKTYPE+">");

            s += " \r\n    {\r\n";


            // false overwrites any existing file, so this call must come before the appending Save
            // overloads.
            using (StreamWriter sw = new StreamWriter(OutputFileName, false))
            {
                sw.Write(s);
            }
        }

        /// <summary>
        /// Opens in append mode, so the header from SaveReset must already exist.
        /// </summary>
        public void Save(string s)
        {
            if (ClassName == null || NameSpaceName == null || SourceFileName == null)
            {
                System.Console.WriteLine(String.Format("\r\nFileName:{0},NameSpace:{1} ClassName:{2} 을 점검해보세요.\r\n저장하지 못하였습니다.",
            SourceFileName, NameSpaceName, ClassName));
                return;
            }

            using(StreamWriter sw = new StreamWriter(OutputFileName,true))
            {
                sw.Write(s);
            }
        }
        public void Save()
        {
            if (ClassName == null || NameSpaceName == null || SourceFileName == null)
            {
                System.Console.WriteLine(String.Format("\r\nFileName:{0},NameSpace:{1} ClassName:{2} 을 점검해보세요.\r\n저장하지 못하였습니다.",
            SourceFileName, NameSpaceName, ClassName));
                return;
            }


            // Emits an Action(int pn) override whose switch has one case per production index.
            // Each case runs that production's action text.
            string s = "\r\n     \r\n        protected override void Action(int pn)\r\n        {\r\n" +
             				  "            switch(pn)\r\n            {";


            for (int i = 0 ; i < G.P.Count ; i ++ )
            {
                Production p = (Production)G.P[i];
                // Case i uses the index in G.P, which equals the production number that
                // LR1Collection assigns and that reduce entries store in q.
                s += String.Format("\n                case {0} : {1}; break;", i, p.action);
            }

 
            s += "\r\n                default:\r\n                     break;\r\n            }\r\n            \r\n\r\n\r\n          }";

 

            s += "\r\n        protected override void install()\r\n        {\r\n            ";
            // The generated install method first creates the lexer from LexClassName, then adds
            // the tables and symbols.
            s = s + "lexan = new " + this.LexClassName + "();\r\n";

            s += this.ToString();

            s += "      \r\n\r\n";


            Grammar grammar = this.G;
                 s +="\r\n           G.Add(G.N,\"";
                for (int i = 0; i < grammar.N.Count; i++)
                    s += " " + (string)grammar.N[i];
                s += String.Format("\");");

                s += " \r\n           G.Add(G.T,\"";
                for (int i = 0; i < grammar.T.Count; i++)
                    s += " " + (string)grammar.T[i];
                s += "\");";



                //except production 0 ( S' -> S $)
                for (int i = 1; i < this.G.P.Count; i++)
                {
                    Production p = (Production)G.P[i];

                    // Production 0, the augmented start production, is skipped, so only the user's
                    // productions are re-added.
                    s += String.Format("\n            P.Add(\"{0} ->", p.left);

                    for (int j = 0; j < p.rights.Count; j++)
                    {
                        s += " " + (string)p.rights[j];
                        // A " $" marker goes right after the symbol at actionPosition. For rights
                        // E + E with actionPosition 0, this gives "E -> E $ + E".
                        if (p.actionPosition == j)
                            s += " $";
                    }
                    s += "\"";
                    // Productions starting with error also pass ErrorState, the state index
                    // recorded for them in MakeLALRTable.
                    if (p.rights.Count>0 && p.rights[0].ToString() == "error") 
                        s += ","+ p.ErrorState;

                    s += ");";


                }

            // Closes the install method, the class and the namespace opened by SaveReset.
            s += "\r\n       }\r\n    }\r\n}";


            using (StreamWriter sw = new StreamWriter(OutputFileName, true))
            {
                sw.Write(s);
            }
        }
    
      
    }
}
