/*
 * Adds a parameterless public method, WriteBeamSIM2, to the partial ReadYJK class; its body is
 * empty.
 */
using System.Data.SQLite;
using System.Windows;
using System.Windows.Forms;


namespace TORLAREL
{
    public partial class ReadYJK
    {
        /// <summary>
        /// Calls return at once without reading or changing anything.
        /// </summary>
        public void WriteBeamSIM2()
        {

        }
    }
}
