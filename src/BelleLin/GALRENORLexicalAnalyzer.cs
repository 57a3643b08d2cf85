using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Schema;

namespace BelleLin
{
	public class GALRENORLexicalAnalyzer
	{
		public object yyoval; // parser attribute (%type)
		protected int[] FinalStates;
		protected string[] Lookaheads;
		protected ArrayList AccetptionStates;
		protected ArrayList LookaheadStates;
		protected ArrayList TokenModes;


		/// <summary>
		/// Each row of trans is {fromState, toState, inputChar}.
		/// </summary>
		protected int[,] trans;
		public string sourceFileName = "";
		public string sourceFile = "";
		public SymbolTable symbolTable = new SymbolTable();


		int lexeme_begining = 0;
		int forward = 0;
		int lineNo = 0;
		int line_begining = 0;
		/// <summary>
		/// alphabet holds every input symbol in column 2 of trans.
		/// </summary>
		ArrayList alphabet = new ArrayList();
		public string lexbuf = "";

		/// <summary>
		/// Install runs first because it must fill Lookaheads and FinalStates before they are
		/// parsed here.
		/// </summary>
		public GALRENORLexicalAnalyzer()
		{
			Install();
			AccetptionStates = new ArrayList();
			LookaheadStates = new ArrayList();
			TokenModes = new ArrayList();


			for (int i = 0; i < Lookaheads.Length; i++)
			{
				string str = Lookaheads[i];
				// Each Lookaheads entry has the form "acceptStates;mode;lookaheadStates", for
				// example "5,6;$;3" with three fields.
				string[] s1 = str.Split(';');
				string[] s2 = s1[0].Split(',');

				Set accpetset = new Set();

				for (int j = 0; j < s2.Length; j++)
					accpetset.Add(int.Parse(s2[j]));

				AccetptionStates.Add(accpetset);


				// An empty mode field is stored as a space, so only an explicit '$' marks a final
				// state as stop mode.
				char mode = (s1[1] == "") ? ' ' : s1[1][0];
				TokenModes.Add(mode);

				string[] s3 = s1[2].Split(',');
				Set laset = new Set();

				// An empty lookahead field leaves the set empty, which IndexOfLookahead treats as
				// no retraction.
				for (int j = 0; j < s3.Length; j++)
					if (s3[j] != "")
						laset.Add(int.Parse(s3[j]));

				LookaheadStates.Add(laset);
			}
		}

		protected virtual object Actions(int s)
		{
			return null;
		}

		protected virtual void Install()
		{
		}



		int[,] n = new int[,] { { 1, 2, 3 }, { 2, 3, 4 } };


		// lines starts from 0
		public string GetPreviousLines(int ln)
		{
			// count nos of \n from 0 to forward
			int lineNo1 = 0;
			for (int i = 0; i < forward && i < sourceFile.Length ; i++)
				if (sourceFile[i] == '\n')
					lineNo1++;
			
			int lineNo = lineNo1;

			string res = "";
			// Walks back from the last character read, prefixing characters and tagging each line
			// break with its number, until ln lines are collected or line 0 is passed.
			for (int i = (forward < sourceFile.Length ? forward - 1 : sourceFile.Length - 1 ); i >= 0 ; i--)
			{
				if (sourceFile[i] == '\n')
				{
					res = "[" + lineNo1 + "] " + res;
					ln--;
					lineNo1--;

					if (ln < 0 || lineNo1 < 0)
					{
						return "ERROR at the line no " + (lineNo) + " of " + new FileInfo(sourceFileName).Name + "\n" + res;
					}
				}
				res = sourceFile[i] + res;
			}

			res = "[" + lineNo1 + "] " + res;
			res = "ERROR at the line no " + (lineNo) +" of " + new FileInfo(sourceFileName).Name + "\n" + res;
			
			return res;
		}


		public virtual object lexan()
		{
			lexeme_begining = forward;

			int lookaheadIndex = 0;
			int state = 0;			// start state

			char c = nextchar();
			if (IsDone())
				return null;


			lexbuf = "";


			string tokPath = "";			
			string stack = "0,";

			ArrayList path = new ArrayList();
			path.Add(0);

			while (!IsDone())
			{
				tokPath += "(" + state;

				lexbuf += c;

				// find transition for input "c" on current "state"
				state = move(state, c);

				path.Add(state);
				tokPath += "," + c + "," + state + ")";

				stack += state + ",";

				// stop if current state is a final state with stop mode
				if (IsFinalStateStop(state))
				{
					break;
				}

				// if state = -1 then no transitions possible
				if (state == -1)
				{
					break;
				}
				
				c = nextchar();
			}

			// Input that ends in a state that is not final is a dead end as well.
			if (state != -1 && IsDone() && Array.IndexOf(FinalStates, state) < 0)
				path.Add(state = -1);


			// return back to the last final state or back to any state with lookahead != null

			if (state == -1)
			{
				// On a dead end, walk the path backwards, retracting one character per step, until
				// the most recent final state is found; path[0] is the start state and is never
				// accepted.
				for (int i = path.Count-2; i > 0; i--)
				{
					state = (int)path[i];			// get the last state

					forward--;						// retract the pointer
					if (forward < sourceFile.Length && sourceFile[forward] == '\n')
						lineNo--;				// a retracted line end is read again

					for (int j = 0; j < FinalStates.Length; j++)
					{
						if (FinalStates[j] == state)
						{
							// get the lookahead associated with the final state
							lookaheadIndex = IndexOfLookahead(state, path, i);

							// With path 0,2,4,7 and lookahead state 2 at path[1], scanning from i
							// = 3 gives a count of 2, so two more characters are pushed back.
							if (lookaheadIndex > 0)
								forward -= lookaheadIndex;


							lexbuf = sourceFile.Substring(lexeme_begining, forward - lexeme_begining);

							return Actions(state);
						}
					}
				}

				return null;
			}




			// A stop leaves forward just after the final state's character; the end of input one
			// further.
			lookaheadIndex = IndexOfLookahead(state, path, IsDone() ? path.Count : path.Count - 1);

			if (lookaheadIndex > 0)
			{
				forward -= lookaheadIndex;
				lexbuf = sourceFile.Substring(lexeme_begining, forward - lexeme_begining);
			}


			string s = (string )Actions(state);

			// A null action or an empty lexeme stops scanning by moving forward to the end of the
			// source.
			if (s == null || lexeme_begining >= forward)
			{
				forward = sourceFile.Length;
				return null;
			}
	
			return s;
		}

