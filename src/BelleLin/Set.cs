/*
 * Integer sets and state-transition lists used by the parser-generator code. Set keeps distinct
 * ints in an ArrayList sorted ascending, tracks Min and Max, and offers union, difference and
 * content equality; Sets is a list of Set objects searched with that equality. Trans is a value
 * record of p, edge, q, an action char and a Production, and Transition holds a list of them with
 * duplicate-filtering Add overloads, a sort, and lookups that return the q of entries matching a
 * given p and edge. Several Set operations, such as == and the difference operator's binary
 * search, depend on the ascending order that Set.Add maintains.
 */
using System;
using System.Collections;
using System.Linq;

namespace RenreLix.yacc
{
    class BelleLin
    {
        private void Test()
        {
        }
    }

}
namespace BelleLin
{
    /// <summary>
    /// Ordered list of Set objects; the sets list is public and may be changed directly, and the
    /// methods here cast each element back to Set when reading it.
    /// </summary>
    public class Sets
    {
        public System.Collections.ArrayList sets = new System.Collections.ArrayList();

        // Constructors
        public Sets()
        {
        }

        public void Add(Set A)
        {
            // Appends even when an equal set is already present; Include is how callers find an
            // existing one.
            sets.Add(A);
        }

        public int Include(Set A)
        {
            for (int i = 0; i < sets.Count; i++)
            {
                // Both operands are typed Set, so this resolves to Set's == and matches by
                // content, not reference: two distinct Set objects holding {1,2} match. Returns
                // the first matching index, or -1 when none matches or the list is empty.
                if ((Set)sets[i] == A)
                    return i;
            }
            return -1;
        }

        public string ToText()
        {
            // Concatenates each set's ToString with no separator, e.g. sets {1,2} and {3} give
            // "[(1,2)(3)] ", trailing space included.
            string toText = "[";
            for (int i = 0; i < sets.Count; i++)
                toText += ((Set)sets[i]).ToString();
            toText += "] ";
            return toText;
        }

        public string Display()
        {
            // Each set is followed by ", ", so {1,2} and {3} print and return "(1,2), (3), "; an
            // empty list gives an empty string.
            string str = "";
            for (int i = 0; i < sets.Count; i++)
                str += ((Set)sets[i]).ToString() + ", ";
            Console.WriteLine(str);
            return str;
        }
    }



    /// <summary>
    /// Set of distinct ints stored ascending in values. Min and Max start at the int extremes so
    /// the first Add replaces both; an empty set reports Min = int.MaxValue and Max = int.MinValue.
    /// Checked is not read here; Clone copies it.
    /// </summary>
    public class Set
    {
        public System.Collections.ArrayList values = new System.Collections.ArrayList();

        public int Min = int.MaxValue;
        public int Max = int.MinValue;

        public bool Checked = false;

        // Constructors
        public Set()
        {
        }

        // Constructors
        public Set(int q)
        {
            Add(q);
        }

        public void Add(int q)
        {
            // Ignores a value already present, so adding 3 twice leaves one 3. A new value updates
            // Min/Max and re-sorts the list, keeping the ascending order that ==, the difference
            // operator and the string output rely on.
            if (include(q) < 0)
            {
                values.Add(q);
                if (q < Min)
                    Min = q;
                if (q > Max)
                    Max = q;
                values.Sort();
            }
        }

        public Set Clone()
        {
            // Rebuilds through Add so the copy gets its own list and recomputed Min/Max; Checked
            // is copied separately because Add does not touch it.
            Set clone = new Set();
            for (int i = 0; i < values.Count; i++)
                clone.Add((int)values[i]);
            clone.Checked = Checked;
            return clone;
        }

        /// <summary>
        /// Shifts every value by n in place and recomputes Min and Max, e.g. {1,3}.Compute(10)
        /// gives {11,13} with Min 11, Max 13. Adding the same n to all values keeps their order, so
        /// no re-sort is done; on an empty set Min and Max stay at the int extremes.
        /// </summary>
        public void Compute(int n)
        {
            Min = int.MaxValue;
            Max = int.MinValue;
            for (int i = 0; i < values.Count; i++)
            {
                int p = (int)values[i] + n;
                values[i] = p;
                if (p < Min)
                    Min = p;
                if (p > Max)
                    Max = p;
            }
        }

        /// <summary>
        /// Linear search returning the index of p or -1; HasNum does the same scan but returns only
        /// whether p was found.
        /// </summary>
        public int include(int p)
        {
            for (int i = 0; i < values.Count; i++)
            {
                if (p == (int)values[i])
                    return i;
            }
            return -1;
        }

        public bool HasNum(int p)
        {
            for (int i = 0; i < values.Count; i++)
            {
                if (p == (int)values[i])
                    return true;
            }
            return false;
        }

