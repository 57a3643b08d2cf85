%token NUM '+' '*' '(' ')' '='
%left '+'
%left '*'
%%
lines : lines line
  | line
  ;
line : e '=' { Console.WriteLine($1); }
  ;
e : e '+' e { $$ = (int)$1 + (int)$3; }
  | e '*' e { $$ = (int)$1 * (int)$3; }
  | '(' e ')' { $$ = $2; }
  | NUM
  ;
%%
%{
%}
