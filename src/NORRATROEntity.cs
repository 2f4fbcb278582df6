/*
 * Holds the data read for a structural model in plain containers: standard floors with their
 * per-floor material and load settings, floors, axes, grids, nodes, wall types, walls, grouped
 * walls and wall hole types. Each class keeps its per-item values in separate arrays plus a count
 * field. The Mdl and SIM members are jagged arrays, where the outer index picks a group and the
 * inner index picks an item in that group. Most classes have a GetSIMIndex that gives items
 * 1-based numbers in sequence and stores them in a SIMIndex array shaped like its source, so it
 * must run after that source or count is filled. Node.GetShowIndex in turn reads the result of
 * Node.GetSIMIndex.
 */
using System.Collections.Generic;
using System.Linq;

namespace TORLAREL
{
    /// <summary>
    /// Groups standard floors: FloorID, FLoorNo and Height are separate arrays, FloorNum is a
    /// separate count, and SingleStdFloor holds one SingleStandFloor per entry. Nothing in this
    /// class ties the array lengths to FloorNum, so callers have to keep them consistent.
    /// </summary>
    public class StandFloor
    {
        public long[] FloorID;
        public int[] FLoorNo;
        public double[] Height;
        public int FloorNum;
        public SingleStandFloor[] SingleStdFloor;

        public StandFloor()
        {
        }
    }
    /// <summary>
    /// Settings of one standard floor, matched by FloorID. Grades, thicknesses and rebar levels are
    /// stored as integers, while the three masonry grades and the two floor loads are doubles.
    /// </summary>
    public class SingleStandFloor
    {
        public long FloorID;//楼层ID
        public int BeamProThick;//梁保护层厚度
        public int FloorConcGrade;//楼层混凝土强度等级
        public int FloorThick;//楼板厚度
        public int FloorProThick;//楼板保护层厚度
        public int ColumnConcGrade;//柱混凝土强度等级
        public int BeamConcGrade;//梁混凝土强度等级
        public int WallConcGrade;//墙混凝土强度等级
        public int BeamLongRebarGrade;//梁纵筋级别
        public int ColumnLongRebarGrade;//柱纵筋级别
        public double MasonryMortarGrade;//砌体砂浆强度等级
        public double MasonryBrickGrade;//砌体砖强度强度等级
        public double MasonryConcGrade;//砌体混凝土强度等级
        public int WallLongRebarGrade;//墙纵筋级别
        public int MortarType;//砂浆类别
        public int ColumnProThick;//柱保护层厚度
        public int BraceConcGrade;//斜撑混凝土强度等级
        public int ColumnStirrupGrade;//柱箍筋级别
        public int BeamStirrupGrade;//梁箍筋级别
        public int BounDaryEleStirrupGrade;//边缘构件箍筋级别
        public int WallHorizRebarGrade;//水平分布筋级别
        public int WallVerticalRebarGrade;//垂直分布筋级别
        public int SteelGrade;//钢构件钢材等级
        public double FloorDeadLoad;//恒载标准值
        public double FloorLiveLoad;//活载标准值

        public SingleStandFloor()
        {
        }
    }

    public class Floor
    {
        public long[] FloorID;//楼层ID
        public int[] FLoorNo;//楼层号
        public long[] StdFloorID;//标准层ID
        public int[] LevelB;//实际标高
        public int[] Height;//层高
        public int FloorNum;//楼层数
        /// <summary>
        /// Filled by GetSIMIndex with 1-based sequence numbers, one per floor.
        /// </summary>
        public int[] SIMIndex;

        /// <summary>
        /// Builds the numbers from FloorNum alone and never reads the other arrays. FloorNum = 3
        /// gives {1, 2, 3}, zero gives an empty array, and a negative count makes the allocation
        /// throw. Each call replaces the previous array.
        /// </summary>
        public void GetSIMIndex()
        {
            SIMIndex = new int[FloorNum];
            int t = 0;
            for (int i = 0; i < FloorNum; i++)
            {
                t++;
                SIMIndex[i] = t;
            }
        }

        public Floor()
        {
        }
    }

    public class Axis
    {
        public long[] AxisID;//轴网线ID
        public int[] AxisNo;//轴网编号
        public long[] StdFlrID;//标准层ID
        public long[] StartPointID;//起始点ID
        public long[] EndPointID;//终止点ID
        public int[] IsArc;//是否为弧线
        public int AxisNum;//轴网数量

