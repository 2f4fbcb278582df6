/*
 * Fills per-floor result arrays on YJKColumn, YJKWholeWall, YJKPlate and YJKPlateSupport from two
 * sources: SQLite tables queried through sqlHelper, and the text files resultN.out under
 * ModelPath, one per floor. Column rebar comes from table COL_DESTORY, and plate supports and span
 * rebar come from tables DiaoDurRatio and LXD for a single floor chosen by elevation. Column shear
 * and grade, and wall ratios and strengths, come from the text files. Records are matched to model
 * members by ID, and SuppleWholeWallInfo ties wall ends to geometry indices by a location search
 * with widening tolerance. sqlHelper must exist before any query; OpenDatabase creates it.
 */
using DataAccess;
using System;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;

namespace TORLAREL
{
    public partial class ReadYJK
    {
        //读取YJK 接口文件的柱配筋计算书
        private void LoadColumnRebar()
        {
            // Reads every row of COL_DESTORY and copies each concrete column's rebar values into
            // the YJKColumn arrays, indexed by floor and section index. It uses whatever
            // connection sqlHelper currently holds, so that helper must already be set up.
            string sql = " select JDXH,BCCZJ,BCCZMJ,ASCQ,ASCS,ASCM,ASCB,ASCZ,ASCH,ASCZQB,VJXQ,VJXS,VJXZQB,NUC,ASVJ from COL_DESTORY";
            using SQLiteDataReader reader = sqlHelper.RunQuery(sql);
            while (reader.Read())
            {
                int id = Convert.ToInt32(reader[0].ToString()); //结点编号
                // The floor is the node number divided by 100000, with a trailing zero dropped.
                // For example, 1200345 gives 12, which stays 12, while 2000123 gives 20, which
                // becomes 2.
                int nLc = id / 100000;                          //层号
                if (nLc % 10 == 0)
                    nLc = nLc / 10;
                // Records whose floor lies past the last row of ProMdlColumnID are skipped.
                if (nLc > YJKColumn.ProMdlColumnID.Length)
                    continue;
                int nMax = YJKColumn.ProMdlColumnID[nLc - 1].Length;   //数组大小 以柱位置为准0---YJKColumn.ProMdlColumnID[nLc - 1].Length-1
                int nMin = nMax - YJKColumn.MdlBraceNum[nLc - 1];
                // Only the last MdlBraceNum entries of the floor's row are searched. With 50
                // entries and MdlBraceNum 8, a2 runs from 42 to 49.
                for (int j = 0; j < nMax - nMin; j++)
                {
                    int a2 = nMin + j;
                    // An entry matches only on an equal ID, and a section index of -1 is passed
                    // over.
                    if (id != YJKColumn.ProMdlColumnID[nLc - 1][a2]) continue;                      //YJKProColumnID未包含该柱
                    int nPro = YJKColumn.ProMdlColumnIndex[nLc - 1][a2];                                //该柱在YJK中的截面尺寸序号
                    if (nPro == -1) continue;
                    // If the matching entry's material type is not 1, the search for this record
                    // ends without writing anything.
                    if (YJKColumn.MdlMaterialType[nLc - 1][nPro] != 1) break;
                    // k is the position in the SELECT list. It reads BCCZJ (1), BCCZMJ (2), ASCH
                    // (8), ASCZQB (9) and VJXS (11); the other selected columns are never read.
                    int k = 1;  //读取记录有偏差，需计算

                    // Each field is split on '#', ',', '(', ')' and ':' with empty pieces removed,
                    // so a text such as "12(3):4" yields the tokens "12", "3" and "4". The values
                    // below are then picked by token position.
                    string[] words1 = reader[k].ToString().Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);                      //基本组合内力
                    k++;
                    string[] words2 = reader[k].ToString().Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);                      //组合轴压比
                    k = k + 6;
                    string[] words6 = reader[k].ToString().Split(new char[] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);                      //轴压比（计算），轴压比（限值）
                    k = k + 1;
                    string[] words5 = reader[k].ToString().Split(new char[] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);                     //柱端加密区钢筋 配筋率，X、Y向
                    k = k + 2;
                    // If the VJXS text is empty, words7 has no elements and words7[0] throws. The
                    // empty catch then leaves Mdlv at its previous value, and a number-format
                    // error here is swallowed the same way.
                    try//防止柱端加密区钢筋的值为空 
                    {            
                        string[] words7 = reader[k].ToString().Split(new char[] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries); //柱端加密区钢筋 合计剪力标准值 设计值1 设计值2
                        k = k + 1;
                        YJKColumn.Mdlv[nLc-1][nPro] = Convert.ToDouble(words7[0]);
                    }
                    catch { }
                    
                    // Each area is the larger of the same-position tokens from BCCZJ and BCCZMJ,
                    // truncated to int. Tokens 0, 1 and 2 give MdlAsc, MdlAsx and MdlAsy, and
                    // MdlAsv takes the largest of tokens 3 and 4 across both fields. For 1200.7
                    // against 980, MdlAsc becomes 1200.
                    YJKColumn.MdlAsc[nLc - 1][nPro] = (int)Math.Max(Convert.ToDouble(words1[0]), Convert.ToDouble(words2[0]));
                    YJKColumn.MdlAsx[nLc - 1][nPro] = (int)Math.Max(Convert.ToDouble(words1[1]), Convert.ToDouble(words2[1]));
                    YJKColumn.MdlAsy[nLc - 1][nPro] = (int)Math.Max(Convert.ToDouble(words1[2]), Convert.ToDouble(words2[2]));
                    YJKColumn.MdlAsv[nLc - 1][nPro] = (int)Math.Max(Math.Max(Convert.ToDouble(words1[3]), Convert.ToDouble(words2[3])), Math.Max(Convert.ToDouble(words1[4]), Convert.ToDouble(words2[4])));
                    // MdlUc and MdlUcMax take the first two tokens of ASCH. MdlAsvjRatio takes the
                    // first token of ASCZQB, and MdlAsvj the larger of its next two. A missing
                    // token in these fields throws out of the method, since only VJXS is guarded.
                    YJKColumn.MdlUc[nLc - 1][nPro] = Convert.ToDouble(words6[0]);
                    YJKColumn.MdlUcMax[nLc - 1][nPro] = Convert.ToDouble(words6[1]);
                    YJKColumn.MdlAsvjRatio[nLc - 1][nPro] = Convert.ToDouble(words5[0]);
                    YJKColumn.MdlAsvj[nLc - 1][nPro] = (int)Math.Max(Convert.ToDouble(words5[1]), Convert.ToDouble(words5[2]));//取XY较大

                    break;//读到当前柱了，退出循环
                }
                
            }        
        }
        //读取YJK 软件中出柱的计算书中的抗震等级与剪力标准值
        private void ReadColumnSeismicGrades() 
        {
            // Scans each floor's result file, numbered from one, and for each column block writes
            // the shear value into MdlAsv0 and the seismic grade into MdlSeismisGrade of the
            // matching section. Reading a file stops at a line containing "Code entry" or at the
            // end of the file.
            string path;
            for (int nLc = 0; nLc < YJKMdlFloor.FloorNum; nLc++)
            {
                path = ModelPath + "\\result" + Convert.ToString(nLc + 1) + ".out";               
                //读取文件流      
                try
                {
                    FileStream fileStream1 = new FileStream(path, FileMode.Open);
                    StreamReader srs = new StreamReader(fileStream1);
                    string line;
                    while ((line = srs.ReadLine()) != null) //测试是否读取完成
                    {
                        if (line == null || line.Contains("Code entry"))
                            break;

                        string[] words;
                        int ID;
                        // A block starts at a line containing "Column No.". After splitting on
                        // '#', ',', '(', ')', '=' and ':', the fourth token is the column's node
                        // ID, which is later compared with ProMdlColumnNodeID.
                        if (line.Contains("Column No."))
                        {
                            words = line.Split(new char[6] { '#', ',', '(', ')', '=', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            ID = Convert.ToInt32(words[3]);
                            double v0 = -1;
                            // v0 and nGrade start at -1 for every block, so a block without a
                            // usable "Checking" line leaves the stored grade as it was.
                            int nGrade = -1;        //柱抗震等级
                            // The data block of one column ends at the first empty line or at
                            // the end of the file.
                            while (!string.IsNullOrEmpty(line = srs.ReadLine()))
                            {
                                if (line.Contains("Checking"))
                                {
                                    // Space is also a separator here, so the grade is the token
                                    // right after the word "Checking". If it does not parse,
                                    // Status becomes -1 and a message box appears, but reading
                                    // continues.
                                    words = line.Split(new char[7] { '#', ',', ' ', '(', ')', '=', ':' }, StringSplitOptions.RemoveEmptyEntries);
                                    try
                                    {
                                        for (int k = 0; k < words.Length; k++)
                                        {
                                            if (words[k] == "Checking" && k < words.Length - 1)
                                                nGrade = Convert.ToInt32(words[k+1]);
                                        }                                                                              
                                    }
                                    catch
                                    {
                                        Status = -1;
                                        MessageBox.Show(path + "读取柱的抗剪标准配筋面积失败，请检查文件是否完整");
                                    }                                       
                                }
                                // A "Checking" line counts only if it comes before the "Vw=" line,
                                // because the "Vw=" line ends the block.
                                if (line.Contains("Vw="))
                                {
                                    words = line.Split(new char[6] { '#', ',', '(', ')', '=', ':' }, StringSplitOptions.RemoveEmptyEntries);
                                    // The shear value is the last token of the line, truncated to
                                    // int when stored.
                                    v0 = Convert.ToDouble(words[words.Length - 1]);

                                    // The search starts one entry earlier than in LoadColumnRebar.
                                    // With 50 entries and MdlBraceNum 8, nStart is 41 and idx runs
                                    // from 41 to 49.
                                    int nStart = YJKColumn.MdlColumnID[nLc].Length - YJKColumn.MdlBraceNum[nLc] - 1;
                                    for (int k = 0; k < YJKColumn.MdlColumnID[nLc].Length - nStart; k++)//柱端加密区之内的单元全部配箍筋
                                    {
                                        int idx = k + nStart;
                                        if (YJKColumn.ProMdlColumnNodeID[nLc][idx] == ID && YJKColumn.ProMdlColumnIndex[nLc][idx] != -1)
                                        {
                                            // Math.Max keeps the largest shear if several blocks
                                            // reach the same section index. The first matching
                                            // entry ends the search.
                                            YJKColumn.MdlAsv0[nLc][YJKColumn.ProMdlColumnIndex[nLc][idx]] = Math.Max(YJKColumn.MdlAsv0[nLc][YJKColumn.ProMdlColumnIndex[nLc][idx]], (int)v0);
                                            if (nGrade != -1)
                                                YJKColumn.MdlSeismisGrade[nLc][YJKColumn.ProMdlColumnIndex[nLc][idx]] = nGrade;
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                        }

                    }

                    srs.Close();
                    fileStream1.Close();
                }
                catch
                {
                    // Any other exception in a floor, such as a missing file under FileMode.Open
                    // or an unparsable column ID, sets Status to -1 and shows a message. It also
                    // stops the floor loop, so later floors are not read.
                    Status = -1;
                    MessageBox.Show(path + "读取YJK计算书结果失败，请检查是否输出抗震等级与轴压比等柱计算书");
                    break;
                }
            }
        }

        //读取YJK 接口文件的平面钢筋内插方法的计算书
        public void ReadWholeWallRsh()
        {            
            // Reads the same per-floor result files for wall blocks. It copies two reinforcement
            // ratios and three rebar strengths into YJKWholeWall for the wall whose end nodes
            // match. A file is read up to a line containing "//Dcw". There is no catch here, so a
            // missing file or a parse error throws to the caller.
            for (int nLc = 0; nLc < YJKMdlFloor.FloorNum; nLc++)
            {
                string path = ModelPath + "\\result" + Convert.ToString(nLc + 1) + ".out";
                //读取文件流
                FileStream fileStream1 = new FileStream(path, FileMode.Open);
                StreamReader srs = new StreamReader(fileStream1);
                string line;
                while ((line = srs.ReadLine()) != null) //测试是否读取完成
                {
                    if (line == null||line.Contains("//Dcw"))
                        break;
                    // These values are reset on every outer line. Each wall block therefore starts
                    // with ratios of -1 and strengths of 360 until its own lines supply values.
                    double ratioVert = -1;//竖向
                    double ratioHori = -1;//水平
                    int fy_h = 360;
                    int fy_be = 360;
                    int fy_v = 360;
                    string[] words;
                    if (line.Contains("Wall No."))
                    {
                        // The "Wall No." line is also split on 'J', and tokens 3 and 4 become the
                        // wall's two node IDs.
                        words = line.Split(new char[7] { '#', ',', '(', ')', '=', ':','J' }, StringSplitOptions.RemoveEmptyEntries);
                        int nbx = Convert.ToInt32(words[3]);
                        int nby = Convert.ToInt32(words[4]);
                        // A wall block runs to the first empty line or the end of the file.
                        while (!string.IsNullOrEmpty(line = srs.ReadLine()))
                        {
                            if (line.Contains("Fy_"))
                            {
                                // Space also separates tokens here. "Fy_h" gives the horizontal
                                // strength and a bare "Fy_" token gives the boundary element
                                // strength, each value being the token after its label.
                                words = line.Split(new char[7] { '#', ',', '(', ')', '=', ':', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                for (int k = 0; k < words.Length; k++)
                                {
                                    if (words[k] == "Fy_h")
                                        fy_h = Convert.ToInt32(words[k + 1]);
                                    if (words[k] == "Fy_")
                                        fy_be = Convert.ToInt32(words[k + 1]);
                                    // The label "Fy_v, 暗" is split into two tokens, and its
                                    // value follows the second.
                                    if (words[k] == "Fy_v" && k + 2 < words.Length && words[k + 1] == "暗")
                                        fy_v = Convert.ToInt32(words[k + 2]);
                                }                                                        
                            }
                            // The vertical ratio is the last token of its line. It must appear
                            // before "#Ratio_w", because that line writes the results and closes
                            // the block; otherwise -1 is stored.
                            if (line.Contains("#Ratio_Vc"))
                            {
                                words = line.Split(new char[6] { '#', ',', '(', ')', '=', ':' }, StringSplitOptions.RemoveEmptyEntries);
                                ratioVert = Convert.ToDouble(words[words.Length - 1]);
                            }
                            if (line.Contains("#Ratio_w"))
                            {
                                words = line.Split(new char[6] { '#', ',', '(', ')', '=', ':' }, StringSplitOptions.RemoveEmptyEntries);
                                ratioHori = Convert.ToDouble(words[words.Length - 1]);

                                // A wall matches when its ProStartID and ProEndID equal nbx and
                                // nby in either order. Only the first matching wall is written.
                                for (int k = 0; k < YJKWholeWall.ProStartID[nLc].Length; k++)
                                {
                                    if ((YJKWholeWall.ProStartID[nLc][k] == nbx && YJKWholeWall.ProEndID[nLc][k] == nby)||
                                     (YJKWholeWall.ProStartID[nLc][k] == nby && YJKWholeWall.ProEndID[nLc][k] == nbx))
                                    {
                                        YJKWholeWall.MdlVertRebarRatio[nLc][k] = ratioVert;
                                        YJKWholeWall.MdlHoriRebarRatio[nLc][k] = ratioHori;
                                        YJKWholeWall.MdlHoriRebarStrength[nLc][k] = fy_h;
                                        YJKWholeWall.MdlBoundaryEleRebarStrength[nLc][k] = fy_be;
                                        YJKWholeWall.MdlVertRebarStrength[nLc][k] = fy_v;
                                        break;
                                    }
                                }
                                // The block ends at the "#Ratio_w" line whether or not a wall
                                // matched.
                                break;
                            }
                        }
                    }
                }

                srs.Close();
                fileStream1.Close();
            }      
        }

        public string[] GetPlateRebarMark(int level)
        {
            // Element 0 receives a rebar layout label and element 1 the plate thickness, both
            // taken from BZJSCS. In that table the first column is a flag and the second a value.
            string[] rt = new string[2];
            string sql = "select * from BZJSCS";
            using SQLiteDataReader reader = sqlHelper.RunQuery(sql);
            int type = 3;
            while (reader.Read())
            {
                // Rows are read in table order. A flag-2 row sets the thickness, and the first
                // flag-12 row sets the label and stops the reading, so a flag-2 row after it is
                // never seen and rt[1] stays null. With no flag-12 row, rt[0] stays null.
                int TIFlag = Convert.ToInt32(reader[0]);
                if (TIFlag == 2)  //板厚拣选
                {
                    rt[1] = Convert.ToInt32(reader[1]).ToString(); //板厚
                }
                if (TIFlag == 12) //板配筋拣选
                {
                    type = Convert.ToInt32(reader[1]); //普通板： 1（双层）2（换到小集中）-2（换到大集中）-3（加粗集中）3（顶层）
                    // Type 1 gives "双层", 2 gives "H换到小集中" and -2 gives "H换到大集中". Every other
                    // value, including 3 and -3, gives "x".
                    if (type == 1)
                        rt[0] = "双层";
                    else if (type == 2)
                        rt[0] = "H换到小集中";
                    else if (type == -2)
                        rt[0] = "H换到大集中";
                    else if (type == -3 || type == 3)
                        rt[0] = "x"; //单层
                    else
                        rt[0] = "x"; //支座
                    break;
                }
            }
            return rt;
        }        

        //插入剪力墙模型推荐墙段信息表
        public void SuppleWholeWallInfo()
        {
            // Without wall data the method returns before allocating anything. Otherwise the three
            // result arrays are sized like ProStartID, floor by floor, and floors whose row is
            // null keep null rows.
            if (YJKWholeWall.ProStartID == null)
                return;
            YJKWholeWall.MdlWallLength = new int[YJKWholeWall.ProStartID.Length][];
            YJKWholeWall.SIMStartIndex= new int[YJKWholeWall.ProStartID.Length][];
            YJKWholeWall.SIMEndIndex = new int[YJKWholeWall.ProStartID.Length][];

            for (int i = 0; i < YJKWholeWall.ProStartID.Length; i++)
            {
                if (YJKWholeWall.ProStartID[i] != null)
                {                 
                    YJKWholeWall.MdlWallLength[i] = new int[YJKWholeWall.ProStartID[i].Length];
                    YJKWholeWall.SIMStartIndex[i] = new int[YJKWholeWall.ProStartID[i].Length];
                    YJKWholeWall.SIMEndIndex[i] = new int[YJKWholeWall.ProStartID[i].Length];

                    for (int j = 0; j < YJKWholeWall.ProStartID[i].Length; j++)
                    {
                        // The wall length is the distance between its end and start points,
                        // rounded by Convert.ToInt32 to the nearest integer with halves going to
                        // even. For example, 2999.6 gives 3000.
                        YJKWholeWall.MdlWallLength[i][j] = Convert.ToInt32((YJKWholeWall.MdlEndLoc[i][j] - YJKWholeWall.MdlStartLoc[i][j]).Length);

                        // The node arrays are indexed with i + 1 while the wall arrays use i, so
                        // wall floor i is looked up in node floor i + 1. Every ProMdlNode whose ID
                        // equals the wall's start or end ID is located among the model nodes. If
                        // an ID occurs twice, the later occurrence decides.
                        for (int k = 0; k < YJKNode.ProMdlNodeID[i + 1].Length; k++)
                        {
                            if (YJKWholeWall.ProStartID[i][j] == YJKNode.ProMdlNodeID[i + 1][k])
                            {
                                // The start node is matched with tolerances 30, 80, 180, 300 and
                                // 500 passed to IsSame, and each pass runs only if the tighter
                                // ones found nothing. Within a pass the first node in order wins.
                                // For example, no hit at 30 or 80 but one at 180 sets nCount to 1,
                                // and the 300 and 500 passes are skipped.
                                int nCount = 0;
                                for (int ic = 0; ic < YJKNode.MdlNodeID[i + 1].Length; ic++)    //模型节点
                                {
                                    if (YJKNode.MdlNodeLoc[i + 1][ic].IsSame(YJKNode.ProMdlNodeLoc[i + 1][k], 30))  //距离小于30mm，认为重合
                                    {
                                        YJKWholeWall.SIMStartIndex[i][j] = YJKNode.SIMIndex[i + 1][ic]; //计算墙起点对应的几何信息索引
                                        nCount = nCount + 1;
                                        break;
                                    }
                                }
                                if (nCount == 0)
                                {
                                    for (int ic = 0; ic < YJKNode.MdlNodeID[i + 1].Length; ic++)
                                    {
                                        if (YJKNode.MdlNodeLoc[i + 1][ic].IsSame(YJKNode.ProMdlNodeLoc[i + 1][k], 80))  //距离小于80mm
                                        {
                                            YJKWholeWall.SIMStartIndex[i][j] = YJKNode.SIMIndex[i + 1][ic]; //计算墙起点对应的几何信息索引
                                            nCount = nCount + 1;
                                            break;
                                        }
                                    }
                                }
                                if (nCount == 0)
                                {
                                    for (int ic = 0; ic < YJKNode.MdlNodeID[i + 1].Length; ic++)
                                    {
                                        if (YJKNode.MdlNodeLoc[i + 1][ic].IsSame(YJKNode.ProMdlNodeLoc[i + 1][k], 180))  //距离小于180mm
                                        {
                                            YJKWholeWall.SIMStartIndex[i][j] = YJKNode.SIMIndex[i + 1][ic]; //计算墙起点对应的几何信息索引
                                            nCount = nCount + 1;
                                            break;
                                        }
                                    }
                                }
                                if (nCount == 0)
                                {
                                    for (int ic = 0; ic < YJKNode.MdlNodeID[i + 1].Length; ic++)
                                    {
                                        if (YJKNode.MdlNodeLoc[i + 1][ic].IsSame(YJKNode.ProMdlNodeLoc[i + 1][k], 300))  //距离小于300mm
                                        {
                                            YJKWholeWall.SIMStartIndex[i][j] = YJKNode.SIMIndex[i + 1][ic]; //计算墙起点对应的几何信息索引
                                            nCount = nCount + 1;
                                            break;
                                        }
                                    }
                                }
                                // If even this pass finds nothing, SIMStartIndex keeps its earlier
                                // value, which is 0 from the allocation if nothing set it.
                                if (nCount == 0)
                                {
                                    for (int ic = 0; ic < YJKNode.MdlNodeID[i + 1].Length; ic++)
                                    {
                                        if (YJKNode.MdlNodeLoc[i + 1][ic].IsSame(YJKNode.ProMdlNodeLoc[i + 1][k], 500))  //距离小于500mm
                                        {
                                            YJKWholeWall.SIMStartIndex[i][j] = YJKNode.SIMIndex[i + 1][ic]; //计算墙起点对应的几何信息索引
                                            nCount = nCount + 1;
                                            break;
                                        }
                                    }
                                }
                            }
                            // The end node uses the same tolerance ladder, but these loops do not
                            // break. Within a pass the last node accepted by IsSame wins, and
                            // nCount counts all accepted nodes.
                            if (YJKWholeWall.ProEndID[i][j] == YJKNode.ProMdlNodeID[i + 1][k])
                            {
                                int nCount = 0;
                                for (int ic = 0; ic < YJKNode.MdlNodeID[i + 1].Length; ic++)
                                {
                                    if (YJKNode.MdlNodeLoc[i + 1][ic].IsSame(YJKNode.ProMdlNodeLoc[i + 1][k], 30))  //距离小于30mm
                                    {
                                        YJKWholeWall.SIMEndIndex[i][j] = YJKNode.SIMIndex[i + 1][ic];//计算墙终点对应的几何信息索引
                                        nCount = nCount + 1;
                                    }
                                }
                                if (nCount == 0)
                                {
                                    for (int ic = 0; ic < YJKNode.MdlNodeID[i + 1].Length; ic++)
                                    {
                                        if (YJKNode.MdlNodeLoc[i + 1][ic].IsSame(YJKNode.ProMdlNodeLoc[i + 1][k], 80))  //距离小于80mm
                                        {
                                            YJKWholeWall.SIMEndIndex[i][j] = YJKNode.SIMIndex[i + 1][ic];//计算出终点对应的几何信息索引
                                            nCount = nCount + 1;
                                        }
                                    }
                                }
                                if (nCount == 0)
                                {
                                    for (int ic = 0; ic < YJKNode.MdlNodeID[i + 1].Length; ic++)
                                    {
                                        if (YJKNode.MdlNodeLoc[i + 1][ic].IsSame(YJKNode.ProMdlNodeLoc[i + 1][k], 180))  //距离小于180mm
                                        {
                                            YJKWholeWall.SIMEndIndex[i][j] = YJKNode.SIMIndex[i + 1][ic];
                                            nCount = nCount + 1;
                                        }
                                    }
                                }
                                if (nCount == 0)
                                {
                                    for (int ic = 0; ic < YJKNode.MdlNodeID[i + 1].Length; ic++)
                                    {
                                        if (YJKNode.MdlNodeLoc[i + 1][ic].IsSame(YJKNode.ProMdlNodeLoc[i + 1][k], 300))  //距离小于300mm
                                        {
                                            YJKWholeWall.SIMEndIndex[i][j] = YJKNode.SIMIndex[i + 1][ic];
                                            nCount = nCount + 1;
                                        }
                                    }
                                }
                                if (nCount == 0)
                                {
                                    for (int ic = 0; ic < YJKNode.MdlNodeID[i + 1].Length; ic++)
                                    {
                                        if (YJKNode.MdlNodeLoc[i + 1][ic].IsSame(YJKNode.ProMdlNodeLoc[i + 1][k], 500))  //距离小于500mm
                                        {
                                            YJKWholeWall.SIMEndIndex[i][j] = YJKNode.SIMIndex[i + 1][ic];
                                            nCount = nCount + 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        //读取板受力筋配筋面积 并装配到地板构建中
        public bool _ReadYJKPlateCal(int level)
        {           
            //板支座钢筋配筋率
            OpenDatabase();
            // Both loaders receive level as an elevation and find the floor themselves. If the
            // support load returns false, the span rebar is not read and false is returned.
            if (!LoadPlateSupports(level))
                return false;
            //支座钢筋读取完成 
            //现在开始读取板跨中钢筋配筋率
            if (!LoadPlateRebarAngles(level))
                return false;
            return true;
        }




        /*功能：连接板配筋SQLite数据库
         */
        private void OpenDatabase()
        {
            // The connection string points SQLite at YJK-jd-Model.yjkhide in ModelPath. The new
            // helper replaces any earlier sqlHelper, which LoadColumnRebar and GetPlateRebarMark
            // also query.
            this.databasePath = "Data Source=" + this.ModelPath + "\\YJK-jd-Model.yjkhide";
            sqlHelper = new SqliteHelper(this.databasePath);
        }

        /*功能：读取板支座钢筋配筋率
         * 返回：false表示读取失败，true表示成功
         */
        private bool LoadPlateSupports(int i)
        {
            // The argument is an elevation: the first floor whose LevelB plus Height lies within
            // 51 of it supplies the floor number. For example, LevelB 3000 and Height 3000 against
            // 6020 differ by 20, so that floor is chosen.
            int floorno = -1;  //根据数据表所存储的层号找出板信息所在的层数
            for (int j = 0; j < this.YJKMdlFloor.FloorNum; j++)
            {
                if (Math.Abs((double)i - (this.YJKMdlFloor.LevelB[j] + this.YJKMdlFloor.Height[j])) < 51.0)
                {
                    floorno = this.YJKMdlFloor.FLoorNo[j];
                    break;
                }
            }
            // The outer arrays are allocated anew on every call. After a call, only the chosen
            // floor's row is filled and the other rows are null.
            this.YJKPlateSupport.MdlSupportID = new long[this.YJKMdlFloor.FloorNum][];
            this.YJKPlateSupport.MdlBeamOrWallID = new long[this.YJKMdlFloor.FloorNum][];
            this.YJKPlateSupport.LeftArea = new int[this.YJKMdlFloor.FloorNum][];
            this.YJKPlateSupport.RightArea = new int[this.YJKMdlFloor.FloorNum][];
            this.YJKPlateSupport.StartLoc = new Point[this.YJKMdlFloor.FloorNum][];
            this.YJKPlateSupport.EndLoc = new Point[this.YJKMdlFloor.FloorNum][];
            int BeamOrWallNum = floorno;       //收集板支座梁墙的实际层号
            // The floor's row count is queried first so the per-support arrays can be sized. An
            // empty result gives 0, and then no rows are read.
            string sql = "select count(*) from DiaoDurRatio where NLc=" + BeamOrWallNum;
            SQLiteDataReader reader = sqlHelper.RunQuery(sql);
            reader.Read();
            int nCount = 0; //读取所有DiaoDurRatio记录条数
            if (reader[0].ToString() != "")
            {
                nCount = Convert.ToInt32(reader[0]);
            }
            this.YJKPlateSupport.MdlSupportID[BeamOrWallNum - 1] = new long[nCount];
            this.YJKPlateSupport.MdlBeamOrWallID[BeamOrWallNum - 1] = new long[nCount];
            this.YJKPlateSupport.LeftArea[BeamOrWallNum - 1] = new int[nCount];
            this.YJKPlateSupport.RightArea[BeamOrWallNum - 1] = new int[nCount];
            this.YJKPlateSupport.StartLoc[BeamOrWallNum - 1] = new Point[nCount];
            this.YJKPlateSupport.EndLoc[BeamOrWallNum - 1] = new Point[nCount];

            sql = "select * from DiaoDurRatio where NLc=" + BeamOrWallNum;
            reader.Close();
            reader = sqlHelper.RunQuery(sql);
            for (int k = 0; k < nCount; k++)//下面执行反复循环读取操作，循环次数就等于改层DiaoDurRatio表的数据条数，即单个体系的所有梁墙的条数
            {
                reader.Read();//读取数据记录
                if (k == 0 && reader[0].ToString() == null)
                {
                    return false;
                }
                // Both IDs are stored as the table value times 1000 plus the zero-based floor, so
                // ID 57 on floor 3 gives 57002. Columns 16 and 17 give the left and right areas.
                this.YJKPlateSupport.MdlSupportID[BeamOrWallNum - 1][k] = Convert.ToInt64(reader[0]) * 1000 + BeamOrWallNum - 1;
                this.YJKPlateSupport.MdlBeamOrWallID[BeamOrWallNum - 1][k] = Convert.ToInt64(reader[1]) * 1000 + BeamOrWallNum - 1;//重复
                this.YJKPlateSupport.LeftArea[BeamOrWallNum - 1][k] = Convert.ToInt32(reader[16]);
                this.YJKPlateSupport.RightArea[BeamOrWallNum - 1][k] = Convert.ToInt32(reader[17]);
            }
            reader.Close();

            // Each support takes its end points from the beam or wall whose ID equals the encoded
            // support ID. The wall check runs after the beam check, so a wall match overwrites a
            // beam match. A support matching neither keeps default StartLoc and EndLoc.
            for (int k = 0; k < nCount; k++)
            {
                int nCo = 0;
                if (this.YJKBeam.MdlBeamID[BeamOrWallNum - 1] != null)         //该层梁信息非空
                {
                    for (int l = 0; l < this.YJKBeam.MdlBeamID[BeamOrWallNum - 1].Length; l++)
                    {
                        if (this.YJKBeam.MdlBeamID[BeamOrWallNum - 1][l] == this.YJKPlateSupport.MdlSupportID[BeamOrWallNum - 1][k])
                        {
                            this.YJKPlateSupport.StartLoc[BeamOrWallNum - 1][k] = new Point(this.YJKBeam.MdlBeamStartLoc[BeamOrWallNum - 1][l]);
                            this.YJKPlateSupport.EndLoc[BeamOrWallNum - 1][k] = new Point(this.YJKBeam.MdlBeamEndLoc[BeamOrWallNum - 1][l]);
                            nCo++;
                            break;
                        }
                    }
                }
                if (this.YJKWall.MdlWallID[BeamOrWallNum - 1] != null)          //该层剪力墙信息非空
                {
                    for (int l = 0; l < this.YJKWall.MdlWallID[BeamOrWallNum - 1].Length; l++)
                    {
                        if (this.YJKWall.MdlWallID[BeamOrWallNum - 1][l] == this.YJKPlateSupport.MdlSupportID[BeamOrWallNum - 1][k])
                        {
                            this.YJKPlateSupport.StartLoc[BeamOrWallNum - 1][k] = new Point(this.YJKWall.MdlWallStartLoc[BeamOrWallNum - 1][l]);
                            this.YJKPlateSupport.EndLoc[BeamOrWallNum - 1][k] = new Point(this.YJKWall.MdlWallEndLoc[BeamOrWallNum - 1][l]);
                            nCo++;
                            break;
                        }
                    }
                }
            }
            this.YJKPlateSupport.GetSIMIndex();
            return true;
        }

        /*功能：板跨中配筋读取
         * 返回：false表示读取失败，true表示成功
         */
        private bool LoadPlateRebarAngles(int i)
        {
            // The floor is found from the elevation exactly as in LoadPlateSupports.
            int floorno = -1;  //根据数据表所存储的层号找出板信息所在的层数
            for (int j = 0; j < this.YJKMdlFloor.FloorNum; j++)
            {
                if (Math.Abs((double)i - (this.YJKMdlFloor.LevelB[j] + this.YJKMdlFloor.Height[j])) < 51.0)
                {
                    floorno = this.YJKMdlFloor.FLoorNo[j];
                    break;
                }
            }
            int LXDcalNum = floorno;
            // The LXD row count for the floor bounds the read loop over the full rows that follow.
            string sql = "select count(*) from LXD where NLc=" + LXDcalNum;
            SQLiteDataReader reader = sqlHelper.RunQuery(sql);
            reader.Read();
            int partici = 0;
            if (reader[0].ToString() != "")
            {
                partici = Convert.ToInt32(reader[0]);
            }
            sql = "select * from LXD where NLc=" + LXDcalNum;//读取LXD表记录，包括板的跨中配筋结果
            reader.Close();
            reader = sqlHelper.RunQuery(sql);
            for (int k = 0; k < partici; k++)//一个楼层的LXD记录为一条，因此执行partici次
            {
                reader.Read();
                if (k == 0 && reader[0].ToString() == null)
                {
                    return false;
                }
                // The plate ID uses the same value * 1000 + floor - 1 form and is found by a
                // linear search of MdlPlateID. Rows without a matching plate are skipped.
                long ipro = Convert.ToInt64(reader[0]) * 1000 + LXDcalNum - 1;
                int nIndex = -1;
                for (int n = 0; n < this.YJKPlate.MdlPlateID[LXDcalNum - 1].Length; n++)
                {
                    if (this.YJKPlate.MdlPlateID[LXDcalNum - 1][n] == ipro)
                    {
                        nIndex = n;
                        break;
                    }
                }
                if (nIndex != -1)
                {
                    // Column 15 holds the rebar angle. Values above 180 lose 360, so 270 becomes
                    // -90 while 180 stays. Inputs from 0 to 360 therefore end in the range above
                    // -180 up to 180.
                    this.YJKPlate.MdlRebarAngle[LXDcalNum - 1][nIndex] = Convert.ToDouble(reader[15]);
                    if (this.YJKPlate.MdlRebarAngle[LXDcalNum - 1][nIndex] > 180)
                    {
                        this.YJKPlate.MdlRebarAngle[LXDcalNum - 1][nIndex] -= 360;
                    }
                    this.YJKPlate.MdlRebarX[LXDcalNum - 1][nIndex] = Convert.ToInt32(reader[31]);     //配筋画面实配结果X
                    this.YJKPlate.MdlRebarY[LXDcalNum - 1][nIndex] = Convert.ToInt32(reader[32]);     //配筋画面实配结果Y
                }
            }
            reader.Close();
            return true;
        }


    }
}
