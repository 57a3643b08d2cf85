using System;
using System.Collections;
using System.Collections.Generic;

namespace BelleLin
{
      /// <summary>
      /// Builds LALR(1) tables by growing LR(1) item sets and merging any set whose LR(0) core
      /// matches an existing one, then settles shift-reduce conflicts with the precedence rules in
      /// tab.parsingRule.
      /// </summary>
      public class LALRParser
    {
          public LALRParsingTable tab = new LALRParsingTable();
          
          string Epsilon = "";
          Collection collection = new Collection();

        
          public void Example()
          {
              //% Define Concrete Grammar 
              Grammar G = new Grammar();
              tab.G = G;
              G.name = "Simple Expression";
              G.S = "S";

              G.Add(G.N, "E  S");
              G.Add(G.T, "+ * ( ) id");

              G.P.Add("S -> E", " Console.WriteLine(T0);");
              G.P.Add("E -> E + E", "T0=T1+T3");
              G.P.Add("E -> E * E", "T0=T1*T3;");
              G.P.Add("E -> ( E )", "T0=T2;");
              G.P.Add("E -> id", "T0=T1;");

              G.Display();

              //% Define Parsing Rule
              tab.parsingRule.Add("NUMBER", "token", 0);
              tab.parsingRule.Add("+", "left", 1);
              tab.parsingRule.Add("-", "left", 1);
              tab.parsingRule.Add("*", "left", 2);
              tab.parsingRule.Add("/", "left", 2);
              tab.parsingRule.Add("UMINUS", "right", 3);

              //# LR Parsing Table 
              tab = MakeLALRTable();
              
              tab.ActionTable.Display();
              tab.GotoTable.Display();

              //# Save 
              tab.SaveReset("parser", "../../../../CsYaccTest/CsYaccTest/YaccLA.yacc.cs");
              tab.Parsing(G);
              tab.Save();
              Console.WriteLine(tab.ToString());
          }

          /// <summary>
          /// Replaces the grammar on the shared table; the precedence rules stay whatever
          /// tab.parsingRule already holds.
          /// </summary>
          public LALRParsingTable MakeLALRTable(Grammar G)
          {
              tab.G = G;
              return MakeLALRTable();
          }

          public LALRParsingTable MakeLALRTable(Grammar G, ParsingRule R)
          {
              tab.G = G;
              tab.parsingRule = R;
              return MakeLALRTable();
          }

          /// <summary>
          /// Order matters: the grammar is augmented before FIRST sets and item sets are built,
          /// because LR1Collection takes G.P[0] as the augmented start production and numbers
          /// productions by their position.
          /// </summary>
          public LALRParsingTable MakeLALRTable()
          {
              tab.G.AugmentedGrammar();
              this.ComputeFirstSymbolsOfAllNonterminals(tab.G);
              tab.G.DisplayFirst();

              tab.ActionTable.name = "Action CLR Parsing Table ";
              tab.GotoTable.name = "Goto CLR Parsing Table ";

              Collection c = LR1Collection();
              
              tab = MakeParsingTable(c, tab);
              tab.Col = c;


              // For each production starting with "error", records the state holding its item with
              // the dot at 0, so the emitted parser knows which state to return to on a syntax
              // error. If several states hold such an item, the last one scanned wins.
              for (int i = 0; i < c.C.Count; i++)
              {
                  Productions _c = (Productions)c.C[i];
                  for (int j = 0; j < _c.Count; j++)
                  {
                      Production p = (Production)_c[j];
                      if (p.rights.Count > 0)
                          if (p.rights[0].ToString() == "error") // production 의 처음이 error 이면
                              if (p.dotPosition == 0) // dot position이 0 이면
                                  ((Production)tab.G.P[p.no]).ErrorState = i; // 원래 production 의 state를 갱신한다.
                  }
              }
              // Conflicts are resolved only after all shift and reduce entries exist, since a
              // conflict is a shift and a reduce on the same state and symbol.
              tab = RecoverError(tab, c);
              return tab;
          }



        #region Collection LR(1) Item Sets

