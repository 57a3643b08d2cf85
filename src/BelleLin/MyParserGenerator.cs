/*
 * Drives one parser generation: it prints a banner, loads the grammar file into a
 * GALRENORParserTab, rewrites the semantic action of every production, checks the symbols, builds
 * an LALR table and writes the generated parser. Action text goes through two rewriting passes
 * that must run in this order. The first wraps each $n in a cast to the declared attribute type;
 * the second turns $$ and $n into indexes into S. Symbol errors are printed and thrown before any
 * table is built.
 */
using System;
using System.Text.RegularExpressions;

namespace BelleLin
{
    public class MyParserGenerator
    {
        public void Generate(string sourceFn, string NameSpace, string parserClassName, string LexClassName)
        {
            try
            {
                string msg = "\n************  Cs Parser generator  Ver 5.0 **************";
                msg += "\n*";
                msg += "\n* source (parser grammar,YACC program  xxxx.yacc )  : " + sourceFn;
                msg += "\n* target (c# parser                    xxxx.yacc.cs): " + sourceFn + ".cs";
                msg += "\n*";
                msg += "\n* source file reading and convert to internal structure";
                msg += "\n*     (Lexicial Analyzer for parser  Parser.lex.cs) ";
                msg += "\n*     (Parsgin table for yacc Syntax Parser.yacc.cs) ";
                msg += "\n************************************************************";
                Console.WriteLine(msg);

                GALRENORParserTab tp = new GALRENORParserTab();

                string attributeType = "";
                // Loading fills tp.tab1 with the grammar and parsing rules and reports the
                // declared attribute type, empty when none is declared.
                tp.Loading(sourceFn, out attributeType);
                tp.tab1.G.Display();

                if (attributeType != "")
                {
                    for (int i = 0; i < tp.tab1.G.P.Count; i++)
                    {
                        Production prd = (Production)tp.tab1.G.P[i];

                        MatchCollection macs;
                        // Matches $ followed by digits when the character in front is not ')', so
                        // a $n already wrapped in a cast is skipped. With attributeType int, x =
                        // $1 + $2; becomes x = (int)$1 + (int)$2;.
                        macs = System.Text.RegularExpressions.Regex.Matches(prd.action, @"[^\)](?<item>\$\d+)");
                        foreach (var mac in macs)
                        {
                            Match item = (Match)mac;
                            string name = item.Groups["item"].Value;
                            string cast = "(" + attributeType + ")" + name;
                            // Every uncast occurrence of this $n (not of $n0..$n9) is cast at once,
                            // so a second match of the same $n finds none left.
                            prd.action = Regex.Replace(prd.action, @"(?<=[^\)])" + Regex.Escape(name) + @"(?!\d)", m => cast);
                        }
                    }
                }

                for (int i = 0; i < tp.tab1.G.P.Count; i++)
                {
                    Production prd = (Production)tp.tab1.G.P[i];

                    MatchCollection macs;
                    // This pass runs after the cast pass because it removes the $ markers that
                    // pass searches for. $$ maps to S[0] and $3 to S[3], so the example above ends
                    // as x = (int)S[1] + (int)S[2];.
                    macs = System.Text.RegularExpressions.Regex.Matches(prd.action, @"(?<item>\$+\d*)");
                    foreach (var mac in macs)
                    {
                        Match item = (Match)mac;
                        string name = item.Groups["item"].Value;
                        string cast = "S[" + name + "]";
                        cast = cast.Replace("$$", "0");
                        cast = cast.Replace("$", "");
                        // The lookahead (?!\d) keeps a rewrite of $1 from also changing the front
                        // of $12.
                        prd.action = Regex.Replace(prd.action, Regex.Escape(name) + @"(?!\d)", m => cast);
                    }
                }

                string symbolErrors = tp.tab1.G.DefineSymbol();

                tp.tab1.G.Display();
                if (symbolErrors != "")
                {
                    Console.WriteLine(symbolErrors);
                    // Console.Read blocks until console input arrives, and only then are the
                    // errors thrown.
                    Console.Read();
                    throw new Exception(symbolErrors);
                }
                LALRParser lalr = new LALRParser();
                LALRParsingTable LRParserTab = lalr.MakeLALRTable(tp.tab1.G, tp.tab1.parsingRule);
                // SaveReset receives the output file and class names first. The two Save calls
                // follow, the first taking the text the loader collected in OutputBuffer.
                LRParserTab.SaveReset(sourceFn, NameSpace, parserClassName, LexClassName);

                LRParserTab.Save(tp.tab1.OutputBuffer);

                LRParserTab.Save();

                msg = "\r\n***************************************************\r\n*\r\n*  Paser Gerneration has been completed.\r\n*\r\n***************************************************";
                Console.WriteLine(msg);
            }
            catch (System.Exception ex)
            {
                // Rethrows as a new exception that carries only the message of the caught one.
                throw new System.Exception(ex.Message);
            }
        }
    }
}