        public static Set operator +(Set A, Set B)
        {
            // Union built by re-adding both operands' values, so duplicates drop out and the
            // result is sorted: {1,3} + {2,3} gives {1,2,3}. Neither operand is changed.
            Set r = new Set();
            for (int i = 0; i < A.Count; i++)
                r.Add(A[i]);

            for (int i = 0; i < B.Count; i++)
                r.Add(B[i]);

            return r;
        }

        public static Set operator -(Set A, Set B)
        {
            Set r = new Set();

            for (int i = 0; i < A.Count; i++)
            {
                // Keeps each value of A that B lacks, e.g. {1,2,3} - {2} gives {1,3}. The lookup
                // is a binary search on B's list, so B must be in ascending order, as Add leaves
                // it.
                if (B.values.BinarySearch(A[i]) < 0)
                {
                    r.Add(A[i]);
                }
            }
            return r;
        }

        public static bool operator ==(Set A, Set B)
        {
            // set는 숫자들의 모임이므로 숫자의 갯수가 같지 않으면 다를 수밖에 없다.
            if (A.Count != B.Count)
                return false;

            // Compares position by position, which matches equal contents only when both lists are
            // in the same order, as Add keeps them ascending.
            for (int i = 0; i < A.Count; i++)
            {
                if (A[i] != B[i])
                    return false;
            }
            return true;
        }

        public static bool operator !=(Set A, Set B)
        {
            if (A.Count != B.Count)
                return true;

            // Sorts both operands' lists in place before comparing, so calling != reorders A and B
            // while == does not.
            A.values.Sort();
            B.values.Sort();
            for (int i = 0; i < A.Count; i++)
            {
                if (A[i] != B[i])
                    return true;
            }
            return false;
        }

        public override bool Equals(
            object o)
        {
            // The cast means a non-Set argument throws InvalidCastException rather than returning
            // false.
            return this == (Set)o;
        }

        // Instance Methods
        public void Clear()
        {
            values.Clear();
            // Resets Min and Max to the extremes so the next Add sets them again, as in a fresh
            // Set.
            Min = int.MaxValue;
            Max = int.MinValue;
        }

        // Properties
        public int Count
        {
            get { return values.Count; }
        }

        // Indexers
        public int this[int index]
        {
            // Indexer on values
            get
            {
                // Unboxes the stored int; an index outside 0..Count-1 throws
                // ArgumentOutOfRangeException from ArrayList.
                return (int)values[index];
            }

            set
            {
                // Writes without re-sorting or updating Min/Max, so the caller has to keep the
                // ascending order itself.
                values[index] = value;
            }
        }

        public string Display()
        {
            string str = "(";
            for (int i = 0; i < values.Count; i++)
                str += values[i].ToString() + ",";
            str += ")";
            // A comma follows every value and the last one is removed by replacing ",)", so
            // {1,2,3} prints and returns "(1,2,3)" and an empty set gives "()".
            str = str.Replace(",)", ")");
            Console.WriteLine(str);
            return str;
        }

        public override string ToString()
        {
            // Same text as Display, without console output, e.g. "(4,7)".
            return "(" + ToString0() + ")";
        }

        public string ToString0()
        {
            // Joins the values with commas and no brackets: {4,7} gives "4,7" and an empty set
            // gives an empty string.
            string str = "";
            for (int i = 0; i < values.Count; i++)
            {
                if (str != "")
                    str += ",";
                str += values[i];
            }
            return str;
        }

        public void Sort()
        {
            values.Sort();
        }

    }


    /// <summary>
    /// Value type, so a Trans read from the list is a copy; a default Trans has null edge and prod,
    /// '\0' action and p and q of 0.
    /// </summary>
    public struct Trans
    {
        public int p;
        public string edge;
        public int q;

        public char action;   // shidt r reduce
        public Production prod; // reduce action 일 경우에 문법이 필요하다.

        // Constructors
        public Trans(int p, string edge, int q)
        {
            this.p = p;
            this.q = q;
            this.edge = edge;
            // Entries built with three arguments carry no action (the '\0' char) and no
            // production.
            action = '\0';
            prod = null;
        }

        // Constructors
        public Trans(int p, string edge, int q, char action, Production prod)
        {
            this.p = p;
            this.q = q;
            this.edge = edge;
            this.action = action;
            this.prod = prod;
        }

        public string ToString()
        {
            // Formats as "(p,edge,q,action)", e.g. (0,id,5,s) for p 0, edge "id", q 5, action 's'.
            // Declared without override, so it runs only when called through a Trans-typed
            // expression; a Trans boxed as object uses the default ToString.
            string f = "({0},{1},{2},{3})";
            return string.Format(f, p, edge, q, action);
        }
    }

    /// <summary>
    /// List of Trans entries that the Add overloads keep free of duplicates; each constructor
    /// creates transs.
    /// </summary>
    public class Transition
    {
        public System.Collections.ArrayList transs;

