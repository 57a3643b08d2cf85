/*
 * Supplies the generated tables and semantic actions that let the base parser read grammar files:
 * a definitions part, DELIM, the rules, DELIM and one auxiliary COMMENT0 block. install fills the
 * action table, goto table and grammar through the aliases set up by the base constructor.
 * Action(pn) is called at each reduce with the production's 1-based number and returns T0 as the
 * value of the new nonterminal. The case numbers, the reduce targets and the order of the P.Add
 * calls must stay in step, because all three refer to productions by the same position.
 */
using System;

namespace BelleLin
{
	public class GALRENORParserTab : GALRENORParser
	{
			
		#region generatedCode
		/// <summary>
		/// Case n belongs to the nth P.Add line below: case 3 is def -&gt; def % ID list, so T3 is
		/// the ID and T4 the collected list. Cases that set nothing return the "" that the driver
		/// put in T0.
		/// </summary>
		override protected string Action(int pn)
		{
		switch (pn)
		{
			case 0:break;
			case 1:break;
			case 2:Output(T2);break;
			case 3:RAdd(T3,T4);break;
			case 4:break;
			case 5:break;
			// Lists grow by joining with a space: reading ID a, then b, gives "a", then "a b".
			case 6:T0=T1+" "+T2;break;
			case 7:T0=T1+" "+T2;break;
			case 8:T0=T1;break;
			case 9:T0=T1;break;
			case 10:break;
			case 11:break;
			// T1 is the rule name, T3 the symbol list and T4 the action text, while T2 holds the
			// ':' token.
			case 12:GAdd(T1,T3,T4);break;
			// Alternatives after '|' have no name yet; GAdd fills it in when case 12 reduces.
			case 13:GAdd("",T2,T3);break;
			// A bare | adds an empty alternative.
			case 14:GAdd("","","");break;
			case 15:break;
			case 16:break;
			case 17:T0=T1;break;
			case 18:break;
			case 19:T0=T1+" "+T2;break;
			case 20:T0=T1+" "+T2;break;
			case 21:T0=T1;break;
			case 22:T0=T1;break;
			case 23:Output(T1);break;

		}
		return T0;
		}

