/*
 * Generates a C# lexical analyzer class from a lex-style source file. GenerateLA writes a class
 * header to a temporary file, the source name plus ".$$", then DfaFromLexSource reads the source
 * through the NextToken state machine. Definitions are expanded into map, %{ %} blocks and the
 * trailing auxiliary section are appended to the file as they are met, and each rule becomes a
 * Token whose automaton is merged into one combined automaton. SaveNFA then appends the action
 * switch and the tables and closes the class, and the file is renamed to the source name plus
 * ".cs". The scanning methods share pos, Q, buf and map, and only InstallToken resets them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;

namespace BelleLin
{
   public class CLexScanner
   {
      /// <summary>
      /// sourceFileName appears in error messages and the completion banner; targetFileName is the
      /// temporary output that SaveLexFrame creates and that Put and SaveNFA append to.
      /// </summary>
      string sourceFileName = "", targetFileName = "";
      string NameSpace = "", ClassName="";
      /// <summary>
      /// Whole text of the lex source; pos indexes into it, and the error methods count its
      /// newlines up to pos.
      /// </summary>
      string buf;
      string lexbuf;
      char ch;
      int pos = 0;
      /// <summary>
      /// State of the NextToken state machine; it and pos persist between calls, so each call
      /// resumes where the last one stopped.
      /// </summary>
      int Q = 0;

      /// <summary>
      /// Creates or overwrites the target file, because the StreamWriter is not in append mode, and
      /// leaves a class deriving from GALRENORLexicalAnalyzer open. It must therefore run before
      /// NextToken appends user code and before SaveNFA writes the closing braces.
      /// </summary>
      void SaveLexFrame()
      {
         string s = "using System;"
            + "\r\nusing System.Collections.Generic;"
            + "\r\nusing System.Text;"
            + "\r\nusing System.Collections;"
            + "\r\nusing System.IO;"
            + "\r\n\r\nnamespace " + NameSpace
            + "\r\n{"
            + "\r\n   public class " + ClassName + " : BelleLin.GALRENORLexicalAnalyzer " +
            "\r\n    {" +
            "\r\n       ";

         using (StreamWriter sw = new StreamWriter(targetFileName))
         {
            sw.WriteLine(s);
         }
      }
      void SaveNFA(NFA nfa)
      {
         string s = "";
         s =
            "\r\n   protected override object Actions(int state)"
            + "\r\n   {"
            + "\r\n      switch (state)"
            + "\r\n       {";
         Set usedStates = new Set();
         // Emits one case group per token: each accept state not yet used gets a label, followed
         // by the token's action and a break. A state shared by several tokens is labelled only
         // for the earliest in TokenList, so earlier rules win. Example: token A with states {3,5}
         // and then B with {5,7} give case 3: case 5: A's action; break; case 7: B's action;
         // break;.
         for (int t = 0; t < nfa.TokenList.Count; t++)
         {
            Token token = (Token)nfa.TokenList[t];

            for (int a = 0; a < token.AcceptStates.Count; a++)
            {
               // Sorting makes the case labels come out in ascending order.
               token.AcceptStates.Sort();
               int i = token.AcceptStates[a];
               if (!usedStates.HasNum(i))
               {
                  usedStates.Add(i);
                  s += string.Format("\r\n                  case {0}:", i);
               }
            }
            s += token.Action + "; break;";
         }
         s += "\r\n                  default : return null;"
            + "\r\n        }"
            + "\r\n   }";

         // Transitions are written as rows {from,to,edge}, with the edge passed through
         // Lib.AsciiToStr. The last row is written separately so it ends with "}};" rather than a
         // comma.
         if (nfa.transition.transs.Count != 0)
         {
            s += "\r\n    protected override void Install()\r\n    {\r\n           trans=new int[,]{";

            for (int i = 0; i < nfa.transition.transs.Count - 1; i++)
            {
               Trans trans = (Trans)nfa.transition.transs[i];
               string e = trans.edge;
               e = Lib.AsciiToStr(e);
               s += "\r\n             {" + trans.p + "," + trans.q + "," + e + "},";
            }
            Trans t = (Trans)nfa.transition.transs[(nfa.transition.transs.Count - 1)];
            string f = t.edge;
            f = Lib.AsciiToStr(f);
            s += "\r\n            {" + t.p + "," + t.q + "," + f + "}};";
         }

         // Appends every token's accept states, each followed by a comma; replacing ",}" with "};"
         // drops the trailing comma. So states 3 and 5 give FinalStates=new int[]{3,5};.
         string finalStates = "FinalStates=new int[]{";

         for (int t = 0; t < nfa.TokenList.Count; t++)
         {
            Token token = (Token)nfa.TokenList[t];

            for (int a = 0; a < token.AcceptStates.Count; a++)
            {
               finalStates += token.AcceptStates[a].ToString() + ",";
            }
         }
         finalStates += "}";
         finalStates = finalStates.Replace(",}", "};");

         // One string literal per token, in the same token order as FinalStates: its accept
         // states, its sAttribute and its lookaheads, joined by semicolons.
         string lookaheads = "Lookaheads=new string[]{";
         for (int t = 0; t < nfa.TokenList.Count; t++)
         {
            Token token = (Token)nfa.TokenList[t];
            lookaheads += "\"" + token.AcceptStates.ToString0() + ";" + token.sAttribute + ";" + token.Lookaheads.ToString0() + "\","; ;
         }
         lookaheads += "}";
         lookaheads = lookaheads.Replace(",}", "};");
         // The verbatim braces close the Install method, the class and the namespace, so nothing
         // may be written to the target after this.
         s += @"
            " + finalStates + @"
            " + lookaheads + @"                
       }
    }
}";
         // Append mode keeps the header and the user blocks written earlier in front.
         using (StreamWriter sw = new StreamWriter(targetFileName, true))
         {
            sw.Write(s);
         }
      }
      /// <summary>
      /// Maps each definition name to its expansion, already wrapped in parentheses. SortedList.Add
      /// throws on a duplicate key, so defining a name twice fails.
      /// </summary>
      SortedList map = new SortedList();

      /// <summary>
      /// Output goes first to the ".$$" file and becomes sourcefn plus ".cs" only after scanning
      /// and SaveNFA have succeeded.
      /// </summary>
      public void GenerateLA(string sourcefn, string NameSpace, string ClassName)
      {

         // Turns off debug tracing; CNode.Display returns at once while this is false.
         Global.IsDebugingMode = false;
         sourceFileName = sourcefn;
         targetFileName = sourcefn + ".$$";
         this.NameSpace = NameSpace;
         this.ClassName = ClassName;
         try
         {
            NFA nfa;
            // The order matters: SaveLexFrame creates the file, scanning appends user blocks
            // inside the open class, and SaveNFA appends the tables and the closing braces.
            SaveLexFrame();
            nfa = DfaFromLexSource(sourcefn);
            nfa.Display();

            SaveNFA(nfa);
            string targetfn = sourcefn + ".cs";

            // File.Move throws if the destination exists, so an earlier generated file is deleted
            // first.
            if (File.Exists(targetfn))
               File.Delete(targetfn);
            File.Move(targetFileName, targetfn);

            
            string s = @"
************  CsLex Lexical Analyzer  generator  Ver 5.0 **************";
            s+=@"
*";

            s+=("\n* source filname (LEX) :" + sourceFileName);
            s+=("\n* target filname (C#)  :" + targetfn);
            s+=("\n* target NameSpace (C#)  :" + NameSpace);
            s+=("\n* target ClassName (C#)  :" + ClassName);
            s+=@"
*";
            s+=@"
*****************************************************************************";
            s+=@"
*";
            s+=@"
*       Completed";
            s+=@"
*";
            s+=@"
*****************************************************************************";

            Console.WriteLine(s);
         }
         catch (Exception e)
         {
            // Any failure is printed and rethrown as a new Exception that carries only the message
            // text, so the original exception type and stack trace are not passed on.
            string s = @"
ERROR during generating Scanner";
            s+=@"
";
            s+=("\n" + e.Message);
            s+=@"
";
            s+=@"
*****************************************************************************";
            Console.WriteLine(s);
            throw new Exception(s);
         }


      }
      /// <summary>
      /// Takes rule tokens until NextToken gives null or the Done token. The first rule's automaton
      /// is used as is; each later one is joined to the running result with NFA.OrFinal and run
      /// through SubsetConstruction again. If there are no rules, an empty NFA is returned.
      /// </summary>
      public NFA DfaFromLexSource(string lexFn)
      {
         NFA Nfa1 = new NFA();
         InstallToken(lexFn);

         Token token = NextToken();
         for (; !(token == null || token.Attribute == TokenAttribute.Done); token = NextToken())
         {
            // A new RegularExpression is made for each rule, since its parse stack and cursor are
            // fields that are never reset.
            RegularExpression re = new RegularExpression();
            NFA nfa = re.DFAFromToken(token);

            if (Nfa1.state.Count == 0)
               Nfa1 = nfa;
            else
            {
               Nfa1 = NFA.OrFinal(Nfa1, nfa);
               Nfa1 = Nfa1.SubsetConstruction();
            }
            Nfa1.Display();
         }
         return Nfa1;

      }
      /// <summary>
      /// Reads the whole file and clears map, Q and pos, so scanning starts from the beginning.
      /// </summary>
      void InstallToken(string fn)
      {

         Load(fn);
         map.Clear();
         Q = 0; pos = 0;
      }
      public void Load(string fn)
      {
         using (TextReader tr = new StreamReader(fn))
         {
            buf = tr.ReadToEnd();
         }
      }
      void printMap()
      {
         Console.WriteLine("\nDef  Eeg of map");
         for (int t = 0; t < map.Count; t++)
         {
            Console.WriteLine("{0}:{1}", map.GetKey(t), map.GetByIndex(t));
         }
      }
      /// <summary>
      /// Expands {name} references with a three-state loop. State 0 copies text, state 1 collects a
      /// name after '{' up to '}', and state 2 appends that name's stored expansion. A backslash
      /// and the next character are kept together, so an escaped brace is copied as text. Example:
      /// with D stored as ([0-9]), {D}+ becomes ([0-9])+. Stored expansions are already resolved,
      /// so a definition can use only names defined above it.
      /// </summary>
      string ResolveReDef(string re)
      {
         int k = 0;
         string xpr = "";
         int ptr = 0;
         string defName = "";
         // The k == 2 test allows one more pass when the text ends right after '}', so a trailing
         // reference is still expanded.
         while (ptr < re.Length || k == 2)
         {
            switch (k)
            {
               case 0:
                  {
                     string s = re[ptr++].ToString();
                     if (s == "\\") s += re[ptr++];
                     if (s == "{")
                     {
                        defName = "";
                        k = 1;
                     }
                     else
                     {
                        xpr = xpr + s;
                        k = 0;
                     }
                     break;
                  }
               case 1:
                  {
                     string s = re[ptr++].ToString();
                     if (s == "\\") s += re[ptr++];
                     if (s == "}")
                     {
                        k = 2;
                     }
                     else
                     {
                        defName = defName + s;
                        k = 1;
                     }
                     break;
                  }
               case 2:
                  {
                     // error throws, so an unknown name aborts generation with the current source
                     // position.
                     int t = map.IndexOfKey(defName);
                     if (t == -1)
                     {
                        error(" Wierd Expresssion ");
                        return "";
                     }
                     xpr = xpr + (string)map.GetByIndex(t);
                     k = 0;
                     break;
                  }

            }
         }
         return xpr;
      }
      /// <summary>
      /// name keeps the regex as written, Value holds it with definitions expanded, and Action
      /// holds the action text.
      /// </summary>
      public Token TokenFrom(string re, string action)
      {
         string xpr = ResolveReDef(re);
         Token t1 = new Token();
         t1.name = re;
         t1.Action = action;
         t1.Value = xpr;
         t1.Attribute = TokenAttribute.Action;
         return t1;

      }
      /// <summary>
      /// Opens the target in append mode for a single line; the user blocks written here end up
      /// inside the generated class.
      /// </summary>
      private void Put(string s)
      {

         using (StreamWriter sw = new StreamWriter(targetFileName, true))
         {
            sw.WriteLine(s);
         }
      }
      /// <summary>
      /// Resumable scanner driven by Q. State 0 reads definitions: it skips whitespace, stores each
      /// name and regex in map, and moves to state 1 on '%'. State 1 copies a %{ %} block, or on a
      /// second '%' enters the rules section (state 10). State 10 returns one Token per rule; a '%'
      /// there must be followed by another (state 11). State 20 then copies the rest of the file
      /// and returns Done. Null means buf ran out first.
      /// </summary>
      Token NextToken()
      {
         string defName = "";
         string re = "";
         string action = "";
         int tpos = pos;
         while (pos < buf.Length)
         {
            switch (Q)
            {
               case 0:
                  ch = buf[pos++];
                  if (ch == '\n' || ch == '\t' || ch == '\r' || ch == ' ') Q = 0;
                  else if (ch == '%') Q = 1;
                  else if (IsAlphabet(ch))
                  {
                     // Steps back so SubstringID starts at the name's first character.
                     pos--;
                     defName = SubstringID(buf, ref pos);
                     re = SubstringRE(buf, ref pos);
                     // The parentheses keep a definition's precedence when it is spliced in: D
                     // defined as a|b and used in {D}c gives (a|b)c rather than a|bc.
                     re = "(" + re + ")";
                     map.Add(defName, ResolveReDef(re));
                     Q = 0;
                  }
                  else error();
                  break;
               case 1:
                  ch = buf[pos++];
                  if (ch == '%') Q = 10;
                  else if (ch == '{')
                  {
                     // Copies the trimmed text up to %} and moves pos past it; Q returns to 0, so
                     // these blocks are recognised only in the definitions section.
                     lexbuf = Substring(buf, ref pos, "%}");
                     Put(lexbuf);
                     Q = 0;
                  }
                  else error();
                  break;
               case 10:
                  ch = buf[pos++];
                  // A '%' here is read as the end of the rules, so a rule's regex cannot start
                  // with '%'.
                  if (ch == '\n' || ch == '\t' || ch == '\r' || ch == ' ') Q = 10;
                  else if (ch == '%') Q = 11;
                  else
                  {
                     pos--;
                     // The regex runs to the first whitespace outside quotes or brackets, and the
                     // action is the rest of that line. Q stays 10, so the next call reads the
                     // next rule.
                     re = SubstringRE(buf, ref pos);
                     action = Substring(buf, ref pos, "\n");
                     return TokenFrom(re, action);

                  }
                  break;
               case 11:
                  ch = buf[pos++];
                  if (ch == '%') Q = 20;
                  else error();
                  break;
               case 20:
                  // Everything after the second %% is copied as one block, and the Done token ends
                  // DfaFromLexSource's loop.
                  lexbuf = SubstringAuxi(buf, ref pos);
                  Put(lexbuf);
                  Q = 0;
                  return new Token("", TokenAttribute.Done);
               default:

                  return null;
            }
         }
         return null;
      }
      /// <summary>
      /// Returns the text before pos, reaching back up to ln lines, and labels each line that
      /// follows a newline with its zero-based index in brackets. Example: with pos on the third
      /// line and ln 5, the result is the first line unlabelled, then [1] and the second line, then
      /// [2] and the third line up to pos.
      /// </summary>
      public string GetLines(int ln)

      {
         if (buf == null) return "";
         int n = 0;
         int i = 0;
         for (; i < pos; i++) if (buf[i] == '\n') n++;
         int m = 0;
         string s = "";
         i = (pos - 1) > buf.Length ? buf.Length - 1 : pos - 1;
         for (; i >= 0; i--)
         {
            if (buf[i] == '\n')
            {
               s = "[" + (n - m) + "] " + s;
               m++;
            }
            if (m < ln)
               s = buf[i] + s;
            else
               return s;
         }

         return s;

      }


      /// <summary>
      /// Throws a report giving the zero-based line index, taken as the count of newlines before
      /// pos, the source file name and up to five lines of context.
      /// </summary>
      void error()
      {

         int n = 0;
         int i = 0;
         for (; i < pos; i++) if (buf[i] == '\n') n++;
         string shortFileName = new FileInfo(sourceFileName).Name;
         string s =
            String.Format("ERROR in scannong at the line no [{0}] of the source file [{1}]\n\n",
            n, shortFileName);
         s += GetLines(5);
         throw new Exception(s);

      }
      /// <summary>
      /// Builds the same report as error() with msg added, and returns it instead of throwing;
      /// error(msg) throws it.
      /// </summary>
      public string GetError(string msg)
      {
         int n = 0;
         int i = 0;
         for (; i < pos; i++) if (buf[i] == '\n') n++;
         string shortFileName = new FileInfo(sourceFileName).Name;
         string s =
            String.Format("ERROR in scannong at the line no [{0}] of the source file [{1}]\n\n",
            n, shortFileName);
         s += (msg != "" ? "\n" + msg : "") + "\n";
         s += GetLines(5);

         return s;

      }
      public void error(string msg)
      {
         string s = GetError(msg);

         throw new Exception(s);

      }
      /// <summary>
      /// Accepts letters, digits and underscore; a definition name is the longest run of these, so
      /// it may start with a digit.
      /// </summary>
      private bool IsAlphabet(char ch)
      {
         if ((ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z') || ch == '_' || (ch >= '0' && ch <= '9')) return true;
         return false;
      }
      /// <summary>
      /// Returns the trimmed text from pos up to delim and moves pos past delim. If delim is
      /// absent, IndexOf gives -1 and Substring throws ArgumentOutOfRangeException.
      /// </summary>
      private string Substring(string buf, ref int pos, string delim)
      {
         int to = buf.IndexOf(delim, pos);
         string s = buf.Substring(pos, to - pos);
         s = s.Trim();
         pos = to + delim.Length;
         return s;
      }
      /// <summary>
      /// Skips leading whitespace, then scans to the first whitespace outside a "..." string or a
      /// [...] class; a backslash gets no special treatment here. pos ends just past that
      /// whitespace and the result is trimmed. Example: from [a z]+ x it returns [a z]+.
      /// </summary>
      private string SubstringRE(string buf, ref int pos)
      {
         int ks = 0;
         char ch;

         int k = pos;
         for (bool reads = false; !reads; )
         {
            ch = buf[k++];
            if (!(ch == '\n' || ch == '\t' || ch == '\r' || ch == ' '))
            {
               reads = true;
               k--;
            }
         }
         for (bool reads = false; k < buf.Length && !reads; )
         {
            switch (ks)
            {
               case 0:
                  ch = buf[k++];
                  if (ch == '\n' || ch == '\t' || ch == '\r' || ch == ' ')
                     reads = true;
                  else if (ch == '"') ks = 1;
                  else if (ch == '[') ks = 2;
                  else
                     ks = 0;
                  break;
               case 1:
                  ch = buf[k++];
                  if (ch == '"') ks = 0;
                  else ks = 1;
                  break;
               case 2:
                  ch = buf[k++];
                  if (ch == ']') ks = 0;
                  else ks = 2;
                  break;
            }
         }
         string s = buf.Substring(pos, k - pos);
         s = s.Trim();
         pos = k;
         return s;

      }
      /// <summary>
      /// Takes the trimmed remainder and moves pos to the end, so the NextToken loop stops.
      /// </summary>
      private string SubstringAuxi(string buf, ref int pos)
      {
         string s = buf.Substring(pos);
         s = s.Trim();
         pos = buf.Length;
         return s;
      }
      /// <summary>
      /// Reads the longest run of IsAlphabet characters from pos and leaves pos on the first other
      /// character.
      /// </summary>
      private string SubstringID(string buf, ref int pos)
      {
         string s = "";
         int k = pos;
         while (k < buf.Length)
         {
            if (IsAlphabet(buf[k])) s += buf[k];
            else break;
            k++;
         }
         pos = k;
         return s;
      }
   }
}
