/*
 * Parallel arrays, one slot per segment index. Start and end coordinates are split into separate
 * X, Y and Z arrays, and SubBeamNum holds the count.
 */
namespace TORLAREL
{
    /// <summary>
    /// 分段梁
    /// </summary>
    public class SubBeam
    {
        public long[] SubBeamID;
        public int[] SubBeamNo;
        public long[] StdFlrID;
        public long[] BeamTypeID;
        public double[] StartPX;
        public double[] StartPY;
        public double[] StartPZ;
        public double[] EndPX;
        public double[] EndPY;
        public double[] EndPZ;
        public long[] StartGridID;
        public long[] EndGridID;
        public int SubBeamNum;
    }
}
