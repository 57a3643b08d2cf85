/*
 * Plain data holders: PToken pairs a name with a value, and PItem carries a value and a
 * description with optional Trans and Production links.
 */
namespace BelleLin
{
    class PToken{
        public string Value;
        public string Name;
        public PToken(string name,string Value)
        {
        this.Value = Value;
        Name = name;

        }
    }
    class PItem{
        public string Value;
        public string desc;
        public Trans tr;
        public Production prod;
        public PItem(string Value, string desc)
        {
            this.Value = Value;
            this.desc = desc;
        }
    }
}
