// Writes calc.lex.cs and calc.yacc.cs.
class Generate
{
    static void Main()
    {
        new BelleLin.CLexScanner().GenerateLA("calc.lex", "Example", "CalcLex");
        // The last argument names the scanner class that the generated parser creates for its
        // lexan field.
        new BelleLin.MyParserGenerator().Generate("calc.yacc", "Example", "CalcParser", "CalcLex");
    }
}