		private int IndexOfLookahead(int acceptionState, ArrayList path, int n)
		{
			int LACounter = 0;

			for (int k = 0; k < AccetptionStates.Count; k++)
			{
				Set accetptionset = (Set)AccetptionStates[k];
				if (accetptionset.HasNum(acceptionState))
				{
					Set laset = (Set)LookaheadStates[k];

					if (laset.Count > 0)
					{
						LACounter = 0;

						// Counts characters back from position n-1 to the nearest lookahead state;
						// -1 means no retraction.
						for (int i = n - 1; i > 0; i--)
						{
							LACounter++;

							if (laset.HasNum((int)path[i]))
							{
								// lookahead found. no of tokens to retract
								return LACounter;
							}
						}	
					}
				}
			}

			return -1;
		}

		private bool IsFinalStateStop(int s)
		{
			//if s is a final state and mode is '$' then stop
			for (int k = 0; k < AccetptionStates.Count; k++)
			{
				Set accetptionset = (Set)AccetptionStates[k];
				if (accetptionset.HasNum(s))
				{
					if ((char)TokenModes[k] == '$')
						return true;
				}
			}
			return false;
		}




		public void ToLower()
		{
			sourceFile = sourceFile.ToLower();
		}




		public void install(string loadFn)
		{
			sourceFileName = loadFn;

			for (int i = 0; i < trans.GetLength(0); i++)
			{
				alphabet.Add(trans[i, 2]);
			}

			using (TextReader reader = new StreamReader(loadFn))
			{
				sourceFile = reader.ReadToEnd();
			}

			forward = 0;
		}



		// move (state, nextInput) = nextState
		private int move(int p, char c)
		{
			for (int i = 0; i < trans.GetLength(0); i++)
			{
				// The input column is compared as a UTF-16 code unit, so characters above 0xFFFF
				// never match a single row.
				if (trans[i,0] == p && (ushort)trans[i, 2] == c)
					return trans[i, 1];	
			}
			return -1;
		}

		private char nextchar()
		{
			if (forward >= sourceFile.Length)
			{
				// Reading past the end still advances forward, so forward == Length + 1 makes
				// IsDone true; the returned '\0' is only a sentinel.
				forward++;
				return '\0';
			}

			char c = sourceFile[forward++];

			if (c == '\n')
			{
				lineNo++;
				line_begining = forward;
			}
			
			return c;
		}

		public bool IsDone()
		{
			if (forward > sourceFile.Length)
				return true;
			return false;
		}



		public string CurrentLine()
		{
			string res = "";
			for (int i = forward - 1; i < sourceFile.Length - 1 && i > 0 && sourceFile[i] != '\n'; i--)
				res = sourceFile[i] + res;

			for (int i = forward; i > 0 && i < sourceFile.Length - 1 && sourceFile[i] != '\n'; i++)
				res += sourceFile[i];

			res = "[" +(lineNo + 1)+ "]" + res;
			return res;
		}

		private string GetPreviousLines1(int ln)
		{
			string res = "";
			int lineNO1 = 0;

			for (int i = (forward > sourceFile.Length ? sourceFile.Length - 1 : forward - 1); i >= 0 ; i--)
			{
				if (sourceFile[i] == '\n')
				{
					res = String.Format("[{0}] ",(lineNo - lineNO1+1)) + res;
					lineNO1++;
				}

				if (lineNO1 < ln)
					res = sourceFile[i] + res;
				else
					return res;
			}
			return res;
		}



		public string ConsoleWrtieError(string msg)
		{
			String fn = new FileInfo(sourceFileName).Name;
			String consoleMsg = String.Format("ERROR in scanning at the line NO [{0}] of the source File [{1}]\n", lineNo + 1, fn);

			consoleMsg += GetPreviousLines(5);

			consoleMsg += "\n" + msg + "\n";

			return consoleMsg;
		}
	}
}