          /// <summary>
          /// Builds the canonical collection with same-core merging. State 0 is the closure of
          /// [G.P[0], dot 0, lookahead $], and every edge found is recorded in C.nfa.
          /// </summary>
          Collection LR1Collection()
        {
            Grammar G = tab.G;

            ComputeFirstSymbolsOfAllNonterminals(G);

            int i = 0;

            // Production numbers are their indexes in G.P; reduce actions, Action cases and
            // ErrorState all refer to G.P by these numbers.
            for (i = 0; i < G.P.Count; i++)
                ((Production)G.P[i]).no = i;

            Collection C = new Collection();
            ArrayList setC = C.C;

            Productions I = new Productions();
            Production p = (Production)G.P[0];
            // This changes G.P[0] itself rather than a copy, so its lookahead keeps "$" after the
            // build.
            p.dotPosition = 0;
            p.lookahead.Add("$");
            I.Add(p); //G.P[0]=S' ::= *S, $
            Productions K = Closure(I);

            setC.Add(K);

            ArrayList symbols = new ArrayList();

            // Starts at 1 to skip N[0], which is taken to be the augmented start symbol; no edge
            // is ever needed on it.
            for (i = 1; i < G.N.Count; i++)
                symbols.Add((string)G.N[i]);

            foreach (string x in G.T)
                symbols.Add(x);


            bool changed = false;
            int pos2;
            Productions newK;
            // Repeats until a full pass adds no new state and no new lookahead, so lookaheads
            // merged late are carried on to successor states already built.
            do
            {
                changed = false; 
                for (i = 0; i < setC.Count; i++)
                {
                    I = (Productions)setC[i];                   
                    foreach (string X in symbols)
                    {
                        K = Goto(I, X);
                        pos2 = this.IncludedWithSameCore(K, setC);

                        // A new core becomes a new state. If Goto gives nothing, pos2 is -1 and
                        // the symbol is skipped.
                        if (K.Count > 0 && pos2 < 0)//포는 -1
                        {
                            setC.Add(K);
                            changed = true;
                            // Looks up the index just appended, which is setC.Count - 1.
                            pos2 = this.IncludedWithSameCore(K, setC);

                            K.Description = string.Format("({0},{1},{2}) ", i, X, pos2);
                            K.trans.p = i; K.trans.edge = X; K.trans.q = pos2;

                            C.nfa.transition.Add(i, X, pos2);
                        }
                        else if (pos2 >= 0)
                        {
                            newK = (Productions)setC[pos2];
                           
                            if (newK.UnionLookhead(K)) changed = true;
                            C.nfa.transition.Add(i, X, pos2);
                        }
                    }
                }
            }
            while (changed == true);

            return C;

        }//LR(1) Items

        /// <summary>
        /// Shift entries come from terminal edges and goto entries from nonterminal edges. Every
        /// item with the dot at the end adds a reduce, or an accept for the start symbol, on each
        /// of its lookaheads.
        /// </summary>
        public LALRParsingTable MakeParsingTable(Collection Col, LALRParsingTable tab)
        {
            for (int i = 0; i < Col.nfa.transition.transs.Count; i++)
            {
                Trans t = (Trans)Col.nfa.transition.transs[i];
                if (tab.G.IsNonTerminalSymbol(t.edge))
                    tab.GotoTable.transition.Add(t.p, t.edge, ' ', t.q);
                else if (tab.G.IsTerminalSymbol(t.edge))
                    tab.ActionTable.transition.Add(t.p, t.edge, 's', t.q);
            }

            for (int i = 0; i < Col.C.Count; i++)
            {
                Productions col = (Productions)Col.C[i];
                for (int j = 0; j < col.Count; j++)
                {
                    Production p = (Production)col[j];

                    // A production whose only right-hand symbol is "" is an epsilon production and
                    // counts as complete wherever the dot sits.
                    if (p.dotPosition == p.rights.Count || (p.rights.Count == 1 && ((string)p.rights[0]) == "")) //reduce item, probe
                    {
                        foreach (string a in p.lookahead)
                        {
                            //rights 가 probe 만 있으면, 
                            if (p.left == tab.G.S)
                                tab.ActionTable.transition.Add(i, a, 'a', p.no);
                            else
                                tab.ActionTable.transition.Add(i, a, 'r', p.no);
                        }

                    }
                }
            }

            return tab;
        }

