%{
      // Scanner of .yacc files for GALRENORParserTab. Generate again with
      // new CLexScanner().GenerateLA("GALRENORParserLex.lex", "BelleLin", "GALRENORParserLex").
%}
nb ([^}z-\{]|z)
%%
\%\%                              { return "DELIM"; }
\%\{([^%]|%+[^%}])*%+}            { return "COMMENT0"; }
\%                                { return "%"; }
\/\*([^*]|\*+[^*/])*\*+\/         { return "COMMENT"; }
\{({nb}|\{{nb}*})*}               { return "ACTION"; }
[a-zA-Z_][a-zA-Z0-9_]*            { return "ID"; }
[+*/()=<>!&,.^~?@\-]              { return "OP"; }
[ \t\r\n]+                        { return "WS"; }
;                                 { return ";"; }
:                                 { return ":"; }
"|"                               { return "|"; }
'                                 { return "'"; }
%%
