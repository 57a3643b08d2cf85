%{
%}
digit [0-9]
%%
{digit}+        { yyoval = int.Parse(lexbuf); return "NUM"; }
[+*()=]         { return lexbuf; }
[ \t\r\n]+      { return "WS"; }
%%
