/*
 * Token bundles one token's pattern text, attribute, action text, name and its accept and
 * lookahead state sets, with constructors that set only the pattern or the pattern and attribute.
 */
using System;
using System.Windows.Forms;

namespace BelleLin
{
	public class Token
	{
		public TokenAttribute Attribute;
		public int ID = -1;
		public string Action = "";
		public Set AcceptStates = new Set();
		public Set Lookaheads = new Set();
		public string Value = "";
		public string sAttribute = "";
		public string name = "";


		public Token()
		{
		}

		public Token(string exp)
		{
			Value = exp;
		}

		public Token(string RegExp, TokenAttribute attrib)
		{
			Attribute = attrib;
			Value = RegExp;
		}



		/// <summary>
		/// Builds a new Token field by field; the two state sets go through Set.Clone instead of
		/// being assigned directly.
		/// </summary>
		public Token Clone()
		{
			Token tok = new Token();
			tok.Attribute = this.Attribute;
			tok.ID = this.ID;
			tok.Action = this.Action;
			tok.AcceptStates = this.AcceptStates.Clone();
			tok.Lookaheads = this.Lookaheads.Clone();
			tok.Value = this.Value;
			tok.sAttribute = this.sAttribute;
			tok.name = this.name;
			return tok;
		}


	}

}
