// Parses the file named on the command line with the generated parser.
class Calc
{
    static void Main(string[] args)
    {
        var parser = new Example.CalcParser();
        parser.lexan.install(args[0]);
        System.Console.WriteLine(parser.Parse());
    }
}
