/*
 * Stores precedence declarations as a list of Rule values, each pairing one symbol with an
 * associativity word and a priority. Add splits a space-separated symbol string into one Rule per
 * part. The lookups return data from the first matching rule. When nothing matches, they return
 * int.MaxValue or "", which conflict resolution treats as unresolved.
 */
using System;
using System.Collections;

namespace BelleLin
{
    [Serializable()]
     public struct Rule
    {
        /// <summary>
        /// Both strings are trimmed. Arguments are associativity first, then symbol.
        /// </summary>
        public Rule(string associativity, string symbol, int priority)
        {
            this.symbol = symbol.Trim();
            this.associativity   = associativity.Trim();
            this.priority  = priority;
        }
        public string ToString()
        {
            return string.Format("({0} {1} {2})", symbol, associativity, priority);
        }

        public string symbol;
        public string associativity; // %left %left %right %nonassoc %token
        public int priority;
    }
    
    [Serializable()]
      public class ParsingRule : ArrayList
    {
         struct Token
         {
             public Token(string ID, string lexbuf)
             {
                 this.ID = ID;
                 this.lexbuf = lexbuf;
                 this.name = "";
             }
             public string ID;
             public string lexbuf;
             public string name;
         }

         //associat: left right nonassoc token
         public void Display()
         {
             System.Console.WriteLine("ParsingRule:");
             foreach (Rule r in this)
             {
                 System.Console.WriteLine(r.ToString());
             }
         }

         /// <summary>
         /// Add("left", "+ -", 1) adds two rules, one for + and one for -, both with priority 1.
         /// </summary>
         public void Add(string associativity, string symbol, int priority)
         {
             string[] symbols;
             // Splitting on single spaces leaves empty parts where spaces repeat; the trim check
             // skips those.
             symbols = symbol.Split(' ');
             for (int i = 0; i < symbols.Length; i++)
                 if (symbols[i].Trim() != "")
                 {
                     this.Add(new Rule(associativity, symbols[i].Trim(), priority));
                 }

         }

         /// <summary>
         /// A higher number binds tighter: RecoverError keeps the reduce when its priority exceeds
         /// the shift symbol's priority.
         /// </summary>
         public int GetPriority(string symbol)
         {
             foreach (Rule r in this)
             {
                 if (r.symbol == symbol)
                 {
                     return r.priority;
                 }
             }

             return int.MaxValue;


         }

         public string GetAssociativity(string symbol)
         {
             foreach (Rule r in this)
             {
                 if (r.symbol == symbol)
                 {
                     return r.associativity;
                 }
             }

             return "";


         }


     }

}
