/*
 * Builds finite automata for a scanner generator, where an empty edge label stands for an epsilon
 * move. Small machines are combined by union, concatenation and the closures. Each step copies its
 * inputs and renumbers their states through ArrangeState so the parts do not collide.
 * SubsetConstruction then turns the result into a deterministic machine. Each Token in TokenList
 * records accept states and lookahead states; renumbering and subset construction carry these
 * numbers along so the token can still be located in the final machine.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace BelleLin
{
    public class NFA
    {
        /// <summary>
        /// In SubsetConstruction this holds the subsets of NFA states found so far; a subset's
        /// index is the number of the deterministic state it becomes.
        /// </summary>
        private Sets Trans = new Sets();                    // epsiron transition
        public Set FinalStates = new Set();                 // 최종 상태의 집합
        public Transition transition = new Transition();
        public int InitialState;
        /// <summary>
        /// State numbers seen on edges and passed to the constructors; ArrangeState and the
        /// combinators use its Min and Max to pick fresh numbers.
        /// </summary>
        public Set state = new Set();
        public string name;

        /// <summary>
        /// Edge labels gathered through AddTrans; the empty string is the epsilon label and is
        /// removed before subset construction.
        /// </summary>
        private ArrayList Alphabet = new ArrayList();       // alphabete의 집합
        public ArrayList TokenList = new ArrayList();       // TokenList[(string token, string action, Set lookahead, acceptionState)]
        public int lookaheadPtr = 0;

        /// <summary>
        /// Returns a new machine whose state i is the subset Trans.sets[i]; this machine's own
        /// transitions are left as they were.
        /// </summary>
        public NFA SubsetConstruction()
        {
            NFA R = new NFA("NFA->DFA");
            R.CopyFrom(this);
            R.transition.transs.Clear();
            R.Alphabet.Remove("");
            Alphabet.Remove("");

            // Clearing Trans lets a repeated call start from an empty list, so subset 0 is the
            // epsilon closure of the start state.
            this.Trans.sets.Clear();
            Set T = ebsilonClosure(InitialState);
            Trans.Add(T);
            int k=0;
            // Trans.sets grows inside the loop and the condition rereads Count, so subsets added
            // during a pass are processed later in the same loop; Checked marks those already
            // expanded.
            for (int i = 0; i < Trans.sets.Count; i++)
            {
                T = (Set)Trans.sets[i];
                if( !T.Checked )
                {
                    T.Checked = true;
                    for( int j = 0; j < Alphabet.Count; j++ )
                    {
                        string a = (string)Alphabet[j];
                        Set U = ebsilonClosure(move(T, a));
                        // An empty target subset gets no edge, so the result has no dead state and
                        // a missing transition means rejection.
                        if (U.values.Count > 0)
                        {
                            // Include returns the index of an equal subset already listed, or a
                            // negative value; in that case U is appended and takes the next
                            // number.
                            k = Trans.Include(U);
                            if (k < 0) { Trans.Add(U); k = Trans.sets.Count-1; }
                            R.transition.Add(i, a, k);
                        }
                    }
                }
            }

            R.FinalStates.Clear();
            R.state.Clear();
            for (int i = 0; i < Trans.sets.Count; i++)
            {
                Set TT = (Set)Trans.sets[i];
                // A subset becomes final when it holds any final state of this machine.
                for (int j = 0; j < FinalStates.Count; j++) {
                    int n = FinalStates[j];
                    if( TT.HasNum(n) )
                        R.FinalStates.Add(i);
                }
                R.state.Add(i);
            }

            R.TokenList.Clear();
            for (int j = 0; j < TokenList.Count; j++) {
                Token t = ((Token)TokenList[j]).Clone();
                Token r = t.Clone();
                r.AcceptStates.Clear();
                r.Lookaheads.Clear();

                // Each NFA accept or lookahead state of a token maps to every subset that contains
                // it. If NFA state 7 lies in subsets 2 and 5, the token's AcceptStates become 2
                // and 5.
                for (int i = 0; i < t.AcceptStates.Count; i++)
                    for (int p = 0; p < Trans.sets.Count; p++)
                        if (((Set)Trans.sets[p]).HasNum(t.AcceptStates[i])) r.AcceptStates.Add(p);

                for (int i = 0; i < t.Lookaheads.Count; i++)
                    for ( int p = 0; p < Trans.sets.Count; p++)
                        if (((Set)Trans.sets[p]).HasNum(t.Lookaheads[i])) r.Lookaheads.Add(p);

                R.TokenList.Add(r);
            }

            return R;
        }

        /// <summary>
        /// Gathers the targets reachable on label a from each state of T, without following epsilon
        /// edges.
        /// </summary>
        private Set move( Set T, string a )
        {
            Set R = new Set();

            for (int i = 0; i < T.Count; i++)
            {
                R += transition.NextSate(T[i], a);
            }
            return R;
        }

        private Set ebsilonClosure( int s )
        {
            Set R = new Set();
            closure(s, "", R);
            return R;
        }

        /// <summary>
        /// Depth-first walk that adds s to T, then visits each state reached on label a that is not
        /// yet in T. The membership test stops endless recursion on epsilon cycles. BinarySearch
        /// gives a correct answer only if T.values is kept sorted.
        /// </summary>
        private void closure(int s, string a, Set T)
        {
            T.Add(s);
            Set U = transition.NextSate(s, a);
            for (int i = 0; i < U.Count; i++)
            {
                int k = U[i];
                if ( T.values.BinarySearch(k)<0)
                    closure(U[i], a, T );
            }
        }

        /// <summary>
        /// Union of the epsilon closures of every state in T.
        /// </summary>
        private Set ebsilonClosure( Set T )
        {
            Set R = new Set();
            for (int i = 0; i < T.Count; i++)
            {
                R += ebsilonClosure(T[i]);
            }
            return R;
        }


        /// <summary>
        /// Builds the machine for (a|b)*abb and displays it before and after subset construction;
        /// nothing prints unless debug mode is on.
        /// </summary>
        public void Test()
        {
            RegularExpression re = new RegularExpression();
            NFA M = re.DFAFromRE("(a|b)*abb");
            M.name = "(a|b)*abb =>NFA ";
            M.Display();
            M.SubsetConstruction().Display();
        }

        public NFA ParseRE2NFA(string re)
        {
            RegularExpression regex = new RegularExpression();
            return regex.DFAFromRE(re);
        }

        public NFA( )
        {
            this.InitialState = -1;
            FinalStates.Clear();
            transition.transs.Clear();
        }

        /// <summary>
        /// Puts -1 in FinalStates as a marker; SubsetConstruction clears FinalStates on its copy
        /// before filling it.
        /// </summary>
        public NFA(string name)
        {
            this.InitialState = -1;
            FinalStates.Add(-1);
            transition = new Transition();
            this.name = name;
        }

        public NFA( int Qs, int Qf )
        {
            InitialState = Qs;
            FinalStates.Add(Qf);
            state.Add(Qs);
            state.Add(Qf);
            transition = new Transition();
        }

        /// <summary>
        /// Unlike the other constructors, this one fills state and Alphabet, both through AddTrans.
        /// </summary>
        public NFA( int Qs, string edge, int Qf )
        {
            InitialState = Qs;
            FinalStates.Add(Qf);
            AddTrans(Qs, edge, Qf);
        }

        public NFA( int Qs, int Qf, Transition trans )
        {
            InitialState = Qs;
            FinalStates.Add(Qf);
            state.Add(Qs);
            state.Add(Qf);
            transition = trans;
        }

        public NFA Clone()
        {
            NFA re = new NFA();
            re.InitialState = this.InitialState;
            re.FinalStates = this.FinalStates.Clone();
            re.transition = this.transition.Clone();
            re.state = this.state.Clone();
            re.Alphabet = (ArrayList)this.Alphabet.Clone();
            re.name = this.name;
            return re;
        }

        public void AddAlphabet(params string[] alphabet)
        {
            for(int i=0; i<alphabet.Length; i++ )
                if( Alphabet.IndexOf( alphabet[i] ) < 0 ) Alphabet.Add(alphabet[i]);
        }

        public void AddTrans(int p, string edge, int q)
        {
            transition.Add(p, edge, q);
            state.Add(p);
            state.Add(q);
            AddAlphabet(edge);
        }

        public static NFA Or( NFA M, NFA N )
        {
            NFA R = new NFA();
            return R.OrOperatoion( M, N );
        }

        public static NFA OrFinal(NFA M, NFA N)
        {
            NFA R = new NFA();
            return R.OrOperatoionFinal(M, N);
        }

        public static NFA Dot( NFA M, NFA N )
        {
            NFA R = new NFA();
            return R.DotOperatoion( M, N );
        }

        public static NFA Closure( NFA M )
        {
            NFA R = new NFA();
            return R.ClosureOperatoion( M );
        }

        /// <summary>
        /// Chooses the operation for *, + or ?; any other mode prints an error and returns null.
        /// </summary>
        public static NFA Closure(NFA M, string mode)
        {
            NFA R = new NFA();
            switch (mode)
            {
                case "*": return R.ClosureOperatoion(M);
                case "+": return R.PositiveClosureOperatoion(M);
                case "?": return R.ZeroOrOneOperatoion(M);
            }
            Console.WriteLine("Closure Error");
            return null;
        }



        /// <summary>
        /// Union with a single new final state. M is renumbered from 1 and N from just above M's
        /// highest state. State 0 gets epsilon edges to both starts, and every final state gets an
        /// epsilon edge to Qf. With M and N each on states 0 and 1, M becomes 1..2, N becomes 3..4
        /// and Qf is 5.
        /// </summary>
        public NFA OrOperatoion( NFA M, NFA N )
        {
            NFA R = new NFA();

            R.CopyFrom( M );
            R.ArrangeState( 1 );
            NFA N2 = new NFA();
            N2.CopyFrom( N );
            N2.ArrangeState( R.state.Max+1 );
            R.AddTransitionFrom( N2 );

            int Qf = R.state.Max + 1;

            R.AddTrans(0, "", R.InitialState);
            R.AddTrans(0, "", N2.InitialState);
            for( int i=0; i<R.FinalStates.Count; i++ )
                R.AddTrans( R.FinalStates[i], "", Qf );

            for( int i=0; i<N2.FinalStates.Count; i++ )
                R.AddTrans( N2.FinalStates[i], "", Qf );

            R.InitialState = 0;
            R.FinalStates.Clear();
            R.FinalStates.Add( Qf );
            return R;
        }

        /// <summary>
        /// Union that keeps every final state of both machines instead of merging them, so each
        /// alternative's accept states stay distinct. R starts empty and takes both renumbered edge
        /// sets, rebuilding its alphabet from those edges. Its tokens are clones of M2's followed
        /// by N2's, whose numbers already match R after ArrangeState.
        /// </summary>
        public NFA OrOperatoionFinal(NFA M, NFA N)
        {
            M.Display();
            N.Display();
            NFA M2 = new NFA();
            NFA N2 = new NFA();
            NFA R = new NFA();

            M2.CopyFrom( M );
            N2.CopyFrom( N );
            M2.ArrangeState(1);
            N2.ArrangeState(M2.state.Max + 1);
            R.AddTransitionFrom(M2);
            R.AddTransitionFrom(N2);


            R.AddTrans(0, "", M2.InitialState);
            R.AddTrans(0, "", N2.InitialState);

            R.InitialState = 0;

            for (int i = 0; i < M2.FinalStates.Count; i++)
                R.FinalStates.Add(M2.FinalStates[i]);

            for (int i = 0; i < N2.FinalStates.Count; i++)
                R.FinalStates.Add(N2.FinalStates[i]);

            for( int i=0; i<R.transition.transs.Count; i++ )
                R.AddAlphabet( ((Trans)R.transition.transs[i]).edge );


            //정보tokens
 
            R.Display();
            R.TokenList = M2.TokenListClone();
            R.Display();
            R.TokenListAddFrom(N2.TokenList);
            R.Display();

            return R;
        }


        /// <summary>
        /// Concatenation whose token list is replaced by one Token. Its accept state is N's first
        /// final state and its lookahead state is N's start, marking where the trailing part
        /// begins. ArrangeState(R.state.Max) makes N's lowest number equal M's highest, so with M
        /// on 0..3 and N on 0..2, N becomes 3..5.
        /// </summary>
        public NFA DotOperatoionLookahead(NFA M, NFA N)
        {
            NFA R = new NFA();
            R.CopyFrom(M);

            NFA N2 = new NFA();
            N2.CopyFrom(N);
            N2.ArrangeState(R.state.Max);
            R.AddTransitionFrom(N2);

            int _final = N2.FinalStates[0];

            for (int i = 0; i < R.FinalStates.Count; i++)
                R.AddTrans(R.FinalStates[i], "", N2.InitialState);


            R.InitialState = 0;
            R.FinalStates.Clear();
            R.FinalStates.Add(_final);

            for( int i=0; i<R.transition.transs.Count; i++ )
                R.AddAlphabet(((Trans)R.transition.transs[i]).edge);

            Token t= new Token();
            t.AcceptStates.Clear();
            t.AcceptStates.Add(_final);
            t.Lookaheads.Clear();
            t.Lookaheads.Add(N2.InitialState);

            R.TokenList.Clear();
            R.TokenList.Add(t);

            return R;
        }

        /// <summary>
        /// When one operand has no states, the other operand itself is returned, not a copy.
        /// </summary>
        public NFA DotOperatoion( NFA M, NFA N )
        {
            if (M.state.Count == 0 && N.state.Count == 0) return new NFA();
            if (M.state.Count == 0) return N;
            if (N.state.Count == 0) return M;
            NFA R = new NFA();
            R.CopyFrom(M);

            NFA N2 = new NFA();
            N2.CopyFrom(N);
            N2.ArrangeState(R.state.Max);
 
            // Extra final states of N are joined to its first final state by epsilon edges, so
            // that one state alone can serve as the result's final state.
            for( int i=1; i<N2.FinalStates.Count; i++ )
                N2.AddTrans(N2.FinalStates[i], "", N2.FinalStates[0]);

            R.AddTransitionFrom(N2);

            int _final = N2.FinalStates[0];

            // Each final state of M gets an epsilon edge to N's start; R.InitialState is then set
            // to 0.
            for (int i = 0; i < R.FinalStates.Count; i++)
                R.AddTrans(R.FinalStates[i], "", N2.InitialState);

            R.InitialState = 0;
            R.FinalStates.Clear();
            R.FinalStates.Add(_final);
            return R;
        }

        /// <summary>
        /// Kleene star, with M renumbered from 2 so that 0 and 1 are free new states. For M on 0..1
        /// with one edge, M becomes 2..3 and Qf is 4. The edges 0-&gt;1, 1-&gt;2 and 1-&gt;4 accept
        /// the empty string, 3-&gt;2 repeats M and 3-&gt;4 leaves.
        /// </summary>
        public NFA ClosureOperatoion( NFA M )
        {
            NFA R = new NFA();
            R.CopyFrom( M );

            R.ArrangeState(2);
 
            for( int i=1; i<R.FinalStates.Count; i++ )
                R.AddTrans(R.FinalStates[i], "", R.FinalStates[0]);

            int Qf=R.state.Max+1;
            R.AddTrans(R.FinalStates[0], "", R.InitialState);
            R.AddTrans(R.FinalStates[0], "", Qf);
            R.AddTrans(1, "", R.InitialState);
            R.AddTrans(1, "", Qf);
            R.AddTrans(0, "", 1);
            R.InitialState = 0;
            R.FinalStates.Clear();
            R.FinalStates.Add(Qf);
            
            return R;
        }

        /// <summary>
        /// Like the star but without a bypass from the entry to Qf, so M must be passed at least
        /// once; the final-to-start edge allows repeats.
        /// </summary>
        public NFA PositiveClosureOperatoion( NFA M )
        {
            NFA R = new NFA();
            R.CopyFrom( M );

            R.ArrangeState(1);
 
            for( int i=1; i<R.FinalStates.Count; i++ )
                R.AddTrans(R.FinalStates[i], "", R.FinalStates[0]);

            int Qf=R.state.Max+1;
            R.AddTrans(R.FinalStates[0], "", R.InitialState);
            R.AddTrans(R.FinalStates[0], "", Qf);
            R.AddTrans(0, "", R.InitialState);
            R.InitialState = 0;
            R.FinalStates.Clear();
            R.FinalStates.Add(Qf);

            return R;
        }

        /// <summary>
        /// Adds an edge from M's start straight to Qf but none from the final state back to the
        /// start, so M is passed at most once.
        /// </summary>
        public NFA ZeroOrOneOperatoion( NFA M )
        {
            M.Display();
            NFA R = new NFA();
            R.CopyFrom( M );

            R.ArrangeState(1);
 
            for( int i=1; i<R.FinalStates.Count; i++ )
                R.AddTrans(R.FinalStates[i], "", R.FinalStates[0]);

            int Qf=R.state.Max+1;
            R.AddTrans(R.FinalStates[0], "", Qf);
            R.AddTrans(0, "", R.InitialState);
            R.AddTrans(R.InitialState, "", Qf);
            R.InitialState = 0;
            R.FinalStates.Clear();
            R.FinalStates.Add(Qf);
            R.Display();
            return R;
        }

        /// <summary>
        /// ArrayList.Clone copies only the list, so the Token objects in TokenList stay shared with
        /// M.
        /// </summary>
        public void CopyFrom( NFA M )
        {
            InitialState = M.InitialState;
            FinalStates = M.FinalStates.Clone();
            transition = M.transition.Clone();
            state = M.state.Clone();
            Alphabet = (ArrayList)M.Alphabet.Clone();
            name = M.name;
            TokenList = (ArrayList)M.TokenList.Clone();
        }

        /// <summary>
        /// Copies only edges, and does so through AddTrans so that state and Alphabet follow. M's
        /// start and final states are not taken over, and M's states without an edge are not added.
        /// </summary>
        public void AddTransitionFrom(NFA M)
        {
            for (int i = 0; i < M.transition.transs.Count; i++)
            {
                Trans trans = (Trans)M.transition.transs[i];
                AddTrans(trans.p, trans.edge, trans.q);
            }
        }

        /// <summary>
        /// Shifts every state number by d = LeastN - state.Min, so the lowest becomes LeastN;
        /// states {0,1,2} with LeastN 5 become {5,6,7}. state is rebuilt from the edges alone.
        /// FinalStates and each token's AcceptStates and Lookaheads are given the same offset d.
        /// </summary>
        public void ArrangeState(int LeastN)
        { 
            int d = LeastN - state.Min;
            state.Clear();
            for (int i = 0; i < transition.transs.Count; i++)
            {
                Trans t = (Trans)transition.transs[i];
                t.p += d;
                t.q += d;
                // Writing t back stores the shifted edge whether Trans is a class or a struct.
                transition.transs[i] = t;
                state.Add(t.p);
                state.Add(t.q);
            }
            InitialState += d;
            FinalStates.Compute(d);

            for (int i = 0; i < TokenList.Count; i++)
            {
                Token r = (Token)TokenList[i];
                r.AcceptStates.Compute(d);
                r.Lookaheads.Compute(d);
            }
        }

        /// <summary>
        /// Builds and prints a listing of the name, start and final states, alphabet, states, edges
        /// and tokens, only in debug mode; otherwise it returns an empty string.
        /// </summary>
        public string Display()
        {
            if( !Global.IsDebugingMode ) return "";
            if (this == null) return null;
            string str;
            str = string.Format("Name:{0}  (Qs,Qf):({1},{2}) ", name, InitialState, FinalStates.ToString());
            str += "\nAlphabet : ";
            int i;
            for (i = 0; i < Alphabet.Count - 1; i++)
            {
                str += Lib.AsciiToStr((string)Alphabet[i]) + ",";
            }
            if( Alphabet.Count - 1 >= 0)
                str += Lib.AsciiToStr((string)Alphabet[Alphabet.Count - 1]);
            str += string.Format("\nStates : ({0},{1})", state.Min, state.Max);
            for (i = 0; i < state.Count - 1; i++)
            {
                str += state[i] + ",";
            }
            if( state.Count - 1 >= 0 )
                str += state[state.Count - 1];
            transition.Sort();
            for (i = 0; i < transition.transs.Count; i++)
            {
                Trans t = (Trans)transition.transs[i];
                str += "(" + t.p + "," + Lib.AsciiToStr(t.edge) + "," + t.q + ") ";
            }

            str += "\nTokens : ";
            transition.Sort();
            for (i = 0; i < TokenList.Count; i++)
            {
                Token t = (Token)TokenList[i];
                str += string.Format("\n[{0}] token:{1}({2})\n   action:{3}  lookahead:{4}  accteptionStates:{5}", 
                    i, t.name, t.Value, t.Action, t.Lookaheads.ToString(), t.AcceptStates.ToString());
            }

            Console.WriteLine(str);
            return str;
        }

        /// <summary>
        /// Prints regardless of the debug setting, and lists only the edges leaving nstate, each
        /// with its action.
        /// </summary>
        public string Display(int nstate)
        {
            string str;
            str = string.Format("\n\n{0} Qs,Qf : {1},{2} ", name, InitialState, FinalStates.ToString());
            str += "\nAlphabet : ";
            int i;
            for (i = 0; i < Alphabet.Count - 1; i++)
            {
                str += Lib.AsciiToStr( (string)Alphabet[i]) + ",";
            }
            if (Alphabet.Count - 1 >= 0)
                str += Lib.AsciiToStr((string)Alphabet[Alphabet.Count - 1]);
            str += string.Format("\nStates : ({0},{1})", state.Min, state.Max);
            for (i = 0; i < state.Count - 1; i++)
            {
                str += state[i] + ",";
            }
            if (state.Count - 1 >= 0)
                str += state[state.Count - 1];
            str += "\nTrans : ";
            transition.Sort();
            for (i = 0; i < transition.transs.Count; i++)
            {
                if (((Trans)transition.transs[i]).p == nstate)
                {
                    Trans t = (Trans)transition.transs[i];
                    str += "(" + t.p + "," + Lib.AsciiToStr(t.edge) + "," + t.action + "," + t.q + ") ";
                }
            }
            str += "\nTokens : ";
            transition.Sort();
            for (i = 0; i < TokenList.Count; i++)
            {
                Token t = (Token)TokenList[i];
                str += string.Format("\n[{0}] token:{1} action:{2}  lookahead:{3}  accteptionStates:{4}", i, t.name, t.Action, t.Lookaheads.ToString(), t.AcceptStates.ToString());
            }
            Console.WriteLine(str);
            return str;
        }

        /// <summary>
        /// Copies each Token through Token.Clone, so unlike CopyFrom the result shares no Token
        /// objects with this machine.
        /// </summary>
        public ArrayList TokenListClone() 
        {
            ArrayList R = new ArrayList();
            for (int i = 0; i < TokenList.Count; i++)
            {
                R.Add(((Token)TokenList[i]).Clone());
            }
            return R;
        }

        /// <summary>
        /// Appends clones, so the source list's Token objects are not shared.
        /// </summary>
        public void TokenListAddFrom( ArrayList tokenList )
        {
            for( int i = 0; i < tokenList.Count; i++ )
            {
                TokenList.Add(((Token)tokenList[i]).Clone());
            }
        }
    }
}
