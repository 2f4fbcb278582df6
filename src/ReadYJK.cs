/*
 * Holds the data read from a YJK model and runs the reads that fill it through a SQLite helper
 * kept in a static field, so every ReadYJK instance shares one connection. The two-argument
 * constructor creates the empty data containers, deletes matching files in a folder under
 * ModelPath, and copies two source files to names with a time-based suffix. Each public read
 * method runs ReadFileCommonPart, closes the connection, runs its own loader, and closes it again.
 * The floor and plate readers also write text output to a file and report success with a bool.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Windows.Forms;
using DataAccess;

namespace TORLAREL
{
    public partial class ReadYJK
    {
        /// <summary>
        /// Both constructors set this to 1; it is public, so callers can change it before a read
        /// starts.
        /// </summary>
        public int BIMI_Version;
        public string ModelPath;
        public string SavePath;
        #region 接口文件数据存储

        //标准层信息
        public StandFloor YJKStdFloor;

        //模型层信息
        public Floor YJKMdlFloor;

        //轴网信息
        public Axis YJKAxis;

        //网格信息
        public Grid YJKGrid;

        //节点信息
        public Node YJKNode;

        //墙类型信息
        public WallType YJKWallType;

        //墙信息
        public Wall YJKWall;
        public WholeWall YJKWholeWall;

        //墙洞类型信息
        public WallHoleType YJKWallHoleType;

        //墙洞信息
        public WallHole YJKWallHole;

        //梁类型信息
        public BeamType YJKBeamType;

        //梁信息
        public Beam YJKBeam;
        public SubBeam YJKSubBeam;

        //预留计算梁信息
        public List<BeamCal>[] BeamCalArr;

        //板类型信息
        public PlateType YJKPlateType;

        //楼板信息
        public Plate YJKPlate;

        //板开洞信息
        public PlateSupport YJKPlateSupport;

        //悬挑板类型信息
        public CantiPlateType YJKCantiPlateType;

        //悬挑板信息
        public CantiPlate YJKCantiPlate;

        //柱类型信息
        public ColumnType YJKColumnType;

        //柱信息
        public Column YJKColumn;
        /// <summary>
        /// Both constructors start this list empty, unlike the other containers, which are single
        /// objects.
        /// </summary>
        public List<CapType> capTypeList;

        //支撑类型信息
        public BraceType YJKBraceType;

        //支撑信息
        public Brace YJKBrace;

        //工程信息
        public ProjectInfo YJKProInfo;

        //荷载节点层信息
        public ProjectNode YJKPNode;

        #endregion 接口文件数据存储

        //文件名
        public string old_FileName1;
        /// <summary>
        /// These three names are assigned only in the two-argument constructor and in CopyFile; the
        /// one-argument constructor leaves them null.
        /// </summary>
        public string old_FileName2;
        public string new_FileName1;
        public string new_FileName2;
        /// <summary>
        /// All the query strings below are static, so a value set through one instance is seen by
        /// every instance.
        /// </summary>
        private static string StdFlrInfoSql;
        private static string LookupText02;
        private static string FlrInfoSql;
        private static string AxisSql;
        private static string GridSql;
        private static string JointSql;
        private static string WallSectSql;
        private static string WallSegSql;
        private static string WallHoleDefSql;
        private static string WallHoleSql;
        private static string BeamSectSql;
        private static string BeamSegSql;
        private static string SubBeamSql;
        private static string SlabSql;
        private static string CantiSlabDefSql;
        private static string CantiPlateSql;
        private static string ColumnTypeSql;
        private static string ColumnSegSql;
        private static string ColCapSql;
        private static string BraceTypeSql;
        private static string BraceSegSql;
        private static string ProjectInfoSql;
        private static string BeamDataQuery;
        private static string BeamPropertyQuery;
        private static string BeamForceQuery;
        private static string BeamRebarQuery;
        private static string ColumnMappingQuery;
        private static string ColumnMaterialQuery;
        private static string ColumnDesignQuery;
        private static string LookupText30;
        private static string WallDataQuery;
        private static string WallResultQuery;
        private static string NodeQuery;
        private static string CaseCountQuery;
        /// <summary>
        /// Static like the query strings, so when one instance calls CloseDBconnecting the
        /// connection is closed for every instance.
        /// </summary>
        private static SqliteHelper sqlHelper;                        //数据库连接

        string ProjectTitle;
        string databasePath;

        /// <summary>
        /// Both constructors set these to 20.
        /// </summary>
        int DefaultBeamProThick;
        int DefaultColumnProThick;

        /// <summary>
        /// Only ReadYJKColumnInfo sets this, to -1 on failure; until then it keeps the int default
        /// of 0.
        /// </summary>
        public int Status;

        /// <summary>
        /// Fills the fields in a fixed order: empty containers first, then the paths, then the file
        /// cleanup, then the copies.
        /// </summary>
        public ReadYJK(string modelPath, string savePath)
        {
            // 默认值为1，适配YJK最原始的针对单塔无地下室项目的24编号；第一塔计算书的数据20编号为BIMI_Version=2，适配分塔0+1模型24号+第一塔模型20号
            BIMI_Version = 1;
            // 标准层信息
            YJKStdFloor = new StandFloor();
            // 模型层信息
            YJKMdlFloor = new Floor();
            // 轴网信息
            YJKAxis = new Axis();
            // 网格信息
            YJKGrid = new Grid();
            // 节点信息
            YJKNode = new Node();
            // 墙类型信息
            YJKWallType = new WallType();
            // 墙信息
            YJKWall = new Wall();
            YJKWholeWall = new WholeWall();
            // 墙洞类型信息
            YJKWallHoleType = new WallHoleType();
            // 墙洞信息
            YJKWallHole = new WallHole();
            // 梁类型信息
            YJKBeamType = new BeamType();
            // 梁信息
            YJKBeam = new Beam();
            YJKSubBeam = new SubBeam();
            //板类型信息
            YJKPlateType = new PlateType();
            //楼板信息
            YJKPlate = new Plate();
            //板开洞信息
            YJKPlateSupport = new PlateSupport();
            //悬挑板类型信息
            YJKCantiPlateType = new CantiPlateType();
            //悬挑板信息
            YJKCantiPlate = new CantiPlate();
            //柱类型信息
            YJKColumnType = new ColumnType();
            //柱信息
            YJKColumn = new Column();
            capTypeList = new List<CapType>();
            //支撑类型信息
            YJKBraceType = new BraceType();
            //支撑信息
            YJKBrace = new Brace();
            //工程信息
            YJKProInfo = new ProjectInfo();
            //荷载节点
            YJKPNode = new ProjectNode();

            // ReadPretblStdFlrInfo puts these protective layer thicknesses in place of a stored
            // value of 999 or more.
            DefaultBeamProThick = 20;
            DefaultColumnProThick = 20;

            ModelPath = modelPath;
            SavePath = savePath;
            // 临时文件名
            old_FileName1 = ModelPath + TextResources.StringTable.DecodeLookup(78);
            old_FileName2 = ModelPath + TextResources.StringTable.DecodeLookup(116);

            //先删除临时文件
            string deletepath = ModelPath + TextResources.StringTable.DecodeLookup(152);
            // Deletion runs before CopyFile, so the copies made a moment later are not removed by
            // this same constructor. If the folder does not exist, GetFileSystemInfos throws and
            // the constructor stops before anything is copied.
            DeleteFile(deletepath);

            //复制数据库
            CopyFile();

        }
        /// <summary>
        /// Builds each target name from a prefix, a number and an extension. The number is
        /// DateTime.Now.Ticks modulo 100000, a whole number from 0 to 99999; for example, Ticks of
        /// 638000000012345 gives 12345. Each name reads the clock separately, so the two numbers
        /// can differ.
        /// </summary>
        public void CopyFile()
        {
            //保存成时间文件
            new_FileName1 = ModelPath + TextResources.StringTable.DecodeLookup(164) + (DateTime.Now.Ticks % 100000d).ToString() + TextResources.StringTable.DecodeLookup(202);
            new_FileName2 = ModelPath + TextResources.StringTable.DecodeLookup(214) + (DateTime.Now.Ticks % 100000d).ToString() + TextResources.StringTable.DecodeLookup(202);

            // Copy errors are caught and ignored, so new_FileName1 and new_FileName2 are set
            // whether or not a copy took place. Passing true overwrites an existing file that has
            // the same generated name.
            try
            {
                //复制SQL文件为临时文件
                System.IO.File.Copy(old_FileName1, new_FileName1, true);
            }
            catch
            {
            }
            try
            {
                System.IO.File.Copy(old_FileName2, new_FileName2, true);
            }
            catch
            {
            }
        }
        /// <summary>
        /// The parameter holds a folder path, not a file. Only entries at the top level are
        /// checked; subfolders are skipped, not searched.
        /// </summary>
        public void DeleteFile(string savePath)
        {

            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(savePath);//文件夹位置
            System.IO.FileSystemInfo[] filesAndDirs = di.GetFileSystemInfos();//获取文件夹下的所有子文件信息
            foreach (System.IO.FileSystemInfo everyFileOrDir in filesAndDirs)//对所有子文件进行循环
            {
                if (!(everyFileOrDir is System.IO.DirectoryInfo))//是不是文件夹
                {
                    // The test is a substring match on the full path, so text in the folder part
                    // of the path also counts as a match.
                    if (everyFileOrDir.FullName.Contains(TextResources.StringTable.DecodeLookup(250)))
                    {
                        // Each delete is tried on its own, so a file that cannot be removed does
                        // not stop the loop.
                        try
                        {
                            System.IO.File.Delete(everyFileOrDir.FullName);
                        }
                        catch
                        {
                        }
                    }
                }

            }
        }
        //加到头上的
        public ReadYJK(string modelPath)
        {
            // 默认值为1，适配YJK最原始的针对单塔无地下室项目的24编号；第一塔计算书的数据20编号为BIMI_Version=2，适配分塔0+1模型24号+第一塔模型20号
            BIMI_Version = 1;

            // 标准层信息
            YJKStdFloor = new StandFloor();
            // 模型层信息
            YJKMdlFloor = new Floor();
            // 轴网信息
            YJKAxis = new Axis();
            // 网格信息
            YJKGrid = new Grid();
            // 节点信息
            YJKNode = new Node();
            // 墙类型信息
            YJKWallType = new WallType();
            // 墙信息
            YJKWall = new Wall();
            YJKWholeWall = new WholeWall();
            // 墙洞类型信息
            YJKWallHoleType = new WallHoleType();
            // 墙洞信息
            YJKWallHole = new WallHole();
            // 梁类型信息
            YJKBeamType = new BeamType();
            // 梁信息
            YJKBeam = new Beam();
            YJKSubBeam = new SubBeam();
            //板类型信息
            YJKPlateType = new PlateType();
            //楼板信息
            YJKPlate = new Plate();
            //板开洞信息
            YJKPlateSupport = new PlateSupport();
            //悬挑板类型信息
            YJKCantiPlateType = new CantiPlateType();
            //悬挑板信息
            YJKCantiPlate = new CantiPlate();
            //柱类型信息
            YJKColumnType = new ColumnType();
            //柱信息
            YJKColumn = new Column();
            capTypeList = new List<CapType>();
            //支撑类型信息
            YJKBraceType = new BraceType();
            //支撑信息
            YJKBrace = new Brace();
            //工程信息
            YJKProInfo = new ProjectInfo();
            //荷载节点
            YJKPNode = new ProjectNode();

            DefaultBeamProThick = 20;
            DefaultColumnProThick = 20;

            // This constructor sets only ModelPath: SavePath stays null and nothing is deleted or
            // copied.
            ModelPath = modelPath;
        }

        //============================================================
        //读取所有文件
        public void ReadYJKFile()
        {
            // The connection is closed after each step, so every loader has to open the connection
            // itself.
            ReadFileCommonPart();
            CloseDBconnecting();
            LoadAllModelData();
            CloseDBconnecting();
        }

        //============================================================
        //读取文件信息-柱
        public void ReadYJKColumnInfo()
        {
            // A failure in this read closes the connection and sets Status to -1, so callers can
            // tell a partial read from a complete one.
            try
            {
                ReadFileCommonPart();
                CloseDBconnecting();
                //读取结构柱信息
                RunBaseImport();
                CloseDBconnecting();
            }
            catch
            {
                Status = -1;
                CloseDBconnecting();
            }
        }

        //============================================================
        //读取文件信息-墙 
        public void ReadYJKWallInfo()
        {
            // There is no try/catch here, so an exception from either step reaches the caller and
            // the closing call after it is skipped.
            ReadFileCommonPart();
            CloseDBconnecting();
            //读取墙
            RunFullImport();
            CloseDBconnecting();
        }

        //============================================================
        //读取文件信息-梁
        public void ReadYJKBeamInfo()
        {
            // Follows the same two-step sequence as ReadYJKWallInfo and has no error handling
            // either.
            ReadFileCommonPart();
            CloseDBconnecting();
            //读取梁
            RunWallImport();
            CloseDBconnecting();
        }

        //============================================================
        //提取楼层数据写入HTK文件  （楼层轴线文件）
        public bool ReadFloorInfo()
        {
            // Calls only ReadYJKFloor and does not call ReadFileCommonPart first. Any exception,
            // including one from opening the output file, is caught below and turned into false.
            try
            {
                //读取层属性信息
                ReadYJKFloor();
                CloseDBconnecting();

                // FileMode.Create truncates or creates SavePath before FloorNum is checked, so
                // when FloorNum is 0 or less the method returns false and leaves an empty file.
                System.IO.FileStream file = System.IO.File.Open(SavePath, System.IO.FileMode.Create);	//写入文件
                System.IO.StreamWriter fstream = new System.IO.StreamWriter(file, System.Text.Encoding.Default);
                //测试，防止C盘满了
                if (YJKMdlFloor.FloorNum <= 0)
                {
                    fstream.Close();
                    file.Close();
                    return false;
                }

                //准备数据
                string SData = YJKMdlFloor.FloorNum.ToString() + TextResources.StringTable.DecodeLookup(262);
                for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
                {
                    SData = SData + (YJKMdlFloor.Height[i] + YJKMdlFloor.LevelB[i]).ToString() + TextResources.StringTable.DecodeLookup(262);
                }
                fstream.WriteLine(SData);
                fstream.Close();
                file.Close();
                return true;
            }
            catch
            {
                CloseDBconnecting();
                return false;
            }
        }
        //============================================================
        //读取yjk钢架计算数据，钢架区域板
        public bool ReadYJKPlateCalAndWrite(string saveFile, int level)
        {
            // The report is written only when _ReadYJKPlateCal returns true. On false, the method
            // returns false without calling CloseDBconnecting a second time.
            try
            {
                ReadFileCommonPart();
                CloseDBconnecting();

                if (_ReadYJKPlateCal(level) == true)
                {
                    CloseDBconnecting();
                    WriteFloorPlateReport(saveFile, level);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                CloseDBconnecting();
                return false;
            }
        }
        //============================================================
        // 直接读取YJK模型板钢筋标记
        public bool GetPlateRebarClass(string saveFile, int level)
        {
            try
            {
                ReadFileCommonPart();
                CloseDBconnecting(); 

                // The connection was closed just above, so it is opened again before
                // GetPlateRebarMark runs.
                OpenDatabase();
                //读取某一层的板信息
                string[] FileResult = GetPlateRebarMark(level);
                CloseDBconnecting();

                System.IO.FileStream file = System.IO.File.Open(saveFile, System.IO.FileMode.Create);	//写入文件
                System.IO.StreamWriter fstream = new System.IO.StreamWriter(file, System.Text.Encoding.Default);
                // Writes the first two array elements, each followed by the same separator. A
                // result with fewer than two elements throws, and the catch turns that into false.
                fstream.Write(FileResult[0]);
                fstream.Write(TextResources.StringTable.DecodeLookup(268));
                fstream.Write(FileResult[1]);
                fstream.Write(TextResources.StringTable.DecodeLookup(268));
                fstream.Close();
                file.Close();
                return true;
            }
            catch
            {
                CloseDBconnecting();
                return false;
            }
        }
        //============================================================
        //提取模型并集sim文件
        public void WriteSIM()
        {
            // Passes straight through to SaveModelFile and does no connection handling of its own.
            SaveModelFile();
        }
        //============================================================
        //关闭数据库连接
        public void CloseDBconnecting()
        {
            // Calls Close on the shared static helper, so it throws NullReferenceException if
            // sqlHelper was never assigned.
            sqlHelper.Close();
        }
    }
}
