/*
 * Holds character helpers for the scanner generator. The constructor fills a list and a set with
 * every char code below Configuration.AlphabetNo. The static methods render characters as quoted
 * display text, map the spellings \n, \r and \t to and from their characters, and cut delimited
 * spans out of an input buffer. They share no state; skip advances the caller's index through its
 * ref parameter and reports malformed input on the console through Display.
 */
using System;
using System.Text;
using System.Collections;

namespace BelleLin
{
    internal class Lib
    {
        public Set Alphabets;                                           //char  type
        public Set AlphabetAlls = new Set();                            //all char  type
        public ArrayList Alphabet = new ArrayList();                    //all char type
        //===============Ascii 또는 UNICode 문자 집합의 준비 ===================
        public Lib()
        {
            // With AlphabetNo at 128 this adds codes 0 through 127, in order, to both AlphabetAlls
            // and Alphabet.
            for (int i = 0; i < Configuration.AlphabetNo; i++)
            {
                char ch = (char)i;
                AlphabetAlls.Add(ch);
                Alphabet.Add(ch);
            }
        }
        public static string AsciiToStr(char ch) {
            // Control codes print as hex escapes, so a newline (10) becomes \xA; every other
            // character prints as itself.
            if (ch < 0x20)
                return string.Format("\\x{0:X}", (int)ch);
            else
                return ch + "";
        }

        public static string AsciiToStr(string str) {
            string ss = "";
            for (int i = 0; i < str.Length; i++)
                ss += AsciiToStr(str[i]);
            // The joined text is then shaped into a quoted literal. A lone quote or lone backslash
            // gains an escaping backslash. A two-character backslash pair keeps its backslash only
            // before n, r, t, quote or backslash, so \+ turns into '+'.
            if (ss == "'")
                ss = @"\"+ss;
            if (ss.Length == 1 && ss == @"\")
                ss = @"\\";
            else if (ss.Length == 2 && ss[0] == @"\"[0]) {
                if (ss[1] == 'n' || ss[1] == 'r' || ss[1] == 't' || ss[1] == '\'' || ss[1] == '\\') { }
                else ss = ss[1] + "";

            }
            ss = @"'"+ss+@"'";
            return ss;
        }

        /// <summary>
        /// Only the spellings \n, \r and \t are recognised; any other sc returns false even when it
        /// is the same character, so eq("a", 'a') is false.
        /// </summary>
        public static bool eq(string sc, char ch)
        {
            char ch2;
            if (sc == @"\n") ch2 = '\n';
            else if (sc == @"\r") ch2 = '\r';
            else if (sc == @"\t") ch2 = '\t';
            else return false;
            return ch == ch2;
        }

        public static string toStr( char ch )
        {
            string ss="";
            if (ch == '\n') ss = @"\n";
            else if (ch == '\r') ss = @"\r";
            else if (ch == '\t') ss = @"\t";
            else return "" + ch;
            return ss;
        }

        /// <summary>
        /// Maps the three escape spellings to their characters; sc must hold at least one character
        /// for the final branch.
        /// </summary>
        public static char toChar(string sc)
        {
            char ch;
            if (sc == @"\n") ch = '\n';
            else if (sc == @"\r") ch = '\r';
            else if (sc == @"\t") ch = '\t';
            else if (sc.Length > 1)
            {
                // A longer spelling yields its last character, so \+ gives '+'.
                ch = sc[sc.Length - 1];
            }
            else ch = sc[0];
            return ch;
        }

        /// <summary>
        /// Reads a span that opens with fromCh at buf[ptr] and runs to the first unescaped toCh. It
        /// returns the span without either delimiter but with backslash pairs kept as written, and
        /// leaves ptr just past toCh. For buf [ab\]c]x with ptr 0 and delimiters '[' and ']', the
        /// result is ab\]c and ptr becomes 7. When buf[ptr] is not fromCh, or ptr is at the end, it
        /// returns "" and ptr is unchanged.
        /// </summary>
        public static string skip(string buf, char fromCh, char toCh, ref int ptr)
        {
            int p = ptr;
            string s="";
            
            try
            {
                if (ptr >= buf.Length) return s;
                if (buf[ptr] != fromCh) return s;
                ptr++;
                char ch;
                do
                {
                    s += ch=buf[ptr++];
                    // A backslash takes the next character with it, so an escaped toCh does not end
                    // the span.
                    if (ch == '\\')
                    {
                        s += buf[ptr++];
                    }
                    // Running past the buffer restores ptr and returns empty. A read beyond the
                    // end throws instead and falls to the catch, which does the same.
                    if (ptr > buf.Length)
                    {
                        Display("ERROR in input " + buf.Substring(p));
                        ptr = p;
                        return "";
                    }
                } while (ch != toCh);
                // The loop stops right after reading toCh, so the last character is the closing
                // delimiter and is cut off here.
                if (s.Length > 0 && s[s.Length - 1] == toCh) s = s.Substring(0, s.Length - 1);
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(buf);
                Console.WriteLine(buf.Substring(p, buf.Length - p));
                ptr = p; s = "";
            }
            return s;
        }

        public static void Display(string msg)
        {
            Console.WriteLine("Scanner genrator Error========");
            Console.WriteLine(msg);
            Console.WriteLine("==============================");
        }
    }

    public class Configuration
    {
        /// <summary>
        /// Number of character codes the Lib constructor enumerates, starting at 0.
        /// </summary>
        public static int AlphabetNo = 128;
    }

    public static class Global
    {
        /// <summary>
        /// While false, NFA.Display() returns an empty string without printing.
        /// </summary>
        public static bool IsDebugingMode = false;
    }
}
