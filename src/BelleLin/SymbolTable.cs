/*
 * Keeps symbol entries in insertion order. Each Add overload builds an Item from a token, a lexeme
 * and an optional value and attribute, appends it and returns it. The indexer reads or replaces
 * entries by position. Nothing checks for duplicates, so adding the same lexeme twice gives two
 * entries.
 */
using System.Collections.Generic;

namespace BelleLin
{
    public class SymbolTable
    {
        private List<Item> Dict = new List<Item>();

        /// <summary>
        /// Returns the stored Item, so the caller can still change its fields after adding it.
        /// </summary>
        public Item Add(string token,string lexeme,object val,string attribute)
        {
            Dict.Add(new Item(token, lexeme, val, attribute));
            return Dict[Dict.Count-1];
        }
        public Item Add(string token, string lexeme, object val )
        {
            Dict.Add(new Item(token, lexeme, val, ""));
            return Dict[Dict.Count - 1];
        }
        public Item Add(string token, string lexeme, string attribute) {
            Dict.Add(new Item(token, lexeme, null, attribute));
            return Dict[Dict.Count - 1];
        }
        /// <summary>
        /// Passes a null value, whereas Item's two-argument constructor sets val to an empty
        /// string.
        /// </summary>
        public Item Add(string token, string lexeme)
        {
            Dict.Add(new Item(token, lexeme, null, ""));
            return Dict[Dict.Count - 1];
        }

        public Item this[int n]
        {
            // A position at or past the end reads as null; a negative position throws, as does any
            // out-of-range position in the setter.
            get { return n < Dict.Count ? Dict[n] : null; }
            set { Dict[n]=value; }
        }

        public void Test()
        {
            SymbolTable st=new SymbolTable();
            st.Add("NUMBER", "25");
            st.Add("NUMBER", "10",10);
            st.Add("NUMBER", "10", 10, "int");
            st.Add("VERM", "are" );
        }

        /// <summary>
        /// Lists entries as (position:(token,lexeme,val,attribute)). The method hides
        /// object.ToString instead of overriding it, so it runs only when called through a
        /// SymbolTable reference.
        /// </summary>
        public string ToString()
        {
            string str="";
            for (int i = 0; i < Dict.Count; i++)
                str += string.Format("({0}:{1})", i, Dict[i].ToString());
            return str;
        }

    }

    public class Item
    {
        public string token;
        public string lexeme;
        public object val;
        public string attribute;

        public Item(string token, string lexeme, object val, string attribute)
        {
            this.token = token;
            this.lexeme = lexeme;
            this.attribute = attribute;
            this.val = val;
        }

        public Item(string token, string lexeme, object val)
        {
            this.token = token;
            this.lexeme = lexeme;
            this.val = val;
            this.attribute = "";
        }
        public Item(string token, string lexeme)
        {
            this.token = token;
            this.lexeme = lexeme;
            this.val = "";
            this.attribute = "";
        }
        /// <summary>
        /// Leaves every field null.
        /// </summary>
        public Item() { }

        /// <summary>
        /// Like SymbolTable.ToString, this hides object.ToString, so only calls through an Item
        /// reference reach it.
        /// </summary>
        public string ToString()
        {
            string ss = "({0},{1},{2},{3})";
            return string.Format(ss, token, lexeme, val, attribute);
        }
    }
}
