/*
 * Passes the relative path of test.txt to myLexicalAnalyzer.Test, then waits for console input.
 */
using BelleLin;

namespace example_work {
    class Program {
        static void Main(string[] args) {
            new myLexicalAnalyzer().Test(@"../../test.txt");
            System.Console.Read();
        }
    }
}
