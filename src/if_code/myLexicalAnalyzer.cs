/*
 * Gives a table-driven scanner its transition table and accepting-state lists, then runs it over a
 * text file while counting words, lines and characters. Install fills trans, FinalStates and
 * Lookaheads, which are inherited from GALRENORLexicalAnalyzer and not declared here. Test opens
 * the file with install and prints each value lexan returns until IsDone reports the end. Actions
 * maps an accepted state to a category string, either "WORD", "CR" or the character text itself,
 * and updates the counters that Test prints at the end.
 */
using System;
using System.Runtime.CompilerServices;

namespace BelleLin {
    public class myLexicalAnalyzer : GALRENORLexicalAnalyzer {
        //*******************************************************************************************
        protected override void Install() {   // 安装DFA转换数组和状态类型数组
            // Each row is {from state, to state, character code}. State 0 is the start. Letters go
            // to 1, digits to 2, code 10 to 4, and the remaining codes 0 to 127 go to 5; no row
            // leads to 3. From 1, 2, 6 or 7 a letter leads to 6 and a digit to 7, so a word starts
            // with either and continues with either. States 3, 4 and 5 have no outgoing rows, so
            // those tokens are always one character.
            trans = new int[,] {
      {0,1,(int)'A'},{0,1,(int)'B'},{0,1,(int)'C'},{0,1,(int)'D'},{0,1,(int)'E'},{0,1,(int)'F'},{0,1,(int)'G'},{0,1,(int)'H'},{0,1,(int)'I'},{0,1,(int)'J'},{0,1,(int)'K'},{0,1,(int)'L'},{0,1,(int)'M'},{0,1,(int)'N'},{0,1,(int)'O'},{0,1,(int)'P'},{0,1,(int)'Q'},{0,1,(int)'R'},{0,1,(int)'S'},{0,1,(int)'T'},{0,1,(int)'U'},{0,1,(int)'V'},{0,1,(int)'W'},{0,1,(int)'X'},{0,1,(int)'Y'},{0,1,(int)'Z'},{0,1,(int)'a'},{0,1,(int)'b'},{0,1,(int)'c'},{0,1,(int)'d'},{0,1,(int)'e'},{0,1,(int)'f'},{0,1,(int)'g'},{0,1,(int)'h'},{0,1,(int)'i'},{0,1,(int)'j'},{0,1,(int)'k'},{0,1,(int)'l'},{0,1,(int)'m'},{0,1,(int)'n'},{0,1,(int)'o'},{0,1,(int)'p'},{0,1,(int)'q'},{0,1,(int)'r'},{0,1,(int)'s'},{0,1,(int)'t'},{0,1,(int)'u'},{0,1,(int)'v'},{0,1,(int)'w'},{0,1,(int)'x'},{0,1,(int)'y'},{0,1,(int)'z'},{0,2,(int)'0'},{0,2,(int)'1'},{0,2,(int)'2'},{0,2,(int)'3'},{0,2,(int)'4'},{0,2,(int)'5'},{0,2,(int)'6'},{0,2,(int)'7'},{0,2,(int)'8'},{0,2,(int)'9'},{0,5,(int)'\''},{0,5,13},{0,4,10},{0,5,0},{0,5,1},{0,5,2},{0,5,3},{0,5,4},{0,5,5},
      {0,5,6},{0,5,7},{0,5,8},{0,5,9},{0,5,11},{0,5,12},{0,5,14},{0,5,15},{0,5,16},{0,5,17},{0,5,18},{0,5,19},{0,5,20},{0,5,21},{0,5,22},{0,5,23},{0,5,24},{0,5,25},{0,5,26},{0,5,27},{0,5,28},{0,5,29},{0,5,30},{0,5,31},{0,5,32},{0,5,33},{0,5,34},{0,5,35},{0,5,36},{0,5,37},{0,5,38},{0,5,40},{0,5,41},{0,5,42},{0,5,43},{0,5,44},{0,5,45},{0,5,46},{0,5,47},{0,5,58},{0,5,59},{0,5,60},{0,5,61},{0,5,62},{0,5,63},{0,5,64},{0,5,91},{0,5,92},{0,5,93},{0,5,94},{0,5,95},{0,5,96},
      {0,5,123},{0,5,124},{0,5,125},{0,5,126},{0,5,127},{1,6,(int)'A'},{1,6,(int)'B'},{1,6,(int)'C'},{1,6,(int)'D'},{1,6,(int)'E'},{1,6,(int)'F'},{1,6,(int)'G'},{1,6,(int)'H'},{1,6,(int)'I'},{1,6,(int)'J'},{1,6,(int)'K'},{1,6,(int)'L'},{1,6,(int)'M'},{1,6,(int)'N'},{1,6,(int)'O'},{1,6,(int)'P'},{1,6,(int)'Q'},{1,6,(int)'R'},{1,6,(int)'S'},{1,6,(int)'T'},{1,6,(int)'U'},{1,6,(int)'V'},{1,6,(int)'W'},{1,6,(int)'X'},{1,6,(int)'Y'},{1,6,(int)'Z'},{1,6,(int)'a'},{1,6,(int)'b'},{1,6,(int)'c'},{1,6,(int)'d'},
      {1,6,(int)'e'},{1,6,(int)'f'},{1,6,(int)'g'},{1,6,(int)'h'},{1,6,(int)'i'},{1,6,(int)'j'},{1,6,(int)'k'},{1,6,(int)'l'},{1,6,(int)'m'},{1,6,(int)'n'},{1,6,(int)'o'},{1,6,(int)'p'},{1,6,(int)'q'},{1,6,(int)'r'},{1,6,(int)'s'},{1,6,(int)'t'},{1,6,(int)'u'},{1,6,(int)'v'},{1,6,(int)'w'},{1,6,(int)'x'},{1,6,(int)'y'},{1,6,(int)'z'},{1,7,(int)'0'},{1,7,(int)'1'},{1,7,(int)'2'},{1,7,(int)'3'},{1,7,(int)'4'},{1,7,(int)'5'},{1,7,(int)'6'},{1,7,(int)'7'},{1,7,(int)'8'},{1,7,(int)'9'},{2,6,(int)'A'},{2,6,(int)'B'},
      {2,6,(int)'C'},{2,6,(int)'D'},{2,6,(int)'E'},{2,6,(int)'F'},{2,6,(int)'G'},{2,6,(int)'H'},{2,6,(int)'I'},{2,6,(int)'J'},{2,6,(int)'K'},{2,6,(int)'L'},{2,6,(int)'M'},{2,6,(int)'N'},{2,6,(int)'O'},{2,6,(int)'P'},{2,6,(int)'Q'},{2,6,(int)'R'},{2,6,(int)'S'},{2,6,(int)'T'},{2,6,(int)'U'},{2,6,(int)'V'},{2,6,(int)'W'},{2,6,(int)'X'},{2,6,(int)'Y'},{2,6,(int)'Z'},{2,6,(int)'a'},{2,6,(int)'b'},{2,6,(int)'c'},{2,6,(int)'d'},{2,6,(int)'e'},{2,6,(int)'f'},{2,6,(int)'g'},{2,6,(int)'h'},{2,6,(int)'i'},{2,6,(int)'j'},
      {2,6,(int)'k'},{2,6,(int)'l'},{2,6,(int)'m'},{2,6,(int)'n'},{2,6,(int)'o'},{2,6,(int)'p'},{2,6,(int)'q'},{2,6,(int)'r'},{2,6,(int)'s'},{2,6,(int)'t'},{2,6,(int)'u'},{2,6,(int)'v'},{2,6,(int)'w'},{2,6,(int)'x'},{2,6,(int)'y'},{2,6,(int)'z'},{2,7,(int)'0'},{2,7,(int)'1'},{2,7,(int)'2'},{2,7,(int)'3'},{2,7,(int)'4'},{2,7,(int)'5'},{2,7,(int)'6'},{2,7,(int)'7'},{2,7,(int)'8'},{2,7,(int)'9'},{6,6,(int)'A'},{6,6,(int)'B'},{6,6,(int)'C'},{6,6,(int)'D'},{6,6,(int)'E'},{6,6,(int)'F'},{6,6,(int)'G'},{6,6,(int)'H'},
      {6,6,(int)'I'},{6,6,(int)'J'},{6,6,(int)'K'},{6,6,(int)'L'},{6,6,(int)'M'},{6,6,(int)'N'},{6,6,(int)'O'},{6,6,(int)'P'},{6,6,(int)'Q'},{6,6,(int)'R'},{6,6,(int)'S'},{6,6,(int)'T'},{6,6,(int)'U'},{6,6,(int)'V'},{6,6,(int)'W'},{6,6,(int)'X'},{6,6,(int)'Y'},{6,6,(int)'Z'},{6,6,(int)'a'},{6,6,(int)'b'},{6,6,(int)'c'},{6,6,(int)'d'},{6,6,(int)'e'},{6,6,(int)'f'},{6,6,(int)'g'},{6,6,(int)'h'},{6,6,(int)'i'},{6,6,(int)'j'},{6,6,(int)'k'},{6,6,(int)'l'},{6,6,(int)'m'},{6,6,(int)'n'},{6,6,(int)'o'},{6,6,(int)'p'},
      {6,6,(int)'q'},{6,6,(int)'r'},{6,6,(int)'s'},{6,6,(int)'t'},{6,6,(int)'u'},{6,6,(int)'v'},{6,6,(int)'w'},{6,6,(int)'x'},{6,6,(int)'y'},{6,6,(int)'z'},{6,7,(int)'0'},{6,7,(int)'1'},{6,7,(int)'2'},{6,7,(int)'3'},{6,7,(int)'4'},{6,7,(int)'5'},{6,7,(int)'6'},{6,7,(int)'7'},{6,7,(int)'8'},{6,7,(int)'9'},{7,6,(int)'A'},{7,6,(int)'B'},{7,6,(int)'C'},{7,6,(int)'D'},{7,6,(int)'E'},{7,6,(int)'F'},{7,6,(int)'G'},{7,6,(int)'H'},{7,6,(int)'I'},{7,6,(int)'J'},{7,6,(int)'K'},{7,6,(int)'L'},{7,6,(int)'M'},{7,6,(int)'N'},{7,6,(int)'O'},{7,6,(int)'P'},
      {7,6,(int)'Q'},{7,6,(int)'R'},{7,6,(int)'S'},{7,6,(int)'T'},{7,6,(int)'U'},{7,6,(int)'V'},{7,6,(int)'W'},{7,6,(int)'X'},{7,6,(int)'Y'},{7,6,(int)'Z'},{7,6,(int)'a'},{7,6,(int)'b'},{7,6,(int)'c'},{7,6,(int)'d'},{7,6,(int)'e'},{7,6,(int)'f'},{7,6,(int)'g'},{7,6,(int)'h'},{7,6,(int)'i'},{7,6,(int)'j'},{7,6,(int)'k'},{7,6,(int)'l'},{7,6,(int)'m'},{7,6,(int)'n'},{7,6,(int)'o'},{7,6,(int)'p'},{7,6,(int)'q'},{7,6,(int)'r'},{7,6,(int)'s'},{7,6,(int)'t'},{7,6,(int)'u'},
      {7,6,(int)'v'},{7,6,(int)'w'},{7,6,(int)'x'},{7,6,(int)'y'},{7,6,(int)'z'},{7,7,(int)'0'},{7,7,(int)'1'},{7,7,(int)'2'},{7,7,(int)'3'},{7,7,(int)'4'},{7,7,(int)'5'},{7,7,(int)'6'},{7,7,(int)'7'},{7,7,(int)'8'},{7,7,(int)'9'}};

            // Each state from 1 to 7 appears at least once, and 1, 2 and 3 appear twice; the start
            // state 0 is absent.
            FinalStates = new int[] { 1, 2, 6, 7, 3, 4, 1, 2, 3, 5 };
            // Each entry is a comma-separated state list ending in two semicolons; the first group
            // equals the states Actions reports as WORD and the second the states it reports as
            // CR.
            Lookaheads = new string[] {"1,2,6,7;;","3,4;;","1,2,3,5;;"};
	  }      
        
