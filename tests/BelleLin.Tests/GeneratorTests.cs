/*
 * Tests the lexer and parser generators end to end. Each test writes a specification into its own
 * temporary directory and runs CLexScanner or MyParserGenerator, which writes C# source next to
 * the spec. The test compiles that source in memory against the BelleLin assembly and drives the
 * resulting scanner or parser over an input file in the same directory. Scanner and Parser chain
 * these steps, and Tokens and Parse read the results back, so Write must create a file before any
 * generator call uses it. Accepts skips code generation: it builds an LALR table directly from a
 * Grammar and runs its own shift-reduce loop over it.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using BelleLin;
using Microsoft.CSharp;
using Xunit;

namespace BelleLin.Tests
{
    public class GeneratorTests
    {
        /// <summary>
        /// This is the scanner spec shared by the parser tests. NUM carries its integer value in
        /// yyoval, each operator character returns its own text as the token name (so '+' in a
        /// grammar matches "+"), and whitespace returns WS.
        /// </summary>
        const string CalcLex = @"%{
%}
digit [0-9]
%%
{digit}+                 { yyoval = int.Parse(lexbuf); return ""NUM""; }
[+*/^()=,\-]             { return lexbuf; }
[ \t\r\n]+               { return ""WS""; }
%%
";
        /// <summary>
        /// Every test instance gets a fresh directory, so the fixed names written here (t.lex,
        /// p.lex, in.txt) never collide between tests.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "bellelin-" + Guid.NewGuid().ToString("N"));

        public GeneratorTests()
        {
            // The directory must exist before Write runs, since File.WriteAllText does not create
            // it.
            Directory.CreateDirectory(dir);
            // Some error paths wait for a key with Console.Read().
            Console.SetIn(new StringReader(""));
        }

        /// <summary>
        /// Returns the full path, which the generators then use as a base: they write their output
        /// to that path with ".cs" appended.
        /// </summary>
        string Write(string name, string text)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Referencing the assembly that holds CLexScanner lets generated classes derive from the
        /// BelleLin base types. Any compiler error fails the test, with every error joined into the
        /// assertion message.
        /// </summary>
        static Assembly Compile(params string[] files)
        {
            var options = new CompilerParameters { GenerateInMemory = true };
            options.ReferencedAssemblies.Add(typeof(CLexScanner).Assembly.Location);
            options.ReferencedAssemblies.Add("System.dll");
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromFile(options, files);
            Assert.False(results.Errors.HasErrors, string.Join("\n", results.Errors.Cast<CompilerError>()));
            return results.CompiledAssembly;
        }

        /// <summary>
        /// Generates T.TLex from spec, compiles it, and installs input on a new instance. The cast
        /// holds because the generated class derives from GALRENORLexicalAnalyzer.
        /// </summary>
        GALRENORLexicalAnalyzer Scanner(string spec, string input)
        {
            string lex = Write("t.lex", spec);
            new CLexScanner().GenerateLA(lex, "T", "TLex");
            var scanner = (GALRENORLexicalAnalyzer)Compile(lex + ".cs").CreateInstance("T.TLex");
            scanner.install(Write("in.txt", input));
            return scanner;
        }

        /// <summary>
        /// Calls lexan until IsDone and records each token as name:lexeme, skipping null results
        /// and WS. For example, "if iffy" with an IF rule, an ID rule and a WS rule gives IF:if,
        /// ID:iffy.
        /// </summary>
        static List<string> Tokens(GALRENORLexicalAnalyzer scanner)
        {
            var tokens = new List<string>();
            while (!scanner.IsDone())
            {
                string token = (string)scanner.lexan();
                if (token != null && token != "WS") tokens.Add(token + ":" + scanner.lexbuf);
            }
            return tokens;
        }

        /// <summary>
        /// Both generated files are compiled together because the parser source creates the scanner
        /// class by name, TLex here.
        /// </summary>
        Type Parser(string yacc)
        {
            string lex = Write("p.lex", CalcLex), grammar = Write("p.yacc", yacc);
            new CLexScanner().GenerateLA(lex, "T", "TLex");
            new MyParserGenerator().Generate(grammar, "T", "TParser", "TLex");
            return Compile(lex + ".cs", grammar + ".cs").GetType("T.TParser");
        }

        /// <summary>
        /// ParseSDD runs the grammar actions, so the answer is read back from the public Result
        /// field that each test grammar declares in its %{ %} block. Reflection is needed because
        /// the parser type exists only at run time.
        /// </summary>
        object Parse(Type parser, string input)
        {
            var p = (LRParser)Activator.CreateInstance(parser);
            p.lexan.install(Write("in.txt", input));
            p.ParseSDD();
            return parser.GetField("Result").GetValue(p);
        }

        [Fact]
        public void LexGeneratorWritesAScannerClass()
        {
            // Code in the %{ %} block and after the second %% is copied into the generated class,
            // which is why Count and Twice appear in the output and compile.
            string lex = Write("words.lex", @"%{
      public int Count;
%}
letter [a-z]
digit [0-9]
%%
{letter}({letter}|{digit})*   { Count++; return ""ID""; }
[ \n]+                        { return ""WS""; }
%%
      public int Twice() { return Count * 2; }
");
            new CLexScanner().GenerateLA(lex, "Demo", "Words");

            string code = File.ReadAllText(lex + ".cs");
            Assert.Contains("public class Words : BelleLin.GALRENORLexicalAnalyzer", code);
            Assert.Contains("public int Count;", code);
            Assert.Contains("public int Twice()", code);
            Assert.NotNull(Compile(lex + ".cs").GetType("Demo.Words"));
        }

        [Fact]
        public void ScannerTakesTheLongestMatchAndTheFirstRuleOnATie()
        {
            // On "iffy" the ID rule matches four characters and beats IF by length. On "if" both
            // match two characters, and IF wins as the earlier rule. "<=" is taken whole rather
            // than as LT followed by a stray '='.
            var scanner = Scanner(@"%{
%}
%%
if              { return ""IF""; }
[a-z]+          { return ""ID""; }
[0-9]+          { yyoval = int.Parse(lexbuf); return ""NUM""; }
<               { return ""LT""; }
<=              { return ""LE""; }
[ \n]+          { return ""WS""; }
%%
", "if iffy<=42<x\n");

            Assert.Equal(new[] { "IF:if", "ID:iffy", "LE:<=", "NUM:42", "LT:<", "ID:x" }, Tokens(scanner));
            Assert.True(scanner.IsDone());
            // yyoval still holds 42 from the last NUM action, since no later rule assigns it.
            Assert.Equal(42, scanner.yyoval);
        }

        [Fact]
        public void RegularExpressionsHandleClassesRangesNegationAndClosures()
        {
            // The quoted "d+" is literal text, so its '+' is not a closure, and ? makes the whole
            // string optional, which gives both d+e and e. The negated class matches one character
            // outside a-c, space and newline, such as q.
            var scanner = Scanner(@"%{
%}
%%
[a-c]+          { return ""ABC""; }
x(yz)*          { return ""XYZ""; }
""d+""?e        { return ""DE""; }
[^a-c \n]       { return ""OTHER""; }
[ \n]+          { return ""WS""; }
%%
", "abcab xyzyz x d+e e q\n");

            Assert.Equal(new[] { "ABC:abcab", "XYZ:xyzyz", "XYZ:x", "DE:d+e", "DE:e", "OTHER:q" }, Tokens(scanner));
        }

        [Fact]
        public void ScannerRetractsToTheLastFinalStateAlsoAtTheEnd()
        {
            // On "12.x" the scanner reads past "12." hoping for REAL, fails at x, and falls back
            // to the last final state after "12". It returns INT and rescans the dot. "7." forces
            // the same fallback at end of input.
            var scanner = Scanner(@"%{
%}
%%
[0-9]+            { return ""INT""; }
[0-9]+\.[0-9]+    { return ""REAL""; }
\.                { return ""DOT""; }
%%", "12.x3.5 7.");

            Assert.Equal(new[] { "INT:12", "DOT:.", "REAL:3.5", "INT:7", "DOT:." }, Tokens(scanner));

            var trailing = new TrailingContextScanner();
            trailing.install(Write("in.txt", "abc"));
            // The input "abc" reaches final state 3, yet the token text is only "ab"; the "c" is
            // scanned again and reaches state 4.
            Assert.Equal(new[] { "AB:ab", "C:c" }, Tokens(trailing));
        }

        /// <summary>"ab" before "c", a stop-mode token whose "c" is retracted, and "c".</summary>
        class TrailingContextScanner : GALRENORLexicalAnalyzer
        {
            /// <summary>
            /// The table is filled by hand instead of generated. Each row of trans is from-state,
            /// to-state and input character, and states 3 and 4 are final.
            /// </summary>
            protected override void Install()
            {
                trans = new int[,] { { 0, 1, 'a' }, { 1, 2, 'b' }, { 2, 3, 'c' }, { 0, 4, 'c' } };
                FinalStates = new[] { 3, 4 };
                Lookaheads = new[] { "3;$;2", "4;;" };
            }

            /// <summary>
            /// State 3 yields AB and any other final state, here only 4, yields C.
            /// </summary>
            protected override object Actions(int state) { return state == 3 ? "AB" : "C"; }
        }

        /// <summary>
        /// A later %left line binds tighter, so '*' outranks '+'. The NUM alternative has no action
        /// yet still passes its value up, which the result 17 in the parse test depends on.
        /// </summary>
        const string CalcYacc = @"/* calculator */