        /// <summary>
        /// Settles each reduce/shift pair on one state and symbol in yacc style. The reduce side
        /// takes the precedence of the rightmost terminal in its production, and the shift side the
        /// precedence of the lookahead. The reduce wins when its priority is higher, or equal with
        /// "left" associativity; otherwise the shift wins. Example: with + at 1 and * at 2,
        /// reducing E -&gt; E + E on lookahead * gives 1 &lt; 2, so the shift is kept.
        /// </summary>
        public LALRParsingTable RecoverError(LALRParsingTable tab, Collection Col)
        {
            // Sorting places entries for the same state and symbol next to each other. A reduce
            // and a shift are resolved in either order; ir and js hold their indexes.
            tab.ActionTable.transition.Sort();

            NFA ACTION       = tab.ActionTable;
            Grammar G        = tab.G;
            ParsingRule PR   = tab.parsingRule;

            ACTION.name = " LALR Parsing Table Conflict items:";

            bool del = false;
            bool notDone = false;
            do
            {
                del = false;
                // After each removal the indexes are stale, so both loops stop and the scan
                // restarts from the start until a pass deletes nothing.
                for (int i = 0; i < ACTION.transition.transs.Count && !del; i++)
                {
                    Trans ti = (Trans)ACTION.transition.transs[i];

                    for (int j = i + 1; j < ACTION.transition.transs.Count && !del; j++)
                    {
                        Trans tj = (Trans)ACTION.transition.transs[j];

                        if (ti.p == tj.p && ti.edge == tj.edge)
                        {                  

                            if (ti.action == 'r' && tj.action == 's' || ti.action == 's' && tj.action == 'r')//reduce shift charcter 
                            {
                                int ir = ti.action == 'r' ? i : j, js = ti.action == 'r' ? j : i;
                                Production p = (Production)G.P[((Trans)ACTION.transition.transs[ir]).q];// reduce 시 사용된 production number 이다.

                                string symbol = "";

                                for (int h = p.rights.Count - 1; h >= 0; h--)
                                {
                                    symbol = (string)p.rights[h];
                                    if (G.IsTerminalSymbol(symbol))
                                        break;
                                } 
                                int pr = PR.GetPriority(symbol);

                                int ps = PR.GetPriority(tj.edge);

                                string associativity = PR.GetAssociativity(tj.edge);

                                // A conflict with no terminal in the production, or with a symbol
                                // that has no rule, stays unresolved. Both entries are kept, and
                                // it is reported.
                                if (symbol == "" || pr == int.MaxValue || ps == int.MaxValue || associativity == "")
                                {
                                    System.Console.WriteLine("-----------------------------------------------------------------");
                                    System.Console.WriteLine(string.Format("Unresolved Action conflict : {0} {1}", ti.ToString(), tj.ToString()));
                                    Col.Display(ti.p);
                                    notDone = true;
                                }
                                else
                                {
                                    if (pr > ps || (pr == ps && associativity == "left"))
                                    {
                                        ACTION.transition.transs.RemoveAt(js); del = true; 
                                    }
                                    else
                                    { ACTION.transition.transs.RemoveAt(ir); del = true; 
                                    }
                                }
                            }
                        }
                    }//for j<ACTION.transition
                }//for i  < ACTION..transition
            } while (del);

           
            if( notDone)
                System.Console.Read();

            return tab;
        }


        /// <summary>
        /// Lists every pair of entries sharing a state and symbol, whatever their actions; the
        /// table itself is left unchanged.
        /// </summary>
        NFA CheckError_LALR_ParsinfTable(Collection col)
        {
            NFA ACTION = tab.ActionTable;
            NFA ERRORS = new NFA();
            ERRORS.name = " LALR Parsing Table Conflict items:";

            for (int i = 0; i < ACTION.transition.transs.Count ; i++)
            {
                Trans ti = (Trans)ACTION.transition.transs[i];

                for (int j = i + 1; j < ACTION.transition.transs.Count; j++)
                {
                    Trans tj = (Trans)ACTION.transition.transs[j];

                    if (ti.p == tj.p && ti.edge == tj.edge)
                    {
                        ERRORS.transition.Add(ti.p, ti.edge, ti.action, ti.q);
                        ERRORS.transition.Add(tj.p, tj.edge, tj.action, tj.q);
                    }
                }//for j<ACTION.transition
            }//for i  < ACTION..transition
            ERRORS.Display();
            return ERRORS;
        }

