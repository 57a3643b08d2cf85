/*
 * Runs the lexical analyzer over a relative data file, then waits for input before exiting.
 */
using System;
using BelleLin;

namespace if_code
{
    class Program
    {
        static void Main(string[] args)
        {
            myLexicalAnalyzer testLex = new myLexicalAnalyzer();
            testLex.Test("../../data.txt");
            Console.Read();
        }
    }
}
