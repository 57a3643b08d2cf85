using System;


namespace BelleLin
{
    /// <summary>
    /// Mô tả một node của Tree
    /// </summary>
   class CNode
   {
      /// <summary>
      /// Shared counter, so node numbers are unique across all trees in the process.
      /// </summary>
      static int no0=0;
       /// <summary>
       /// Số hiện tại của node 
       /// </summary>
      public int no;
      /// <summary>
      /// Giá trị đằng sau node 
      /// </summary>
      public string val;

      /// <summary>
      /// Trở đến nhánh trái 
      /// </summary>
      public CNode LL;
       /// <summary>
       /// Trỏ đến nhánh phải 
       /// </summary>
      public CNode RL;
      /// <summary>
      /// Trở đến nhánh cha 
      /// </summary>
      public CNode PL;
      /// <summary>
      /// Trỏ đến nhánh giữa 
      /// </summary>
      public CNode CL;

      /// <summary>
      /// Giá trị đằng sau node tree này 
      /// </summary>
      public object ObjVal;

      /// <summary>
      /// Khởi tạo node mới 
      /// </summary>
      /// <param name="pl">Nhánh cha</param>
      /// <param name="ll">Nhánh trái</param>
      /// <param name="val">Giá trị đằng sau node này</param>
      /// <param name="rl">Nhánh phải</param>
      public CNode(CNode pl, CNode ll, object val, CNode rl)
      {
         no = no0++;
         this.val = val.ToString();
         PL = pl;
         LL = ll;
         RL = rl;
      }
      /// <summary>
      /// Display a Tree
      /// </summary>
      public void Display()
      {
         // Prints only in debug mode; GenerateLA turns debug mode off.
         if (!Global.IsDebugingMode) return;
         Console.WriteLine("\nTREE skeleton____________________________");
         Print0(this, 0);
         Console.WriteLine("\nTREE with NFA____________________________");
         Print(this, 0);
      }
      private void Print0(CNode root, int depth)
      {
         if (root == null)
            return;
         Print0(root.RL, depth + 1);
         for (int i = 0; i < depth; i++)
            Console.Write("--");
         Console.WriteLine(root.val);
         Print0(root.CL, depth + 1);
         Print0(root.LL, depth + 1);
      }
      private void Print(CNode root, int depth)
      {
         if (root == null)
            return;
         Print(root.RL, depth + 1);
         for (int i = 0; i < depth; i++)
            Console.Write("--");
         Console.WriteLine(root.val);
         if (root.ObjVal != null) ((NFA)root.ObjVal).Display();
         Print(root.CL, depth + 1);
         Print(root.LL, depth + 1);
      }
   }
}