        public Axis()
        {
        }
    }

    /// <summary>
    /// The flat arrays describe grid lines with GridNum as their count. The jagged Mdl and SIM
    /// arrays are not filled by this class, except SIMIndex, which GetSIMIndex fills.
    /// </summary>
    public class Grid
    {
        public long[] GridID;//网格线Id
        public int[] GridNo;//网格线编号
        public long[] StdFlrID;//标准层Id
        public long[] StartPointID;//起始点id
        public long[] EndPointID;//终止点Id
        public long[] AxisID;//轴网线Id
        public int[] IsArc;//是否为弧线
        public long[] CenterID;//中心点Id
        public int GridNum;//网格线数量

        //用于数据填充的量
        public long[][] MdlGridID;//网格线Id
        public long[][] MdlAxisID;//轴网线Id
        public long[][] MdlStartPointID;//起始点id
        public long[][] MdlEndPointID;//终止点Id
        public long[][] MdlCenterPointID;//中心点Id
        public int[][] MdlIsArc;//是否为弧线
        public Point[][] MdlStartLoc;//起始点坐标
        public Point[][] MdlEndLoc;//终止点坐标
        public Point[][] MdlCenterLoc;//中心点坐标 
        public double[][] MdlRise;//Gridz轴坐标
        public int[][] SIMStartIndex;//模型网格的起始点的映射索引
        public int[][] SIMEndIndex;//模型网格的终止点的映射索引
        /// <summary>
        /// Has the same shape as MdlGridID and is numbered by GetSIMIndex.
        /// </summary>
        public int[][] SIMIndex;//网格映射索引

        /// <summary>
        /// Numbers every grid in MdlGridID row by row, with one counter that keeps running across
        /// rows, so rows of lengths 2 and 3 give {1, 2} and {3, 4, 5}. There are no null checks
        /// here. MdlGridID and each of its rows must be set before the call, or it throws
        /// NullReferenceException.
        /// </summary>
        public void GetSIMIndex()
        {
            int t = 0;
            SIMIndex = new int[MdlGridID.Length][];
            for (int i = 0; i < MdlGridID.Length; i++)
            {
                SIMIndex[i] = new int[MdlGridID[i].Length];
                for (int j = 0; j < MdlGridID[i].Length; j++)
                {
                    t++;
                    SIMIndex[i][j] = t;
                }
            }
        }

        public Grid()
        {
        }
    }

    public class Node
    {
        public long[] NodeID;//节点ID
        public int[] NodeNo;//节点编号
        public long[] StdFlrID;//标准层ID
        public double[] x;//局部x轴坐标
        public double[] y;//局部y轴坐标
        public double[] z_offset;//局部z轴坐标
        public int NodeNum;//节点数量

        //导出数据赋值时用到的量
        public long[][] MdlNodeID;//节点ID
        public Point[][] MdlNodeLoc;//节点坐标
        /// <summary>
        /// Written by both GetMdlTotalNum and GetShowIndex. Both count only the nodes in non-null
        /// rows of MdlNodeID, so once GetSIMIndex has run on the same data they give the same
        /// value.
        /// </summary>
        public int MdlTotalNum;//为导出填入的模型的量
        public long[][] ProMdlNodeID;//投影节点ID
        public int[][] ProMdlIDIndex;//投影节点在MdlNodeID的索引,以LeftBtm,LeftTop,RightTop,RightBtm的顺序储存
        public int[][] SIMIndex;//映射索引
        public Point[][] ProMdlNodeLoc;//投影节点坐标

        public int[][] IsAdd;
        /// <summary>
        /// Entries of the form {outer index, inner index, SIM number}, built by GetShowIndex in
        /// ascending SIM order.
        /// </summary>
        public List<int[]> ShowIndex;

        /// <summary>
        /// Adds up the lengths of the non-null rows, so rows [a, b], null, [c] give 3. MdlNodeID
        /// itself must not be null.
        /// </summary>
        public void GetMdlTotalNum()
        {
            int temp_Num = 0;
            for(int i = 0; i < MdlNodeID.Length; i++)
            {
                if (MdlNodeID[i] != null)
                {
                    temp_Num += MdlNodeID[i].Length;
                }
            }
            MdlTotalNum = temp_Num;
        }

