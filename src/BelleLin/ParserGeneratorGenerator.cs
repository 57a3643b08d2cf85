/*
 * Builds the grammar of grammar files in code and turns it into generated parser source through
 * LALRParser. Do(String) declares nonterminals, terminals and productions with semantic-action
 * strings, prints the grammar and its validity, builds an LALR table and writes it under the
 * BelleLin namespace with GALRENORParserTab and GALRENORParserLex as class names. Do() supplies a
 * default relative path. The four-argument Do builds a variant grammar with %% and braces, and the
 * caller picks the names.
 */
using System;

namespace BelleLin
{
    class ParserGeneratorGenerator
    {
        public void Do(String parserYaccFileName)
        {
            Grammar G = new Grammar();
            G.name = "parser generator of parser generator ";
            G.S = "doc";
            G.Add(G.N, "doc def trans trans0 trans1 trans2 auxi list gmlist action");
            G.Add(G.T, "DELIM COMMENT0 % ID COMMENT OP ACTION ; : |");
            Productions P = G.P;
            P.Add("doc -> def DELIM trans DELIM auxi");
            // The action strings match the cases of GALRENORParserTab.Action, with T numbers
            // counting right-hand symbols from 1, so here T2 is the COMMENT0 text.
            P.Add("def -> def COMMENT0", "Output(T2);");
            P.Add("def -> def % ID list", "RAdd(T3,T4);");
            P.Add("def -> def COMMENT");
            // The empty production lets the definitions part be empty.
            P.Add("def -> ");


            P.Add("list -> list ID", "T0=T1+\" \"+T2;");
            P.Add("list -> list OP", "T0=T1+\" \"+T2;");
            P.Add("list -> ID", "T0=T1;");
            P.Add("list -> OP", "T0=T1;");
            P.Add("trans -> trans trans0");
            P.Add("trans -> ");
            P.Add("trans0 -> ID : gmlist action trans1", "GAdd(T1,T3,T4);");
            P.Add("trans1 -> | gmlist action trans1", "GAdd(\"\",T2,T3);");
            P.Add("trans1 -> | trans1", "GAdd(\"\",\"\",\"\");");
            P.Add("trans1 -> trans2");
            P.Add("trans2 -> ;");
            P.Add("action -> ACTION", "T0=T1;");
            P.Add("action -> ");
            P.Add("gmlist -> gmlist ID", "T0=T1+\" \"+T2;");
            P.Add("gmlist -> gmlist OP", "T0=T1+\" \"+T2;");
            P.Add("gmlist -> ID", "T0=T1;");
            P.Add("gmlist -> OP", "T0=T1;");
            P.Add("auxi -> COMMENT0", "Output(T1);");

            LALRParser p = new LALRParser();

            G.Display();
            // The validity result is only printed; table building goes ahead either way.
            Console.WriteLine(G.IsValid());
            LALRParsingTable lrTable = p.MakeLALRTable(G);
            lrTable.SaveReset(parserYaccFileName, "BelleLin", "GALRENORParserTab", "GALRENORParserLex");
            lrTable.Save();
        }
        public void Do()
        {
            Do("../../yacc/parser.yacc");
        }
        public void Do(string sourcefn, string NameSpace, string ClassName, string classNameLex)
        {
            // Here the grammar goes straight into lrTable.G, and lrTable is then given to the
            // parser as p.tab, so the argument-free MakeLALRTable builds from it.
            LALRParsingTable lrTable = new LALRParsingTable();
            Grammar G = lrTable.G;
            G.name = "parser generator of parser generator ";
            G.S = "doc";
            G.Add(G.N, "doc def trans list gm auxi");
            G.Add(G.T, "%% %{ %} % ID OP ACTION AUXI COMMENT0 COMMENT ; : | { } '");

            Productions P = G.P;
            P.Add("doc -> def %% trans %% auxi");
            P.Add("def -> def COMMENT0", "Output(T2);");
            P.Add("def -> def % ID list", "RAdd(T3,T4);");
            P.Add("def -> def COMMENT");
            P.Add("def ->");
            P.Add("list -> list ID", "T0=T1+\" \"+T2;");
            P.Add("list -> list OP", "T0=T1+\" \"+T2;");
            P.Add("list ->;");


            // With braces, the right side is trans, ID, :, gm, {, ACTION, so T2 is the rule name,
            // T4 the symbol list and T6 the action text.
            P.Add("trans -> trans ID : gm { ACTION }", "GAdd(T2,T4,T6); FILL(T2);");
            P.Add("trans -> trans ID : gm", "GAdd(T2,T4,\"\");");
            P.Add("trans -> trans | gm { ACTION }", "GAdd(\"\",T3,T5);");
            P.Add("trans -> trans | gm ", "GAdd(\"\",T3,\"\");");
            P.Add("trans -> trans COMMENT");
            P.Add("trans -> ");
            P.Add("gm -> gm ID", "T0=T1+\" \"+T2");
            P.Add("gm -> gm OP", "T0=T1+\" \"+T2");

            P.Add("gm -> ;");
            P.Add("auxi -> COMMENT0", "Output(T1);");
            P.Add("auxi -> |");
            P.Add("auxi -> ;");


            LALRParser p = new LALRParser();

            p.tab = lrTable;
            lrTable = p.MakeLALRTable();

            // Both tables are printed before the source is written.
            lrTable.ActionTable.Display();
            lrTable.GotoTable.Display();
            lrTable.SaveReset(sourcefn, NameSpace, ClassName, classNameLex);
            lrTable.Save();
        }
    }
}
