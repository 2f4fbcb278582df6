/*
 * Integer section record returned by Materials.SectionConverter.ParseSection for beam, brace and
 * column types; it has no behaviour.
 */
using System;

namespace TORLAREL
{
    public class SectPara
    {
        public int Type;
        public int B;
        public int H;
        public int U;
        public int T;
        public int D;
        public int F;
        public int L;
        public int P;
        public int N;
        public int Q;
        public int U1;
        public int T1;
        public int D1;
        public int F1;
    }
}