        /// <summary>
        /// The three counters start at zero, are changed only in Actions and are never reset, so a
        /// second call to Test on the same object adds to the earlier totals.
        /// </summary>
        private int WordNo = 0;
        private int CharacterNo = 0;
        private int LnNo = 0;     
        
        //*******************************************************************************************
        public void Test(string fn) {
           // install receives the path exactly as passed, so a relative path such as the one Main
           // uses is resolved against the working directory.
           install(fn); //对输入文件fn进行词法分析
           string tk;
           // The end check comes after the print, so lexan runs at least once even for an empty
           // file, and the token read just before the end is still printed.
           do {   //调用词法分析，分析一个单词或文件结束就返回，直至文件结束
              // Every value Actions can return is a string or null, so the cast succeeds for
              // those.
              tk = (string)lexan(); //调用词法分析的主方法
              // A word such as ab1 prints as [WORD]ab1, while a plus sign lands in state 5 and
              // prints as [+]+, its category being the character itself.
              Console.WriteLine("[" + tk + "]" + lexbuf);  //输出该单词的类别和单词符号
           } while (!IsDone()); //判断当前文件是否结束
           // CharacterNo is the sum of word lengths plus one for each other character, line feeds
           // and carriage returns included.
           Console.Write("Word No:" + WordNo + " LineNo:" + LnNo + " CharacterNo:" + CharacterNo); //单词数，行数，字符数
        }
        //*********************************************************************************************
        protected override object Actions(int state) {
            // Example with input ab1 followed by CR LF: the table walks 0, 1, 6, 7, so state 7
            // adds one word and three characters. CR (13) then leads to state 5 and LF (10) to
            // state 4, adding two characters and one line, for totals of 1, 1 and 5.
            switch (state) {   // 编写语义动作。该部分由语义动作构成，在识别出每个单词后被调用
                case 1:
                case 2:
                case 6:
                case 7:
                    {
                        WordNo++;        //该语句是语义动作示例，当识别标识符或常数时，单词数加1
                        // lexbuf must already hold the whole matched word here, since its length
                        // is what gets added; a single letter ending in state 1 adds 1.
                        CharacterNo = CharacterNo + lexbuf.Length;   //加上该单词所包含的字符数
                        return "WORD";
                    }
                // No table row reaches state 3, so with this table only state 4, reached from a
                // line feed, takes this branch.
                case 3:
                case 4:
                    {
                        // A line feed counts as a line break. A last line without a trailing line
                        // feed is not counted.
                        LnNo++;    //如果遇到换行，则增加行数，字符数加1
                        CharacterNo++;
                        return "CR";
                    }
                case 5:
                    {
                        CharacterNo++;   //如果是其它字符，则通过自增运算改变字符计数
                        // Returning lexbuf makes the character its own category, so the carriage
                        // return of a CR LF pair is reported here as an ordinary one-character
                        // token and is not counted as a line.
                        return lexbuf;
                    }
            }
            // Any state without a case, state 0 included, returns null, and Test prints that as
            // empty brackets.
            return null; //文件尾
       }
    }
}
