/*
 * Tags a token's kind; the scanner uses Action for rules and Done for the end.
 */
using System;

namespace BelleLin
{
    public enum TokenAttribute
    {
      Comment,
      Comment0,
      defName,
      RegExpr,
      Action,
      Class,
      AuxiFnt,
      Alphabat,
      ID,
      NUM,
      Operator,
      None,
      Done,
      ChangeState
    }
}
