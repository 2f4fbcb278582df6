/*
 * Reads a structural model and its analysis results from a SQLite result file into shared
 * per-floor arrays on YJKNode, YJKBeam and YJKProInfo. The import methods at the top fix the call
 * order. OpenResultDatabase creates the shared sqlHelper, ReadCaseNumbers picks the dead and live
 * case numbers, GetModelBeamPoint groups node coordinates by floor, and LoadBeams matches database
 * members to model beams by length and end positions. LoadBeamForces and LoadBeamRebar then decode
 * a floor from each element ID and use the ProMdlBeamID and ProMdlBeamIndex maps built by
 * LoadBeams to store force and reinforcement values against model beam indices. Later steps read
 * arrays that earlier steps fill, so reordering the calls leaves them reading null or old arrays.
 */
using System;
using System.Data.SQLite;
using DataAccess;

namespace TORLAREL
{
    public partial class ReadYJK
    {
        // YJK接口读取数据函数
        private void LoadAllModelData()
        {
            //连接数据库
            OpenResultDatabase();

            // 模块间相互调用传入参数
            //a.  ReadCaseNumbers() 获取工程信息函数
            ReadCaseNumbers();
            // b.  GetModelBeamPoint()获取梁杆件节点信息
            GetModelBeamPoint();
            //c.  LoadBeams()获取梁杆件基本信息
            YJKBeam.GetMdlBeamLength();
            // LoadBeams compares database members with YJKBeam.MdlBeamLength, MdlBeamStartLoc and
            // MdlBeamEndLoc and looks up end coordinates in the YJKNode arrays filled by
            // GetModelBeamPoint, so the calls above must come before it.
            LoadBeams();
            InitBeamProperties();
            // LoadBeamForces keeps only rows whose case number equals DeadCaseNum or LiveCaseNum
            // from ReadCaseNumbers. It maps element IDs through ProMdlBeamID and ProMdlBeamIndex
            // from LoadBeams, so it must follow both.
            LoadBeamForces();
            // LoadBeamRebar writes into the reinforcement arrays that LoadBeams allocated and uses
            // the same ID maps, so it cannot run before LoadBeams.
            LoadBeamRebar();
            GetPair();
            ComputeBeamRatios();
            // The column calls from here on are the same sequence as in RunBaseImport, minus
            // ReadSeismicGradeFiles.
            LoadColumnMapping();
            ReadColumnMaterials();
            ReadColumnDesignResults();
            ReadColumnMdl();
            LoadColumnProperties();
            LoadColumnRebar();
            ModifyColumnJoint();
        }

        // 柱: the column part of LoadAllModelData, with the column shear files
        private void RunBaseImport()
        {
            // This sequence reads nodes but not case numbers, so YJKProInfo.DeadCaseNum and
            // LiveCaseNum keep whatever values they already had.
            OpenResultDatabase();
            GetModelBeamPoint();
            LoadColumnMapping();
            ReadColumnMaterials();
            ReadColumnDesignResults();
            ReadColumnMdl();
            LoadColumnProperties();
            LoadColumnRebar();
            ReadSeismicGradeFiles();
            ModifyColumnJoint();
        }

        // 墙: columns first, then the whole walls
        private void RunFullImport()
        {
            // RunBaseImport reopens the database and loads the column data, so the wall methods
            // below run on a fresh sqlHelper with the columns already in place.
            RunBaseImport();
            LoadWholeWalls();
            LoadWallData();
            LoadWallResults();
            ReadWholeWallRsh();
            SuppleWholeWallInfo();
        }

        // 梁: UpdateBeamGeometry replaces values read from the files, so it runs last
        private void RunWallImport()
        {
            // The database is reopened here as well, and case numbers and nodes are read before
            // any beam step uses them.
            OpenResultDatabase();
            ReadCaseNumbers();
            GetModelBeamPoint();
            LoadBeamCalculations();
            MatchBeamSegments();
            LoadBeamProperties();
            LoadBeamLoads();
            LoadBeamReinforcement();
            LoadBeamAsmFiles();
            UpdateBeamGeometry();
        }

        /// <summary>
        /// This is the entry step of every import sequence in this file. All later queries here go
        /// through the sqlHelper it creates, so new_FileName2 must hold the result file path before
        /// it is called.
        /// </summary>
        private void OpenResultDatabase()
        {
            // The previous connection is closed before the helper is replaced, so repeated import
            // runs do not leave an older sqlHelper open alongside the new one.
            CloseDBconnecting();
            // The connection string is just "Data Source=" followed by the file path.
            databasePath = "Data Source=" + new_FileName2;
            sqlHelper = new SqliteHelper(databasePath);
            //传入数据库路径
        }

