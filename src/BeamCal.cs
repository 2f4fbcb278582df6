/*
 * Holds the inputs and results for one beam's calculation: geometry, section size, hinge flags,
 * grade and strengths, plus fixed-size result arrays. The constructor allocates every result
 * array, so callers can fill entries by index straight away.
 */
using System;

namespace TORLAREL
{
    public class BeamCal
    {
        public int FloorNum;
        public int BeamId;// 梁id号
        public int StId;
        public int EndId;
        public int Type;// 梁类型 1、普通梁 3、连梁 6、砖混 7、转换梁 且是钢筋混凝土
        public int Rise; // 梁上拱值
        public int Beam_H;// 梁截面高度
        public int Beam_B;// 梁截面宽度
        public Point StP;// 梁起点
        public Point EndP;// 梁终点
        /// <summary>
        /// Not derived here from StP and EndP; it keeps whatever the caller assigns.
        /// </summary>
        public Point BeamVector;// 梁向量
        public int IsStartHinge; // 判断梁起始端（相贯端）是否铰接
        public int IsEndHinge; // 判断梁终止端（相贯端）是否铰接
        public int SeisGrade; // 梁的抗震等级
        public int IsWallBeam; // 连梁是否为斜梁
        public int Rcc; // 梁的保护层厚度
        public int fy;// 梁的纵筋抗拉强度从设计规范里面取
        public int fyv;// 梁的箍筋抗拉强度从设计规范里面取
        public int MdlMaterailType;// 梁的本身材料类型
        public double MdlRise;// 梁的起拱高度
        public double BeamLength;// 梁的长度

        public int BeamSectType;//梁截面类型，矩形/圆形

        // 计算结果
        public double[] MdlBeamFrcAst;// 梁端截面顶部钢筋面积
        public double[] MdlBeamAsTop;// 梁端截面顶部钢筋面积包络值
        public double[] MdlBeamFrcAsb;// 梁端截面底部钢筋面积
        public double[] MdlBeamAsBtm;// 梁端截面底部钢筋面积包络值
        public double[] MdlBeamFrcAsv;// 梁端截面抗剪箍筋面积
        public double[] MdlBeamAsv;// 梁端截面抗剪箍筋面积包络值
        public double[] MdlBeamAst1;// 梁端截面腰筋面积
        public double[] MdlBeamAstt; // 梁端截面抗拉腰筋面积
        public double[] MdlBeamAsttc; // 梁端截面抗压腰筋面积
        public double[] MdlBeamBottomRatio;//梁端下部钢筋配箍率，梁端下部抗剪箍筋面积除以全截面面积
        public double[] MdlBeamDLMoment;// 梁的恒载弯矩
        public double[] MdlBeamDLVForce;// 梁的恒载剪力
        public double[] MdlBeamLLMoment;// 梁的活载弯矩
        public double[] MdlBeamLLVForce;// 梁的活载剪力
        public double max_Asm;// 和SATWE内部值进行对比

        /// <summary>
        /// Each of the 14 result arrays gets 9 zero-filled slots, so valid indices are 0 to 8 and
        /// any larger one throws IndexOutOfRangeException. max_Asm is not set here and starts at 0.
        /// </summary>
        public BeamCal()
        {
            MdlBeamFrcAst = new double[9];
            MdlBeamAsTop = new double[9];
            MdlBeamFrcAsb = new double[9];
            MdlBeamAsBtm = new double[9];
            MdlBeamFrcAsv = new double[9];
            MdlBeamAsv = new double[9];

            MdlBeamAst1 = new double[9];
            MdlBeamAstt = new double[9];
            MdlBeamAsttc = new double[9];
            
            MdlBeamBottomRatio = new double[9];
            MdlBeamDLMoment = new double[9];
            MdlBeamDLVForce = new double[9];
            MdlBeamLLMoment = new double[9];
            MdlBeamLLVForce = new double[9];
         }
    }
}
