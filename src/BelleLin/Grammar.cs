/*
 * Holds a context-free grammar read from text, plus the item sets built on it for LR table
 * construction. Grammar keeps nonterminals N, terminals T, start symbol S and productions P as
 * string lists. DefineSymbol or IsValid checks that every symbol the productions use is declared,
 * confirm tags each body symbol as N or T, and AugmentedGrammar puts a new start production at
 * index 0. Production doubles as an LR item: its dotPosition, lookahead and types let one object
 * stand for an LR(0) or LR(1) item. Productions is an ArrayList of Production that also serves as
 * an item set, with lookups by core or by core plus lookahead, and a lookahead union for merging
 * sets.
 */
using System;
using System.Collections;
using System.Linq;

namespace BelleLin
{
    public class Grammar
    {
        public string name;
        /// <summary>
        /// Nonterminal names as strings; their order is the index order that F and DisplayFirst
        /// rely on.
        /// </summary>
        public ArrayList N = new ArrayList();
        public ArrayList T = new ArrayList();
        /// <summary>
        /// Start symbol; DefineSymbol sets it to the head of the first production when it is empty,
        /// and AugmentedGrammar appends a quote to it.
        /// </summary>
        public string S;
        public Productions P = new Productions();

        /// <summary>
        /// One list of first symbols per nonterminal, indexed like N; DisplayFirst reads it, so it
        /// must be filled before that call.
        /// </summary>
        public ArrayList[] F;

        public Grammar()
        {
        }

        /// <summary>
        /// Adds the augmented start production. Example: with S = "E", S becomes "E'", "E'" goes to
        /// N[0] and "E' -&gt; E" to P[0], shifting every other production index up by one. S must
        /// already be set, and a second call would build "E''".
        /// </summary>
        public void AugmentedGrammar()
        {
            string S0 = S;
            S += "'";
            N.Insert(0, S);
            P.Insert(0, new Production(S + " -> " + S0));
        }

        public string IsValid()
        {
            //nonterminals, terminals
            //bypass symbols

            string r = "";
            // AA gathers each distinct symbol the productions use, in first-seen order, with ""
            // standing for an empty body.
            ArrayList AA = new ArrayList();
            for (int i = 0; i < P.Count; i++)
            {
                Production p = (Production)P[i];
                if (AA.IndexOf(p.left) == -1)
                    AA.Add(p.left);
                // A body with no symbols comes from a production written with nothing after the
                // arrow; it is recorded once as the empty string.
                if (p.rights.Count == 0)
                {
                    if (AA.IndexOf("") == -1)
                        AA.Add("");
                }
                else
                    for (int j = 0; j < p.rights.Count; j++)
                    {
                        string s = (string)p.rights[j];
                        if (AA.IndexOf(s) == -1)
                            AA.Add(s);
                    }
            }

            // Reports, each once and in brackets, symbols that productions use but neither N nor T
            // declares.
            for (int i = 0; i < AA.Count; i++)
            {
                string s = (string)AA[i];
                if (N.IndexOf(s) == -1 && T.IndexOf(s) == -1)
                    if (r.IndexOf("[" + s + "]") == -1)
                        r += "[" + s + "]";
            }
            // Then reports declared nonterminals, and below declared terminals, that no production
            // mentions.
            for (int i = 0; i < N.Count; i++)
            {
                string s = (string)N[i];
                if (AA.IndexOf(s) == -1)
                    if (r.IndexOf("[" + s + "]") == -1)
                        r += "[" + s + "]";
            }
            for (int i = 0; i < T.Count; i++)
            {
                string s = (string)T[i];
                if (AA.IndexOf(s) == -1)
                    if (r.IndexOf("[" + s + "]") == -1)
                        r += "[" + s + "]";
            }

            // When the counts match, r keeps whatever the three loops found. Example: N=[E],
            // T=[id] and productions E -> id and E -> (empty) give AA=[E,id,""]; the first loop
            // adds "[]", the counts are 3 against 2 with "" present, so "[]" is removed and "" is
            // returned.
            if (AA.Count != N.Count + T.Count)
            {
                // One extra entry is allowed when it is the empty string added for an empty-bodied
                // production, and then only its own name is discarded.
                if (AA.Count == N.Count + T.Count + 1 && AA.IndexOf("") != -1)
                    r = r.Replace("[]", "");
                else
                {
                    // Any other count mismatch puts a message in front of the bracketed list.
                    r = " Terminal Or Nonteminal Symbol 오류 " + r;
                }
            }

            // Returns "" when every used symbol is declared and every declared symbol is used.
            return r;
        }

