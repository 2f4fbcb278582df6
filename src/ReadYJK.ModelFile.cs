/*
 * Writes the in-memory YJK model into a text file at SavePath, one numbered record per node,
 * section type, floor and member, reading from the static YJKNode, section-type, floor and member
 * classes and from capTypeList. SaveModelFile truncates or creates the file and runs the node and
 * beam index helpers. It then writes sections in a fixed order: project info, nodes, beam, column,
 * wall and plate sections, optional cap types, floors, and then column, wall, beam and plate
 * members. Every piece of record text comes from Strings.DecodeLookup entries, and one counter
 * numbers the records across all sections. Writing beam members also rewrites YJKBeam material
 * types in place and can show a message box.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;

namespace TORLAREL
{
    using Strings = TextResources.StringTable;

    public partial class ReadYJK
    {
        /// <summary>
        /// Takes no arguments and returns nothing. All input comes from static model classes and
        /// the capTypeList field, and the output path comes from SavePath. IO failures are not
        /// caught and pass to the caller; the writer sits in a using block, so it is disposed even
        /// if an exception is thrown partway through writing.
        /// </summary>
        private void SaveModelFile()
        {
            // An existing file is cut to zero length first, because FileMode.OpenOrCreate opens a
            // file without truncating it. Without this step, a new output shorter than the old
            // file would leave the old file's tail after the new text.
            if (System.IO.File.Exists(SavePath))
            {
                System.IO.File.Create(SavePath).Dispose();
            }
            // OpenOrCreate creates the file when it is missing, so both paths end with an empty
            // file and writing starts at offset zero.
            FileStream fs = File.Open(SavePath, FileMode.OpenOrCreate);
            // Encoding.Default is the platform's default encoding, so the bytes written for any
            // non-ASCII text depend on the runtime and the machine that runs this.
            using (StreamWriter sr = new StreamWriter(fs, Encoding.Default))
            {
                // Record counter shared by every section below. Each record prefix uses ++i, so
                // numbering starts at 1 and runs on across sections without restarting. With three
                // nodes and two beam section types, the project line is record 1, the nodes are 2
                // to 4 and the beam sections are 5 and 6.
                int i = 0;
                //生成模型杆件索引
                YJKNode.GetShowIndex();
                // Both index helpers run before anything is written. The node loop below reads
                // YJKNode.ShowIndex and the later loops read SIMIndex arrays, so these calls must
                // stay ahead of the writes.
                YJKBeam.updateSIMIndex();

                // The output opens with header entries that carry no record number; the 268 entry
                // is written after each header and after every record in the file.
                sr.Write(Strings.DecodeLookup(276));
                sr.Write(Strings.DecodeLookup(268));
                // The project line takes record number 1 and carries YJKProInfo.BasementNum
                // between entries 336 and 384.
                sr.Write(Strings.DecodeLookup(330) + (++i) + Strings.DecodeLookup(336) + YJKProInfo.BasementNum + Strings.DecodeLookup(384) + Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(390));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(434));
                sr.Write(Strings.DecodeLookup(268));
                // MdlTotalNum is written as a count on its own. The loop below runs over
                // ShowIndex.Count entries, not over this value.
                sr.Write(Strings.DecodeLookup(646) + YJKNode.MdlTotalNum + Strings.DecodeLookup(268));

                //写入标准层编号及其节点数
                for (int i1 = 0; i1 < YJKNode.ShowIndex.Count; i1++)
                {
                    // Each ShowIndex entry is a coordinate pair: element 0 picks the outer array
                    // and element 1 the inner array of both SIMIndex and MdlNodeLoc. The entry
                    // [2,5] writes SIMIndex[2][5] and the counts stored on MdlNodeLoc[2][5].
                    int indexTopoX = YJKNode.ShowIndex[i1][0];
                    int indexTopoY = YJKNode.ShowIndex[i1][1];
                    // After the node index and the text of MdlNodeLoc itself come five member
                    // counts in a fixed order: BeamNum, WallBeamNum, ColumnNum, BraceNum, WallNum.
                    // Entry 694 follows the location, entry 702 separates the counts and entry 712
                    // closes the record.
                    sr.Write(Strings.DecodeLookup(330) + (++i) + Strings.DecodeLookup(660) + YJKNode.SIMIndex[indexTopoX][indexTopoY] +
                             Strings.DecodeLookup(688) + YJKNode.MdlNodeLoc[indexTopoX][indexTopoY] + Strings.DecodeLookup(694) +
                             YJKNode.MdlNodeLoc[indexTopoX][indexTopoY].BeamNum + Strings.DecodeLookup(702) + YJKNode.MdlNodeLoc[indexTopoX][indexTopoY].WallBeamNum +
                             Strings.DecodeLookup(702) + YJKNode.MdlNodeLoc[indexTopoX][indexTopoY].ColumnNum + Strings.DecodeLookup(702) +
                             YJKNode.MdlNodeLoc[indexTopoX][indexTopoY].BraceNum + Strings.DecodeLookup(702) + YJKNode.MdlNodeLoc[indexTopoX][indexTopoY].WallNum + Strings.DecodeLookup(712) + Strings.DecodeLookup(268));
                }
                //截面部分写入

                //写入梁截面信息
                sr.Write(Strings.DecodeLookup(720));
                // Each section-type block opens with two header entries and then a count line that
                // starts with entry 866.
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(780));
                sr.Write(Strings.DecodeLookup(268));

                //写入梁截面数量
                sr.Write(Strings.DecodeLookup(866) + YJKBeamType.BeamTypeNum + Strings.DecodeLookup(268));
                // Runs over BeamTypeNum entries, so SIMIndex, BeamSectPara and BeamTypeMat must
                // each hold at least that many elements.
                for (int i2 = 0; i2 < YJKBeamType.BeamTypeNum; i2++)
                {
                    // Each record lists fifteen section parameters in a fixed order: Type, B, H,
                    // U, T, D, F, L, P, N, Q, U1, T1, D1, F1. Entry 688 goes between them and 384
                    // after the last; the three statements only split one long concatenation.
                    string BeamSectionStr = Strings.DecodeLookup(330) + (++i) + Strings.DecodeLookup(884) + YJKBeamType.SIMIndex[i2] +
                                            Strings.DecodeLookup(688) + YJKBeamType.BeamSectPara[i2].Type +
                                            Strings.DecodeLookup(688) + YJKBeamType.BeamSectPara[i2].B +
                                            Strings.DecodeLookup(688) + YJKBeamType.BeamSectPara[i2].H +
                                            Strings.DecodeLookup(688) + YJKBeamType.BeamSectPara[i2].U +
                                            Strings.DecodeLookup(688) + YJKBeamType.BeamSectPara[i2].T +
                                            Strings.DecodeLookup(688) + YJKBeamType.BeamSectPara[i2].D + Strings.DecodeLookup(688);
                    BeamSectionStr = BeamSectionStr + YJKBeamType.BeamSectPara[i2].F + Strings.DecodeLookup(688) +
                                     YJKBeamType.BeamSectPara[i2].L + Strings.DecodeLookup(688) +
                                     YJKBeamType.BeamSectPara[i2].P + Strings.DecodeLookup(688) +
                                     YJKBeamType.BeamSectPara[i2].N + Strings.DecodeLookup(688) +
                                     YJKBeamType.BeamSectPara[i2].Q + Strings.DecodeLookup(688);
                    BeamSectionStr = BeamSectionStr + YJKBeamType.BeamSectPara[i2].U1 + Strings.DecodeLookup(688) +
                                     YJKBeamType.BeamSectPara[i2].T1 + Strings.DecodeLookup(688) +
                                     YJKBeamType.BeamSectPara[i2].D1 + Strings.DecodeLookup(688) +
                                     YJKBeamType.BeamSectPara[i2].F1 + Strings.DecodeLookup(384);
                    // Material codes 6 and 5 each append one extra trailing entry. Any other code
                    // leaves the record ending at 384.
                    if (YJKBeamType.BeamTypeMat[i2] == 6) BeamSectionStr += Strings.DecodeLookup(924);
                    else if (YJKBeamType.BeamTypeMat[i2] == 5) BeamSectionStr += Strings.DecodeLookup(934);
                    sr.Write(BeamSectionStr);
                    sr.Write(Strings.DecodeLookup(268));
                }


                //写入柱截面
                sr.Write(Strings.DecodeLookup(4658));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(4714));
                sr.Write(Strings.DecodeLookup(268));

                //写入柱截面数量
                sr.Write(Strings.DecodeLookup(866) + YJKColumnType.ColumnTypeNum + Strings.DecodeLookup(268));
                // Column section types use the beam section layout and the same fifteen-parameter
                // order. ColumnTypeMat codes 6 and 5 add the same trailing entries.
                for (int i2 = 0; i2 < YJKColumnType.ColumnTypeNum; i2++)
                {
                    string ColumnSectionStr = Strings.DecodeLookup(330) + (++i) + Strings.DecodeLookup(4812) + YJKColumnType.SIMIndex[i2] +
                                              Strings.DecodeLookup(688) + YJKColumnType.ColumnSectPara[i2].Type +
                                              Strings.DecodeLookup(688) + YJKColumnType.ColumnSectPara[i2].B +
                                              Strings.DecodeLookup(688) + YJKColumnType.ColumnSectPara[i2].H +
                                              Strings.DecodeLookup(688) + YJKColumnType.ColumnSectPara[i2].U +
                                              Strings.DecodeLookup(688) + YJKColumnType.ColumnSectPara[i2].T +
                                              Strings.DecodeLookup(688) + YJKColumnType.ColumnSectPara[i2].D + Strings.DecodeLookup(688);
                    ColumnSectionStr = ColumnSectionStr + YJKColumnType.ColumnSectPara[i2].F + Strings.DecodeLookup(688) +
                                       YJKColumnType.ColumnSectPara[i2].L + Strings.DecodeLookup(688) +
                                       YJKColumnType.ColumnSectPara[i2].P + Strings.DecodeLookup(688) +
                                       YJKColumnType.ColumnSectPara[i2].N + Strings.DecodeLookup(688) +
                                       YJKColumnType.ColumnSectPara[i2].Q + Strings.DecodeLookup(688);
                    ColumnSectionStr = ColumnSectionStr + YJKColumnType.ColumnSectPara[i2].U1 + Strings.DecodeLookup(688) +
                                       YJKColumnType.ColumnSectPara[i2].T1 + Strings.DecodeLookup(688) +
                                       YJKColumnType.ColumnSectPara[i2].D1 + Strings.DecodeLookup(688) +
                                       YJKColumnType.ColumnSectPara[i2].F1 + Strings.DecodeLookup(384);
                    if (YJKColumnType.ColumnTypeMat[i2] == 6) ColumnSectionStr += Strings.DecodeLookup(924);
                    else if (YJKColumnType.ColumnTypeMat[i2] == 5) ColumnSectionStr += Strings.DecodeLookup(934);
                    sr.Write(ColumnSectionStr);
                    sr.Write(Strings.DecodeLookup(268));
                }

                //写入墙截面
                sr.Write(Strings.DecodeLookup(4848));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(4910));
                sr.Write(Strings.DecodeLookup(268));

                //写入墙截面数量
                sr.Write(Strings.DecodeLookup(866) + YJKWallType.WallTypeNum + Strings.DecodeLookup(268));
                // A wall section record has only four values: SIMIndex, WallTypeKind, WallTypeB
                // and WallTypeH, closed by entry 5004.
                for (int i2 = 0; i2 < YJKWallType.WallTypeNum; i2++)
                {
                    string WallSectionStr = Strings.DecodeLookup(330) + (++i) + Strings.DecodeLookup(4964) +
                                            YJKWallType.SIMIndex[i2] +
                                            Strings.DecodeLookup(688) + YJKWallType.WallTypeKind[i2] +
                                            Strings.DecodeLookup(688) + YJKWallType.WallTypeB[i2] +
                                            Strings.DecodeLookup(688) + YJKWallType.WallTypeH[i2] +
                                            Strings.DecodeLookup(5004);
                    sr.Write(WallSectionStr);
                    sr.Write(Strings.DecodeLookup(268));
                }

                //写入板截面
                sr.Write(Strings.DecodeLookup(5026));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(5090));
                sr.Write(Strings.DecodeLookup(268));

                //写入板截面数量
                sr.Write(Strings.DecodeLookup(866) + YJKPlateType.PlateTypeNum + Strings.DecodeLookup(268));
                for (int i2 = 0; i2 < YJKPlateType.PlateTypeNum; i2++)
                {
                    // Plate section types are numbered by position as i2 + 1, starting at 1, not
                    // from a SIMIndex array. The second field is always the literal 0 and the
                    // third is PlateThick. Plate member records below write SIMThickIndex + 1,
                    // which matches this numbering when SIMThickIndex is a zero-based position in
                    // PlateThick.
                    string PlateSectionStr = Strings.DecodeLookup(330) + (++i) + Strings.DecodeLookup(5124) + (i2 + 1) +
                                             Strings.DecodeLookup(688) + 0 +
                                             Strings.DecodeLookup(688) + YJKPlateType.PlateThick[i2] +
                                             Strings.DecodeLookup(384);
                    sr.Write(PlateSectionStr);
                    sr.Write(Strings.DecodeLookup(268));
                }


                #region 写入广义构件信息
                //写入广义截面类型
                if (capTypeList.Count > 0)
                {
                    // This block is written only when capTypeList has entries. A model with no cap
                    // types has no cap-type headers and no zero count here.
                    sr.Write(Strings.DecodeLookup(5168));
                    sr.Write(Strings.DecodeLookup(268));
                    sr.Write(Strings.DecodeLookup(5228));
                    sr.Write(Strings.DecodeLookup(268));
                    // The count and the following 268 entry are written in two calls rather than
                    // one concatenation; the bytes written are the same.
                    sr.Write(Strings.DecodeLookup(866) + capTypeList.Count);
                    sr.Write(Strings.DecodeLookup(268));
                    for (int i2 = 0; i2 < capTypeList.Count; i2++)
                    {
                        // Cap type ids are the zero-based list position, unlike plate sections,
                        // which start at 1. Each record holds CapKind, then W, L, H, SW, SL and
                        // SH, each converted with ToString.
                        string capBeamStr = Strings.DecodeLookup(330) + (++i) + Strings.DecodeLookup(5288) + i2.ToString() +
                                                Strings.DecodeLookup(688) + capTypeList[i2].CapKind.ToString() +
                                                Strings.DecodeLookup(688) + capTypeList[i2].W.ToString() +
                                                Strings.DecodeLookup(688) + capTypeList[i2].L.ToString() +
                                                Strings.DecodeLookup(688) + capTypeList[i2].H.ToString() +
                                                Strings.DecodeLookup(688) + capTypeList[i2].SW.ToString() +
                                                Strings.DecodeLookup(688) + capTypeList[i2].SL.ToString() +
                                                Strings.DecodeLookup(688) + capTypeList[i2].SH.ToString() +
                                                Strings.DecodeLookup(384);
                        sr.Write(capBeamStr);
                        sr.Write(Strings.DecodeLookup(268));
                    }
                }
                #endregion


                //写入标准层构件数量，标准层构件名称
                sr.Write(Strings.DecodeLookup(944));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(986));
                sr.Write(Strings.DecodeLookup(268));

                //写入标准层信息
                sr.Write(Strings.DecodeLookup(1224) + YJKMdlFloor.FloorNum);
                sr.Write(Strings.DecodeLookup(268));
                for (int i2 = 0; i2 < YJKMdlFloor.FloorNum; i2++)
                {
                    string floorStr = "";
                    // Floor records are indexed by floor position i2, and the same i2 picks the
                    // per-floor arrays of every member class. Those arrays must therefore follow
                    // YJKMdlFloor's floor order and hold at least FloorNum entries when they are
                    // not null.
                    floorStr = Strings.DecodeLookup(330) + (++i) + Strings.DecodeLookup(1238) + YJKMdlFloor.SIMIndex[i2] + Strings.DecodeLookup(694);

                    // Each member count is the length of that class's per-floor array. A null
                    // outer array or a null floor entry writes 0, so a floor with no beams still
                    // gets a complete record with every slot filled.
                    if (YJKBeam.SIMIndex == null || YJKBeam.SIMIndex[i2] == null) floorStr += 0 + Strings.DecodeLookup(688);
                    else floorStr = floorStr + YJKBeam.SIMIndex[i2].Length + Strings.DecodeLookup(688);

                    // This slot, between the beam count and the brace count, is always written as
                    // 0.
                    floorStr += 0 + Strings.DecodeLookup(688);

                    if (YJKBrace.SIMIndex == null || YJKBrace.SIMIndex[i2] == null) floorStr += 0 + Strings.DecodeLookup(688);
                    else floorStr = floorStr + YJKBrace.SIMIndex[i2].Length + Strings.DecodeLookup(688);

                    if (YJKColumn.SIMIndex == null || YJKColumn.SIMIndex[i2] == null) floorStr += 0 + Strings.DecodeLookup(688);
                    else floorStr = $"{floorStr}{YJKColumn.SIMIndex[i2].Length}{Strings.DecodeLookup(688)}";

                    if (YJKWall.SIMIndex == null || YJKWall.SIMIndex[i2] == null) floorStr += 0 + Strings.DecodeLookup(688);
                    else floorStr += YJKWall.SIMIndex[i2].Length + Strings.DecodeLookup(688);

                    if (YJKPlate.SIMIndex == null || YJKPlate.SIMIndex[i2] == null) floorStr += 0 + Strings.DecodeLookup(688);
                    else floorStr += YJKPlate.SIMIndex[i2].Length + Strings.DecodeLookup(688);

                    // The last two values are Height and Height plus LevelB. With Height 3000 and
                    // LevelB 6000 they are written as 3000 and 9000, followed by the closing entry
                    // 1266.
                    floorStr = floorStr + YJKMdlFloor.Height[i2] + Strings.DecodeLookup(688) + (YJKMdlFloor.Height[i2] + YJKMdlFloor.LevelB[i2]) + Strings.DecodeLookup(1266);

                    sr.Write(floorStr);
                    sr.Write(Strings.DecodeLookup(268));
                }


                // The column member headers are written even when no columns exist, unlike the
                // cap-type section, which is skipped when empty.
                sr.Write(Strings.DecodeLookup(3562));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(3606));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(3766));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(3814));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(5328));
                sr.Write(Strings.DecodeLookup(268));

                // Column records: one line per column per floor, skipping floors whose column
                // array is null. YJKColumn.SIMIndex is assumed to have at least FloorNum entries.
                if (YJKColumn.SIMIndex != null) //按标准层数量
                {
                    // Only the first FloorNum outer entries are visited. Floors with a null column
                    // array are skipped and use no record numbers.
                    for (int i2 = 0; i2 < YJKMdlFloor.FloorNum; i2++)
                    {
                        if (YJKColumn.SIMIndex[i2] != null)
                        {
                            // The top, bottom, type, rotation, location, grade and material arrays
                            // are read at the same [i2][i3] without null checks, so each must be
                            // shaped like SIMIndex on every floor that has columns.
                            for (int i3 = 0; i3 < YJKColumn.SIMIndex[i2].Length; i3++)
                            {
                                // A column record gives the floor index, column index, top and
                                // bottom node indices, then section type, rotation, MdlIsBrace,
                                // top and bottom locations, MdlSeismisGrade and material type,
                                // ending with entry 712.
                                string ColumnStr = Strings.DecodeLookup(330) + (++i) + Strings.DecodeLookup(4240) + YJKMdlFloor.SIMIndex[i2] +
                                                   Strings.DecodeLookup(694) + YJKColumn.SIMIndex[i2][i3] + Strings.DecodeLookup(694) + YJKColumn.SIMTopIndex[i2][i3] + Strings.DecodeLookup(688) + YJKColumn.SIMBottomIndex[i2][i3] + Strings.DecodeLookup(3292) +
                                                   YJKColumn.SIMTypeIndex[i2][i3] + Strings.DecodeLookup(688) + YJKColumn.MdlRot[i2][i3] + Strings.DecodeLookup(688) + YJKColumn.MdlIsBrace[i2][i3] + Strings.DecodeLookup(688) + YJKColumn.MdlTopLoc[i2][i3] + Strings.DecodeLookup(688) +
                                                   YJKColumn.MdlBottomLoc[i2][i3] + Strings.DecodeLookup(688) + YJKColumn.MdlSeismisGrade[i2][i3] + Strings.DecodeLookup(688) + YJKColumn.MdlMaterialType[i2][i3] + Strings.DecodeLookup(712);
                                //此处检测有没有截面，是否为广义截面，如果为广义截面可以在写入索引后匹配地图。

                                if (YJKColumn.MdlCapTypeID[i2] != null && YJKColumn.MdlCapTypeID[i2].Length > i3)
                                {
                                    // A cap type id is written only when the floor's MdlCapTypeID
                                    // array exists and reaches index i3. Every value of
                                    // MdlIfregionSee for that column then follows, each trailed by
                                    // 688. Otherwise the literal -1 and entry 5642 mark a column
                                    // without a cap type.
                                    ColumnStr = ColumnStr + YJKColumn.MdlCapTypeID[i2][i3] + Strings.DecodeLookup(688);
                                    for (int i4 = 0; i4 < YJKColumn.MdlIfregionSee[i2][i3].Length; i4++)
                                    {
                                        ColumnStr = ColumnStr + YJKColumn.MdlIfregionSee[i2][i3][i4] + Strings.DecodeLookup(688);
                                    }
                                }
                                else
                                {
                                    ColumnStr = ColumnStr + "-1" + Strings.DecodeLookup(5642);
                                }

                                // Material type 1 columns get a second block after an extra 268
                                // entry and entry 4270. It holds MdlZuStrType, Fy, Fyv, Rcc, Uc
                                // and UcMax, then the Asc, Asx, Asy, ratio and Asv fields, Mdlv
                                // and MdlColumnLocInfo, closed by 384. Columns of other material
                                // types end after the cap fields.
                                if (YJKColumn.MdlMaterialType[i2][i3] == 1)
                                {
                                    ColumnStr = ColumnStr + Strings.DecodeLookup(268) + Strings.DecodeLookup(4270);
                                    ColumnStr = ColumnStr + YJKColumn.MdlZuStrType[i2][i3] + Strings.DecodeLookup(688);
                                    ColumnStr = ColumnStr + YJKColumn.MdlFy[i2][i3] + Strings.DecodeLookup(688);
                                    ColumnStr = ColumnStr + YJKColumn.MdlFyv[i2][i3] + Strings.DecodeLookup(688);
                                    ColumnStr = ColumnStr + YJKColumn.MdlMdlRcc[i2][i3] + Strings.DecodeLookup(688);
                                    ColumnStr = ColumnStr + YJKColumn.MdlUc[i2][i3] + Strings.DecodeLookup(688);
                                    ColumnStr = ColumnStr + YJKColumn.MdlUcMax[i2][i3] + Strings.DecodeLookup(688);

                                    ColumnStr = ColumnStr + YJKColumn.MdlAsc[i2][i3] + Strings.DecodeLookup(688);
                                    ColumnStr = ColumnStr + YJKColumn.MdlAsx[i2][i3] + Strings.DecodeLookup(688);
                                    ColumnStr = ColumnStr + YJKColumn.MdlAsy[i2][i3] + Strings.DecodeLookup(688);
                                    ColumnStr = ColumnStr + YJKColumn.MdlAsRatio[i2][i3] + Strings.DecodeLookup(688);
                                    ColumnStr = ColumnStr + YJKColumn.MdlAsv[i2][i3] + Strings.DecodeLookup(688);
                                    ColumnStr = ColumnStr + YJKColumn.MdlAsv0[i2][i3] + Strings.DecodeLookup(688);
                                    ColumnStr = ColumnStr + YJKColumn.MdlAsvj[i2][i3] + Strings.DecodeLookup(688);
                                    ColumnStr = ColumnStr + YJKColumn.Mdlv[i2][i3] + Strings.DecodeLookup(688);
                                    ColumnStr = ColumnStr + YJKColumn.MdlColumnLocInfo[i2][i3] + Strings.DecodeLookup(384);
                                }

                                sr.Write(ColumnStr);
                                sr.Write(Strings.DecodeLookup(268));
                            }
                        }
                    }
                }

                sr.Write(Strings.DecodeLookup(4280));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(5664));
                sr.Write(Strings.DecodeLookup(268));
                // Wall members follow the same pattern as columns: visit FloorNum floors, skip
                // null floor entries, and read every per-wall array at the same [i2][i3].
                if (YJKWall.SIMIndex != null)
                {
                    for (int i2 = 0; i2 < YJKMdlFloor.FloorNum; i2++)
                    {
                        if (YJKWall.SIMIndex[i2] != null)
                        {
                            for (int i3 = 0; i3 < YJKWall.SIMIndex[i2].Length; i3++)
                            {
                                // A wall record holds four node indices (start, end, bottom start
                                // and bottom end), then type, rise, height, length, start and end
                                // locations, the hole count and the four relative distances,
                                // closed by entry 6090.
                                string WallStr = Strings.DecodeLookup(330) + (++i) + Strings.DecodeLookup(4632) + YJKMdlFloor.SIMIndex[i2] +
                                                 Strings.DecodeLookup(694) + YJKWall.SIMIndex[i2][i3] + Strings.DecodeLookup(694) + YJKWall.SIMStartIndex[i2][i3] + Strings.DecodeLookup(688) + YJKWall.SIMEndIndex[i2][i3] +
                                                 Strings.DecodeLookup(688) + YJKWall.SIMBottomStartIndex[i2][i3] + Strings.DecodeLookup(688) + YJKWall.SIMBottomEndIndex[i2][i3] + Strings.DecodeLookup(3292) +
                                                 YJKWall.SIMTypeIndex[i2][i3] + Strings.DecodeLookup(688) + YJKWall.MdlRise[i2][i3] + Strings.DecodeLookup(688) + YJKWall.MdlWallHeight[i2][i3] + Strings.DecodeLookup(688) + YJKWall.MdlWallLength[i2][i3] + Strings.DecodeLookup(688) + YJKWall.MdlWallStartLoc[i2][i3] + Strings.DecodeLookup(688) +
                                                 YJKWall.MdlWallEndLoc[i2][i3] + Strings.DecodeLookup(694) + YJKWall.MdlWallHoleNum[i2][i3] + Strings.DecodeLookup(688) + YJKWall.StPRelativeDis[i2][i3] + Strings.DecodeLookup(688) + YJKWall.EndPRalativeDis[i2][i3] + Strings.DecodeLookup(688) +
                                                 YJKWall.BottomRelativeDis[i2][i3] + Strings.DecodeLookup(688) + YJKWall.TopRelativeDis[i2][i3] + Strings.DecodeLookup(6090);
                                sr.Write(WallStr);
                                sr.Write(Strings.DecodeLookup(268));
                            }
                        }
                    }
                }

                //写入梁信息
                sr.Write(Strings.DecodeLookup(1314));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(6200));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(1566));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(6380));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(1698));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(1802));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(1952));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(2054));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(2202));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(2292));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(6422));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(2412));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(2602));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(2732));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(2862));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(2992));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(6612));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(2732));
                sr.Write(Strings.DecodeLookup(268));

                // Collects one line of text for each beam whose ToProMdlIDIndex is -1. It starts
                // as null; string concatenation treats null as empty, so the first append needs no
                // special case.
                string SlabReinforceHead = null;

                //增加判断任务对应构件索引功能
                bool NullFlag = false; // 是否出现模型构件索引数据缺失
                // When YJKBeam.SIMIndex is null, no beam records are written and no message is
                // shown.
                if (YJKBeam.SIMIndex != null)
                {
                    for (int i2 = 0; i2 < YJKMdlFloor.FloorNum; i2++)
                    {
                        if (YJKBeam.SIMIndex[i2] != null)
                        {
                            // When a floor has beams but no ToProMdlIDIndex array, none of that
                            // floor's beams are written. The message box appears only for the
                            // first such floor, because NullFlag stays true afterwards.
                            // MessageBox.Show blocks until it is closed, and the file stays open
                            // while it waits.
                            if (YJKBeam.ToProMdlIDIndex[i2] == null)
                            {
                                if (NullFlag == false)
                                {
                                    System.Windows.Forms.MessageBox.Show(Strings.DecodeLookup(6648));
                                    NullFlag = true;
                                }
                            }
                            else
                            {
                                // Runs over the length of SIMIndex and reads ToProMdlIDIndex and
                                // the location, hinge, grade and material arrays at the same
                                // [i2][i3], so each must hold at least as many entries as SIMIndex
                                // on that floor.
                                for (int i3 = 0; i3 < YJKBeam.SIMIndex[i2].Length; i3++)
                                {
                                    // An id of -1 sends the beam to SlabReinforceHead instead of
                                    // the output: its floor index, beam index, start and end
                                    // locations and length are appended there. The beam does not
                                    // advance i, so the written records keep consecutive numbers.
                                    if (YJKBeam.ToProMdlIDIndex[i2][i3] == -1)
                                    {
                                        SlabReinforceHead = SlabReinforceHead +
                                                            YJKMdlFloor.SIMIndex[i2] + Strings.DecodeLookup(6702) +
                                                            YJKBeam.SIMIndex[i2][i3] + Strings.DecodeLookup(6710) +
                                                            YJKBeam.MdlBeamStartLoc[i2][i3] + YJKBeam.MdlBeamEndLoc[i2][i3] +
                                                            Strings.DecodeLookup(6720) + YJKBeam.MdlBeamLength[i2][i3] + Strings.DecodeLookup(268);
                                    }
                                    else
                                    {
                                        // Material type is normalized in place: anything other
                                        // than 2 becomes 1. This changes YJKBeam for any later
                                        // code that reads it, not just this file.
                                        if (YJKBeam.MdlMaterailType[i2][i3] != 2)
                                        {
                                            YJKBeam.MdlMaterailType[i2][i3] = 1;
                                        }

                                        // The base beam record: floor and beam indices, start and
                                        // end node indices, section type, and MdlRise cut toward
                                        // zero by the int cast (2.7 becomes 2, -2.7 becomes -2).
                                        // Then come the start and end locations, the two hinge
                                        // flags, MdlSeismisGrade and the normalized material type.
                                        string SlabReinforce = Strings.DecodeLookup(330) + (++i) + Strings.DecodeLookup(3266) + YJKMdlFloor.SIMIndex[i2] +
                                                               Strings.DecodeLookup(694) + YJKBeam.SIMIndex[i2][i3] + Strings.DecodeLookup(694) + YJKBeam.SIMStartIndex[i2][i3] + Strings.DecodeLookup(688) +
                                                               YJKBeam.SIMEndIndex[i2][i3] + Strings.DecodeLookup(3292) + YJKBeam.SIMTypeIndex[i2][i3] + Strings.DecodeLookup(688) +
                                                               (int)YJKBeam.MdlRise[i2][i3] + Strings.DecodeLookup(688) + YJKBeam.MdlBeamStartLoc[i2][i3] + Strings.DecodeLookup(688) + YJKBeam.MdlBeamEndLoc[i2][i3] + Strings.DecodeLookup(688) + YJKBeam.MdlIsStartHinge[i2][i3] + Strings.DecodeLookup(688) +
                                                               YJKBeam.MdlIsEndHinge[i2][i3] + Strings.DecodeLookup(688) + YJKBeam.MdlSeismisGrade[i2][i3] + Strings.DecodeLookup(688) +
                                                               YJKBeam.MdlMaterailType[i2][i3] + Strings.DecodeLookup(3300);

                                        // After the base fields, material 1 beams get twelve data
                                        // groups separated by the 3324 separator. Other materials
                                        // get a single group.
                                        SlabReinforce += Strings.DecodeLookup(3310);

                                        // After the normalization above, only 1 and 2 reach this
                                        // test, so the else branch handles material 2.
                                        if (YJKBeam.MdlMaterailType[i2][i3] == 1)
                                        {
                                            //梁配筋信息
                                            if (YJKBeam.MdlBeamFrcAst[i2][i3] == null) // when materialType = 1 && beam frcAst = null, all are 0. 
                                            {
                                                // With no FrcAst data, all twelve groups are written
                                                // as nine zeros each, separated by 3324, which
                                                // matches the group count of the filled branch. The
                                                // nine per group is fixed and does not depend on any
                                                // array length.
                                                for (int i4 = 0; i4 < 9; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + 0 + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);

                                                for (int i4 = 0; i4 < 9; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + 0 + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);

                                                for (int i4 = 0; i4 < 9; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + 0 + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);

                                                for (int i4 = 0; i4 < 9; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + 0 + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);

                                                for (int i4 = 0; i4 < 9; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + 0 + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);

                                                for (int i4 = 0; i4 < 9; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + 0 + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);
                                                for (int i4 = 0; i4 < 9; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + 0 + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);

                                                for (int i4 = 0; i4 < 9; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + 0 + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);

                                                for (int i4 = 0; i4 < 9; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + 0 + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);

                                                for (int i4 = 0; i4 < 9; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + 0 + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);

                                                for (int i4 = 0; i4 < 9; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + 0 + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);

                                                for (int i4 = 0; i4 < 9; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + 0 + Strings.DecodeLookup(688);
                                                }
                                            }
                                            else
                                            {
                                                // Filled data is written as twelve groups in this
                                                // order: FrcAst, AsTop, FrcAsb, AsBtm, FrcAsv, Asv,
                                                // TopRatio, BottomRatio, DLMoment, DLVForce,
                                                // LLMoment, LLVForce. Each group's length comes from
                                                // its own array. Only FrcAst is checked for null
                                                // before this branch; the first ten arrays are read
                                                // directly.
                                                for (int i4 = 0; i4 < YJKBeam.MdlBeamFrcAst[i2][i3].Length; i4++)
                                                {
                                                    // FrcAst values are written with their sign flipped,
                                                    // so -12.5 is written as 12.5 and 8 as -8. DLMoment,
                                                    // DLVForce, LLMoment and LLVForce are flipped the
                                                    // same way; the As, Asv and ratio groups are written
                                                    // as stored.
                                                    SlabReinforce = SlabReinforce + YJKBeam.MdlBeamFrcAst[i2][i3][i4] * -1d + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);

                                                for (int i4 = 0; i4 < YJKBeam.MdlBeamAsTop[i2][i3].Length; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + YJKBeam.MdlBeamAsTop[i2][i3][i4] + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);

                                                for (int i4 = 0; i4 < YJKBeam.MdlBeamFrcAsb[i2][i3].Length; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + YJKBeam.MdlBeamFrcAsb[i2][i3][i4] + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);

                                                for (int i4 = 0; i4 < YJKBeam.MdlBeamAsBtm[i2][i3].Length; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + YJKBeam.MdlBeamAsBtm[i2][i3][i4] + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);

                                                for (int i4 = 0; i4 < YJKBeam.MdlBeamFrcAsv[i2][i3].Length; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + YJKBeam.MdlBeamFrcAsv[i2][i3][i4] + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);

                                                for (int i4 = 0; i4 < YJKBeam.MdlBeamAsv[i2][i3].Length; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + YJKBeam.MdlBeamAsv[i2][i3][i4] + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);
                                                for (int i4 = 0; i4 < YJKBeam.MdlBeamTopRatio[i2][i3].Length; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + YJKBeam.MdlBeamTopRatio[i2][i3][i4] + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);

                                                for (int i4 = 0; i4 < YJKBeam.MdlBeamBottomRatio[i2][i3].Length; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + YJKBeam.MdlBeamBottomRatio[i2][i3][i4] + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);

                                                for (int i4 = 0; i4 < YJKBeam.MdlBeamDLMoment[i2][i3].Length; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + YJKBeam.MdlBeamDLMoment[i2][i3][i4] * -1d + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);

                                                for (int i4 = 0; i4 < YJKBeam.MdlBeamDLVForce[i2][i3].Length; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + YJKBeam.MdlBeamDLVForce[i2][i3][i4] * -1d + Strings.DecodeLookup(688);
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);


                                                // A missing LLMoment group is filled with zeros, one
                                                // per DLMoment value, so it has the same length as
                                                // the dead-load moment group. LLVForce below is
                                                // filled the same way, also sized from DLMoment and
                                                // not from DLVForce.
                                                if (YJKBeam.MdlBeamLLMoment[i2][i3] == null)
                                                {
                                                    for (int i4 = 0; i4 < YJKBeam.MdlBeamDLMoment[i2][i3].Length; i4++)
                                                    {
                                                        SlabReinforce = SlabReinforce + 0 + Strings.DecodeLookup(688);
                                                    }
                                                }
                                                else
                                                {
                                                    for (int i4 = 0; i4 < YJKBeam.MdlBeamLLMoment[i2][i3].Length; i4++)
                                                    {
                                                        SlabReinforce = SlabReinforce + YJKBeam.MdlBeamLLMoment[i2][i3][i4] * -1d + Strings.DecodeLookup(688);
                                                    }
                                                }

                                                SlabReinforce += Strings.DecodeLookup(3324);

                                                if (YJKBeam.MdlBeamLLVForce[i2][i3] == null)
                                                {
                                                    for (int i4 = 0; i4 < YJKBeam.MdlBeamDLMoment[i2][i3].Length; i4++)
                                                    {
                                                        SlabReinforce = SlabReinforce + 0 + Strings.DecodeLookup(688);
                                                    }
                                                }
                                                else
                                                {
                                                    for (int i4 = 0; i4 < YJKBeam.MdlBeamLLVForce[i2][i3].Length; i4++)
                                                    {
                                                        SlabReinforce = SlabReinforce + YJKBeam.MdlBeamLLVForce[i2][i3][i4] * -1d + Strings.DecodeLookup(688);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Material 2 beams get a single group: DLVForce as
                                            // stored, without the sign flip used for material 1,
                                            // or nine zeros when it is null.
                                            if (YJKBeam.MdlBeamDLVForce[i2][i3] == null)
                                            {
                                                for (int i4 = 0; i4 < 9; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + 0 + Strings.DecodeLookup(688);
                                                }
                                            }
                                            else
                                            {
                                                for (int i4 = 0; i4 < YJKBeam.MdlBeamDLVForce[i2][i3].Length; i4++)
                                                {
                                                    SlabReinforce = SlabReinforce + YJKBeam.MdlBeamDLVForce[i2][i3][i4] + Strings.DecodeLookup(688);
                                                }
                                            }
                                        }

                                        // Entry 384 closes the beam record in both material
                                        // branches before the record and its 268 entry are
                                        // written.
                                        SlabReinforce += Strings.DecodeLookup(384);

                                        sr.Write(SlabReinforce);
                                        sr.Write(Strings.DecodeLookup(268));
                                    }
                                }
                            }
                        }
                    }
                }


                sr.Write(Strings.DecodeLookup(6740));
                sr.Write(Strings.DecodeLookup(268));
                sr.Write(Strings.DecodeLookup(6782));
                sr.Write(Strings.DecodeLookup(268));
                // Plate members use the same floor loop and null skipping as columns and walls.
                // SIMIndexArr, MdlLocArr, MdlMdlRcc, MdlIsRoomHole and SIMThickIndex are read at
                // [i2][i3] without null checks.
                if (YJKPlate.SIMIndex != null)
                {
                    for (int i2 = 0; i2 < YJKMdlFloor.FloorNum; i2++)
                    {
                        if (YJKPlate.SIMIndex[i2] != null)
                        {
                            for (int i3 = 0; i3 < YJKPlate.SIMIndex[i2].Length; i3++)
                            {
                                // A plate record holds the floor and plate indices, then a list
                                // length equal to the smaller of the SIMIndexArr and MdlLocArr
                                // lengths. With 5 indices and 4 locations, both lists are cut to 4
                                // so they stay paired. MdlMdlRcc, the room-hole flag and the
                                // 1-based thickness number follow.
                                string PlateStr = Strings.DecodeLookup(330) + (++i) + Strings.DecodeLookup(6940) + YJKMdlFloor.SIMIndex[i2] +
                                                  Strings.DecodeLookup(694) + YJKPlate.SIMIndex[i2][i3] + Strings.DecodeLookup(688) + Math.Min(YJKPlate.SIMIndexArr[i2][i3].Length, YJKPlate.MdlLocArr[i2][i3].Length) + Strings.DecodeLookup(3292) + YJKPlate.MdlMdlRcc[i2][i3] +
                                                  Strings.DecodeLookup(688) + YJKPlate.MdlIsRoomHole[i2][i3] + Strings.DecodeLookup(688) + (YJKPlate.SIMThickIndex[i2][i3] + 1) + Strings.DecodeLookup(694);
                                // Writes the first n entries of SIMIndexArr, where n is the same
                                // minimum as the count field, so the count and the list always
                                // agree; each index is followed by 688.
                                for (int i4 = 0; i4 < Math.Min(YJKPlate.SIMIndexArr[i2][i3].Length, YJKPlate.MdlLocArr[i2][i3].Length); i4++)
                                {
                                    PlateStr = PlateStr + YJKPlate.SIMIndexArr[i2][i3][i4] + Strings.DecodeLookup(688);
                                }

                                PlateStr += Strings.DecodeLookup(384);

                                // Location values have 688 written before each value, while the
                                // index list above has it after each value. Both lists end with
                                // 384.
                                for (int i4 = 0; i4 < Math.Min(YJKPlate.SIMIndexArr[i2][i3].Length, YJKPlate.MdlLocArr[i2][i3].Length); i4++)
                                {
                                    PlateStr = PlateStr + Strings.DecodeLookup(688) + YJKPlate.MdlLocArr[i2][i3][i4];
                                }

                                PlateStr += Strings.DecodeLookup(384);

                                sr.Write(PlateStr);
                                sr.Write(Strings.DecodeLookup(268));
                            }
                        }
                    }
                }

                // Closing the writer flushes its buffered text to fs before fs itself is closed.
                // Until this call the file on disk may hold only part of the output.
                sr.Close();
                fs.Close();

            }
        }

    }
}