		override protected void install()
		{
			lexan= new GALRENORParserLex();
			#region setActionTable
			// State 0 reduces def -> (production 5) on any token that can start the definitions,
			// so def exists before anything is shifted, and goto(0, def) is 2.
			A.Add(0, "%", 'r', 5);
			A.Add(0, "COMMENT0", 'r', 5);
			A.Add(0, "COMMENT", 'r', 5);
			A.Add(0, "DELIM", 'r', 5);
			// Accept happens only in state 1 on "$", which is reached through goto(0, doc).
			A.Add(1, "$", 'a', 0);
			A.Add(2, "%", 's', 5);
			A.Add(2, "COMMENT0", 's', 4);
			A.Add(2, "COMMENT", 's', 6);
			A.Add(2, "DELIM", 's', 3);
			A.Add(3, "DELIM", 'r', 11);
			A.Add(3, "ID", 'r', 11);
			A.Add(4, "%", 'r', 2);
			A.Add(4, "COMMENT0", 'r', 2);
			A.Add(4, "COMMENT", 'r', 2);
			A.Add(4, "DELIM", 'r', 2);
			// Trace for "% token A": state 2 shifts % to 5, the ID token to 8 and A to 13. State
			// 13 reduces production 8 (list -> ID), goto(8, list) is 12, and 12 on DELIM reduces
			// production 3, so RAdd gets "token" and "A".
			A.Add(5, "ID", 's', 8);
			A.Add(6, "%", 'r', 4);
			A.Add(6, "COMMENT0", 'r', 4);
			A.Add(6, "COMMENT", 'r', 4);
			A.Add(6, "DELIM", 'r', 4);
			A.Add(7, "DELIM", 's', 10);
			A.Add(7, "ID", 's', 11);
			A.Add(8, "ID", 's', 13);
			A.Add(8, "OP", 's', 14);
			A.Add(9, "DELIM", 'r', 10);
			A.Add(9, "ID", 'r', 10);
			// After the second DELIM only COMMENT0 is shifted, and then "$" must follow, so the
			// auxiliary part is a single COMMENT0 token.
			A.Add(10, "COMMENT0", 's', 16);
			A.Add(11, ":", 's', 17);
			A.Add(12, "%", 'r', 3);
			A.Add(12, "COMMENT0", 'r', 3);
			A.Add(12, "COMMENT", 'r', 3);
			A.Add(12, "DELIM", 'r', 3);
			A.Add(12, "ID", 's', 18);
			A.Add(12, "OP", 's', 19);
			A.Add(13, "%", 'r', 8);
			A.Add(13, "COMMENT0", 'r', 8);
			A.Add(13, "COMMENT", 'r', 8);
			A.Add(13, "DELIM", 'r', 8);
			A.Add(13, "ID", 'r', 8);
			A.Add(13, "OP", 'r', 8);
			A.Add(14, "%", 'r', 9);
			A.Add(14, "COMMENT0", 'r', 9);
			A.Add(14, "COMMENT", 'r', 9);
			A.Add(14, "DELIM", 'r', 9);
			A.Add(14, "ID", 'r', 9);
			A.Add(14, "OP", 'r', 9);
			A.Add(15, "$", 'r', 1);
			A.Add(16, "$", 'r', 23);
			A.Add(17, "ID", 's', 21);
			A.Add(17, "OP", 's', 22);
			A.Add(18, "%", 'r', 6);
			A.Add(18, "COMMENT0", 'r', 6);
			A.Add(18, "COMMENT", 'r', 6);
			A.Add(18, "DELIM", 'r', 6);
			A.Add(18, "ID", 'r', 6);
			A.Add(18, "OP", 'r', 6);
			A.Add(19, "%", 'r', 7);
			A.Add(19, "COMMENT0", 'r', 7);
			A.Add(19, "COMMENT", 'r', 7);
			A.Add(19, "DELIM", 'r', 7);
			A.Add(19, "ID", 'r', 7);
			A.Add(19, "OP", 'r', 7);
			// With no ACTION token, production 18 reduces on ; or |, and action gets the value "".
			A.Add(20, ";", 'r', 18);
			A.Add(20, "ACTION", 's', 26);
			A.Add(20, "ID", 's', 24);
			A.Add(20, "OP", 's', 25);
			A.Add(20, "|", 'r', 18);
			A.Add(21, ";", 'r', 21);
			A.Add(21, "ACTION", 'r', 21);
			A.Add(21, "ID", 'r', 21);
			A.Add(21, "OP", 'r', 21);
			A.Add(21, "|", 'r', 21);
			A.Add(22, ";", 'r', 22);
			A.Add(22, "ACTION", 'r', 22);
			A.Add(22, "ID", 'r', 22);
			A.Add(22, "OP", 'r', 22);
			A.Add(22, "|", 'r', 22);
			A.Add(23, ";", 's', 29);
			A.Add(23, "|", 's', 30);
			A.Add(24, ";", 'r', 19);
			A.Add(24, "ACTION", 'r', 19);
			A.Add(24, "ID", 'r', 19);
			A.Add(24, "OP", 'r', 19);
			A.Add(24, "|", 'r', 19);
			A.Add(25, ";", 'r', 20);
			A.Add(25, "ACTION", 'r', 20);
			A.Add(25, "ID", 'r', 20);
			A.Add(25, "OP", 'r', 20);
			A.Add(25, "|", 'r', 20);
			A.Add(26, ";", 'r', 17);
			A.Add(26, "|", 'r', 17);
			A.Add(27, "DELIM", 'r', 12);
			A.Add(27, "ID", 'r', 12);
			A.Add(28, "DELIM", 'r', 15);
			A.Add(28, "ID", 'r', 15);
			A.Add(29, "DELIM", 'r', 16);
			A.Add(29, "ID", 'r', 16);
			A.Add(30, ";", 's', 29);
			A.Add(30, "ID", 's', 21);
			A.Add(30, "OP", 's', 22);
			A.Add(30, "|", 's', 30);
			A.Add(31, "DELIM", 'r', 14);
			A.Add(31, "ID", 'r', 14);
			A.Add(32, ";", 'r', 18);
			A.Add(32, "ACTION", 's', 26);
			A.Add(32, "ID", 's', 24);
			A.Add(32, "OP", 's', 25);
			A.Add(32, "|", 'r', 18);
			A.Add(33, ";", 's', 29);
			A.Add(33, "|", 's', 30);
			A.Add(34, "DELIM", 'r', 13);
			A.Add(34, "ID", 'r', 13);
			#endregion
			#region setGotoTable
			O.Add(0, "def", 2);
			O.Add(0, "doc", 1);
			O.Add(3, "trans", 7);
			O.Add(7, "trans0", 9);
			O.Add(8, "list", 12);
			O.Add(10, "auxi", 15);
			O.Add(17, "gmlist", 20);
			O.Add(20, "action", 23);
			O.Add(23, "trans1", 27);
			O.Add(23, "trans2", 28);
			O.Add(30, "gmlist", 32);
			O.Add(30, "trans1", 31);
			O.Add(30, "trans2", 28);
			O.Add(32, "action", 33);
			O.Add(33, "trans1", 34);
			O.Add(33, "trans2", 28);
			#endregion
			#region setGrammar
			G.Add(G.N, " doc' doc def trans trans0 trans1 trans2 auxi list gmlist action");
			G.Add(G.T, " DELIM COMMENT0 % ID COMMENT OP ACTION ; : |");
			// This first line is production 1, and each following line takes the next number.
			P.Add("doc -> def DELIM trans DELIM auxi");
			P.Add("def -> def COMMENT0");
			P.Add("def -> def % ID list");
			P.Add("def -> def COMMENT");
			P.Add("def ->");
			P.Add("list -> list ID");
			P.Add("list -> list OP");
			P.Add("list -> ID");
			P.Add("list -> OP");
			P.Add("trans -> trans trans0");
			P.Add("trans ->");
			P.Add("trans0 -> ID : gmlist action trans1");
			P.Add("trans1 -> | gmlist action trans1");
			P.Add("trans1 -> | trans1");
			P.Add("trans1 -> trans2");
			P.Add("trans2 -> ;");
			P.Add("action -> ACTION");
			P.Add("action ->");
			P.Add("gmlist -> gmlist ID");
			P.Add("gmlist -> gmlist OP");
			P.Add("gmlist -> ID");
			P.Add("gmlist -> OP");
			P.Add("auxi -> COMMENT0");
			#endregion
		}
		#endregion

	}
}
