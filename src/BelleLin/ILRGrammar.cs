/*
 * Contract for building a grammar from productions, nonterminals and terminals.
 */
namespace BelleLin
{
    public interface ILRGrammar
    {
        void ProdAdd(string prod);
        void NonterminalAdd(string symbol);
        void TerminalAdd(string symbol);
    }
}