        //a.  ReadCaseNumbers() 获取工程信息函数
        private void ReadCaseNumbers()
        {
            using SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(CaseCountQuery);
            // Column 0 is a case number and column 1 its type code. Rows with other codes are
            // skipped. If several rows share a code, the last one read wins. If no row has a code,
            // that property keeps its earlier value.
            while (reader.Read())
            {
                if (Convert.ToInt32(reader[1]) == 101)//    101代码活荷载 100代表恒荷载
                {
                    YJKProInfo.LiveCaseNum = Convert.ToInt32(reader[0]);
                }
                else if (Convert.ToInt32(reader[1]) == 100)
                    YJKProInfo.DeadCaseNum = Convert.ToInt32(reader[0]);
            }
        }
        //b.  GetModelBeamPoint()获取梁杆件节点信息
        private void GetModelBeamPoint()
        {
            // NumRcdNode bounds the node read loop further down. icount is never advanced there,
            // so a zero count skips the loop and any positive count lets it read every row.
            int NumRcdNode = sqlHelper.QueryInt(NodeQuery);
            // This reader is closed before any of its rows are read; the variable is then reused
            // for the per-floor count queries and the model_Node query.
            SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(NodeQuery);//传入节点表中数据

            // 从T1建模模型中得到定义MT层级数组 及 梁杆件节点数据；
            string sqlFloor;
            //保存模层节点数量
            int[] CfloorSize = new int[YJKMdlFloor.FloorNum + 1];
            for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
            {
                // For example, i = 0 counts the rows of tab_fl with num = 1.
                sqlFloor = "select count(index)from tab_fl Where num=" + (i + 1).ToString();
                reader.Close();
                reader = sqlHelper.RunQuery(sqlFloor);
                reader.Read();
                // A null first column ends the floor loop early, leaving the remaining CfloorSize
                // slots at 0.
                if (reader[0] == null)
                    break;

                int num = Convert.ToInt32(reader[0].ToString());
                if (num != 0)
                    CfloorSize[i + 1] = num;
            }

            int NumModelNode = 0;
            // There are FloorNum + 1 slots. Slot 0 collects base-level nodes (rows with an empty
            // floor column), and slot n collects nodes of the floor stored at FLoorNo[n - 1].
            // Slots from 1 up start null and are created on their first node.
            YJKNode.ProMdlNodeID = new Int64[YJKMdlFloor.FloorNum + 1][];
            YJKNode.ProMdlNodeLoc = new Point[YJKMdlFloor.FloorNum + 1][];
            // Slot 0 starts as an empty array, not null, so the first base node takes the resize
            // branch and grows it from length 0 to 1.
            YJKNode.ProMdlNodeID[0] = new Int64[0];
            YJKNode.ProMdlNodeLoc[0] = new Point[0];

            int icount = 0;
            sqlFloor = "select *from model_Node";
            reader.Close();
            reader = sqlHelper.RunQuery(sqlFloor);
            while (reader.Read() && icount < NumRcdNode)
            {
                // Column 3 holds the floor number of the node. An empty value marks a base-level
                // node.
                if (reader[3].ToString() == "")
                {
                    // 基础层的梁节点单独算
                    if (YJKNode.ProMdlNodeID[0] == null)
                    {
                        YJKNode.ProMdlNodeID[0] = new Int64[1];
                        YJKNode.ProMdlNodeLoc[0] = new Point[1];
                    }
                    else
                    {
                        // The ID and location arrays grow together by one element, so the last
                        // index of the ID array is also the slot for the location.
                        Array.Resize(ref YJKNode.ProMdlNodeID[0], YJKNode.ProMdlNodeID[0].Length + 1);
                        Array.Resize(ref YJKNode.ProMdlNodeLoc[0], YJKNode.ProMdlNodeLoc[0].Length + 1);
                    }
                    // The coordinate text in column 5 is split on '#', ',', '(', ')' and ':' with
                    // empty pieces dropped, and the first three tokens are taken as x, y, z. For
                    // example, (1000,2000,3000) gives 1000, 2000 and 3000.
                    var spStr = reader[5].ToString().Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                    YJKNode.ProMdlNodeID[0][YJKNode.ProMdlNodeID[0].Length - 1] = Convert.ToInt32(reader[0].ToString());
                    YJKNode.ProMdlNodeLoc[0][YJKNode.ProMdlNodeID[0].Length - 1] = new Point(Convert.ToDouble(spStr[0]),
                                                                                              Convert.ToDouble(spStr[1]), Convert.ToDouble(spStr[2]));
                }
                else
                {
                    int count = 0;
                    int he0 = -1;
                    // The floor number is looked up in FLoorNo, and he0 becomes its position plus
                    // one. For example, with FLoorNo = {3, 5}, a node on floor 5 gets he0 = 2.
                    for (int i = 0; i < YJKMdlFloor.FLoorNo.Length; i++)
                    {
                        if (YJKMdlFloor.FLoorNo[i] == Convert.ToInt32(reader[3].ToString()))
                        {
                            count++;
                            he0 = i + 1;
                            break;
                        }
                    }
                    // Nodes whose floor is not in FLoorNo, or whose slot would fall past FloorNum,
                    // are skipped and not stored.
                    if (count != 0 && he0 != -1 && he0 < YJKNode.ProMdlNodeID.Length)
                    {
                        if (YJKNode.ProMdlNodeID[he0] == null)
                        {
                            YJKNode.ProMdlNodeID[he0] = new Int64[1];
                            YJKNode.ProMdlNodeLoc[he0] = new Point[1];
                        }
                        else
                        {
                            Array.Resize(ref YJKNode.ProMdlNodeID[he0], YJKNode.ProMdlNodeID[he0].Length + 1);
                            Array.Resize(ref YJKNode.ProMdlNodeLoc[he0], YJKNode.ProMdlNodeLoc[he0].Length + 1);
                        }
                        var spStr = reader[5].ToString().Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                        YJKNode.ProMdlNodeID[he0][YJKNode.ProMdlNodeID[he0].Length - 1] = Convert.ToInt32(reader[0].ToString());
                        YJKNode.ProMdlNodeLoc[he0][YJKNode.ProMdlNodeID[he0].Length - 1] = new Point(Convert.ToDouble(spStr[0]),
                                                                                                  Convert.ToDouble(spStr[1]), Convert.ToDouble(spStr[2]));
                        // NumModelNode counts only storey nodes; base-level nodes in slot 0 are
                        // not included.
                        NumModelNode++;
                    }
                }
            }
            reader.Close();
        }
        //c.  LoadBeams()获取梁杆件基本信息
        private void LoadBeams()
        {
            // Unlike the node arrays, these result arrays use index 0 for the first floor. Inner
            // arrays are created only for floors whose MdlBeamID entry is not null.
            YJKBeam.MdlBeamAsBtm = new double[YJKMdlFloor.FloorNum][][];
            YJKBeam.MdlBeamAsBtm = new double[YJKMdlFloor.FloorNum][][];
            YJKBeam.MdlBeamAsTop = new double[YJKMdlFloor.FloorNum][][];
            YJKBeam.MdlBeamAsBtm = new double[YJKMdlFloor.FloorNum][][];
            YJKBeam.MdlBeamAsv = new double[YJKMdlFloor.FloorNum][][];
            YJKBeam.MdlBeamAst1 = new double[YJKMdlFloor.FloorNum][][];
            YJKBeam.MdlBeamAstt = new double[YJKMdlFloor.FloorNum][][];
            YJKBeam.MdlBeamAsttc = new double[YJKMdlFloor.FloorNum][][];
            YJKBeam.MdlBeamFrcAst = new double[YJKMdlFloor.FloorNum][][];
            YJKBeam.MdlBeamFrcAsb = new double[YJKMdlFloor.FloorNum][][];
            YJKBeam.MdlBeamFrcAsv = new double[YJKMdlFloor.FloorNum][][];
            YJKBeam.MdlBeamTopRatio = new double[YJKMdlFloor.FloorNum][][];
            YJKBeam.MdlBeamBottomRatio = new double[YJKMdlFloor.FloorNum][][];
            YJKBeam.MdlBeamDLMoment = new double[YJKMdlFloor.FloorNum][][];
            YJKBeam.MdlBeamDLVForce = new double[YJKMdlFloor.FloorNum][][];
            YJKBeam.MdlBeamLLMoment = new double[YJKMdlFloor.FloorNum][][];
            YJKBeam.MdlBeamLLVForce = new double[YJKMdlFloor.FloorNum][][];

            // MdlBeamID must have at least FloorNum entries. Each model beam on a floor gets a
            // nine-slot array per quantity, which LoadBeamForces and LoadBeamRebar later fill or
            // replace.
            for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
            {
                if (YJKBeam.MdlBeamID[i] != null)
                {
                    YJKBeam.MdlBeamAsTop[i] = new double[YJKBeam.MdlBeamID[i].Length][];
                    YJKBeam.MdlBeamAsBtm[i] = new double[YJKBeam.MdlBeamID[i].Length][];
                    YJKBeam.MdlBeamAsv[i] = new double[YJKBeam.MdlBeamID[i].Length][];
                    YJKBeam.MdlBeamAst1[i] = new double[YJKBeam.MdlBeamID[i].Length][];
                    YJKBeam.MdlBeamAstt[i] = new double[YJKBeam.MdlBeamID[i].Length][];
                    YJKBeam.MdlBeamAsttc[i] = new double[YJKBeam.MdlBeamID[i].Length][];
                    YJKBeam.MdlBeamFrcAst[i] = new double[YJKBeam.MdlBeamID[i].Length][];
                    YJKBeam.MdlBeamFrcAsb[i] = new double[YJKBeam.MdlBeamID[i].Length][];
                    YJKBeam.MdlBeamFrcAsv[i] = new double[YJKBeam.MdlBeamID[i].Length][];
                    YJKBeam.MdlBeamTopRatio[i] = new double[YJKBeam.MdlBeamID[i].Length][];
                    YJKBeam.MdlBeamBottomRatio[i] = new double[YJKBeam.MdlBeamID[i].Length][];
                    YJKBeam.MdlBeamDLMoment[i] = new double[YJKBeam.MdlBeamID[i].Length][];
                    YJKBeam.MdlBeamDLVForce[i] = new double[YJKBeam.MdlBeamID[i].Length][];
                    YJKBeam.MdlBeamLLMoment[i] = new double[YJKBeam.MdlBeamID[i].Length][];
                    YJKBeam.MdlBeamLLVForce[i] = new double[YJKBeam.MdlBeamID[i].Length][];

                    for (int j = 0; j < YJKBeam.MdlBeamID[i].Length; j++)
                    {
                        int NnodeVn = 9;
                        YJKBeam.MdlBeamAsTop[i][j] = new double[NnodeVn];
                        YJKBeam.MdlBeamAsBtm[i][j] = new double[NnodeVn];
                        YJKBeam.MdlBeamAsv[i][j] = new double[NnodeVn];
                        YJKBeam.MdlBeamAst1[i][j] = new double[NnodeVn];
                        YJKBeam.MdlBeamAstt[i][j] = new double[NnodeVn];
                        YJKBeam.MdlBeamAsttc[i][j] = new double[NnodeVn];
                        YJKBeam.MdlBeamFrcAst[i][j] = new double[NnodeVn];
                        YJKBeam.MdlBeamFrcAsb[i][j] = new double[NnodeVn];
                        YJKBeam.MdlBeamFrcAsv[i][j] = new double[NnodeVn];
                        YJKBeam.MdlBeamBottomRatio[i][j] = new double[NnodeVn];
                        YJKBeam.MdlBeamDLMoment[i][j] = new double[NnodeVn];
                        YJKBeam.MdlBeamDLVForce[i][j] = new double[NnodeVn];
                        YJKBeam.MdlBeamLLMoment[i][j] = new double[NnodeVn];
                        YJKBeam.MdlBeamLLVForce[i][j] = new double[NnodeVn];
                    }
                }
            }
            // 把数据库的梁数据，输入模型梁对象里
            SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(BeamDataQuery);
            // 对杆件构件和杆件ID申请内存
            YJKBeam.ProMdlBeamID = new Int64[YJKMdlFloor.FloorNum][];
            // ToProMdlIDIndex[i][h] maps model beam h to its row position in table tab_fl(i+1),
            // with -1 meaning unmatched. ProMdlBeamIndex[i][row] maps back from row to model beam;
            // unmatched rows keep 0. ProBeamVec holds each row's end-to-end vector.
            YJKBeam.ToProMdlIDIndex = new int[YJKMdlFloor.FloorNum][];
            YJKBeam.ProMdlBeamIndex = new int[YJKMdlFloor.FloorNum][];
            YJKBeam.ProBeamVec = new Point[YJKMdlFloor.FloorNum][];

            for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
            {
                string sqlmember;
                // Floor index i reads table tab_fl plus (i+1). For example, i = 0 reads tab_fl1.
                sqlmember = "select count(Index)from " + "tab_fl" + (i + 1).ToString();
                reader.Close();
                reader = sqlHelper.RunQuery(sqlmember);
                reader.Read();
                // Convert.ToInt32(reader[0].ToString()) 以Int整型的方式读取数据库的第0列数据并转为字符串
                int NbeamCount = Convert.ToInt32(reader[0].ToString());
                // NbeamCount 是当层的梁杆件数量
                if (NbeamCount != 0)
                {
                    YJKBeam.ProMdlBeamID[i] = new Int64[NbeamCount];
                    YJKBeam.ToProMdlIDIndex[i] = new int[YJKBeam.MdlBeamID[i].Length];
                    YJKBeam.ProBeamVec[i] = new Point[NbeamCount];
                    for (int j = 0; j < YJKBeam.MdlBeamID[i].Length; j++)
                    {
                        // Every model beam starts as unmatched (-1) until a database row is
                        // matched to it below.
                        YJKBeam.ToProMdlIDIndex[i][j] = -1;
                    }
                    YJKBeam.ProMdlBeamIndex[i] = new int[NbeamCount];
                }
            }
            // 逐层提取杆件信息
            for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
            {
                string sqlMember;
                sqlMember = "select *from " + "tab_fl" + (i + 1).ToString();
                reader.Close();
                reader = sqlHelper.RunQuery(sqlMember);
                // icount读取数据库行数
                int iCount = 0;
                // At most ProMdlBeamID[i].Length rows are kept. iCount advances only when both end
                // nodes are found, so a row whose nodes are missing has its ID overwritten by the
                // next row in the same slot.
                while (YJKBeam.ProMdlBeamID[i] != null && reader.Read() && iCount < YJKBeam.ProMdlBeamID[i].Length)
                {
                    // Column 0 is the member ID; columns 5 and 6 are the IDs of its end nodes.
                    YJKBeam.ProMdlBeamID[i][iCount] = Convert.ToInt32(reader[0]);
                    int nodei = Convert.ToInt32(reader[5]);
                    int nodej = Convert.ToInt32(reader[6]);
                    Point p0 = null;
                    Point p1 = null;
                    // Beams on floor index i look up nodes in slot i + 1, which holds FLoorNo[i].
                    // If that slot is null, they fall back to slot i; for i = 0 that is the
                    // base-level slot.
                    int j = i + 1;//从第二层到顶部
                    if (YJKNode.ProMdlNodeID[j] == null)
                        j = i;
                    for (int k = 0; k < YJKNode.ProMdlNodeID[j].Length; k++)
                    {
                        if (nodei == YJKNode.ProMdlNodeID[j][k])
                        {
                            p0 = new Point(YJKNode.ProMdlNodeLoc[j][k]);
                            break;
                        }
                    }
                    for (int k = 0; k < YJKNode.ProMdlNodeID[j].Length; k++)
                    {
                        if (nodej == YJKNode.ProMdlNodeID[j][k])
                        {
                            p1 = new Point(YJKNode.ProMdlNodeLoc[j][k]);
                            break;
                        }
                    }

                    // 判断获取到两个节点
                    if (p1 != null && p0 != null)
                    {
                        YJKBeam.ProBeamVec[i][iCount] = p1 - p0;
                        // Matching is tried only when p0.Length is not zero. In that case the row
                        // still counts toward iCount even if no model beam matches.
                        if (p0.Length != 0)
                        {
                            // The search widens in steps. Pass k passes 100 * k (100, 200 … 1000)
                            // as the second IsMerge argument with a fixed 200 third argument, and
                            // stops at the first pass that finds a match.
                            for (int k = 1; k <= 10; k++)
                            {
                                int number = 0;
                                for (int h = 0; h < YJKBeam.MdlBeamID[i].Length; h++)
                                {
                                    // A model beam is a candidate only if its length is within 300
                                    // of the row's vector length. For example, a row of 6000
                                    // matches 5800 but not 6400.
                                    if (Math.Abs(YJKBeam.ProBeamVec[i][iCount].Length - YJKBeam.MdlBeamLength[i][h]) < 300)//长度小于300就认为长度相等
                                    {
                                        // The ends are compared in the same direction first and
                                        // then swapped, so a member stored in the opposite
                                        // direction still matches. The first candidate h that
                                        // matches ends the inner loop.
                                        if (p0.IsMerge(YJKBeam.MdlBeamStartLoc[i][h], 100 * k, 200) && p1.IsMerge(YJKBeam.MdlBeamEndLoc[i][h], 100 * k, 200))
                                        {
                                            // A later row that matches the same model beam
                                            // overwrites this mapping.
                                            YJKBeam.ToProMdlIDIndex[i][h] = iCount;
                                            YJKBeam.ProMdlBeamIndex[i][iCount] = h;
                                            number++;
                                            break;
                                        }
                                        else if (p1.IsMerge(YJKBeam.MdlBeamStartLoc[i][h], 100 * k, 200) && p0.IsMerge(YJKBeam.MdlBeamEndLoc[i][h], 100 * k, 200))
                                        {
                                            YJKBeam.ToProMdlIDIndex[i][h] = iCount;
                                            YJKBeam.ProMdlBeamIndex[i][iCount] = h;
                                            number++;
                                            break;
                                        }
                                    }
                                }
                                if (number != 0)
                                    break;
                            }
                        }
                        iCount++;
                    }
                }
            }
            reader.Close();
        }
        //获取模型梁荷载内力
        private void LoadBeamForces()
        {
            using SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(BeamForceQuery);
            // These four arrays replace the ones LoadBeams created, so only the arrays built here
            // hold force values afterwards.
            YJKBeam.MdlBeamDLVForce = new double[YJKMdlFloor.FloorNum][][];
            YJKBeam.MdlBeamDLMoment = new double[YJKMdlFloor.FloorNum][][];
            YJKBeam.MdlBeamLLVForce = new double[YJKMdlFloor.FloorNum][][];
            YJKBeam.MdlBeamLLMoment = new double[YJKMdlFloor.FloorNum][][];

            for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
            {
                if (YJKBeam.MdlBeamID[i] != null)
                {
                    YJKBeam.MdlBeamDLVForce[i] = new double[YJKBeam.MdlBeamID[i].Length][];
                    YJKBeam.MdlBeamDLMoment[i] = new double[YJKBeam.MdlBeamID[i].Length][];
                    YJKBeam.MdlBeamLLVForce[i] = new double[YJKBeam.MdlBeamID[i].Length][];
                    YJKBeam.MdlBeamLLMoment[i] = new double[YJKBeam.MdlBeamID[i].Length][];
                    var NumNode = 9;
                    for (int j = 0; j < YJKBeam.MdlBeamDLVForce[i].Length; j++)
                    {
                        YJKBeam.MdlBeamDLVForce[i][j] = new double[NumNode];
                        YJKBeam.MdlBeamDLMoment[i][j] = new double[NumNode];
                        YJKBeam.MdlBeamLLVForce[i][j] = new double[NumNode];
                        YJKBeam.MdlBeamLLMoment[i][j] = new double[NumNode];
                    }
                }
            }
            // 读取杆件内力
            while (reader.Read())
            {
                // Column 0 is the element ID, column 1 the case number, and column 2 a
                // ';'-separated list of groups.
                if (Convert.ToInt32(reader[1].ToString()) == YJKProInfo.DeadCaseNum)//恒荷载
                {
                    int Eleid = Convert.ToInt32(reader[0].ToString());
                    // The floor is decoded from the element ID: Eleid / 100000, divided again by
                    // 10 when the result ends in 0. For example, 1200005 gives 12 and then 12,
                    // while 1000003 gives 10 and then 1. The result is a 1-based floor number,
                    // hence index - 1 below.
                    int index = Eleid / 100000;
                    if (index % 10 == 0)
                        index /= 10;
                    // Floor numbers beyond the beam ID arrays are skipped. The floor's
                    // ProMdlBeamID entry must not be null for the search below.
                    if (index > YJKBeam.ProMdlBeamID.Length)
                        continue;

                    // 获取简化梁ID与竖向荷载
                    for (int i = 0; i < YJKBeam.ProMdlBeamID[index - 1].Length; i++)
                    {
                        if (Eleid == YJKBeam.ProMdlBeamID[index - 1][i])
                        {
                            // Group 3 of column 2 supplies the shear values and group 0 the moment
                            // values. Each group is split on the same delimiters as the node
                            // coordinates.
                            string[] strArrayLC = reader[2].ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            string[] strArray_dyfy = strArrayLC[3].Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            string[] strArray_dywy = strArrayLC[0].Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);

                            // 对应数组赋值
                            int proBeami = YJKBeam.ProMdlBeamIndex[index - 1][i];
                            int NnodeVn = 9;
                            // Dead-case arrays get nine slots. Slots beyond the parsed token count
                            // stay 0.
                            YJKBeam.MdlBeamDLVForce[index - 1][proBeami] = new double[NnodeVn];
                            YJKBeam.MdlBeamDLMoment[index - 1][proBeami] = new double[NnodeVn];

                            for (int j = 0; j < strArray_dyfy.Length; j++)
                                YJKBeam.MdlBeamDLVForce[index - 1][proBeami][j] = Convert.ToDouble(strArray_dyfy[j]);
                            for (int j = 0; j < strArray_dywy.Length; j++)
                                YJKBeam.MdlBeamDLMoment[index - 1][proBeami][j] = Convert.ToDouble(strArray_dywy[j]);
                        }
                    }

                }
                // This test is separate from the dead-case test, not an else, so if both case
                // numbers were equal one row would fill both sets.
                if (Convert.ToInt32(reader[1].ToString()) == YJKProInfo.LiveCaseNum)//活荷载 与恒荷载规则相同 荷载内力标志不同s
                {
                    int Eleid = Convert.ToInt32(reader[0].ToString());
                    int index = Eleid / 100000;
                    if (index % 10 == 0)
                        index /= 10;
                    if (index <= YJKBeam.ProMdlBeamID.Length)
                    {
                        for (int i = 0; i < YJKBeam.ProMdlBeamID[index - 1].Length; i++)
                        {
                            if (Eleid == YJKBeam.ProMdlBeamID[index - 1][i])
                            {
                                string[] strArrayLC = reader[2].ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                string[] strArray_dyfy = strArrayLC[3].Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                                string[] strArray_dywy = strArrayLC[0].Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                                int proBeami = YJKBeam.ProMdlBeamIndex[index - 1][i];
                                // Unlike the dead case, live-case arrays are sized to the number
                                // of parsed tokens rather than nine.
                                YJKBeam.MdlBeamLLVForce[index - 1][proBeami] = new double[strArray_dyfy.Length];
                                YJKBeam.MdlBeamLLMoment[index - 1][proBeami] = new double[strArray_dywy.Length];

                                for (int j = 0; j < strArray_dyfy.Length; j++)
                                    YJKBeam.MdlBeamLLVForce[index - 1][proBeami][j] = Convert.ToDouble(strArray_dyfy[j]);
                                for (int j = 0; j < strArray_dywy.Length; j++)
                                    YJKBeam.MdlBeamLLMoment[index - 1][proBeami][j] = Convert.ToDouble(strArray_dywy[j]);
                            }
                        }
                    }
                }
            }
        }
        //获取杆件给钢梁传入荷载值
        private void LoadBeamRebar()
        {
            using SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(BeamRebarQuery);
            // Column 0 is the element ID. Columns 1 to 9 are nine text fields parsed in order into
            // AsTop, AsBtm, Asv, Ast1, Astt, Asttc, FrcAst, FrcAsb and FrcAsv.
            while (reader.Read())
            {
                int Eleid = Convert.ToInt32(reader[0].ToString());
                // The floor is decoded from the element ID exactly as in LoadBeamForces. For
                // example, 2000001 gives floor 2.
                int idex = Eleid / 100000;
                if (idex % 10 == 0)
                    idex /= 10;
                int count = 0;
                if (idex <= YJKBeam.ProMdlBeamID.Length)
                {
                    for (int j = 0; j < YJKBeam.ProMdlBeamID[idex - 1].Length; j++)
                    {
                        if (Eleid == YJKBeam.ProMdlBeamID[idex - 1][j])
                        {
                            count++;

                            int proBeamj = YJKBeam.ProMdlBeamIndex[idex - 1][j];
                            // index walks the nine reinforcement columns in step with the strArray
                            // variables. Changing their order shifts every quantity into the wrong
                            // array.
                            int index = 1;
                            // 获得列数值
                            string[] strArray_j_asTop = reader[index].ToString().Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            index++;
                            string[] strArray_j_asBtm = reader[index].ToString().Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            index++;
                            string[] strArray_j_asv = reader[index].ToString().Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            index++;
                            string[] strArray_j_ast1 = reader[index].ToString().Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            index++;
                            // From Astt on, ';' is also a delimiter, so values separated by
                            // semicolons in these fields become separate tokens.
                            string[] strArray_j_astt = reader[index].ToString().Split(new char[] { '#', ',', '(', ')', ';', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            index++;
                            string[] strArray_j_asttc = reader[index].ToString().Split(new char[] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);
                            index++;
                            string[] strArray_j_FrcAst = reader[index].ToString().Split(new char[] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);
                            index++;
                            string[] strArray_j_FrcAsb = reader[index].ToString().Split(new char[] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);
                            index++;
                            string[] strArray_j_FrcAsv = reader[index].ToString().Split(new char[] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);
                            index++;

                            int NnodeVn = 9;
                            // A non-empty AsTop field fills all nine arrays, and each field must
                            // then hold at least nine tokens. Tokens containing AsCalc are turned
                            // into -1 before parsing, so -1 marks those positions in the stored
                            // values.
                            if (strArray_j_asTop.Length != 0)
                            {
                                YJKBeam.MdlBeamAsTop[idex - 1][proBeamj] = new double[NnodeVn];
                                for (int k = 0; k < NnodeVn; k++)
                                {
                                    if (strArray_j_asTop[k].Contains("AsCalc"))
                                        strArray_j_asTop[k] = "-1";
                                    YJKBeam.MdlBeamAsTop[idex - 1][proBeamj][k] = Convert.ToDouble(strArray_j_asTop[k]);
                                }

                                YJKBeam.MdlBeamAsBtm[idex - 1][proBeamj] = new double[NnodeVn];
                                for (int k = 0; k < NnodeVn; k++)
                                {
                                    if (strArray_j_asBtm[k].Contains("AsCalc"))
                                        strArray_j_asBtm[k] = "-1";
                                    YJKBeam.MdlBeamAsBtm[idex - 1][proBeamj][k] = Convert.ToDouble(strArray_j_asBtm[k]);
                                }

                                YJKBeam.MdlBeamAsv[idex - 1][proBeamj] = new double[NnodeVn];
                                for (int k = 0; k < NnodeVn; k++)
                                {
                                    if (strArray_j_asv[k].Contains("AsCalc"))
                                        strArray_j_asv[k] = "-1";
                                    YJKBeam.MdlBeamAsv[idex - 1][proBeamj][k] = Convert.ToDouble(strArray_j_asv[k]);
                                }

                                YJKBeam.MdlBeamAst1[idex - 1][proBeamj] = new double[NnodeVn];
                                for (int k = 0; k < NnodeVn; k++)
                                {
                                    if (strArray_j_ast1[k].Contains("AsCalc"))
                                        strArray_j_ast1[k] = "-1";
                                    YJKBeam.MdlBeamAst1[idex - 1][proBeamj][k] = Convert.ToDouble(strArray_j_ast1[k]);
                                }

                                YJKBeam.MdlBeamAstt[idex - 1][proBeamj] = new double[NnodeVn];
                                for (int k = 0; k < NnodeVn; k++)
                                {
                                    if (strArray_j_astt[k].Contains("AsCalc"))
                                        strArray_j_astt[k] = "-1";
                                    YJKBeam.MdlBeamAstt[idex - 1][proBeamj][k] = Convert.ToDouble(strArray_j_astt[k]);
                                }

                                YJKBeam.MdlBeamAsttc[idex - 1][proBeamj] = new double[NnodeVn];
                                for (int k = 0; k < NnodeVn; k++)
                                {
                                    if (strArray_j_asttc[k].Contains("AsCalc"))
                                        strArray_j_asttc[k] = "-1";
                                    YJKBeam.MdlBeamAsttc[idex - 1][proBeamj][k] = Convert.ToDouble(strArray_j_asttc[k]);
                                }

                                YJKBeam.MdlBeamFrcAst[idex - 1][proBeamj] = new double[NnodeVn];
                                for (int k = 0; k < NnodeVn; k++)
                                {
                                    if (strArray_j_FrcAst[k].Contains("AsCalc"))
                                        strArray_j_FrcAst[k] = "-1";
                                    YJKBeam.MdlBeamFrcAst[idex - 1][proBeamj][k] = Convert.ToDouble(strArray_j_FrcAst[k]);
                                }

                                YJKBeam.MdlBeamFrcAsb[idex - 1][proBeamj] = new double[NnodeVn];
                                for (int k = 0; k < NnodeVn; k++)
                                {
                                    if (strArray_j_FrcAsb[k].Contains("AsCalc"))
                                        strArray_j_FrcAsb[k] = "-1";
                                    YJKBeam.MdlBeamFrcAsb[idex - 1][proBeamj][k] = Convert.ToDouble(strArray_j_FrcAsb[k]);
                                }

                                YJKBeam.MdlBeamFrcAsv[idex - 1][proBeamj] = new double[NnodeVn];
                                for (int k = 0; k < NnodeVn; k++)
                                {
                                    if (strArray_j_FrcAsv[k].Contains("AsCalc"))
                                        strArray_j_FrcAsv[k] = "-1";
                                    // FrcAsv takes its values from tokens 27 to 35 of its field;
                                    // for example, k = 0 reads token 27. This field therefore
                                    // needs at least 36 tokens.
                                    YJKBeam.MdlBeamFrcAsv[idex - 1][proBeamj][k] = Convert.ToDouble(strArray_j_FrcAsv[k + 27]);
                                }

                                // The break ends the search of this floor after the first member
                                // with a matching ID.
                                break;
                            }
                            else if (strArray_j_FrcAst.Length == 0) { break; }

                            YJKBeam.MdlBeamFrcAst[idex - 1][proBeamj] = new double[NnodeVn];
                            for (int k = 0; k < NnodeVn; k++)
                            {
                                if (strArray_j_FrcAst[k].Contains("AsCalc"))
                                    strArray_j_FrcAst[k] = "-1";
                                YJKBeam.MdlBeamFrcAst[idex - 1][proBeamj][k] = Convert.ToDouble(strArray_j_FrcAst[k]);
                            }

                            YJKBeam.MdlBeamFrcAsb[idex - 1][proBeamj] = new double[NnodeVn];
                            for (int k = 0; k < NnodeVn; k++)
                            {
                                if (strArray_j_FrcAsb[k].Contains("AsCalc"))
                                    strArray_j_FrcAsb[k] = "-1";
                                YJKBeam.MdlBeamFrcAsb[idex - 1][proBeamj][k] = Convert.ToDouble(strArray_j_FrcAsb[k]);
                            }

                            YJKBeam.MdlBeamFrcAsv[idex - 1][proBeamj] = new double[NnodeVn];
                            for (int k = 0; k < NnodeVn; k++)
                            {
                                if (strArray_j_FrcAsv[k].Contains("AsCalc"))
                                    strArray_j_FrcAsv[k] = "-1";
                                // As in the full branch, FrcAsv values come from tokens 27 to 35,
                                // so its field needs at least 36 tokens.
                                YJKBeam.MdlBeamFrcAsv[idex - 1][proBeamj][k] = Convert.ToDouble(strArray_j_FrcAsv[k + 27]);
                            }
                            // The search ends after the first matching member, so a duplicate ID
                            // later in the same floor is never filled.
                            break;
                        }
                    }
                }
            }
        }
    }
}
