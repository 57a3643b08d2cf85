/*
 * Holds an LR action table and goto table as plain lists over an LRGrammar, with lookups by state
 * and symbol name and a text dump. Entries come either as typed arguments or as space-separated
 * strings, and each lookup returns the first match in insertion order. ToString walks the
 * grammar's terminals and nonterminals to print one row per state.
 */
using System;
using System.Collections.Generic;

namespace BelleLin
{
    public class LRParsingTable
    {
        /// <summary>
        /// Only ToString reads the grammar.
        /// </summary>
        private LRGrammar G;
        public List<ActionItem> Actions = new List<ActionItem>();
        public List<GotoItem> Gotos = new List<GotoItem>();
        public ParsingRule parsingRule = new ParsingRule();

        public LRParsingTable(LRGrammar G)
        {
            this.G = G;
        }
        public void ActionAdd(string action)
        {
            // Expected form is "state symbol action number": "3 ID s 8" gives state 3, terminal
            // ID, action 's' and number 8, and only the first character of the third field is
            // kept. Double spaces become single before splitting.
            action = action.Replace("  ", " ");
            string[] R = action.Split(' ');
            Actions.Add(new ActionItem(int.Parse(R[0]), new Terminal(R[1]), R[2][0], int.Parse(R[3])));
        }
        public void ActionAdd(int state, string symbol, Char action, int no)
        {
            Actions.Add(new ActionItem(state, new Terminal(symbol), action, no));
        }

        public void GotoAdd(int state, string symbol, int no)
        {
            Gotos.Add(new GotoItem(state, new Nonterminal(symbol), no));
        }
        public void GotoAdd(string action)
        {
            action = action.Replace("  ", " ");
            string[] R = action.Split(' ');
            // Form is "state nonterminal next", e.g. "0 doc 1".
            Gotos.Add(new GotoItem(int.Parse(R[0]), new Nonterminal(R[1]), int.Parse(R[2])));
        }

        public ActionItem Action(int state, Terminal symbol)
        {
            foreach (ActionItem a in Actions)
            {
                if ((a.state == state) && (a.symbol.name == symbol.name)) return a;
            }
            // A miss returns state 0, a null symbol and action 'e', which prints as " A(0,ERROR)"
            // whatever state was asked for.
            return new ActionItem(0, null, 'e', -1);

        }
        public int Goto(int state, Nonterminal symbol)
        {
            foreach (GotoItem a in Gotos)
            {
                if ((a.state == state) && (a.symbol.name == symbol.name)) return a.nextState;
            }
            // -1 marks a missing goto; ToString uses it to skip the cell.
            return -1;
        }
        public override string ToString()
        {
            // maxState is the highest state seen in the actions, and the loop prints its row too.
            int maxState = 0;
            // maxState comes only from actions, so a state that appears only in gotos above it is
            // not printed.
            for (int i = 0; i < Actions.Count; i++) if (Actions[i].state > maxState) maxState = Actions[i].state;
            string strout = "";
            for (int j = 0; j <= maxState; j++)
            {
                strout += "" + j + " ";
                // Every terminal gets a cell, misses included, while gotos are printed only where
                // defined.
                foreach (Terminal t in G.T)
                {
                    strout += Action(j, t).ToString();
                }
                foreach (Nonterminal A in G.N)
                {
                    if (Goto(j, A) != -1) strout += " G(" + j + "," + A.name + "," + Goto(j, A) + ")";
                }
                strout += "\n";
            }
            return strout;
        }

        public struct ActionItem
        {
            public int state;
            public Terminal symbol;
            public char action;
            public int no;
            public ActionItem(int state, Terminal symbol, Char action, int no)
            {
                this.state = state;
                this.symbol = symbol;
                this.action = action;
                this.no = no;
            }
            public override string ToString()
            {
                string str = "";
                if (symbol != null) str = String.Format(" A({0},{1},{2},{3})", state, symbol.name, action, no);
                else str = String.Format(" A({0},ERROR)", state);
                return str;
            }
        }
        public struct GotoItem
        {
            public int state;
            public Nonterminal symbol;
            public int nextState;
            public GotoItem(int state, Nonterminal symbol, int nextState)
            {
                this.state = state;
                this.symbol = symbol;
                this.nextState = nextState;
            }
            public override string ToString()
            {
                string str = "";
                if (symbol != null) str = String.Format(" G({0},{1},{2})", state, symbol.name, nextState);
                return str;
            }

        }


    }
}