%token NUM '+' '*' '(' ')'
%left '+'
%left '*'
%{ public object Result; %}
%%
s : e { Result = $1; }
  ;
e : e '+' e { $$ = (int)$1 + (int)$3; }
  | e '*' e { $$ = (int)$1 * (int)$3; }
  | '(' e ')' { $$ = $2; }
  | NUM
  ;
%%
%{
%}";

        [Fact]
        public void YaccGeneratorResolvesConflictsByPrecedence()
        {
            string grammar = Write("calc.yacc", CalcYacc);
            new MyParserGenerator().Generate(grammar, "Demo", "Calc", "CalcLex");

            string code = File.ReadAllText(grammar + ".cs");
            Assert.Contains("public  class Calc : BelleLin.LRParser", code);
            Assert.Contains("lexan = new CalcLex();", code);
            // Collects every emitted A.Add(state,"symbol", 'kind' , target) into a map from "state
            // symbol" to kind plus target. P.Add entries are kept in emission order, and a
            // production's one-based position there is its reduce number.
            var actions = Regex.Matches(code, @"A\.Add\((\d+),""([^""]*)"", '(.)' , (\d+)\);").Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value + " " + m.Groups[2].Value, m => m.Groups[3].Value + m.Groups[4].Value);
            var productions = Regex.Matches(code, @"P\.Add\(""([^""]*)""").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            string reducePlus = "r" + (productions.IndexOf("e -> e + e") + 1);
            // This picks a state that reduces by e -> e + e, that is, one reached after reading e
            // + e. There '+' must reduce because it is left associative, and '*' must shift
            // because it binds tighter.
            string state = actions.First(a => a.Value == reducePlus).Key.Split(' ')[0];
            Assert.Equal(reducePlus, actions[state + " +"]);
            Assert.StartsWith("s", actions[state + " *"]);

            var table = new LALRParsingTable();
            table.SaveReset(grammar, "Demo", "Calc", "CalcLex");
            // When the call gives only a class name, the namespace Demo from the previous call is
            // kept, as the assertion on the rewritten file shows.
            table.SaveReset(grammar, "Other");
            Assert.Contains("namespace Demo\r\n{\r\n   public  class Other : BelleLin.LRParser", File.ReadAllText(grammar + ".cs"));
        }

        [Fact]
        public void GeneratedParserRunsTheActionsAndReportsSyntaxErrors()
        {
            Type calc = Parser(CalcYacc);

            // The input evaluates to 2 + 3 * 5 = 17 only if '*' binds tighter than '+' and the
            // parentheses group.
            Assert.Equal(17, Parse(calc, "2 + 3 * (4 + 1)\n"));
            var error = Assert.Throws<Exception>(() => Parse(calc, "(1 + 2\n5\n"));
            Assert.Contains("ERROR at the line no 1 of in.txt\n[0] (1 + 2\n[1] 5", error.Message);
        }

        [Fact]
        public void PrecedenceAndAssociativityDecideEveryConflict()
        {
            Type parser = Parser(@"%token NUM '+' '-' '*' '/' '^' '(' ')' ','
%left '+' '-'
%left '*' '/'
%right '^'
%{ public System.Collections.ArrayList Result = new System.Collections.ArrayList(); %}
%%
list : list stmt
  | stmt
  ;
stmt : e ',' { Result.Add($1); }
  ;
e : e '+' e { $$ = (int)$1 + (int)$3; }
  | e '-' e { $$ = (int)$1 - (int)$3; }
  | e '*' e { $$ = (int)$1 * (int)$3; }
  | e '/' e { $$ = (int)$1 / (int)$3; }
  | e '^' e { $$ = (int)Math.Pow((int)$1, (int)$3); }
  | '(' e ')' { $$ = $2; }
  | NUM
  ;
%%
%{
%}
");
            var values = (ArrayList)Parse(parser, "10 - 4 - 3, 2 ^ 3 ^ 2, 8 / 4 - 1, 2 + 3 * 4 - 1, 20 - 2 * 3 - 4 + 1,\n");

            // Each value checks one rule. 10-4-3 = 3 needs left association, and 2^3^2 = 2^9 = 512
            // needs right association. 8/4-1 = 1 needs '/' over '-', and 13 and 11 mix both
            // precedence levels, for example 20-6-4+1 = 11.
            Assert.Equal(new object[] { 3, 512, 1, 13, 11 }, values.ToArray());
        }

        [Fact]
        public void EmptyAlternativesParse()
        {
            Type parser = Parser(@"%token NUM ','
%{ public object Result; %}
%%
s : a opt { Result = $1; }
  ;
a : NUM
  ;
opt : ','
  |
  ;
%%
%{
%}
");
            // opt derives nothing on "5" and ',' on "6 ,". In both cases s reduces with Result set
            // to the value of a.
            Assert.Equal(5, Parse(parser, "5\n"));
            Assert.Equal(6, Parse(parser, "6 ,\n"));
        }

        [Fact]
        public void ErrorProductionsCompileAndValidInputParses()
        {
            Type parser = Parser(@"%token NUM '='
%{ public System.Collections.ArrayList Result = new System.Collections.ArrayList(); %}
%%
list : list stmt
  | stmt
  ;
stmt : NUM '=' { Result.Add($1); }
  | error '=' { Result.Add(""skipped""); }
  ;
%%
%{
%}
");
            // Only valid statements appear, so the error alternative never fires and no "skipped"
            // is added. The test shows only that a grammar using error builds and runs.
            Assert.Equal(new object[] { 1, 22 }, ((ArrayList)Parse(parser, "1 = 22 =\n")).ToArray());
        }

        [Fact]
        public void YaccGeneratorReportsErrorsInTheGrammarFile()
        {
            // '+' is used in a rule without being declared in %token, and the message names it in
            // brackets.
            var undeclared = Assert.Throws<Exception>(() => new MyParserGenerator().Generate(
                Write("u.yacc", "%token NUM\n%%\ne : e '+' NUM\n  | NUM\n  ;\n%%\n%{\n%}\n"), "T", "P", "L"));
            Assert.Contains("[+]", undeclared.Message);

            // The fifth line starts an alternative with ':' and no left-hand name, and the message
            // gives that line and the file name.
            var syntax = Assert.Throws<Exception>(() => new MyParserGenerator().Generate(
                Write("s.yacc", "%token NUM\n%%\ne : NUM\n  ;\n: NUM\n%%\n%{\n%}\n"), "T", "P", "L"));
            Assert.Contains("ERROR in scanning at the line NO [5] of the source File [s.yacc]", syntax.Message);

            // Parse reads a grammar file to its end and gives up on a syntax error without an
            // error state.
            var reader = new GALRENORParserTab();
            reader.lexan.install(Write("c.yacc", CalcYacc));
            Assert.True(reader.Parse());
            var broken = new GALRENORParserTab();
            broken.lexan.install(Write("s.yacc", "%token NUM\n%%\ne : NUM\n  ;\n: NUM\n%%\n%{\n%}\n"));
            Assert.False(broken.Parse());
        }

        /// <summary>
        /// Productions are "left -&gt; right" strings separated by ';', and terminals is a
        /// space-separated list. An empty right side yields an empty symbol, which the reduce step
        /// skips when popping states.
        /// </summary>
        static bool Accepts(string productions, string terminals, string input)
        {
            var grammar = new Grammar();
            foreach (string production in productions.Split(';'))
            {
                string[] sides = production.Split(new[] { "->" }, StringSplitOptions.None);
                grammar.P.Add(sides[0].Trim(), sides[1].Trim(), "");
            }
            grammar.Add(grammar.T, terminals);
            grammar.DefineSymbol();
            LALRParsingTable table = new LALRParser().MakeLALRTable(grammar, new ParsingRule());

            var states = new Stack<int>();
            states.Push(0);
            // For "a a c" the queue holds a, a, c and $. A shift consumes one word, while a reduce
            // leaves the lookahead in place for the next action.
            var symbols = new Queue<string>((input + " $").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            while (true)
            {
                // Only the state stack is kept, since acceptance needs no semantic values. An
                // action other than shift or reduce ends the loop: 'a' accepts and anything else
                // rejects.
                Trans action = table.Action(states.Peek(), symbols.Peek());
                if (action.action == 's') { states.Push(action.q); symbols.Dequeue(); }
                else if (action.action == 'r')
                {
                    var production = (Production)table.G.P[action.q];
                    // One state is popped per right-hand symbol. The goto from the uncovered state
                    // on the left-hand symbol then replaces them.
                    foreach (string symbol in production.rights) if (symbol != "") states.Pop();
                    states.Push(table.Goto(states.Peek(), production.left));
                }
                else return action.action == 'a';
            }
        }

        /// <summary>
        /// A wrong lookahead or FIRST set shows up here as an error action on valid input, so
        /// Accepts returning true is the whole check.
        /// </summary>
        [Fact]
        public void LalrTablesAcceptWhatTheGrammarDerives()
        {
            // a nullable symbol at the end passes the item's own lookahead on
            Assert.True(Accepts("s -> a o;a -> n;o -> c;o -> ", "n c", "n"));
            // a lookahead merged into an item already expanded reaches its closure
            Assert.True(Accepts("s -> x;x -> a;s -> s s c", "a c", "a a c"));
            // lookaheads merge into the item with the same dot
            Assert.True(Accepts("s -> b z;z -> b;z -> ;s -> z a b", "a b", "b"));
            // a lookahead merged into a built state reaches its successors
            Assert.True(Accepts("s -> c;x -> ;x -> a x s;s -> b y x;y -> ", "a b c", "b a a b b"));
            // FIRST of a symbol that cannot be empty holds no epsilon
            Assert.True(Accepts("s -> c a x;c -> f;c -> f x;a -> b e;b -> ;b -> d", "x f e d", "f x d e x"));
            // FIRST grows through nullable symbols in later passes
            Assert.True(Accepts("s -> s x;x -> w;z -> ;w -> z c a;s -> ;z -> a w", "a c", "a c a c a"));
        }
    }
}