        //two sets are considered the same on his core LR(0), when they have same core (production without follow symbols)
        //ignore probs, i.e. dotposition 
        /// <summary>
        /// Check whether Item Set I has been included in Collection C (that is the same core exists in C) 
        /// </summary>
        /// <param name="I"></param>
        /// <param name="C"></param>
        /// <returns>position of combined I, if not exist, return -1 </returns>
        int IncludedWithSameCore(Productions I, ArrayList C)
        {
            // Returns the first state with the same LR(0) core, lookaheads ignored; -1 when none
            // has it.
            for (int i = 0; i < C.Count; i++)
            {
                Productions K = (Productions)C[i];
                if (I.IsSameCore(K)) return i;
            }
            return -1;
        }

        #endregion

        #region Closure

        //Closure(I)
        //I is item set  & return value is item set
            

        //** 부모의 Productions 의 dotPosition이 +=1 된 상태에서 옴 
        Productions Closure(Productions I)
        {
            Grammar G = tab.G;
            // Works on a copy, so the caller's set is not changed by the items added here.
            Productions closureI = I.Clone();

            bool extended = false;

            do
            {
                extended = false;
                // Every pass starts again at item 0, so a lookahead merged into an older item is
                // passed on to the items it produces.
                for (int count = closureI.Count, i = 0; i < count; i++)
                {
                    Production p = (Production)closureI[i];
                    string pointedSymbol = p.PointedSymbol;
                    
                    if (G.IsNonTerminalSymbol(pointedSymbol))//if(A в I)
                    {   
                        ArrayList tail = new ArrayList();
                        int j;

                        for (j = p.dotPosition + 1; j < p.rights.Count; j++)
                            tail.Add((string)p.rights[j]);

                        ArrayList tails = new ArrayList();

                        if (tail.Count > 0)
                        {
                            tails = FIRSTS(G, tail);

                            // Lookahead falls through to the item's own lookahead when β can be
                            // empty; the epsilon itself is no lookahead.
                            if (tails.IndexOf(Epsilon) >= 0)//마지막에 epsilon 이 있으면 
                            {
                                tails.Remove(Epsilon);
                                foreach (string str in p.lookahead)
                                {
                                    if (tails.IndexOf(str) < 0)
                                        tails.Add(str);
                                }
                            }
                        }
                        else
                        {
                            foreach (string str in p.lookahead)
                            {
                                if (tails.IndexOf(str) < 0)
                                    tails.Add(str);
                            }
                        }

                        foreach (Production B in G.P)//for each  ( B := γ  ) в G 
                        {
                            if (B.left == pointedSymbol)
                            {
                                Production _B = B.Clone();
                                _B.dotPosition = 0;
                                // The clone's lookahead is cleared, so it is kept apart from the
                                // source production's list before the new lookaheads are filled
                                // in.
                                _B.lookahead.Clear();

                                foreach(string tok in tails )
                                    _B.lookahead.Add(tok);                
 
                                int pos = closureI.IsHasSameCore(_B);//if( !( _B  в closure ) || (B. lookahead != _B.lookahead ))

                                if (pos < 0)
                                {
                                    closureI.Add(_B);
                                    extended = true;
                                }
                                else
                                {
                     
                                    Production b =(Production) closureI[pos];
                                    foreach (string c in _B.lookahead)
                                        if (!b.lookahead.Contains(c))
                                        {
                                            b.lookahead.Add(c);
                                            extended = true;
                                        }
                                }
                            }
                        }
                    }//if A ∈ I


                }
            }
            while (extended);

            return closureI;
        }//Closure 

        #endregion

        #region Goto

        /// <summary>   
        /// item set I 안에 문법 기호 X 뒤에 dot-position이 있는 LR-item들이 존재시 이들 LR-item들을 closure I 한 item will be returned. 
        ///  
        /// trans (state, symbol) = closure({[A → αX•β = X] | [A → αX•β = I})
        /// </summary>
        /// <param name="I">Item Set I</param>
        /// <param name="X">Grammar Symbol X</param>
        /// <returns> trans (X,symbol)</returns>

        //주어진 item set I 에서 M행에 있는 문법기호 X로 trans하여 새로운 Item Set
        Productions Goto(Productions I, string X) 
        {
            Productions C = new Productions();

            for (int i = 0; i < I.Count; i++)
            {
                Production prd = (Production)I[i];
                if (prd.PointedSymbol == X)
                {
                    Production tmp = prd.Clone();
                    tmp.dotPosition++; // move dot foward

                    if(C.IsHasLR1(tmp) < 0 )
                    C.Add(tmp);
                }
            }
            return Closure(C);
        }

