/*
 * Pairs two integers, from and to, with no behaviour of their own.
 */
using System.Linq;

namespace AssemblyCSharp
{
    public class SideShowData
    {
        public int from;
        public int to;
    }
}
