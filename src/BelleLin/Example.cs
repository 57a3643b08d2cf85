/*
 * Builds a five-production expression grammar over nonterminals E, T, F and terminals id ( ) + *,
 * prints what confirm returns, then displays the grammar.
 */
using System;

namespace BelleLin
{
    class Example
    {
        public void Do()
        {

            Grammar G = new Grammar();
            G.S = "E";
            G.Add(G.N, "E T F");
            G.Add(G.T, "id ( ) + *");

            G.P.Add(new Production("E -> E + T")); 
            G.P.Add(new Production("T -> T * F"));   
            G.P.Add(new Production("T -> F"));         
            G.P.Add(new Production("F -> ( E )"));
            G.P.Add(new Production("F -> id"));

            System.Console.WriteLine(G.confirm());
            G.Display();


        }

    }

}