        /// <summary>
        /// Writes name, S, N and T, each symbol followed by a comma, then one line per production
        /// with its action text.
        /// </summary>
        public void Display()
        {
            Console.WriteLine("\nGrammar description  -----------------------------------");
            string r = string.Format("Name : {0} ", name);
            r += "\nS : " + S;
            r += "\nN : ";
            foreach (string s in N)
                r += s + ",";
            r += "\nT : ";
            foreach (string s in T)
                r += s + ",";
            r += "\nP :\n";
            for (int i = 0; i < P.Count; i++)
                r += ((Production)P[i]).ToString() + ","+((Production)P[i]).action+"\n";
            Console.WriteLine(r);
            Console.WriteLine("\nGrammar description -----------------------------------End");
        }

        /// <summary>
        /// Prints each nonterminal with its index and the entries of F at that same index, so F
        /// needs at least N.Count lists.
        /// </summary>
        public void DisplayFirst()
        {
            Console.WriteLine("\nFirst symbols of Nonterminals -------------------------");
            for (int i = 0; i < N.Count; i++)
            {
                Console.Write("\n" + i + " " + (string)N[i] + ":  ");
                for (int j = 0; j < F[i].Count; j++)
                    Console.Write((string)F[i][j] + ",");
            }
            Console.WriteLine("\nFirst symbols of Nonterminals -------------------------End");

        }


        /// <summary>
        /// Appends each space-separated word of list to NT. Example: "E  T " splits into E, "", T,
        /// "" and only E and T are added, so runs of spaces and trailing spaces add nothing.
        /// </summary>
        public void Add(ArrayList NT, string list)
        {
            string s;

            string[] As = list.Split(new Char[] { ' ' });

            for (int i = 0; i < As.Length; i++)
            {
                s = As[i];
                if (s != "")
                    NT.Add(s);
            }
        }