        /// <summary>
        /// Uses the same running numbering as Grid.GetSIMIndex, but tolerates nulls. If MdlNodeID
        /// is null, it returns and SIMIndex keeps its old value. A null row stays null in SIMIndex
        /// and uses up no numbers, so rows [a, b], null, [c] give {1, 2}, null, {3}.
        /// </summary>
        public void GetSIMIndex()
        {
            if(MdlNodeID!= null)
            {
                int temp_Num = 0;
                SIMIndex = new int[MdlNodeID.Length][];
                for (int i = 0; i < MdlNodeID.Length; i++)
                {
                    if(MdlNodeID[i] != null)
                    {
                        SIMIndex[i] = new int[MdlNodeID[i].Length];
                        for (int j = 0; j < MdlNodeID[i].Length; j++)
                        {
                            temp_Num++;
                            SIMIndex[i][j] = temp_Num;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Must run after GetSIMIndex. It flattens SIMIndex into triples, sets MdlTotalNum to their
        /// count and sorts the triples by SIM number.
        /// </summary>
        public void GetShowIndex()
        {
            ShowIndex = new List<int[]>();
            // If SIMIndex is null, the list stays empty and MdlTotalNum keeps its old value.
            if (SIMIndex == null)
            {
                return;
            }
            for(int i = 0; i < SIMIndex.Length; i++)
            {
                // GetSIMIndex leaves the row of a level without nodes null.
                if (SIMIndex[i] == null)
                {
                    continue;
                }
                for(int j = 0; j < SIMIndex[i].Length; j++)
                {
                    // Keeping the row and column indices next to the number lets a caller go from
                    // a display position back to the entry in MdlNodeID or MdlNodeLoc.
                    int[] temp_Index = new int[3] { i, j, SIMIndex[i][j] };
                    ShowIndex.Add(temp_Index);
                }
            }
            // Counts the same nodes as GetMdlTotalNum, because both skip null rows.
            MdlTotalNum = ShowIndex.Count;
            // ToArray copies the references, so the swaps below change the contents of the same
            // int[] objects the list held. The final ToList then rebuilds the list in array order.
            var temp_Index1 = ShowIndex.ToArray();
            // This is an exchange sort. Each position i is compared with every later one and
            // swapped when its number is larger, so after each outer pass position i holds the
            // smallest remaining number. The cost grows with the square of the node count. Because
            // GetSIMIndex hands out ascending numbers in row order, a swap only happens if
            // SIMIndex was changed after that call.
            for (int i = 0; i < temp_Index1.Length; i++)
            {
                for (int j = i + 1; j < temp_Index1.Length; j++)
                {
                    if (temp_Index1[i][2] > temp_Index1[j][2])
                    {
                        // The swap moves values between the arrays rather than swapping
                        // references, so temp0 keeps a copy of entry i before it is overwritten.
                        int[] temp0 = new int[3] { temp_Index1[i][0], temp_Index1[i][1], temp_Index1[i][2] };
                        temp_Index1[i][0] = temp_Index1[j][0];
                        temp_Index1[i][1] = temp_Index1[j][1];
                        temp_Index1[i][2] = temp_Index1[j][2];
                        temp_Index1[j][0] = temp0[0];
                        temp_Index1[j][1] = temp0[1];
                        temp_Index1[j][2] = temp0[2];
                    }
                }
            }
            ShowIndex = temp_Index1.ToList();
        }

        public Node()
        {
        }
    }

    public class WallType
    {
        public long[] WallTypeID;//墙类型ID
        public int[] WallTypeNo;//墙类型No
        public int[] WallTypeMat;//墙材料
        public int[] WallTypeKind;//墙类类型
        public int[] WallTypeB;//墙宽度
        public int[] WallTypeH;//墙高度
        public int WallTypeNum;//墙类型数量
        public int[] SIMIndex;

        /// <summary>
        /// Numbers wall types 1 to WallTypeNum from the count alone, so WallTypeNum = 2 gives {1,
        /// 2} and zero gives an empty array.
        /// </summary>
        public void GetSIMIndex()
        {
            SIMIndex = new int[WallTypeNum];
            int t = 0;
            for (int i = 0; i < WallTypeNum; i++)
            {
                t++;
                SIMIndex[i] = t;
            }
        }

        public WallType()
        {
        }
    }

    /// <summary>
    /// The flat arrays hold per-element wall data with WallNum as their count. The jagged Mdl and
    /// SIM arrays hold values used when exporting, and this class itself fills only SIMIndex.
    /// </summary>
    public class Wall
    {
        public long[] WallID;//墙图元ID
        public int[] WallNo;//构件编号
        public long[] StdFlrID;//标准层ID
        public long[] WallTypeID;//墙类型ID
        public long[] GridID;//网格线ID
        public int[] WallOffset;//当墙顶有斜梁时，墙偏移量
        public int[] WallStartTopZOff;//起始点加墙顶高度
        public int[] WallEndTopZOff;//终止点加墙顶高度
        public int[] WallBottomZOff;//墙底标高偏移量
        public int[] WallIsSlop;//是否为斜墙
        public double[] WallBottomOffset;//墙底部偏移
        public double[] WallStartExtend;//墙起始端延伸
        public double[] WallEndExtend;//墙终止端延伸
        public int WallNum;//构件数量

        //导出数据赋值时用到的量
        public long[][] MdlWallID;//墙图元ID
        public long[][] MdlWallTypeID;//墙类型ID
        public int[][] SIMTypeIndex;//墙类型索引
        public int[][] MdlWallOffSet;//当墙顶有斜梁时，墙偏移量
        public long[][] MdlGridID;//网格线ID
        public int[][] MdlWallHeight;//墙高度
        public Point[][] MdlWallStartLoc;//构件起始点坐标
        public Point[][] MdlWallEndLoc;//构件终止点坐标
        public long[][] MdlWallStartID;//墙起始点ID
        public long[][] MdlWallEndID;//墙终止点ID
        public int[][] SIMStartIndex;//在stdModKeyPoints里墙起始点的映射索引
        public int[][] SIMEndIndex;//在stdModKeyPoints里墙终止点的映射索引
        public double[][] MdlRise;//标准层抬高
        public int[][] MdlWallHoleNum;//墙开洞个数
        public double[][] StPRelativeDis;//墙图元起始点到综合建模的标准层构件起始点的距离
        public double[][] EndPRalativeDis;//墙图元起始点到综合建模的标准层构件终点的距离
        public double[][] BottomRelativeDis;//墙图元底部到综合建模的标准层构件底部的距离
        public double[][] TopRelativeDis;//墙图元顶部到综合建模的标准层构件顶部的距离
        public int[][] MdlStartTopZOff;//起始点加墙顶高度
        public int[][] MdlEndTopZOff;//终止点加墙顶高度
        public int[][] MdlBottomZoff;//墙底标高偏移量
        public int[][] MdlWallIsSlop;//是否为斜墙
        public double[][] MdlWallBottomOff;//墙底部偏移
        public double[][] MdlWallStartExtend;//墙起始端延伸
        public double[][] MDlWallEndExtend;//墙终止端延伸
        public int[][] MdlWallLength;//墙长度
        public long[][] MdlBottomWallStartID;//增加底标高引起偏移后起始节点
        public long[][] MdlBottomWallEndID;//增加底标高引起偏移后终止节点
        public int[][] SIMBottomStartIndex;//增加底标高引起偏移后起始节点的标号
        public int[][] SIMBottomEndIndex;//增加底标高引起偏移后终止节点的标号
        public Point[][] MdlBottomWallStartLoc;//增加底标高引起偏移后偏移后起始节点的坐标
        public Point[][] MdlBottomWallEndLoc;//增加底标高引起偏移后偏移后终止节点的坐标
        public int[][] MdlWallNo;//构建编号
        public long[][] MdlWallStdFlrID;//单个墙所属的标准层的ID   
        public int[][] SIMIndex;//映射索引

        /// <summary>
        /// Works like Node.GetSIMIndex, but over MdlWallID. A null outer array leaves SIMIndex
        /// untouched, null rows stay null, and the numbers run on without a break across the
        /// non-null rows.
        /// </summary>
        public void GetSIMIndex()
        {
            if(MdlWallID != null)
            {
                int t = 0;
                SIMIndex = new int[MdlWallID.Length][];
                for (int i = 0; i < MdlWallID.Length; i++)
                {
                    if(MdlWallID[i] != null)
                    {
                        SIMIndex[i] = new int[MdlWallID[i].Length];
                        for (int j = 0; j < MdlWallID[i].Length; j++)
                        {
                            t++;
                            SIMIndex[i][j] = t;
                        }
                    }
                }
            }
        }

        public Wall()
        {
        }
    }

    /// <summary>
    /// Each entry describes several wall elements taken as one wall. The three-level arrays add a
    /// third index for the elements or joints inside one group.
    /// </summary>
    public class WholeWall
    {
        public long[][] WholeWallID;//几面墙的整体ID
        public long[][] ProStartID;//几面墙的整体起点ID
        public long[][] MdlStartID;//投影起点ID
        public long[][] ProEndID;//几面墙的整体终点ID
        public long[][] MdlEndID;//投影终点ID
        public int[][][] MdlWallEleIndex;//几面墙中各个图元的索引
        public int[][][] SIMMdlWallEleIndexIndex;//几面墙中各个图元的索引的映射索引
        public int[][][] RelationWithWallEle;//几面墙中各个图元的在x方向的相对位置-1左 0不变 1右
        public long[][][] ProMidNodeID;//几面墙的连接处的中间节点
        public int[][][] MdlMidNodeIndex;//点在几面墙的位置索引
        public Point[][][] MdlMidLoc;//几面墙的连接处的中间节点的坐标
        public Point[][] MdlStartLoc;//起始点坐标
        public Point[][] MdlEndLoc;//终止点坐标
        public int[][] MdlWallLength;//墙长度
        public int[][] MdlMaterialType;//墙材料类型一0：混凝土，1：砌体
        public int[][] MdlMdlRcc;//墙体混凝土强度等级
        public int[][] MdlSeismisGrade;//墙体抗震等级
        public int[][] MdlProtectiveThick;//墙体保护层厚度
        public int[][] MdlBoundaryEleRebarGrade;//边缘构件箍筋级别
        public int[][] MdlBoundaryEleRebarStrength;//边缘构件箍筋强度
        public int[][] MdlHoriRebarGrade;//水平筋级别
        public int[][] MdlHoriRebarStrength;//水平筋强度
        public int[][] MdlVertRebarGrade;//垂直筋级别
        public int[][] MdlVertRebarStrength;//垂直筋强度
        public double[][] MdlVertRebarRatio;//垂直筋配筋率
        public double[][] MdlHoriRebarRatio;//水平筋配筋率
        public int[][] MdlStartAs;//端柱纵筋
        public int[][] MdlEndAs;//端柱纵筋
        public int[][] MdlAsvHori;//水平分布筋强度
        public int[][] MdlAsvVert;//垂直分布筋强度
        public double[][] MdlAsvVertRatio;//垂直分布筋配筋率
        public double[][] MdlUc;//剪应力
        public double[][] MdlUcmax;//最大剪应力
        public int[][] Mdlaa;//相邻构件间缝宽的一半
        public int[][] SIMStartIndex;//映射的标准层构件表示的几面墙的索引
        public int[][] SIMEndIndex;//映射的标准层构件表示的几面墙的索引
        public int[][] SIMIndex;//映射索引

        /// <summary>
        /// Numbers each whole wall in WholeWallID with its own running counter and treats nulls as
        /// Node.GetSIMIndex does. These numbers do not depend on the ones given to individual walls
        /// in Wall.SIMIndex.
        /// </summary>
        public void GetSIMIndex()
        {
            if(WholeWallID != null)
            {
                int t = 0;
                SIMIndex = new int[WholeWallID.Length][];
                for (int i = 0; i < WholeWallID.Length; i++)
                {
                    if(WholeWallID[i] != null)
                    {
                        SIMIndex[i] = new int[WholeWallID[i].Length];
                        for (int j = 0; j < WholeWallID[i].Length; j++)
                        {
                            t++;
                            SIMIndex[i][j] = t;
                        }
                    }
                }
            }
        }

        public WholeWall()
        {
        }
    }

    public class WallHoleType
    {
        public long[] WallHoleTypeID;//模型里洞口的ID
        public int[] WallHoleTypeNo;//模型里洞口的编号
        public int[] WallHoleTypeB;//洞口类型宽度
        public int[] WallHoleTypeH;//洞口类型高度
        public int WallHoleTypeNum;//洞口类型的数量
        public int[] SIMIndex;

        /// <summary>
        /// Works like WallType.GetSIMIndex and depends only on WallHoleTypeNum, so a count of 0
        /// gives an empty array.
        /// </summary>
        public void GetSIMIndex()
        {
            SIMIndex = new int[WallHoleTypeNum];
            int t = 0;
            for (int i = 0; i < WallHoleTypeNum; i++)
            {
                t++;
                SIMIndex[i] = t;
            }
        }

        public WallHoleType()
        {
        }
    }
}
