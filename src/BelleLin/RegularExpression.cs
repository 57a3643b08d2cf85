/*
 * Converts one rule's regular expression into a DFA. insertDot first marks concatenation with '#'.
 * A recursive-descent parser then builds a CNode tree on stack: expr handles '|', term '#',
 * closure the postfix operators, and alpha the atoms. TraverseTree builds an automaton for every
 * node bottom-up, and DFAFromRE runs SubsetConstruction on the result. The cursor and the stack
 * are fields that are never reset, so an instance handles a single expression.
 */
using System;
using System.Collections;
using System.Collections.Generic;


namespace BelleLin
{
   class RegularExpression
   {
      public RegularExpression()
      { 
         
      }
      /// <summary>
      /// Sample expression read only by Test and Install.
      /// </summary>
      string re = "(a|b)*.a?.b.b.[A-CV]";
      private ArrayList Alphabet = new ArrayList();
      /// <summary>
      /// Holds the CNode subtrees; each parse step pops its operands and pushes the combined node.
      /// </summary>
      private Stack stack = new Stack();
      private CTokenRe token = new CTokenRe();

      /// <summary>
      /// Appends the DFA's final states to token.AcceptStates and adds the token to TokenList,
      /// which SaveNFA reads later. Any failure is replaced by an exception naming the token, and
      /// the original is dropped.
      /// </summary>
      public NFA DFAFromToken(Token token)
      {
         try
         {
            string r_e = token.Value;
            NFA nfa = DFAFromRE(r_e);
            for (int t = 0; t < nfa.FinalStates.Count; t++)
            {
               int state = nfa.FinalStates[t];
               token.AcceptStates.Add(state);
            }
            nfa.TokenList.Add(token);
            return nfa;
         }
         catch (Exception )
         {
            throw new Exception("ERROR:\n" + token.name + " " + token.AcceptStates);
         }
      }