        public Transition Clone()
        {
            Transition clone = new Transition();
            foreach (Trans t in transs)
            {
                // Copies only p, edge and q of each entry, so the clone's entries have '\0' action
                // and null prod.
                clone.Add(t.p, t.edge, t.q);
            }
            return clone;
        }
        // Constructors

        public Transition(int p, string edge, int q)
        {
            transs = new System.Collections.ArrayList();
            transs.Add(new Trans(p, edge, q));
        }

        public Transition(int p, string edge, int q, char action)
        {
            transs = new System.Collections.ArrayList();
            transs.Add(new Trans(p, edge, q, action, null));
        }

        public Transition()
        {
            transs = new System.Collections.ArrayList();
        }

        public void Add(int p, string edge, int q)
        {
            // Skips an entry equal in p, edge and q to one already stored, whatever that entry's
            // action.
            foreach (Trans t in transs)
                if (t.p == p && t.edge == edge && t.q == q)
                    return;

            transs.Add(new Trans(p, edge, q));
        }


        public void Add(int p, string edge, char action, int q)
        {
            // This overload also compares action, so the same p, edge and q with a different
            // action is kept as a second entry.
            foreach (Trans t in transs)
                if (t.p == p && t.edge == edge && t.q == q && t.action == action)
                    return;

            transs.Add(new Trans(p, edge, q, action, null));
        }

        public void Add(int p, string edge, char action, int q, Production prod)
        {
            // The duplicate test ignores action and prod: if p, edge and q exist already, the new
            // action and production are dropped and the first entry stays.
            foreach (Trans t in transs)
                if (t.p == p && t.edge == edge && t.q == q)
                    return;

            transs.Add(new Trans(p, edge, q, action, prod));
        }

        /// <summary>
        /// Merges M then N through the three-argument Add, so duplicates across both collapse and,
        /// as with Clone, the result keeps no action or production.
        /// </summary>
        public static Transition operator +(Transition M, Transition N)
        {
            Transition result = new Transition();

            Trans t;
            for (int i = 0; i < M.transs.Count; i++)
            {
                t = (Trans)M.transs[i];
                result.Add(t.p, t.edge, t.q);
            }

            for (int i = 0; i < N.transs.Count; i++)
            {
                t = (Trans)N.transs[i];
                result.Add(t.p, t.edge, t.q);
            }

            return result;
        }

        public void Sort()
        {
            // Selection sort ordering by p, then edge via less, then q. For two entries with p 1
            // and edges "ab" and "a", less returns -1, so "ab" is placed first.
            for (int i = 0; i < transs.Count; i++)
            {
                Trans min = (Trans)transs[i];
                int minP = i;
                for (int j = i + 1; j < transs.Count; j++)
                {
                    Trans Q = (Trans)transs[j];
                    if (Q.p < min.p ||
                       (Q.p == min.p && less(Q.edge, min.edge) < 0) ||
                       (Q.p == min.p && less(Q.edge, min.edge) == 0 && Q.q < min.q)
                       )
                    {
                        min = (Trans)transs[j];
                        minP = j;
                    }
                }
                // Swaps the smallest remaining entry into slot i; when minP equals i both writes
                // store the same entry.
                transs[minP] = (Trans)transs[i];
                transs[i] = min;
            }
        }

        /// <summary>
        /// Compares by the first differing character's code; of two strings where one is a prefix
        /// of the other, the longer is ranked first.
        /// </summary>
        private int less(string a, string b)
        {
            // Example: less("ab","ac") returns 'b' - 'c' = -1, and equal strings reach the final
            // line and return 0.
            for (int i = 0; i < a.Length; i++)
            {
                if (i >= b.Length)
                {
                    return -1;
                }
                if (a[i] != b[i])
                    return a[i] - b[i];
            }
            return b.Length - a.Length;
        }

        // p항에서 lookhead에 의해서 들어갈 수 있는 state들을 찾는다.
        public Set NextSate(int p, string edge)
        {
            // Collects q from every entry whose p and edge match into a Set, so repeated targets
            // collapse and come back ascending; no match gives an empty set.
            Set result = new Set();
            for (int i = 0; i < this.transs.Count; i++)
            {
                Trans t = (Trans)this.transs[i];
                if (p == t.p && edge == t.edge)
                    result.Add(t.q);
            }

            return result;
        }

        // p항에서 lookhead에 의해서 들어갈 수 있는 state들을 찾는다.
        public Trans Next(int p, string lookhead)
        {
            for (int i = 0; i < this.transs.Count; i++)
            {
                Trans t = (Trans)this.transs[i];
                if (p == t.p && lookhead == t.edge)
                    return t;
            }

            // With no match, returns a default Trans with edge null, action '\0' and p and q 0,
            // which callers must tell apart from a real entry, for example by its null edge.
            return new Trans();
        }
    }


}
