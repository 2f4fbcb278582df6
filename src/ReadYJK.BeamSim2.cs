using System.Data.SQLite;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;


namespace TORLAREL
{
    public partial class ReadYJK
    {
        /// <summary>
        /// NoInlining keeps this method from being inlined by the JIT.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteBeamSIM2()
        {

        }
    }
}
