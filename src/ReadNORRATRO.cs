using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;

using ydb_read;
using TorlaRel;

using StringTable = TextResources.StringTable;

namespace TORLAREL
{
    public partial class ReadNORRATRO
    {
        /// <summary>
        /// 写SIM文件
        /// </summary>
        public void WriteColumnAndWallSIM()
        {
            WriteModelFile();
        }

        private void WriteModelFile()
        {

            // 如果文件存在则清空
            if (File.Exists(SavePath))
            {
                // Creating over an existing file truncates it to zero length; the returned stream
                // is disposed at once so the File.Open below can take the file.
                File.Create(SavePath).Dispose();
            }

            FileStream TmpFs;
            // OpenOrCreate does not truncate, so the earlier File.Create is what empties an
            // existing file; without it a shorter export would leave the old file's tail after the
            // new data.
            TmpFs = File.Open(SavePath, FileMode.OpenOrCreate);
            // Encoding.Default is the system ANSI code page, so the bytes written depend on the
            // machine's regional settings.
            StreamWriter TmpSW = new StreamWriter(TmpFs, Encoding.Default);
            // A running record counter shared by all sections: it is pre-incremented per record,
            // so numbering starts at 1 and continues across the header, node, floor, column and
            // wall sections without restarting.
            int lineNo = 0;

            // Node display order and beam indices must be computed before anything is written,
            // because the node section iterates ShowIndex and every later section writes SIM
            // indices that refer to these nodes.
            NORRATRONode.GetShowIndex();//寻找node节点
            NORRATROBeam.updateSIMIndex();

            #region 写入文件头
            TmpSW.Write(StringTable.DecodeLookup(276));//题头
            TmpSW.Write(StringTable.DecodeLookup(268));

            TmpSW.Write(StringTable.DecodeLookup(330) + (++lineNo) +
                StringTable.DecodeLookup(336) + NORRATROProInfo.BasementNum +
                StringTable.DecodeLookup(3344) + NORRATROProInfo.WallHoriSpace +
                StringTable.DecodeLookup(3362) + NORRATROProInfo.Seismic_Intensity +
                StringTable.DecodeLookup(384));
            TmpSW.Write(StringTable.DecodeLookup(268));

            TmpSW.Write(StringTable.DecodeLookup(390));
            TmpSW.Write(StringTable.DecodeLookup(268));
            TmpSW.Write(StringTable.DecodeLookup(434));
            TmpSW.Write(StringTable.DecodeLookup(268));
            // The node total written here comes from MdlTotalNum, while the loop below writes
            // ShowIndex.Count records; both must agree for a reader that relies on the count.
            TmpSW.Write(StringTable.DecodeLookup(646) + NORRATRONode.MdlTotalNum);
            TmpSW.Write(StringTable.DecodeLookup(268));
            #endregion
            #region 写SIM节点数据
            // ShowIndex holds [floor-group, position] pairs into the jagged node tables, so the
            // output order follows ShowIndex rather than the storage order of MdlNodeLoc.
            for (int i = 0; i < NORRATRONode.ShowIndex.Count; i++)
            {
                int i1 = NORRATRONode.ShowIndex[i][0];
                int j1 = NORRATRONode.ShowIndex[i][1];

                string TmpS00 = StringTable.DecodeLookup(330) + (++lineNo) +
                    StringTable.DecodeLookup(660) + NORRATRONode.SIMIndex[i1][j1] +
                    StringTable.DecodeLookup(688) + NORRATRONode.MdlNodeLoc[i1][j1] +
                    StringTable.DecodeLookup(694) + NORRATRONode.MdlNodeLoc[i1][j1].BeamNum +
                    StringTable.DecodeLookup(702) + NORRATRONode.MdlNodeLoc[i1][j1].WallBeamNum +
                    StringTable.DecodeLookup(702) + NORRATRONode.MdlNodeLoc[i1][j1].ColumnNum +
                    StringTable.DecodeLookup(702) + NORRATRONode.MdlNodeLoc[i1][j1].BraceNum +
                    StringTable.DecodeLookup(702) + NORRATRONode.MdlNodeLoc[i1][j1].WallNum +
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
            // The storey count is written before the storey records, and the loop below writes
            // exactly FloorNum of them.
            TmpSW.Write(StringTable.DecodeLookup(1224) + NORRATROMdlFloor.FloorNum);
            TmpSW.Write(StringTable.DecodeLookup(268));

            // One record per storey. The column and wall counts fall back to 0 when the whole
            // table or that storey's row is null, so storeys without members still produce a
            // record.
            for (int i = 0; i < NORRATROMdlFloor.FloorNum; i++)
            {
                string TmpS00 = StringTable.DecodeLookup(330) + (++lineNo) +
                    StringTable.DecodeLookup(1238) + NORRATROMdlFloor.SIMIndex[i] +
                    StringTable.DecodeLookup(694) +
                    (NORRATROColumn.SIMIndex == null || NORRATROColumn.SIMIndex[i] == null ? 0 : NORRATROColumn.SIMIndex[i].Length) +
                    StringTable.DecodeLookup(688) +
                    (NORRATROWholeWall.SIMIndex == null || NORRATROWholeWall.SIMIndex[i] == null ? 0 : NORRATROWholeWall.SIMIndex[i].Length) +
                    StringTable.DecodeLookup(688) + NORRATROMdlFloor.Height[i] +
                    StringTable.DecodeLookup(688) + (NORRATROMdlFloor.Height[i] + NORRATROMdlFloor.LevelB[i]) +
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

            // The column section header is written even when there are no columns, so the reader
            // always finds the section, possibly empty.
            if (NORRATROColumn.SIMIndex != null)
            {
                for (int i = 0; i < NORRATROMdlFloor.FloorNum; i++)
                {
                    // A storey with no columns has a null row; skipping it keeps the floor index i
                    // aligned with NORRATROMdlFloor.SIMIndex for the storeys that do have columns.
                    if (NORRATROColumn.SIMIndex[i] == null)
                    {
                        continue;
                    }
                    for (int j = 0; j < NORRATROColumn.SIMIndex[i].Length; j++)
                    {
                        string TmpS00 = StringTable.DecodeLookup(330) + (++lineNo) +
                            StringTable.DecodeLookup(4240) + NORRATROMdlFloor.SIMIndex[i] +
                            StringTable.DecodeLookup(694) + NORRATROColumn.SIMIndex[i][j] +
                            StringTable.DecodeLookup(694) + NORRATROColumn.SIMTopIndex[i][j] +
                            StringTable.DecodeLookup(688) + NORRATROColumn.SIMBottomIndex[i][j] +
                            StringTable.DecodeLookup(3292);

                        TmpS00 = TmpS00 + NORRATROColumn.SIMTypeIndex[i][j] +
                            StringTable.DecodeLookup(688) + NORRATROColumn.MdlRot[i][j] +
                            StringTable.DecodeLookup(688) + NORRATROColumn.MdlIsBrace[i][j] +
                            StringTable.DecodeLookup(688) + NORRATROColumn.MdlTopLoc[i][j] +
                            StringTable.DecodeLookup(688) + NORRATROColumn.MdlBottomLoc[i][j] +
                            StringTable.DecodeLookup(688) + NORRATROColumn.MdlSeismisGrade[i][j] +
                            StringTable.DecodeLookup(688) + NORRATROColumn.MdlMaterialType[i][j] +
                            StringTable.DecodeLookup(712);

                        // Only material type 1 gets a continuation line of reinforcement and
                        // strength data; other types end the record after the material field.
                        if (NORRATROColumn.MdlMaterialType[i][j] == 1)
                        {
                            // The extra data begins on a new line, so a type-1 column occupies two
                            // lines under one record number.
                            TmpS00 += StringTable.DecodeLookup(268);
                            TmpS00 += StringTable.DecodeLookup(4270);
                            TmpS00 = TmpS00 + NORRATROColumn.MdlZuStrType[i][j] +
                                StringTable.DecodeLookup(688) + NORRATROColumn.MdlFy[i][j] +
                                StringTable.DecodeLookup(688) + NORRATROColumn.MdlFyv[i][j] +
                                StringTable.DecodeLookup(688) + NORRATROColumn.MdlMdlRcc[i][j] +
                                StringTable.DecodeLookup(688) + NORRATROColumn.MdlUc[i][j] +
                                StringTable.DecodeLookup(688) + NORRATROColumn.MdlUcMax[i][j] +
                                StringTable.DecodeLookup(688) + NORRATROColumn.MdlAsc[i][j] +
                                StringTable.DecodeLookup(688) + NORRATROColumn.MdlAsx[i][j] +
                                StringTable.DecodeLookup(688) + NORRATROColumn.MdlAsy[i][j] +
                                StringTable.DecodeLookup(688) + NORRATROColumn.MdlAsRatio[i][j] +
                                StringTable.DecodeLookup(688) + NORRATROColumn.MdlAsv[i][j] +
                                StringTable.DecodeLookup(688) + NORRATROColumn.MdlAsv0[i][j] +
                                StringTable.DecodeLookup(688) + NORRATROColumn.MdlAsvj[i][j] +
                                StringTable.DecodeLookup(688) + NORRATROColumn.Mdlv[i][j] +
                                StringTable.DecodeLookup(688) + NORRATROColumn.MdlColumnLocInfo[i][j] +
                                StringTable.DecodeLookup(384);
                        }
                        TmpSW.Write(TmpS00);
                        TmpSW.Write(StringTable.DecodeLookup(268));
                    }
                }
            }
            #endregion
            #region 写SIM剪力墙数据
            TmpSW.Write(StringTable.DecodeLookup(4280));
            TmpSW.Write(StringTable.DecodeLookup(268));
            TmpSW.Write(StringTable.DecodeLookup(4324));
            TmpSW.Write(StringTable.DecodeLookup(268));

            // As with columns, the section header is written unconditionally and only the records
            // depend on SIMIndex being present.
            if (NORRATROWholeWall.SIMIndex != null)
            {
                for (int i = 0; i < NORRATROMdlFloor.FloorNum; i++)
                {
                    if (NORRATROWholeWall.SIMIndex[i] == null)
                    {
                        continue;
                    }
                    for (int j = 0; j < NORRATROWholeWall.SIMIndex[i].Length; j++)
                    {
                        string TmpS00 = StringTable.DecodeLookup(330) + (++lineNo) +
                            StringTable.DecodeLookup(4632) + NORRATROMdlFloor.SIMIndex[i] +
                            StringTable.DecodeLookup(694) + NORRATROWholeWall.SIMIndex[i][j] +
                            StringTable.DecodeLookup(694) + NORRATROWholeWall.SIMStartIndex[i][j] +
                            StringTable.DecodeLookup(688) + NORRATROWholeWall.SIMEndIndex[i][j] +
                            StringTable.DecodeLookup(3292);

                        // The first field after the member indices is always written as 0 for
                        // walls, and wall height is taken from the storey height, not from the
                        // wall itself.
                        TmpS00 = TmpS00 + 0 +
                            StringTable.DecodeLookup(688) + NORRATROMdlFloor.Height[i] +
                            StringTable.DecodeLookup(688) + NORRATROWholeWall.MdlWallLength[i][j] +
                            StringTable.DecodeLookup(688) + NORRATROWholeWall.MdlStartLoc[i][j] +
                            StringTable.DecodeLookup(688) + NORRATROWholeWall.MdlEndLoc[i][j] +
                            StringTable.DecodeLookup(688) + NORRATROWholeWall.MdlSeismisGrade[i][j] +
                            StringTable.DecodeLookup(688) + NORRATROWholeWall.MdlMdlRcc[i][j] +
                            StringTable.DecodeLookup(688) + NORRATROWholeWall.MdlBoundaryEleRebarStrength[i][j] +
                            StringTable.DecodeLookup(688) + NORRATROWholeWall.MdlHoriRebarStrength[i][j] +
                            StringTable.DecodeLookup(688) + NORRATROWholeWall.MdlVertRebarStrength[i][j] +
                            StringTable.DecodeLookup(688) + NORRATROWholeWall.MdlHoriRebarRatio[i][j] +
                            StringTable.DecodeLookup(688) + NORRATROWholeWall.MdlVertRebarRatio[i][j] +
                            StringTable.DecodeLookup(688) + NORRATROWholeWall.MdlUc[i][j] +
                            StringTable.DecodeLookup(688) + NORRATROWholeWall.MdlUcmax[i][j] +
                            StringTable.DecodeLookup(688) + System.Math.Max(NORRATROWholeWall.MdlStartAs[i][j], NORRATROWholeWall.MdlEndAs[i][j]) +
                            StringTable.DecodeLookup(688) + NORRATROWholeWall.MdlAsvHori[i][j] +
                            StringTable.DecodeLookup(384);
                        TmpSW.Write(TmpS00);
                        TmpSW.Write(StringTable.DecodeLookup(268));
                    }
                }
            }
            #endregion
            // Closing the writer flushes buffered text; skipping it would leave the file
            // truncated. No try/finally surrounds the writes, so an exception partway leaves the
            // stream open and the file partly written.
            TmpSW.Close();
            TmpFs.Close();
        }

        public void WriteColumnSIM()
        {
            WriteReportFile();
        }
    }
}
