/*
 * Plain data holder of eight public integer fields, with no behaviour.
 */
namespace TORLAREL
{
    public class CapType
    {
        public int CapID;
        public int CapKind;
        public int W;
        public int L;
        public int H;
        public int SW;
        public int SL;
        public int SH;
    }
}
