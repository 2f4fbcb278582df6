/*
 * Holds structural model data as parallel arrays and jagged arrays for plates, plate supports,
 * cantilever plates, plate holes, project settings and project nodes. Plate.GetArr turns each
 * plate's delimited text fields into jagged numeric arrays. It needs PlateNum and the string
 * arrays to be filled first. GetSIMIndex on Plate and on PlateSupport gives every entry of
 * MdlPlateID or MdlSupportID a running 1-based number. ProjectInfo.GetStrength fills the rebar
 * strength fields from their type codes through Materials.SectionConverter, so the type codes must
 * be set before it is called.
 */
using System;

namespace TORLAREL
{
    /// <summary>
    /// Per-plate data is stored column-wise: entry i of each array belongs to the same plate, and
    /// GetArr reads indices 0 to PlateNum-1 from the arrays it uses.
    /// </summary>
    public class Plate
    {   
        /// <summary>
        /// Any array that GetArr reads (NotSupportEdgeNum, NotSupportEdgeId, GridsID, VertexX/Y/Z)
        /// must hold at least PlateNum entries, or the loop throws IndexOutOfRangeException.
        /// </summary>
        public long[] PlateID ; 
        public int[] PlateNo ;
        public long[] StdFlrID ;
        public string[] GridsID ;
        public string[] VertexX ;
        public string[] VertexY ;
        public string[] VertexZ ;
        public int[] RoomIsHole ;
        public int[] Thickness ;
        public int[] ConnectionCode ;
        public double[] DeadLoad ;
        public double[] LiveLoad ;
        public int[] TransWay ;
        public double[] Ang1 ;
        public double[] Ang2 ;
        public int[] NotSupportEdgeNum ;
        public string[] NotSupportEdgeId ;
        public int[] ShapeIndex ;
        public double[] PlateCenterX ;
        public double[] PlateCenterY ;
        public long[] HollowSlabeID ;
        /// <summary>
        /// Sets the row count of the five jagged arrays GetArr allocates and bounds its loop, so it
        /// must be set before GetArr runs.
        /// </summary>
        public int PlateNum ;
        public int[] PlateType ; // 0-非模型板，1-模型板
        // 用来存不支撑id
        public long[][] NotSupportIDArr ;
        // 用来存构件id
        public long[][] GridIDArr ;
        // 用来存顶点x坐标
        public double[][] PlateXArr ;
        /// <summary>
        /// Like PlateXArr, row i holds the parsed coordinates of plate i, or stays null when that
        /// plate's vertex string is empty.
        /// </summary>
        public double[][] PlateYArr ;
        public double[][] PlateZArr ;
        // 以下是模型板的属性
        public long[][] MdlPlateID ;
        public long[][][] MdlGridIDArr ;
        public long[][][] MdlPointIDArr ;
        public int[][][] SIMIndexArr ; // 以编号为index
        public Point[][][] MdlLocArr;
        public int[][] MdlIsRoomHole;
        public int[][] MdlThick;
        public int[][] SIMThickIndex ;
        public int[][] MdlMdlRcc;
        public int[][] MdlRebarX;
        public int[][] MdlRebarY;
        public double[][] MdlRebarAngle;
        /// <summary>
        /// Filled by GetSIMIndex, with the same row shape as MdlPlateID.
        /// </summary>
        public int[][] SIMIndex;
        /// <summary>
        /// Rebuilds the parsed arrays from scratch. Each field is split on '#', ',', '(', ')' and
        /// ':' with empty pieces dropped, and each piece is converted. For example "(12,34)" splits
        /// to "12" and "34" and is stored as {12, 34}.
        /// </summary>
        public void GetArr()
        {
            // New allocation on each call, so earlier parsed rows are discarded rather than
            // merged.
            this.NotSupportIDArr = new long[this.PlateNum][] ;
            this.GridIDArr = new long[this.PlateNum][] ;
            this.PlateXArr = new double[this.PlateNum][] ;
            this.PlateYArr = new double[this.PlateNum][] ;
            this.PlateZArr = new double[this.PlateNum][] ;
            for (int i = 0; i < this.PlateNum; i++)
            {
                // 不支撑边id
                if (this.NotSupportEdgeNum[i] != 0)
                {
                    string strColumnID = this.NotSupportEdgeId[i];
                    string[] idList = strColumnID.Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                    this.NotSupportIDArr[i] = new long[idList.Length] ;
                    for (int j = 0; j < idList.Length; j++)
                    {
                        // Convert.ToInt64 throws FormatException for a non-numeric token and
                        // OverflowException for a value outside the long range.
                        this.NotSupportIDArr[i][j] = Convert.ToInt64(idList[j]);
                    }
                }
                else {this.NotSupportIDArr[i] = null ;}
                 
                // 构件id
                string gridid = this.GridsID[i];
                // An empty string leaves the row null from the allocation above, while a null
                // string throws NullReferenceException on Length.
                if (gridid.Length != 0)
                {
                    string[] gridlist = gridid.Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                    this.GridIDArr[i] = new long[gridlist.Length] ;
                    for (int j = 0; j < gridlist.Length; j++)
                    {
                        this.GridIDArr[i][j] = Convert.ToInt64(gridlist[j]);
                    }
                }
                
                // 顶点x,y,z坐标
                // x
                string strx = this.VertexX[i];
                // The x, y and z strings are parsed independently, so nothing here checks that the
                // three rows have equal lengths.
                if (strx.Length != 0)
                {
                    string[] vx = strx.Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                    this.PlateXArr[i] = new double[vx.Length] ;
                    for (int j = 0; j < vx.Length; j++)
                    {
                        this.PlateXArr[i][j] = Convert.ToDouble(vx[j]);
                    }
                }
               
                string stry = this.VertexY[i];
                if (stry.Length != 0)
                {
                    // y
                    string[] vy = stry.Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                    this.PlateYArr[i] = new double[vy.Length] ;
                    for (int j = 0; j < vy.Length; j++)
                    {
                        this.PlateYArr[i][j] = Convert.ToDouble(vy[j]);
                    }
                }
                
                string strz = this.VertexZ[i];
                if (strz.Length !=0 )
                {
                    // z
                    string[] vz = strz.Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                    this.PlateZArr[i] = new double[vz.Length] ;
                    for (int j = 0; j < vz.Length; j++)
                    {
                        this.PlateZArr[i][j] = Convert.ToDouble(vz[j]);
                    }
                }

            }
        }
        /// <summary>
        /// Numbers model plates row by row with a counter that starts at 1 on every call. Null rows
        /// are skipped, stay null and use no number. For example, MdlPlateID {{a,b}, null, {c}}
        /// gives SIMIndex {{1,2}, null, {3}}.
        /// </summary>
        public void GetSIMIndex()
        {
            int n = 0;
            // MdlPlateID must already be assigned, or reading Length throws
            // NullReferenceException.
            this.SIMIndex = new int[MdlPlateID.Length][];
            for (int i = 0; i < MdlPlateID.Length; i++)
            {
                if (MdlPlateID[i] != null)
                {
                    this.SIMIndex[i] = new int[MdlPlateID[i].Length];
                    for (int j = 0; j < MdlPlateID[i].Length; j++)
                    {
                        n += 1;
                        this.SIMIndex[i][j] = n;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Support data is kept in jagged arrays. GetSIMIndex numbers them the same way as Plate does.
    /// </summary>
    public class PlateSupport
    {
        public long[][] MdlSupportID;
        public long[][] MdlBeamOrWallID;
        public int[][] StartID;
        public Point[][] StartLoc;
        public Point[][] EndLoc;
        public int[][] LeftArea;
        public int[][] RightArea;
        public int[][] SIMIndex;
        /// <summary>
        /// Uses its own local counter starting from 1, so support numbers do not continue on from
        /// plate numbers. With MdlSupportID {{s1}, {s2,s3}}, SIMIndex becomes {{1}, {2,3}}.
        /// </summary>
        public void GetSIMIndex()
        {
            int n = 0 ;
            // MdlSupportID must be assigned before this call, and SIMIndex is replaced rather than
            // extended.
            this.SIMIndex = new int[MdlSupportID.Length][];
            for (int i = 0; i < MdlSupportID.Length; i++)
            {
                if (MdlSupportID[i] != null)
                {   
                    this.SIMIndex[i] = new int[MdlSupportID[i].Length];
                    for (int j = 0; j < MdlSupportID[i].Length; j++)
                    {
                        n += 1;
                        this.SIMIndex[i][j] = n;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Cantilever plate types are stored as parallel arrays with a count field kept alongside them.
    /// </summary>
    public class CantiPlateType
    {
        public long[] CantiPlateTypeID ;
        public int[] CantiPlateTypeNo ;
        public int[] Kind ;
        public int[] CantiLength ;
        public int[] Width ;
        public int[] Thick ;
        public int CantiPlateTypeNum ;
        public void GetDefaultThick()
        {
        }
    }
    /// <summary>
    /// Cantilever plate instances are stored as parallel arrays, each with a CantiPlateTypeID and a
    /// StdFlrID.
    /// </summary>
    public class CantiPlate
    {
        public long[] CantiPlateID ;
        public int[] CantiPlateNo ;
        public long[] StdFlrID ;
        public long[] CantiPlateTypeID ;
        public long[] GridID ;
        public int[] ZOffSet ;
        public int[] XOffset ;
        public int[] Direction ;
        public int CantiPlateNum ;
    }
    /// <summary>
    /// Plate hole types are stored as parallel arrays. Shape parameters stay as raw strings and are
    /// not parsed here.
    /// </summary>
    public class PlateHoleType
    {
        public int[] PlateHoleTypeID;
        public int[] PlateHoleTypeNo;
        public int[] PlateHoleKind;
        public string[] PlateHoleShpaePara;
        public int PlateHoleTypeNum;
    }
    /// <summary>
    /// Plate hole instances are stored as parallel int arrays, each with a PlateID and a
    /// PlateHoleTypeID.
    /// </summary>
    public class PlateHole
    {
        public int[] PlateHoleID;
        public int[] PlateHoleNo;
        public int[] StdFlrID;
        public int[] PlateHoleTypeID;
        public int[] CenterNodeID;
        public int[] PlateID;
        public int[] EccX;
    }
    /// <summary>
    /// Project-wide settings are stored as single values rather than arrays, apart from ID.
    /// </summary>
    public class ProjectInfo
    {
        public int[] ID;
        /// <summary>
        /// Starts as an empty string, so Version is not null even before it is assigned.
        /// </summary>
        public string Version = "";
        public int BasementNum;
        public int FixedFloor;
        public int BeamLongRebarType;
        public int BeamLongRebarStrength;
        public int ColumnLongRebarType;
        public int ColumnLongRebarStrength;
        public int WallRebarType;
        public int WallRebarStrength;
        public int WallHoriRebarType;
        public int WallHoriRebarStrength;
        public int WallVertRebarType;
        public int WallVertRebarStrength;
        public int BounDaryEleStirrupRebarTye;
        public int BounDaryEleStirrupRebarStrength;
        public int BeamStirrupRebarType;
        public int BeamStirrupRebarStrength;
        public int ColumnStirrupRebarType;
        public int ColumnStirrupRebarStrength;
        public int FrameSeismisGrade;
        public int SteelSeismisGrade;
        public int WallSeismisGrade;
        public int ColumnDesignCase;
        public int Seismic_Intensity;
        public int BeamProtectiveLayerThick;
        public int ColumnProtectiveLayerThick;
        public int BeamStirrupSpace;
        public int ColumnStirrupSpace;
        public double WallVertRatio;
        public int WallHoriSpace;
        public int WallVertDifFloor;
        public double WallVertDifRatio;
        public int DeadCaseNum;
        public int LiveCaseNum;
        /// <summary>
        /// Overwrites eight strength fields, each from its matching type code. It does not check
        /// whether a strength was already set, so the values supplied by GetRebarStrength replace
        /// any existing ones.
        /// </summary>
        public void GetStrength()
        {
            this.BeamLongRebarStrength = Materials.SectionConverter.GetRebarStrength(this.BeamLongRebarType);
            this.ColumnLongRebarStrength = Materials.SectionConverter.GetRebarStrength(this.ColumnLongRebarType);
            this.WallRebarStrength = Materials.SectionConverter.GetRebarStrength(this.WallRebarType);
            this.WallHoriRebarStrength = Materials.SectionConverter.GetRebarStrength(this.WallHoriRebarType);
            this.WallVertRebarStrength = Materials.SectionConverter.GetRebarStrength(this.WallVertRebarType);
            // The boundary element stirrup strength is read from the field spelled
            // BounDaryEleStirrupRebarTye, so a rename must update this line as well.
            this.BounDaryEleStirrupRebarStrength = Materials.SectionConverter.GetRebarStrength(this.BounDaryEleStirrupRebarTye);
            this.BeamStirrupRebarStrength = Materials.SectionConverter.GetRebarStrength(this.BeamStirrupRebarType);
            this.ColumnStirrupRebarStrength = Materials.SectionConverter.GetRebarStrength(this.ColumnStirrupRebarType);
        }
    }
    /// <summary>
    /// Project nodes keep their coordinates both as Coord strings and as Location points. Nothing
    /// here converts one form into the other.
    /// </summary>
    public class ProjectNode
    {
        public int[] ProjectNodeID;
        public int[] ProjectNodeTowNo ;
        public int[] FlrNo ;
        public int[] MdlFlrNo ;
        public int[] MdlNo ;
        public string[] Coord ;
        public Point[] Location;
        public int ProjectNodeNum;
    }
}
