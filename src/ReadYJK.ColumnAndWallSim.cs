/*
 * Writes a structural model's nodes, storeys, columns and shear walls to a text SIM file at
 * SavePath, taking every value from the static YJKNode, YJKMdlFloor, YJKColumn, YJKWholeWall and
 * YJKProInfo tables. Every literal piece of text comes from StringTable.DecodeLookup by number and
 * is joined with the model values by string concatenation. Sections are written in a fixed order:
 * header, nodes, storeys, columns, walls. A single counter, lineNo, numbers the records across all
 * sections.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;


using StringTable = TextResources.StringTable;

namespace TORLAREL
{
    public partial class ReadYJK
    {
        /// <summary>
        /// 写SIM文件
        /// </summary>
        public void WriteColumnAndWallSIM()
        {
            // The public entry point only forwards to WriteModelFile.
            WriteModelFile();
        }

        /// <summary>
        /// Writes the whole file in one pass through one StreamWriter and closes it at the end.
        /// </summary>
        private void WriteModelFile()
        {

            // 如果文件存在则清空
            if (File.Exists(SavePath))
            {
                // File.Create truncates an existing file to zero length. Without this,
                // FileMode.OpenOrCreate below would write over the old bytes from the start and
                // leave any longer old tail at the end of the file.
                File.Create(SavePath).Dispose();
            }

            FileStream TmpFs;
            TmpFs = File.Open(SavePath, FileMode.OpenOrCreate);
            // Text is encoded with Encoding.Default, the platform's default encoding, not a fixed
            // one.
            StreamWriter TmpSW = new StreamWriter(TmpFs, Encoding.Default);
            // lineNo is pre-incremented once per record and never reset between sections. For
            // example, with 3 shown nodes and 2 floors, the header is record 1, the nodes are 2 to
            // 4, the floors are 5 and 6, and the first column is 7.
            int lineNo = 0;

            // Called before the node loop, which reads YJKNode.ShowIndex.
            YJKNode.GetShowIndex();//寻找node节点
            YJKBeam.updateSIMIndex();

            #region 写入文件头
            TmpSW.Write(StringTable.DecodeLookup(276));//题头
            TmpSW.Write(StringTable.DecodeLookup(268));

            // The first numbered record carries the basement count, the wall horizontal spacing
            // and the seismic intensity from YJKProInfo.
            TmpSW.Write(StringTable.DecodeLookup(330) + (++lineNo) +
                StringTable.DecodeLookup(336) + YJKProInfo.BasementNum +
                StringTable.DecodeLookup(3344) + YJKProInfo.WallHoriSpace +
                StringTable.DecodeLookup(3362) + YJKProInfo.Seismic_Intensity +
                StringTable.DecodeLookup(384));
            // Lookup 268 is written after every heading and every record in the file.
            TmpSW.Write(StringTable.DecodeLookup(268));

            TmpSW.Write(StringTable.DecodeLookup(390));
            TmpSW.Write(StringTable.DecodeLookup(268));
            TmpSW.Write(StringTable.DecodeLookup(434));
            TmpSW.Write(StringTable.DecodeLookup(268));
            // The node count comes from YJKNode.MdlTotalNum. The loop below runs over
            // ShowIndex.Count instead.
            TmpSW.Write(StringTable.DecodeLookup(646) + YJKNode.MdlTotalNum);
            TmpSW.Write(StringTable.DecodeLookup(268));
            #endregion
            #region 写SIM节点数据
            // Each ShowIndex entry is a pair [i1, j1] that indexes the jagged SIMIndex and
            // MdlNodeLoc tables. Nodes are written in ShowIndex order.
            for (int i = 0; i < YJKNode.ShowIndex.Count; i++)
            {
                int i1 = YJKNode.ShowIndex[i][0];
                int j1 = YJKNode.ShowIndex[i][1];

                // A node record holds its SIM index, its location, and the counts of beams, wall
                // beams, columns, braces and walls at that node.
                string TmpS00 = StringTable.DecodeLookup(330) + (++lineNo) +
                    StringTable.DecodeLookup(660) + YJKNode.SIMIndex[i1][j1] +
                    StringTable.DecodeLookup(688) + YJKNode.MdlNodeLoc[i1][j1] +
                    StringTable.DecodeLookup(694) + YJKNode.MdlNodeLoc[i1][j1].BeamNum +
                    StringTable.DecodeLookup(702) + YJKNode.MdlNodeLoc[i1][j1].WallBeamNum +
                    StringTable.DecodeLookup(702) + YJKNode.MdlNodeLoc[i1][j1].ColumnNum +
                    StringTable.DecodeLookup(702) + YJKNode.MdlNodeLoc[i1][j1].BraceNum +
                    StringTable.DecodeLookup(702) + YJKNode.MdlNodeLoc[i1][j1].WallNum +
                    StringTable.DecodeLookup(712);
                TmpSW.Write(TmpS00);
                TmpSW.Write(StringTable.DecodeLookup(268));
            }
            #endregion

            #region 写SIM楼层数据
            TmpSW.Write(StringTable.DecodeLookup(944));
            TmpSW.Write(StringTable.DecodeLookup(268));
            TmpSW.Write(StringTable.DecodeLookup(3378));
            TmpSW.Write(StringTable.DecodeLookup(268));
            // The storey loop below also runs to YJKMdlFloor.FloorNum, so the written count
            // matches the number of storey records.
            TmpSW.Write(StringTable.DecodeLookup(1224) + YJKMdlFloor.FloorNum);
            TmpSW.Write(StringTable.DecodeLookup(268));

            for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
            {
                // Column and wall counts per storey are the lengths of that storey's SIMIndex
                // rows, or 0 when the whole table or the row is null. The last value is Height
                // plus LevelB; for example, Height 3.0 and LevelB 6.0 give 9.0.
                string TmpS00 = StringTable.DecodeLookup(330) + (++lineNo) +
                    StringTable.DecodeLookup(1238) + YJKMdlFloor.SIMIndex[i] +
                    StringTable.DecodeLookup(694) +
                    (YJKColumn.SIMIndex == null || YJKColumn.SIMIndex[i] == null ? 0 : YJKColumn.SIMIndex[i].Length) +
                    StringTable.DecodeLookup(688) +
                    (YJKWholeWall.SIMIndex == null || YJKWholeWall.SIMIndex[i] == null ? 0 : YJKWholeWall.SIMIndex[i].Length) +
                    StringTable.DecodeLookup(688) + YJKMdlFloor.Height[i] +
                    StringTable.DecodeLookup(688) + (YJKMdlFloor.Height[i] + YJKMdlFloor.LevelB[i]) +
                    StringTable.DecodeLookup(1266);
                TmpSW.Write(TmpS00);
                TmpSW.Write(StringTable.DecodeLookup(268));
            }
            #endregion

            #region 写SIM柱子构件数据
            TmpSW.Write(StringTable.DecodeLookup(3562));
            TmpSW.Write(StringTable.DecodeLookup(268));
            TmpSW.Write(StringTable.DecodeLookup(3606));
            TmpSW.Write(StringTable.DecodeLookup(268));
            TmpSW.Write(StringTable.DecodeLookup(3766));
            TmpSW.Write(StringTable.DecodeLookup(268));
            TmpSW.Write(StringTable.DecodeLookup(3814));
            TmpSW.Write(StringTable.DecodeLookup(268));
            TmpSW.Write(StringTable.DecodeLookup(3970));
            TmpSW.Write(StringTable.DecodeLookup(268));

            // When the column table is null, the column headings above are still written but no
            // column records are.
            if (YJKColumn.SIMIndex != null)
            {
                // Storeys are indexed by i up to FloorNum, so each per-column table must have at
                // least FloorNum rows. Row i of each table must also be as long as
                // YJKColumn.SIMIndex[i].
                for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
                {
                    // A storey with no columns has a null row; skipping it keeps the floor index i
                    // aligned with YJKMdlFloor.SIMIndex for the storeys that do have columns.
                    if (YJKColumn.SIMIndex[i] == null)
                    {
                        continue;
                    }
                    for (int j = 0; j < YJKColumn.SIMIndex[i].Length; j++)
                    {
                        // A column record starts with the storey's SIM index, the column's SIM
                        // index, and its top and bottom node indices.
                        string TmpS00 = StringTable.DecodeLookup(330) + (++lineNo) +
                            StringTable.DecodeLookup(4240) + YJKMdlFloor.SIMIndex[i] +
                            StringTable.DecodeLookup(694) + YJKColumn.SIMIndex[i][j] +
                            StringTable.DecodeLookup(694) + YJKColumn.SIMTopIndex[i][j] +
                            StringTable.DecodeLookup(688) + YJKColumn.SIMBottomIndex[i][j] +
                            StringTable.DecodeLookup(3292);

                        // The second half adds the type index, rotation, brace flag, top and
                        // bottom locations, seismic grade and material type.
                        TmpS00 = TmpS00 + YJKColumn.SIMTypeIndex[i][j] +
                            StringTable.DecodeLookup(688) + YJKColumn.MdlRot[i][j] +
                            StringTable.DecodeLookup(688) + YJKColumn.MdlIsBrace[i][j] +
                            StringTable.DecodeLookup(688) + YJKColumn.MdlTopLoc[i][j] +
                            StringTable.DecodeLookup(688) + YJKColumn.MdlBottomLoc[i][j] +
                            StringTable.DecodeLookup(688) + YJKColumn.MdlSeismisGrade[i][j] +
                            StringTable.DecodeLookup(688) + YJKColumn.MdlMaterialType[i][j] +
                            StringTable.DecodeLookup(712);

                        // Only material type 1 adds a second text line of reinforcement data to
                        // the same record, so lineNo is not incremented for it.
                        if (YJKColumn.MdlMaterialType[i][j] == 1)
                        {
                            TmpS00 += StringTable.DecodeLookup(268);
                            TmpS00 += StringTable.DecodeLookup(4270);
                            TmpS00 = TmpS00 + YJKColumn.MdlZuStrType[i][j] +
                                StringTable.DecodeLookup(688) + YJKColumn.MdlFy[i][j] +
                                StringTable.DecodeLookup(688) + YJKColumn.MdlFyv[i][j] +
                                StringTable.DecodeLookup(688) + YJKColumn.MdlMdlRcc[i][j] +
                                StringTable.DecodeLookup(688) + YJKColumn.MdlUc[i][j] +
                                StringTable.DecodeLookup(688) + YJKColumn.MdlUcMax[i][j] +
                                StringTable.DecodeLookup(688) + YJKColumn.MdlAsc[i][j] +
                                StringTable.DecodeLookup(688) + YJKColumn.MdlAsx[i][j] +
                                StringTable.DecodeLookup(688) + YJKColumn.MdlAsy[i][j] +
                                StringTable.DecodeLookup(688) + YJKColumn.MdlAsRatio[i][j] +
                                StringTable.DecodeLookup(688) + YJKColumn.MdlAsv[i][j] +
                                StringTable.DecodeLookup(688) + YJKColumn.MdlAsv0[i][j] +
                                StringTable.DecodeLookup(688) + YJKColumn.MdlAsvj[i][j] +
                                StringTable.DecodeLookup(688) + YJKColumn.Mdlv[i][j] +
                                StringTable.DecodeLookup(688) + YJKColumn.MdlColumnLocInfo[i][j] +
                                StringTable.DecodeLookup(384);
                        }
                        // The whole record, including the optional second line, goes out in one
                        // Write.
                        TmpSW.Write(TmpS00);
                        TmpSW.Write(StringTable.DecodeLookup(268));
                    }
                }
            }
            #endregion
            #region 写SIM剪力墙数据
            // As with columns, the wall headings are written even when there are no wall records.
            TmpSW.Write(StringTable.DecodeLookup(4280));
            TmpSW.Write(StringTable.DecodeLookup(268));
            TmpSW.Write(StringTable.DecodeLookup(4324));
            TmpSW.Write(StringTable.DecodeLookup(268));

            // Null wall tables or null storey rows produce no records and do not shift the storey
            // index i.
            if (YJKWholeWall.SIMIndex != null)
            {
                for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
                {
                    if (YJKWholeWall.SIMIndex[i] == null)
                    {
                        continue;
                    }
                    for (int j = 0; j < YJKWholeWall.SIMIndex[i].Length; j++)
                    {
                        // A wall record identifies the storey, the wall's SIM index and its start
                        // and end node indices.
                        string TmpS00 = StringTable.DecodeLookup(330) + (++lineNo) +
                            StringTable.DecodeLookup(4632) + YJKMdlFloor.SIMIndex[i] +
                            StringTable.DecodeLookup(694) + YJKWholeWall.SIMIndex[i][j] +
                            StringTable.DecodeLookup(694) + YJKWholeWall.SIMStartIndex[i][j] +
                            StringTable.DecodeLookup(688) + YJKWholeWall.SIMEndIndex[i][j] +
                            StringTable.DecodeLookup(3292);

                        // The fixed 0 is written where column records carry SIMTypeIndex. The wall
                        // height is the storey's Height, not a per-wall value.
                        TmpS00 = TmpS00 + 0 +
                            StringTable.DecodeLookup(688) + YJKMdlFloor.Height[i] +
                            StringTable.DecodeLookup(688) + YJKWholeWall.MdlWallLength[i][j] +
                            StringTable.DecodeLookup(688) + YJKWholeWall.MdlStartLoc[i][j] +
                            StringTable.DecodeLookup(688) + YJKWholeWall.MdlEndLoc[i][j] +
                            StringTable.DecodeLookup(688) + YJKWholeWall.MdlSeismisGrade[i][j] +
                            StringTable.DecodeLookup(688) + YJKWholeWall.MdlMdlRcc[i][j] +
                            StringTable.DecodeLookup(688) + YJKWholeWall.MdlBoundaryEleRebarStrength[i][j] +
                            StringTable.DecodeLookup(688) + YJKWholeWall.MdlHoriRebarStrength[i][j] +
                            StringTable.DecodeLookup(688) + YJKWholeWall.MdlVertRebarStrength[i][j] +
                            StringTable.DecodeLookup(688) + YJKWholeWall.MdlHoriRebarRatio[i][j] +
                            StringTable.DecodeLookup(688) + YJKWholeWall.MdlVertRebarRatio[i][j] +
                            StringTable.DecodeLookup(688) + YJKWholeWall.MdlUc[i][j] +
                            StringTable.DecodeLookup(688) + YJKWholeWall.MdlUcmax[i][j] +
                            StringTable.DecodeLookup(688) + System.Math.Max(YJKWholeWall.MdlStartAs[i][j], YJKWholeWall.MdlEndAs[i][j]) +
                            StringTable.DecodeLookup(688) + YJKWholeWall.MdlAsvHori[i][j] +
                            StringTable.DecodeLookup(384);
                        TmpSW.Write(TmpS00);
                        TmpSW.Write(StringTable.DecodeLookup(268));
                    }
                }
            }
            #endregion
            // Closing the writer flushes its buffered text to the stream before the stream itself
            // is closed.
            TmpSW.Close();
            TmpFs.Close();
        }

        /// <summary>
        /// Unlike WriteColumnAndWallSIM, this entry forwards to WriteReportFile, not
        /// WriteModelFile.
        /// </summary>
        public void WriteColumnSIM()
        {
            WriteReportFile();
        }
    }
}
