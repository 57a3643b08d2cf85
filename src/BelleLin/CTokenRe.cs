/*
 * A cursor over a regular-expression string. It yields one character per token, treats a backslash
 * and the character after it as a single token, and gives null at the end; value holds the current
 * token. Retract steps back one token, and GetToken peeks at a token offset steps away and then
 * restores pos and value.
 */
using System;

namespace BelleLin
{
   class CTokenRe
   {
      public int pos = 0;
      public string value = "";
      public string buf;

      public string NextToken()
      {
         if (pos < buf.Length)
         {
            value = buf[pos++].ToString();
            //Chuyển sang dạng /ký tự 
            if (pos < buf.Length && value == "\\") value += buf[pos++];
         }
         else
         {
            value = null;//không tồn tại dấu biểu hiện
         }
         return value;
      }
      public void Retract()
      {
         // Example: in a\* with pos at 3, it lands at pos 1 with value \*.
         value = buf[--pos].ToString();
         //Chuyển sang dạng /ký tự 
         if (pos > 0 && buf[pos - 1] == '\\') value = buf[--pos] + value;
      }
      public string GetToken(int offset)
      {
         int x = pos;
         string y = value;
         for (int k = 0; k < Math.Abs(offset); k++)
         {
            if (offset < 0) Retract();
            else NextToken();
         }

         string s = value;

         pos = x;
         value = y;
         return s;
      }

      public void Install(string re)
      {
         buf = re;
         pos = 0;
      }
      public string SubstringTo(string del)
      {

         int to = buf.IndexOf(del, pos);
         string s = buf.Substring(pos - 1, to - pos + 2);
         pos = to + 1;
         return s;
      }
      public bool LastOne()
      {
         return pos == buf.Length;
      }
   }
}