        /// <summary>
        /// Checks that every head is in N and every body symbol is in N or T, appending "N" or "T"
        /// to the production's types as it goes; PointedSymbolType reads these tags. Types are
        /// appended, not reset, so each call adds another set. error writes the message and throws,
        /// so a failed check leaves by exception.
        /// </summary>
        public bool confirm()
        {
            for (int i = 0; i < P.Count; i++)
            {
                Production p = (Production)P[i];
                if (N.IndexOf(p.left) == -1)
                {
                    error("Syntax Error");
                    return false;
                }
                foreach (string s in p.rights)
                {
                    if (N.IndexOf(s) >= 0) p.types.Add("N");
                    if (T.IndexOf(s) >= 0) p.types.Add("T");
                    if (N.IndexOf(s) < 0 && T.IndexOf(s) < 0)
                    {
                        error("Syntax Error");
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Linear, case-sensitive match against T.
        /// </summary>
        public bool IsTerminalSymbol(string s)
        {
            foreach (string ss in T)
                if (ss == s) return true;
            return false;
        }
        /// <summary>
        /// Same scan over N.
        /// </summary>
        public bool IsNonTerminalSymbol(string s)
        {
            foreach (string ss in N)
                if (ss == s) return true;
            return false;
        }

        /// <summary>
        /// Prints msg and then throws, so the caller does not continue past it.
        /// </summary>
        private void error(string msg)
        {
            Console.WriteLine(msg);
            throw new Exception("\nIn Grammar CLass" + msg);
        }

        /// <summary>
        /// Copies N into a new list and P item by item, but T is the same ArrayList object, so
        /// adding to the clone's T changes this grammar's T as well. name, S and F are not copied.
        /// </summary>
        public Grammar Clone()
        {
            Grammar g = new Grammar();
            foreach (string s in N)
                g.N.Add(s);
            g.T = T;// 단지 설정할 뿐이다
            g.P = P.Clone();
            return g;
        }

        /// <summary>
        /// Runs only when S is unset. It declares every production head as a nonterminal, picks the
        /// first production's head as S, and returns bracketed names whose spelling or declaration
        /// does not fit. It returns "" when there is nothing to report or when S was already set.
        /// </summary>
        public string DefineSymbol()
        {

            if (S == null || S == "")
            {
                for (int i = 0; i < P.Count; i++)
                {
                    Production p = (Production)P[i];
                    if (N.IndexOf(p.left) < 0)
                        N.Add(p.left);
                    // The start symbol is the head of P[0].
                    if (i == 0)
                        S = p.left;
                }

                ArrayList AA = new ArrayList();
                for (int i = 0; i < P.Count; i++)
                {
                    Production p = (Production)P[i];
                    AA.Add(p.left);
                    foreach (string s in p.rights)
                    {
                        // Scanning a body stops at its first empty name, which the three-argument
                        // Production constructor produces for an empty right side.
                        if (s == null || s == "")
                            break;
                        AA.Add(s);
                        // The symbol "error" is taken as a nonterminal and is skipped in the
                        // checks below.
                        if (s == "error")
                            if (N.IndexOf(s) == -1)
                                N.Add(s);
                    }
                }
                string rs = "";
                for (int i = 0; i < AA.Count; i++)
                {
                    string s = (string)AA[i];
                    if (s == "error")
                        continue;
                    // Names made only of a-z and 0-9 are expected to be nonterminals and anything
                    // else terminals. Example: "expr" and "e2" must be in N, while "Expr", "+" and
                    // "id_" must be in T.
                    if (isAlphaNumSM(s))
                    {
                        if (N.IndexOf(s) == -1)
                            rs += "[" + s + "]";
                    }
                    else
                    {
                        if (T.IndexOf(s) == -1)
                            rs += "[" + s + "]";
                    }
                }


                // Both lists are sorted after the spelling check, so any index into N or T, such
                // as a row of F, is valid only if built after this call.
                N.Sort();
                T.Sort();

                // Symbols found in neither list are reported here again, so a name may appear in
                // rs twice.
                for (int i = 0; i < AA.Count; i++)
                {
                    string s = (string)AA[i];
                    if (s != "error")
                        if (N.IndexOf(s) == -1 && T.IndexOf(s) == -1)
                            rs += "[" + s + "]";
                }

                // Declared terminals that no production uses.
                for (int i = 0; i < T.Count; i++)
                {
                    string s = (string)T[i];
                    if (!AA.Contains(s))
                        rs += "[" + s + "]";
                }

                if (rs != "")
                    rs = "Wired Terminal and Nonterminal Symbols : " + rs;

                return rs;
            }
            else
                return "";
        }

        /// <summary>
        /// True when every character is a lowercase ASCII letter or a digit; an empty string gives
        /// true.
        /// </summary>
        private bool isAlphaNumSM(string ss)
        {
            foreach (char c in ss)
            {
                if (c < 'a' || c > 'z')
                    if ('0' <= c && c <= '9')
                        ;
                    else
                        return false;
            }
            return true;
        }

    }

    //production's lefthand symbol is  same, diffent righthand
    //생성자에서 , 없는 경우에 type을 정의할 경우에 결정되기 전에 처리하는 오류 , 때문에 발생한 오류에 대해 처리가 필요
    public class Production
    {
        public string left;
        /// <summary>
        /// Body symbols in order; empty when nothing follows the arrow in the one-argument
        /// constructor.
        /// </summary>
        public ArrayList rights = new ArrayList();

        public ArrayList types = new ArrayList(); //types of symbol of rights : T or N

        //Item의 dot위치를 설정하기 위함. (, 가 오류를 발생시키는 경우가 발생하는데 이를 무시해버림)
        public int dotPosition = 0; //initial
        /// <summary>
        /// Index in rights of the symbol just before a $ marker in the two-argument constructor; -1
        /// means no marker.
        /// </summary>
        public int actionPosition = -1;

        public int no = 0;

        //For LR(1)
        public ArrayList lookahead = new ArrayList();

        //lookHead에 추가가 되었는지 판단해, 기존에 구한 Lookahead와 중복성에 대한 판단기준으로 사용하기 위해 정의
        public bool marked = false;

        public string action;

        //Panic Mode Error Recovery를 위한 ErrorState
        public int ErrorState = -1;

        public int ErrorLookaheadSymbol;

        /// <summary>
        /// Parses "head -&gt; b1 b2 ...": repeated spaces are collapsed, ss[0] is the head, ss[1]
        /// is skipped as the arrow, and the rest form rights. Example: "E  -&gt;  E + T" gives left
        /// E and rights E, +, T.
        /// </summary>
        public Production(string prod)
        {
            //중복된 공백이 제거한다.  (, 가 오류를 발생시키는 경우가 발생하는데 이를 무시해버림)
            while (prod.IndexOf("  ") >= 0)
                prod = prod.Replace("  ", " ");

            prod = prod.Trim();

            string[] ss = prod.Split(new Char[] { ' ' });
            left = ss[0];

            for (int i = 2; i < ss.Length; i++)
                rights.Add(ss[i]);
        }

        //$가 있으면 , (, 가 오류를 발생시키는 경우가 발생하는데 이를 무시해버림)
        public Production(string prod, string action)
        {
            //중복된 공백이 제거한다.  (, 가 오류를 발생시키는 경우가 발생하는데 이를 무시해버림)
            while (prod.IndexOf("  ") >= 0)
                prod = prod.Replace("  ", " ");


            prod = prod.Trim();

            string[] ss = prod.Split(new Char[] { ' ' });
            left = ss[0];

            // A $ in the body is dropped and marks the action point. Example: "A -> b $ c" splits
            // into A, ->, b, $, c; the $ is at index 3, so actionPosition is 0, the index of b,
            // and rights is b, c.
            for (int i = 2; i < ss.Length; i++)
            {
                if (ss[i] == "$")
                    actionPosition = i - 3;
                else
                    rights.Add(ss[i]);
            }


            this.action = action;
        }

        /// <summary>
        /// Takes head and body separately. After trimming, an empty right still splits into one
        /// empty string, so rights then holds a single empty name rather than nothing.
        /// </summary>
        public Production(string left, string right, string action)
        {
            this.left = left.Trim();
            this.action = action;

            //중복된 공백이 제거한다.  (, 가 오류를 발생시키는 경우가 발생하는데 이를 무시해버림)
            while (right.IndexOf("  ") >= 0)
                right = right.Replace("  ", " ");


            right = right.Trim();

            string[] ss = right.Split(new Char[] { ' ' });


            for (int i = 0; i < ss.Length; i++)
                rights.Add(ss[i]);
        }

        public Production()
        {
        }

        /// <summary>
        /// Copies dot, no, head, lookahead, body and types into new lists, so the copy can move its
        /// dot or grow its lookahead without touching this item. action, actionPosition, marked and
        /// the error fields keep their defaults.
        /// </summary>
        public Production Clone()
        {
            Production p = new Production();
            p.dotPosition = dotPosition;
            p.no = no;
            p.left = left;

            foreach (string s in lookahead) p.lookahead.Add(s);

            foreach (string s in rights)
            {
                p.rights.Add(s);
            }

            foreach (string s in types)
            {
                p.types.Add(s);
            }
            return p;

        }


        /// <summary>
        /// Renders the item with ● before the symbol at dotPosition, or at the end when the dot is
        /// past the body, then the lookaheads joined by /. Example: E -&gt; E + T with dot 1 and
        /// lookahead $, + gives "E -&gt; E ●+ T ,$/+". Being declared new, it runs only when called
        /// through a Production-typed reference.
        /// </summary>
        public new string ToString()
        {
            string s = left + " -> ";
            for (int i = 0; i < rights.Count; i++)
            {
                if (i == dotPosition) s += "●";
                s += (string)rights[i] + " ";
            }
            if (rights.Count == dotPosition) s += "●";
            for (int i = 0; i < lookahead.Count; i++)
                if (i == 0)
                    s += "," + lookahead[i];
                else
                    s += "/" + lookahead[i];

            return s;
        }

        /// <summary>
        /// Symbol right after the dot, or "" for a completed item.
        /// </summary>
        public string PointedSymbol
        {
            get
            {
                if (dotPosition < rights.Count)
                    return (string)rights[dotPosition];
                return "";
            }
        }

        /// <summary>
        /// N or T tag of that symbol, read from the types that confirm fills; "" when types is not
        /// longer than the dot position.
        /// </summary>
        public string PointedSymbolType
        {
            get
            {
                if (dotPosition < types.Count)
                    return (string)types[dotPosition];
                return "";
            }
        }

    }



    /// <summary>
    /// is array of Production
    /// </summary>
    public class Productions : ArrayList
    {
        public string Description;

        public Trans trans;

        /// <summary>
        /// Panic Mode Error Recovery 구현시 사용
        /// </summary>
        public ArrayList ErrorStates = new ArrayList();

        /// <summary>
        /// Panic Mode Error Recovery 구현시 사용
        /// </summary>
        public ArrayList ErrorLookaheadSymbols = new ArrayList();

        /// <summary>
        /// Builds the production from text; this overload returns nothing, unlike the ones below.
        /// </summary>
        public void Add(string production)
        {
            base.Add(new Production(production));
        }

        /// <summary>
        /// Panic Mode Error Recovery 구현시 사용
        /// </summary>
        public int Add(string production, int ErrState)
        {           
            // Also records ErrState and the body's second symbol in the two parallel lists, so
            // their entries line up only with calls to this overload. The body needs at least two
            // symbols or rights[1] throws. Returns the new Count, one past the added index.
            Production p = new Production(production);
            p.ErrorState = ErrState;           
            base.Add(p);
            ErrorStates.Add(ErrState);
            ErrorLookaheadSymbols.Add(p.rights[1].ToString());
            return Count;
        }

        /// <summary>
        /// Returns the new Count, one past the index of the added production.
        /// </summary>
        public int Add(string production, string action)
        {
            base.Add(new Production(production, action));
            return Count;
        }


        /// <summary>
        /// Returns the index of the added production.
        /// </summary>
        public int Add(string left, string right, string action)
        {
            base.Add(new Production(left, right, action));
            return Count-1;
        }

        /// <summary>
        /// Deep copy, item by item, through Production.Clone; Description, trans and the error
        /// lists are not carried over.
        /// </summary>
        public Productions Clone()
        {
            Productions ps = new Productions();
            foreach (Production p in this)
            {
                ps.Add(p.Clone());
            }
            return ps;
        }



        /// <summary>
        /// Finds a production with the same head and the same body symbols in order, ignoring dot
        /// and lookahead; returns its index or -1.
        /// </summary>
        public int IsHas(Production prod)
        {
            for (int i = 0; i < Count; i++)
            {
                Production p = ((Production)this[i]);
                if (p.left == prod.left && p.rights.Count == prod.rights.Count)
                {
                    bool yn = true;
                    for (int j = 0; j < p.rights.Count; j++)
                        if ((string)p.rights[j] != (string)prod.rights[j])
                        {
                            yn = false;
                            break;
                        }
                    if (yn) return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Finds an identical LR(1) item: same head, dot and body, and the same lookahead set. The
        /// counts must match and each of prod's lookaheads must be in p's, so order does not
        /// matter: lookahead $, + matches +, $.
        /// </summary>
        public int IsHasLR1(Production prod)
        {

            for (int i = 0; i < Count; i++)
            {
                Production p = ((Production)this[i]);
                bool yn = true;
                if (p.left == prod.left &&
                    p.dotPosition == prod.dotPosition && p.rights.Count == prod.rights.Count &&
                    prod.lookahead.Count == p.lookahead.Count)
                {

                    for (int j = 0; j < p.rights.Count; j++)
                    {
                        if ((string)p.rights[j] != (string)prod.rights[j])
                        {
                            yn = false;
                            break;
                        }
                    }

                    // LookAhead도 확인해 본다
                    if (yn)
                    {
                        foreach (string s in prod.lookahead)
                        {
                            if (!p.lookahead.Contains(s))
                            {
                                yn = false;
                                break;
                            }
                        }

                    }

                }
                else
                    yn = false;
                //같으면 i 반환 
                if (yn) return i;
            }


            //동일한 것이 없으면 -1 리턴
            return -1;
        }

        /// <summary>
        /// Matches on the LR(0) core only (head, dot and body) and ignores lookahead, as needed
        /// when merging LR(1) states that have equal cores.
        /// </summary>
        public int IsHasSameCore(Production prod)
        {
            for (int i = 0; i < Count; i++)
            {
                Production p = ((Production)this[i]);
                bool yn = true;
                if (p.left == prod.left &&
                    p.dotPosition == prod.dotPosition && p.rights.Count == prod.rights.Count)
                {

                    for (int j = 0; j < p.rights.Count; j++)
                    {
                        if ((string)p.rights[j] != (string)prod.rights[j])
                        {
                            yn = false;
                            break;
                        }
                    }


                }
                else
                    yn = false;
                //같으면 i 반환 
                if (yn) return i;
            }


            //동일한 것이 없으면 -1 리턴
            return -1;
        }


        /// <summary>
        /// Set equality of two item sets under IsHasLR1. Once the counts agree, it checks in both
        /// directions, so item order is ignored.
        /// </summary>
        public bool Equal(Productions pds)
        {
            if (Count != pds.Count)
                return false;

            foreach (Production p in pds)
            {
                if (IsHasLR1(p) < 0)
                    return false;
            }

            foreach (Production p in this)
            {
                if (pds.IsHasLR1(p) < 0)
                    return false;
            }

            return true;
        }


        /// <summary>
        /// Same test with IsHasSameCore, so two sets with equal cores but different lookaheads
        /// compare equal.
        /// </summary>
        public bool IsSameCore(Productions pds)
        {
            if (Count != pds.Count)
                return false;

            foreach (Production p in pds)
            {
                if (IsHasSameCore(p) < 0)
                    return false;
            }

            foreach (Production p in this)
            {
                if (pds.IsHasSameCore(p) < 0)
                    return false;
            }

            return true;
        }


        /// <summary>
        /// Returns true when a lookahead was added.
        /// </summary>
        public bool UnionLookhead(Productions J)
        {
            // Merges J's lookaheads into the matching items of this set in place. The result is
            // true as soon as any symbol is new, which tells the caller whether this set grew.
            bool added = false;
            foreach (Production p in J)
            {
                // Every item of J must match an item here by head, body and dot; if none does, i
                // is -1 and the indexer throws.
                int i = this.IsHasSameCore(p);
                Production local = ((Production)this[i]);

                //Union of Lookhead
                foreach (string s in p.lookahead)
                    if (!local.lookahead.Contains(s))
                    {
                        local.lookahead.Add(s);
                        added = true;
                    }
            }
            return added;
        }

        /// <summary>
        /// Prints Description and then one item per line.
        /// </summary>
        public void Display()
        {
            string r = Description + "\n";
            for (int i = 0; i < Count; i++)
            {
                r += ((Production)this[i]).ToString() + "\n";
            }
            Console.WriteLine(r);
        }

    }
}
