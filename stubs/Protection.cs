// Stand-in for the protecting tool's runtime that the program calls at start-up. It decodes
// nothing: the program's hidden strings stay hidden, and a hidden name reads as null.
namespace a
{
    public static class cfq7fEiCuItIku004L
    {
        /// <summary>The runtime's start-up step; there is nothing to start here.</summary>
        public static void wqHe7XgzkwGS9()
        {
        }
    }
}

namespace LQCb6GLI4MXgX6byJ7
{
    public static class OIUCTG8MvmDwSk1Xbn
    {
        /// <summary>Gives no text back for a hidden string.</summary>
        public static string TBZp5QYFC(int id)
        {
            return null;
        }
    }
}