        #endregion

        #region  First(alpha)

        //check whether one of G.N has FirstSymbol 
        bool AddFirst(Grammar G, string N, string firstSymbol)
        {
            for (int i = 0; i < G.N.Count; i++)
                if ((string)G.N[i] == N)
                {
                    if (G.F[i].IndexOf(firstSymbol) == -1)//if (firstSymbol not in F[i] )
                    {
                        G.F[i].Add(firstSymbol);
                        return true;
                    }
                }

            return false;
        }

        //check whether one of G.N has FirstSymbol 
        bool AddFirst(Grammar G, string N, ArrayList firstSymbols)
        {
            bool added = false;
            for (int i = 0; i < firstSymbols.Count; i++)
            {
                if ( AddFirst(G, N, (string)firstSymbols[i]) )//if (firstSymbol not in F[i] )
                        added = true;
            }

            return added;
        }

        /// <summary>
        /// Returns the live FIRST list of N, not a copy, so callers that change it change G.F.
        /// Returns null if N is not in G.N.
        /// </summary>
        ArrayList GetFirst(Grammar G, string N)
        {
            for (int i = 0; i < G.N.Count; i++)
                if ((string)G.N[i]== N)
                {
                    return  G.F[i];
                }

            return null;
        }

        /// <summary>
        /// (For CLR parser) Compute FIRST(x) for all grammar symbols x 
        /// and store them
        /// </summary>
        /// <param name="G">Grammar</param>
        void ComputeFirstSymbolsOfAllNonterminals(Grammar G)
        {
            G.F = new ArrayList[G.N.Count];
            for (int i = 0; i < G.F.Length; i++)
                G.F[i] = new ArrayList();
            
            bool[] done = new bool[G.P.Count];
            for (int i = 0; i < G.P.Count; i++)
                done[i] = false;

            bool changed = false;
            do
            {
                changed = false;
                for (int i = 0; i < G.P.Count; i++)
                {
                    if (!done[i])
                    {
                        Production p = (Production)G.P[i];
                        if (p.rights.Count == 0)
                        {
                            done[i] = true;
                            // The result is assigned to changed, not OR-ed into it, so this can
                            // clear a change noted earlier in the same pass.
                            changed = AddFirst(G,p.left,"");
                        }
                        else
                        {
                            for (int j = 0; j < p.rights.Count; j++)
                            {
                                string Y = (string)p.rights[j];
                                bool result;
                                if (Y == "" || G.IsTerminalSymbol(Y))
                                {
                                    result = AddFirst(G, p.left, Y);
                                    if (result) changed = true;
                                    // Done only when nothing before Y can still grow.
                                    done[i] = j == 0;
                                    break;
                                }
                                else
                                {
                                    ArrayList FIRSTYj = GetFirst(G, Y);
                                    // epsilon isin First[Yj] then no break

                                    if (FIRSTYj.IndexOf("") != -1)  
                                    {
                                        // epsilon joins only when the last symbol can be empty too
                                        for (int k = 0; k < FIRSTYj.Count; k++)
                                            if (((string)FIRSTYj[k] != "" || j == p.rights.Count - 1) && AddFirst(G, p.left, (string)FIRSTYj[k]))
                                                changed = true;
                                    }
                                    else
                                    {
                                        result = AddFirst(G, p.left, FIRSTYj);
                                        if (result) changed = true;
                                        break;
                                    }
                                }
                            }
                        }//else
                    }//if !done[i]
                }//for i
            }//do
            while (changed );
        }

        /// <summary>
        /// FIRST of a symbol string: stops at the first terminal or at the first nonterminal
        /// without epsilon. Epsilon is added last when every symbol can be empty.
        /// </summary>
        ArrayList FIRSTS( Grammar G, ArrayList alpha)
        {
            ArrayList firsts = new ArrayList();
            for (int i = 0; i < alpha.Count; i++)//for (каждого символа в списке  alpha)
            {
                string s = (string)alpha[i];
                if (G.IsTerminalSymbol(s))
                {
                    firsts.Add(s);
                    return firsts;
                }

                ArrayList list = this.GetFirst(G ,s );
                if (list.IndexOf("")!= -1) 
                {
                    for (int j = 0; j < list.Count; j++)
                    {
                        if ((string)list[j] != "" && firsts.IndexOf((string)list[j]) == -1)
                            firsts.Add((string)list[j]);                        
                    }
                }
                else
                {
                    for (int j = 0; j < list.Count; j++)
                    {
                        if (firsts.IndexOf((string)list[j]) == -1)
                            firsts.Add((string)list[j]);                        
                    }

                    return firsts;
                }
                
            }
            firsts.Add(Epsilon);
            return firsts;
        }