      /// <summary>
      /// Tiến hành chuyển từ RE sang NFA
      /// đầu tiên chuyển từ RE sang TREE
      /// sau đó chuyển TREE sang NFA qua phép theo thứ tự duyệt sau LL->CL->RL
      /// </summary>
      /// <param name="RE">Regular Expresstion Nhập</param>
      /// <returns></returns>
      public NFA DFAFromRE(string RE)
      {
         
         CNode root = TreeFromRE(RE);
         root.Display();
         NFA nfa = NFAFromTree(root);
         root.Display();
         nfa.name = "RE => NFA " ;
         nfa.Display();
         // Every edge label goes into the automaton's alphabet before SubsetConstruction produces
         // the returned DFA.
         for (int t = 0; t < nfa.transition.transs.Count; t++)
         {
            Trans trans = (Trans)nfa.transition.transs[t];
            nfa.AddAlphabet(trans.edge);
         }
         NFA dfa = nfa.SubsetConstruction();
         dfa.Display();

         return dfa;
      }
      /// <summary>
      /// Chuyển từ Tree sang NFA
      /// </summary>
      /// <param name="tree"></param>
      /// <returns></returns>
      private NFA NFAFromTree(CNode tree)
      {
         // After the walk, the root's ObjVal holds the automaton for the whole expression.
         TraverseTree(tree);
         return (NFA)tree.ObjVal;
      }
      /// <summary>
      /// Duyệt Tree theo thứ tự LL->CL->RL
      /// </summary>
      /// <param name="n"></param>
      /// <returns></returns>
      private void TraverseTree(CNode n)
      {
          // Post-order walk: LL, CL and RL are built first, so their ObjVal is ready when this
          // node combines them.
          if (n == null) return;
          TraverseTree(n.LL);
          TraverseTree(n.CL);
          TraverseTree(n.RL);

         // '#' concatenates the left and right operands, '|' gives their alternation, and a
         // postfix operator wraps its single CL operand, with the operator text passed to
         // NFA.Closure.
         if (n.val == "#")
         {
            n.ObjVal = NFA.Dot((NFA)n.LL.ObjVal, (NFA)n.RL.ObjVal);
         }
         else if (n.val == "|")
         {
            n.ObjVal = NFA.Or((NFA)n.LL.ObjVal, (NFA)n.RL.ObjVal);
         }
         else if (n.val == "*" || n.val == "+" || n.val == "?")
         {
            n.ObjVal = NFA.Closure((NFA)n.CL.ObjVal, n.val);
         }
         else
         {
            // A class, a quoted string or a dot goes to NfaFromRE. An escaped pair becomes one
            // edge from state 0 to 1, labelled with the character after the backslash; any other
            // leaf becomes such an edge labelled with its own text.
            if (n.val[0] == '[') n.ObjVal = NfaFromRE(n.val, "[");
            else if (n.val[0] == '\"') n.ObjVal = NfaFromRE(n.val, "\"");
            else if (n.val[0] == '.') n.ObjVal = NfaFromRE(n.val, ".");
            else if (n.val[0] == '\\') n.ObjVal = new NFA(0, n.val[1].ToString(), 1);
            else n.ObjVal = new NFA(0, n.val, 1);

         }

      }
      /// <summary>
      /// Tạo NFA từ Regular Expression 
      /// </summary>
      /// <param name="re">Regular Expression</param>
      /// <param name="sch">Chứa các ký tự đại diện sau đó tiến hành biến hình</param>
      /// <returns></returns>
      public NFA NfaFromRE(string re, string sch)
      {
         // The first NextToken consumes the opening quote, bracket or dot.
         CTokenRe t = new CTokenRe();

         t.Install(re);
         t.NextToken();

         NFA nfa = new NFA();

         // Chains one single-edge automaton per character, with an escaped pair counting as one,
         // up to the closing quote; "if" gives i then f.
         if (sch == "\"")
         {
            while (t.NextToken() != "\"")
            {
               nfa = NFA.Dot(nfa, new NFA(0, t.value, 1));

            }
         }
         else if (sch == ".")
         {
            // Takes every character of Lib's alphabet except newline and carriage return; the
            // first makes the automaton and the rest become parallel edges from 0 to 1.
            ArrayList alphabats;
            alphabats = (ArrayList)new Lib().Alphabet.Clone();

            for (int k = 0; k < alphabats.Count; k++) alphabats[k] = Lib.toStr((char)alphabats[k]);
            alphabats.Remove(Lib.toStr('\n'));
            alphabats.Remove(Lib.toStr('\r'));

            foreach (string s in alphabats)
            {
               if (nfa.state.Count == 0)
                  nfa = new NFA(0, s, 1);
               else
               {
                  nfa.AddTrans(0, s, 1);
               }
            }
         }
         else if (sch == "[")
         {
            // State 0 adds single characters, and on '-' peeks two tokens back for the range
            // start. State 1 adds every character after the start up to and including the end,
            // since the start is already in the list. Example: [A-CX] adds A, then B and C, then
            // X.
            ArrayList alphabats = new ArrayList();
            int k = 0;
            string prev = "";
            string x = "";
            while (x != "]")
            {
               switch (k)
               {
                  case 0:
                     x = t.NextToken();
                     if (x == null)
                     {
                        Lib.Display("ERROR --- CRE RegularExpression.NfaFromRE(" + re + "," + sch + ")");
                     }
                     else if (x == "]")
                     {
                        // This break leaves only the switch; the loop then ends because x is ].
                        break;
                     }
                     else if (x == "-")
                     {
                        prev = t.GetToken(-2);
                        k = 1;
                     }
                     else
                     {

                        alphabats.Add(x);

                     }
                     break;
                  case 1:
                     x = t.NextToken();
                     if (x == null)
                     {
                        Lib.Display("ERROR --- CRE RegularExpression.NfaFromRE(" + re + "," + sch + ")");
                     }
                     else if (x == "]")
                     {

                        break;
                     }
                     else
                     {
                        for (int i = (Lib.toChar(prev) + 1); i <= Lib.toChar(x); i++)
                           alphabats.Add(Lib.toStr((char)i));
                        k = 0;
                     }
                     break;
               }
            }
            // A leading ^ turns the class into Lib's whole alphabet minus the listed characters,
            // so [^0-9] means every character except the digits.
            if ((string)alphabats[0] == "^")
            {
               alphabats.RemoveAt(0);
               ArrayList all = (ArrayList)new Lib().Alphabet.Clone();
               for (int i = 0; i < all.Count; i++)
                  all[i] = Lib.toStr((char)all[i]);

               foreach (string s in alphabats)
               {
                  all.Remove(s);
               }
               alphabats.Clear();
               alphabats = (ArrayList)all.Clone();
            }
            foreach (string s in alphabats)
            {
               if (nfa.state.Count == 0)
                  nfa = new NFA(0, s, 1);
               else
               {
                  nfa.AddTrans(0, s, 1);
               }
            }
         }
         else
         {
            Lib.Display("ERROR --- CRE RegularExpression.NfaFromRE(" + re + "," + sch + ")");
         }
         return nfa;
      }




