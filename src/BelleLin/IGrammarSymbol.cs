/*
 * Contract for grammar symbols, which need only provide text.
 */
namespace BelleLin
{
    public interface IGrammarSymbol
    {
       string ToString();
    }
}