        #endregion


        
        void Error(string msg)
        {
            System.Console.WriteLine("\nERROR ******************");
            System.Console.WriteLine(msg);
        }

        /// <summary>
        /// Computes FOLLOW(A) recursively. The A != p.left guard stops direct self-recursion when A
        /// ends its own production; indirect cycles are not guarded.
        /// </summary>
        ArrayList Follow(string A)
        {
            Grammar G =tab.G;

            ArrayList followA = new ArrayList();
            if (A == G.S)//(start symbol),  followers.add(”$”) 
                followA.Add("$");

            
            //그리고 B→αAβ 형식으로 나타낼 수 있는 다른 문법들,
            //      즉 A가 documents있는 다른 모든 문법에 follow는 영향을 받는다.
            foreach (Production p in G.P)
            {
                for (int i = 0; i < p.rights.Count; i++)// if(B→αAβC)있을 때, A의 유일한 후행자는 C
                {
                    string B = (string)p.rights[i];
                    if (B == A)
                    {
                        ArrayList beta = new ArrayList() ;

                        for (int j = i + 1; j < p.rights.Count; j++)
                            beta.Add((string)p.rights[j]);

                        ArrayList firstBeta = FIRSTS(G, beta);

                        if (beta.Count == 0 && A != p.left )
                        {   
                            //두 번째 경우는,  B → αA 형식으로 나타낼 수 있는 모든 문법들(follow 전부), 
                            //            즉 B는 문법 α에 오는 모든 A의 followers이다. 즉 B를 구성하는 모든 symbol에 대해 Follow(B)
                            //            이때 B는 A와 같지 않아야 한다.즉 A는 자신의 following(following of A)가 될 수 없다.

                            ArrayList followB = Follow(p.left);
                            foreach (string str in followB)//except epsilon 
                            {
                                if (!followA.Contains(str))
                                    followA.Add(str);
                            }
                        }
                        else if (firstBeta.Contains(Epsilon))//세 번째 경우 ( beta가 존재하고, epsilon 포함 )
                        {
                            //세 번째 경우는,  A → αBβ 형식으로 나타낼 수 있는 모든 문법들을 고려한다.
                            //        이때 β는 epsilon 이 아니고, B만 따로 분리한 것이지 뒤에 빈 문법기호 stack이 뒤따르는 것이 아니다. 

                            firstBeta.Remove(Epsilon);
                            foreach (string str in firstBeta)
                            {
                                if (!followA.Contains(str))
                                    followA.Add(str);
                            }

                            ArrayList followB = Follow(p.left);
                            foreach (string str in followB)//except epsilon 
                            {
                                if (!followA.Contains(str))
                                    followA.Add(str);
                            }
                        }
                        else
                        {
                            foreach (string str in firstBeta)//세 번째 경우 ( beta가 존재하고, epsilon 포함, 이 아닐 때) 
                            {
                                if (!followA.Contains(str))
                                    followA.Add(str);
                            }
                        }
                    }                    
                }
            }

            return followA;
        }

       
    }

     /// <summary>
     /// C holds item sets indexed by state number. nfa holds the edges between states as (from,
     /// symbol, to).
     /// </summary>
     public class Collection 
    {
        public ArrayList C = new ArrayList();
        public NFA nfa = new NFA();

        public void Display()
        {

            nfa.Display();

            for (int i = 0; i < C.Count; i++)
            {
                Productions I = (Productions)C[i];
                I.Display();
            }
        }

        /// <summary>
        /// Shows the item sets whose recorded incoming edge ends in nstate. State 0 has no incoming
        /// edge.
        /// </summary>
        public void Display(int nstate)
        {
            for (int i = 0; i < C.Count; i++)
            {
                Productions I = (Productions)C[i];
                if (I.trans.q == nstate) I.Display();
            }
        }
    }

     
}//Namespace 