      /// <summary>
      /// Tạo Tree từ Regular Expression nhập dưới dạng infix
      /// </summary>
      /// <param name="RE">Regular Expression nhập</param>
      /// <returns></returns>
      public CNode TreeFromRE(string RE)
      {
         // The parser sees concatenation only as '#', so insertDot must run first.
         string e = insertDot(RE);
         token.Install(e);
         //Cần phải gọi phương thức NextToken trước mỗi lần gọi phương thức Expr
         token.NextToken();

         while (token.value != null)
         {
            expr();
         }
         CNode t = null;
         // Stack.ToArray lists items from the top down, so index 0 is the root, the last node
         // pushed; an empty stack gives null.
         if (stack.Count != 0) t = (CNode)stack.ToArray()[0];
         return t;

      }

      //Tạo thêm # vào giữa hai giá trị alpha
      private string insertDot(string re)
      {
         // Appends '#' after each operand, ')', class, string or postfix operator unless the input
         // ends there; a following ')', postfix or '|' first removes it. Example: (a|b)c* becomes
         // (a|b)#c*.
         token.Install(re);
         string str = "";

         // Install leaves value unchanged, so the loop needs it non-null at entry; a new cursor
         // starts with an empty value.
         while (token.value != null)
         {
            token.NextToken();

            if (token.value == "(")
            {
               str += token.value;
            }
            else if (token.value == ")")
            {
               str = str.Substring(0, str.Length - 1);
               str += token.value;
               if (!token.LastOne()) str += '#';
            }
            else if (token.value == "[")
            {
               // Classes and strings are copied whole, so no '#' is placed inside them.
               str += token.SubstringTo("]");
               if (!token.LastOne()) str += '#';
            }
            else if (token.value == "\"")
            {
               str += token.SubstringTo("\"");
               if (!token.LastOne()) str += '#';
            }
            else if (token.value == "*" || token.value == "+" || token.value == "?")
            {
               str = str.Substring(0, str.Length - 1);
               str += token.value;
               if (!token.LastOne()) str += '#';
            }
            else if (token.value == "|" || token.value == "#")
            {
               str = str.Substring(0, str.Length - 1);
               str += token.value;
            }
            else if (token.value != null)
            {
               str += token.value;
               if (!token.LastOne()) str += '#';
            }

         }
         return str;
      }

      /// <summary>
      /// Parses the sample in re directly, without insertDot, and prints the tree.
      /// </summary>
      public void Test()
      {
         token.buf = re;
         token.NextToken();
         while (token.value != null)
         {
            expr();
         }
         ((CNode)stack.ToArray()[0]).Display();
      }

      /// <summary>
      /// Lowest precedence: each '|' pops the right operand and then the left, so a|b|c groups as
      /// (a|b)|c.
      /// </summary>
      private void expr()
      {
         term();
         while (true)
         {
            if (token.value == "|")
            {
               token.NextToken();
               term();
               CNode rl = (CNode)stack.Pop();
               CNode ll = (CNode)stack.Pop();
               stack.Push(new CNode(null, ll, "|", rl));
            }
            else
               return;
         }
      }
      /// <summary>
      /// Joins closures with '#' into left-grouped concatenation nodes.
      /// </summary>
      private void term()
      {
         closure();
         while (true)
         {
            if (token.value == "#")
            {
                token.NextToken();
                closure();
                CNode rl = (CNode)stack.Pop();
                CNode ll = (CNode)stack.Pop();
                stack.Push(new CNode(null, ll, "#", rl));
            }
            else
               return;
         }
      }
      /// <summary>
      /// Each postfix operator wraps the top node, so a*? becomes ? over * over a.
      /// </summary>
      private void closure()
      {
         alpha();
         while (true)
         {
            if (token.value == "*" || token.value == "+" || token.value == "?")
            {
               CNode cl = (CNode)stack.Pop();
               CNode pl = new CNode(null, null, token.value, null);
                pl.CL = cl;
               stack.Push(pl);
               token.NextToken();
            }
            else
               return;
         }
      }
      private void alpha()
      {
         if (token.value == "(")
         {
             token.NextToken();
             expr();
             // The token after the inner expression is skipped as the closing parenthesis without
             // being checked.
             token.NextToken();
         }
         else if (token.value == "[")
         {
            // The text from the bracket through the first ']' becomes a single leaf.
            string val = token.SubstringTo("]");
            stack.Push(new CNode(null, null,val, null));
            token.NextToken();
         }
         else if (token.value == "\"")
         {
            string val = token.SubstringTo("\"");
            stack.Push(new CNode(null, null,val, null));
            token.NextToken();
         }
         else
         {
            stack.Push(new CNode(null, null,token.value, null));
            token.NextToken();
         }
      }
      /// <summary>
      /// Display a Tree
      /// </summary>
      private void Display()
      {
         Console.WriteLine();
         for (int t = 0; t < stack.Count; t++)
         {
            CNode n = (CNode)stack.ToArray()[t];
            string s = "[{0}] [1]{2}   PL{3}    LL:{4}  CL:{5} RL:{6}";
            s=string.Format(s,t,n.no,  n.val,
               n.PL != null ? n.PL.val : "",
               n.LL != null ? n.LL.val : "",
               n.CL!= null ? n.CL.val : "",
               n.RL != null ? n.RL.val : "");
            Console.WriteLine(s);
         }
         if (stack.Count > 0) Print((CNode)stack.ToArray()[0], 0);
      }

      private void Install()
      {
         token.buf = re;
      }
      /// <summary>
      /// Accepts letters and digits only; unlike CLexScanner.IsAlphabet, underscore is excluded.
      /// </summary>
      private bool isInAlphabet(char a)
      {
         return isInAlphaNum(a);
      }
      private bool isInAlpha(char a)
      {
         if (a >= 'a' && a <= 'z') return true;
         if (a >= 'A' && a <= 'Z') return true;
         return false;
      }
      private bool isInNum(char a)
      {
         if (a >= '0' && a <= '9') return true;
         return false;
      }
      private bool isInAlphaNum(char a)
      {
         return isInAlpha(a) || isInNum(a);
      }
      /// <summary>
      /// Prints the right branch first, then the node with two dashes per depth, then the middle
      /// and left branches, so right branches appear above.
      /// </summary>
      public void Print(CNode root, int depth)
      {
         if (root == null)
            return;
         Print(root.RL, depth + 1);
         for (int i = 0; i < depth; i++)
            Console.Write("--");
         Console.WriteLine(root.val);
         Print(root.CL, depth + 1);
         Print(root.LL, depth + 1);

      }
   }
}
