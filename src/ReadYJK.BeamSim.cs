/*
 * Writes a text export of the model to SavePath by joining fragments from
 * TextResources.StringTable with values read from static model tables and from the instance fields
 * SavePath and BeamCalArr. Each record is written and then followed by the same fragment 268. One
 * counter, nSim3D, numbers every record across all sections in write order, so the sections must
 * stay in this order: a header, a block driven by YJKNode.ShowIndex, a beam-type block, a
 * per-floor block, a run of fixed fragments, then one record per entry of BeamCalArr. The two
 * index calls at the start must come before any loop, because the loops read the tables those
 * calls set up. Writing beam records also changes MdlMaterailType inside BeamCalArr.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace TORLAREL
{
    public partial class ReadYJK
    {
        /// <summary>
        /// Takes no arguments and returns nothing. Its only output is the file, plus the
        /// MdlMaterailType values it normalizes inside BeamCalArr.
        /// </summary>
        public void WriteBeamSIM()
        {
            // When the file already exists, File.Create followed by Dispose cuts it to zero
            // length. Without this step, OpenOrCreate would write over the old bytes from the
            // start, and any tail of a longer earlier file would stay after the new text.
            if (File.Exists(SavePath))
            {
                File.Create(SavePath).Dispose();
            }

            // OpenOrCreate also covers the case where the file did not exist, and the stream
            // starts at position zero either way.
            FileStream fs = File.Open(SavePath, FileMode.OpenOrCreate);
            // The bytes written depend on what Encoding.Default is on the running platform, so the
            // same model can produce different bytes under different runtimes or system settings.
            StreamWriter sw = new StreamWriter(fs, Encoding.Default);
            // The counter is pre-incremented for each numbered record, so the first one gets 1 and
            // numbering carries on across sections. For example, the header record is 1; three
            // ShowIndex entries then get 2, 3 and 4, and the first beam type gets 5.
            int nSim3D = 0;
            // These calls fill YJKNode.ShowIndex, YJKNode.SIMIndex and the related tables that the
            // loops below read. Moving them after any loop would make that loop read stale or
            // missing data.
            YJKNode.GetShowIndex();
            YJKBeam.updateSIMIndex();

            // Fixed header fragments written before the first numbered record.
            sw.Write(TextResources.StringTable.DecodeLookup(276));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            // The first numbered record carries YJKProInfo.BasementNum between two fixed
            // fragments.
            sw.Write(TextResources.StringTable.DecodeLookup(330) + (++nSim3D)
                + TextResources.StringTable.DecodeLookup(336) + YJKProInfo.BasementNum
                + TextResources.StringTable.DecodeLookup(384));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            sw.Write(TextResources.StringTable.DecodeLookup(390));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            sw.Write(TextResources.StringTable.DecodeLookup(434));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            // The count written ahead of this block is YJKNode.MdlTotalNum, while the loop itself
            // runs over ShowIndex.Count.
            sw.Write(TextResources.StringTable.DecodeLookup(646) + YJKNode.MdlTotalNum);
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            // Records come out in ShowIndex order, not storage order. Each entry supplies two
            // indices that select the element in both SIMIndex and MdlNodeLoc.
            for (int iFlr = 0; iFlr < YJKNode.ShowIndex.Count; iFlr++)
            {
                int jFlr = YJKNode.ShowIndex[iFlr][0];
                int kFlr = YJKNode.ShowIndex[iFlr][1];
                // The record holds: the sequence number, the SIM index, MdlNodeLoc[jFlr][kFlr]
                // turned into text by concatenation, and its five member counts in the order
                // beams, wall beams, columns, braces, walls. Fragment 702 separates the counts.
                string sFile = TextResources.StringTable.DecodeLookup(330) + (++nSim3D)
                               + TextResources.StringTable.DecodeLookup(660) + YJKNode.SIMIndex[jFlr][kFlr]
                               + TextResources.StringTable.DecodeLookup(688) + YJKNode.MdlNodeLoc[jFlr][kFlr]
                               + TextResources.StringTable.DecodeLookup(694) + YJKNode.MdlNodeLoc[jFlr][kFlr].BeamNum
                               + TextResources.StringTable.DecodeLookup(702) + YJKNode.MdlNodeLoc[jFlr][kFlr].WallBeamNum
                               + TextResources.StringTable.DecodeLookup(702) + YJKNode.MdlNodeLoc[jFlr][kFlr].ColumnNum
                               + TextResources.StringTable.DecodeLookup(702) + YJKNode.MdlNodeLoc[jFlr][kFlr].BraceNum
                               + TextResources.StringTable.DecodeLookup(702) + YJKNode.MdlNodeLoc[jFlr][kFlr].WallNum
                               + TextResources.StringTable.DecodeLookup(712);
                sw.Write(sFile);
                sw.Write(TextResources.StringTable.DecodeLookup(268));
            }

            // The next section opens with two fixed fragments and then a count line, the same
            // shape as the section before it.
            sw.Write(TextResources.StringTable.DecodeLookup(720));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            sw.Write(TextResources.StringTable.DecodeLookup(780));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            // BeamTypeNum is both the count written here and the loop bound below, so the number
            // of records always matches the count.
            sw.Write(TextResources.StringTable.DecodeLookup(866) + YJKBeamType.BeamTypeNum);
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            for (int iFlr = 0; iFlr < YJKBeamType.BeamTypeNum; iFlr++)
            {
                // After the sequence number and SIM index, the section parameters follow in a
                // fixed order from Type through F1. Fragment 688 separates the fields and fragment
                // 384 closes the record. Anything that reads the file depends on this field order.
                string sFile = TextResources.StringTable.DecodeLookup(330) + (++nSim3D)
                        + TextResources.StringTable.DecodeLookup(884) + YJKBeamType.SIMIndex[iFlr]
                        + TextResources.StringTable.DecodeLookup(688) + YJKBeamType.BeamSectPara[iFlr].Type
                        + TextResources.StringTable.DecodeLookup(688) + YJKBeamType.BeamSectPara[iFlr].B
                        + TextResources.StringTable.DecodeLookup(688) + YJKBeamType.BeamSectPara[iFlr].H
                        + TextResources.StringTable.DecodeLookup(688) + YJKBeamType.BeamSectPara[iFlr].U
                        + TextResources.StringTable.DecodeLookup(688) + YJKBeamType.BeamSectPara[iFlr].T
                        + TextResources.StringTable.DecodeLookup(688) + YJKBeamType.BeamSectPara[iFlr].D
                        + TextResources.StringTable.DecodeLookup(688) + YJKBeamType.BeamSectPara[iFlr].F
                        + TextResources.StringTable.DecodeLookup(688) + YJKBeamType.BeamSectPara[iFlr].L
                        + TextResources.StringTable.DecodeLookup(688) + YJKBeamType.BeamSectPara[iFlr].P
                        + TextResources.StringTable.DecodeLookup(688) + YJKBeamType.BeamSectPara[iFlr].N
                        + TextResources.StringTable.DecodeLookup(688) + YJKBeamType.BeamSectPara[iFlr].Q
                        + TextResources.StringTable.DecodeLookup(688) + YJKBeamType.BeamSectPara[iFlr].U1
                        + TextResources.StringTable.DecodeLookup(688) + YJKBeamType.BeamSectPara[iFlr].T1
                        + TextResources.StringTable.DecodeLookup(688) + YJKBeamType.BeamSectPara[iFlr].D1
                        + TextResources.StringTable.DecodeLookup(688) + YJKBeamType.BeamSectPara[iFlr].F1
                        + TextResources.StringTable.DecodeLookup(384);
                // Material code 6 appends one suffix and code 5 appends another. Any other code
                // gets no suffix, and the suffix goes after the closing fragment 384.
                if (YJKBeamType.BeamTypeMat[iFlr] == 6)
                {
                    sFile = sFile + TextResources.StringTable.DecodeLookup(924);
                }
                else if (YJKBeamType.BeamTypeMat[iFlr] == 5)
                {
                    sFile = sFile + TextResources.StringTable.DecodeLookup(934);
                }

                sw.Write(sFile);
                sw.Write(TextResources.StringTable.DecodeLookup(268));
            }

            // The floor section has the same shape: fixed fragments, then a count line with
            // FloorNum.
            sw.Write(TextResources.StringTable.DecodeLookup(944));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            sw.Write(TextResources.StringTable.DecodeLookup(986));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            sw.Write(TextResources.StringTable.DecodeLookup(1224) + YJKMdlFloor.FloorNum);
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            // FloorNum bounds this loop and also the beam loop further down. BeamCalArr and each
            // element table's SIMIndex are therefore indexed by floor from 0 to FloorNum-1.
            for (int iFlr = 0; iFlr < YJKMdlFloor.FloorNum; iFlr++)
            {
                // The record starts with the sequence number and the floor's SIM index. Per-floor
                // member counts follow, then two height values.
                string sFile = TextResources.StringTable.DecodeLookup(330) + (++nSim3D)
                               + TextResources.StringTable.DecodeLookup(1238) + YJKMdlFloor.SIMIndex[iFlr]
                               + TextResources.StringTable.DecodeLookup(694);
                // The beam count is 0 when BeamCalArr is null, when the floor's list is null, or
                // when the list is empty; otherwise it is the list's Count, so a floor with 12
                // beams writes 12. The beam block below skips the same cases, so the count matches
                // the number of beam records written for that floor.
                if (BeamCalArr == null || BeamCalArr[iFlr] == null || BeamCalArr[iFlr].Count == 0)
                {
                    sFile = sFile + 0 + TextResources.StringTable.DecodeLookup(688);
                }
                else
                {
                    sFile = sFile + BeamCalArr[iFlr].Count + TextResources.StringTable.DecodeLookup(688);
                }

                // The second count field is written as a literal 0, whatever the model holds.
                sFile = sFile + 0 + TextResources.StringTable.DecodeLookup(688);
                // The brace, column, wall and plate counts come from the Length of that floor's
                // SIMIndex array, in that order. Each one falls back to 0 when the whole table or
                // the floor's entry is null.
                if (YJKBrace.SIMIndex == null || YJKBrace.SIMIndex[iFlr] == null)
                {
                    sFile = sFile + 0 + TextResources.StringTable.DecodeLookup(688);
                }
                else
                {
                    sFile = sFile + YJKBrace.SIMIndex[iFlr].Length + TextResources.StringTable.DecodeLookup(688);
                }

                if (YJKColumn.SIMIndex == null || YJKColumn.SIMIndex[iFlr] == null)
                {
                    sFile = sFile + 0 + TextResources.StringTable.DecodeLookup(688);
                }
                else
                {
                    sFile = sFile + YJKColumn.SIMIndex[iFlr].Length + TextResources.StringTable.DecodeLookup(688);
                }

                if (YJKWall.SIMIndex == null || YJKWall.SIMIndex[iFlr] == null)
                {
                    sFile = sFile + 0 + TextResources.StringTable.DecodeLookup(688);
                }
                else
                {
                    sFile = sFile + YJKWall.SIMIndex[iFlr].Length + TextResources.StringTable.DecodeLookup(688);
                }

                if (YJKPlate.SIMIndex == null || YJKPlate.SIMIndex[iFlr] == null)
                {
                    sFile = sFile + 0 + TextResources.StringTable.DecodeLookup(688);
                }
                else
                {
                    sFile = sFile + YJKPlate.SIMIndex[iFlr].Length + TextResources.StringTable.DecodeLookup(688);
                }

                // The last two fields are the floor's Height and the sum Height + LevelB. For
                // example, Height 3000 and LevelB 6000 write 3000 and then 9000, and fragment 1266
                // closes the record.
                sFile = sFile + YJKMdlFloor.Height[iFlr] + TextResources.StringTable.DecodeLookup(688)
                        + (YJKMdlFloor.Height[iFlr] + YJKMdlFloor.LevelB[iFlr]) + TextResources.StringTable.DecodeLookup(1266);
                sw.Write(sFile);
                sw.Write(TextResources.StringTable.DecodeLookup(268));
            }

            // A fixed run of fragments with no model data, each followed by fragment 268. The beam
            // records follow straight after it.
            sw.Write(TextResources.StringTable.DecodeLookup(1314));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            sw.Write(TextResources.StringTable.DecodeLookup(1354));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            sw.Write(TextResources.StringTable.DecodeLookup(1566));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            sw.Write(TextResources.StringTable.DecodeLookup(1652));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            sw.Write(TextResources.StringTable.DecodeLookup(1698));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            sw.Write(TextResources.StringTable.DecodeLookup(1802));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            sw.Write(TextResources.StringTable.DecodeLookup(1952));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            sw.Write(TextResources.StringTable.DecodeLookup(2054));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            sw.Write(TextResources.StringTable.DecodeLookup(2202));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            sw.Write(TextResources.StringTable.DecodeLookup(2292));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            sw.Write(TextResources.StringTable.DecodeLookup(2412));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            sw.Write(TextResources.StringTable.DecodeLookup(2602));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            sw.Write(TextResources.StringTable.DecodeLookup(2732));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            sw.Write(TextResources.StringTable.DecodeLookup(2862));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            sw.Write(TextResources.StringTable.DecodeLookup(2992));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            sw.Write(TextResources.StringTable.DecodeLookup(3122));
            sw.Write(TextResources.StringTable.DecodeLookup(268));
            // Beam records are written only when BeamCalArr exists. This block has no count line
            // of its own; the per-floor counts written above serve that role.
            if (BeamCalArr != null)
            {
                // nRCC numbers beams across all floors starting at 1 and is not reset per floor.
                // For example, if floor 0 has 2 beams and floor 1 has 3, the floor 1 beams get 3,
                // 4 and 5.
                int nRCC = 0;
                for (int iFlr = 0; iFlr < YJKMdlFloor.FloorNum; iFlr++)
                {
                    // Floors with a null or empty list write nothing here, which agrees with the 0
                    // written for them in the floor block.
                    if (BeamCalArr[iFlr] != null && BeamCalArr[iFlr].Count != 0)
                    {
                        //梁所在楼层、梁序号
                        for (int kFlr = 0; kFlr < BeamCalArr[iFlr].Count; kFlr++)
                        {
                            // Normalizes the material code to 1 or 2: -1 becomes 2, 2 stays 2, and
                            // any other value such as 0 or 3 becomes 1. The change is stored back
                            // into BeamCalArr, so a later call or reader sees the normalized
                            // value.
                            if (BeamCalArr[iFlr][kFlr].MdlMaterailType == -1)
                            {
                                BeamCalArr[iFlr][kFlr].MdlMaterailType = 2;
                            }

                            if (BeamCalArr[iFlr][kFlr].MdlMaterailType != 2)
                            {
                                BeamCalArr[iFlr][kFlr].MdlMaterailType = 1;
                            }

                            // The record holds: the sequence number, the floor's SIM index, nRCC,
                            // two literal 1s, then section type, MdlRise, StP, EndP, the two hinge
                            // flags, SeisGrade, the normalized material, Rcc, fy and fyv.
                            string sFile = TextResources.StringTable.DecodeLookup(330) + (++nSim3D)
                                           + TextResources.StringTable.DecodeLookup(3266) + YJKMdlFloor.SIMIndex[iFlr]
                                           + TextResources.StringTable.DecodeLookup(694) + (++nRCC)
                                           + TextResources.StringTable.DecodeLookup(694) + 1
                                           + TextResources.StringTable.DecodeLookup(688) + 1
                                           + TextResources.StringTable.DecodeLookup(3292) + BeamCalArr[iFlr][kFlr].BeamSectType
                                           + TextResources.StringTable.DecodeLookup(688) + BeamCalArr[iFlr][kFlr].MdlRise
                                           + TextResources.StringTable.DecodeLookup(688) + BeamCalArr[iFlr][kFlr].StP
                                           + TextResources.StringTable.DecodeLookup(688) + BeamCalArr[iFlr][kFlr].EndP
                                           + TextResources.StringTable.DecodeLookup(688) + BeamCalArr[iFlr][kFlr].IsStartHinge
                                           + TextResources.StringTable.DecodeLookup(688) + BeamCalArr[iFlr][kFlr].IsEndHinge
                                           + TextResources.StringTable.DecodeLookup(688) + BeamCalArr[iFlr][kFlr].SeisGrade
                                           + TextResources.StringTable.DecodeLookup(688) + BeamCalArr[iFlr][kFlr].MdlMaterailType
                                           + TextResources.StringTable.DecodeLookup(688) + BeamCalArr[iFlr][kFlr].Rcc
                                           + TextResources.StringTable.DecodeLookup(688) + BeamCalArr[iFlr][kFlr].fy
                                           + TextResources.StringTable.DecodeLookup(688) + BeamCalArr[iFlr][kFlr].fyv
                                           + TextResources.StringTable.DecodeLookup(3300);
                            // Beams of type 2 are written here without the reinforcement and load
                            // block, but closed like every record. Only type 1 beams continue past
                            // this point.
                            if (BeamCalArr[iFlr][kFlr].MdlMaterailType != 1)
                            {
                                sw.Write(sFile + TextResources.StringTable.DecodeLookup(384));
                                sw.Write(TextResources.StringTable.DecodeLookup(268));
                                continue;
                            }

                            // Type 1 beams get eleven groups separated by fragment 3324, followed
                            // by four summary fields.
                            sFile += TextResources.StringTable.DecodeLookup(3310);
                            // The null test checks only MdlBeamFrcAst. When it is null, the block
                            // is zero-filled in the same shape: eleven groups of nine zeros, then
                            // four more, for 103 zero fields in all.
                            if (BeamCalArr[iFlr][kFlr].MdlBeamFrcAst == null)
                            {
                                for (int i = 0; i < 9; i++) sFile = sFile + 0 + TextResources.StringTable.DecodeLookup(688);
                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                for (int i = 0; i < 9; i++) sFile = sFile + 0 + TextResources.StringTable.DecodeLookup(688);
                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                for (int i = 0; i < 9; i++) sFile = sFile + 0 + TextResources.StringTable.DecodeLookup(688);
                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                for (int i = 0; i < 9; i++) sFile = sFile + 0 + TextResources.StringTable.DecodeLookup(688);
                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                for (int i = 0; i < 9; i++) sFile = sFile + 0 + TextResources.StringTable.DecodeLookup(688);
                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                for (int i = 0; i < 9; i++) sFile = sFile + 0 + TextResources.StringTable.DecodeLookup(688);
                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                for (int i = 0; i < 9; i++) sFile = sFile + 0 + TextResources.StringTable.DecodeLookup(688);
                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                for (int i = 0; i < 9; i++) sFile = sFile + 0 + TextResources.StringTable.DecodeLookup(688);
                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                for (int i = 0; i < 9; i++) sFile = sFile + 0 + TextResources.StringTable.DecodeLookup(688);
                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                for (int i = 0; i < 9; i++) sFile = sFile + 0 + TextResources.StringTable.DecodeLookup(688);
                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                for (int i = 0; i < 9; i++) sFile = sFile + 0 + TextResources.StringTable.DecodeLookup(688);
                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                for (int i = 0; i < 4; i++) sFile = sFile + 0 + TextResources.StringTable.DecodeLookup(688);
                            }
                            else
                            {
                                // In this branch each group's width comes from its own array's
                                // Length, while the zero-filled branch uses nine. The first group
                                // is negated, so 12.5 is written as -12.5.
                                for (int i = 0; i < BeamCalArr[iFlr][kFlr].MdlBeamFrcAst.Length; i++)
                                    sFile = sFile + (BeamCalArr[iFlr][kFlr].MdlBeamFrcAst[i] * -1) + TextResources.StringTable.DecodeLookup(688);
                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                // The top area, bottom force and area, shear force and area, and
                                // bottom ratio groups are written with their signs unchanged.
                                for (int i = 0; i < BeamCalArr[iFlr][kFlr].MdlBeamAsTop.Length; i++)
                                    sFile = sFile + BeamCalArr[iFlr][kFlr].MdlBeamAsTop[i] + TextResources.StringTable.DecodeLookup(688);
                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                for (int i = 0; i < BeamCalArr[iFlr][kFlr].MdlBeamFrcAsb.Length; i++)
                                    sFile = sFile + BeamCalArr[iFlr][kFlr].MdlBeamFrcAsb[i] + TextResources.StringTable.DecodeLookup(688);
                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                for (int i = 0; i < BeamCalArr[iFlr][kFlr].MdlBeamAsBtm.Length; i++)
                                    sFile = sFile + BeamCalArr[iFlr][kFlr].MdlBeamAsBtm[i] + TextResources.StringTable.DecodeLookup(688);
                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                for (int i = 0; i < BeamCalArr[iFlr][kFlr].MdlBeamFrcAsv.Length; i++)
                                    sFile = sFile + BeamCalArr[iFlr][kFlr].MdlBeamFrcAsv[i] + TextResources.StringTable.DecodeLookup(688);
                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                for (int i = 0; i < BeamCalArr[iFlr][kFlr].MdlBeamAsv.Length; i++)
                                    sFile = sFile + BeamCalArr[iFlr][kFlr].MdlBeamAsv[i] + TextResources.StringTable.DecodeLookup(688);
                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                for (int i = 0; i < BeamCalArr[iFlr][kFlr].MdlBeamBottomRatio.Length; i++)
                                    sFile = sFile + BeamCalArr[iFlr][kFlr].MdlBeamBottomRatio[i] + TextResources.StringTable.DecodeLookup(688);
                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                // The dead-load moment and shear groups are negated, the same way
                                // as the first group.
                                for (int i = 0; i < BeamCalArr[iFlr][kFlr].MdlBeamDLMoment.Length; i++)
                                    sFile = sFile + BeamCalArr[iFlr][kFlr].MdlBeamDLMoment[i] * -1 + TextResources.StringTable.DecodeLookup(688);
                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                for (int i = 0; i < BeamCalArr[iFlr][kFlr].MdlBeamDLVForce.Length; i++)
                                    sFile = sFile + BeamCalArr[iFlr][kFlr].MdlBeamDLVForce[i] * -1 + TextResources.StringTable.DecodeLookup(688);
                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                // A missing live-load moment array is written as zeros, as many as
                                // MdlBeamDLMoment holds, so the group stays as wide as the
                                // dead-load moment group. Present values are negated.
                                if (BeamCalArr[iFlr][kFlr].MdlBeamLLMoment == null)
                                {
                                    for (int i = 0; i < BeamCalArr[iFlr][kFlr].MdlBeamDLMoment.Length; i++)
                                        sFile = sFile + 0 + TextResources.StringTable.DecodeLookup(688);
                                }
                                else
                                {
                                    for (int i = 0; i < BeamCalArr[iFlr][kFlr].MdlBeamLLMoment.Length; i++)
                                        sFile = sFile + BeamCalArr[iFlr][kFlr].MdlBeamLLMoment[i] * -1 + TextResources.StringTable.DecodeLookup(688);
                                }

                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                // The same rule applies to live-load shear: zeros sized to
                                // MdlBeamDLVForce when the array is null, and negated values
                                // otherwise.
                                if (BeamCalArr[iFlr][kFlr].MdlBeamLLVForce == null)
                                {
                                    for (int i = 0; i < BeamCalArr[iFlr][kFlr].MdlBeamDLVForce.Length; i++)
                                        sFile = sFile + 0 + TextResources.StringTable.DecodeLookup(688);
                                }
                                else
                                {
                                    for (int i = 0; i < BeamCalArr[iFlr][kFlr].MdlBeamLLVForce.Length; i++)
                                        sFile = sFile + BeamCalArr[iFlr][kFlr].MdlBeamLLVForce[i] * -1 + TextResources.StringTable.DecodeLookup(688);
                                }

                                sFile += TextResources.StringTable.DecodeLookup(3324);
                                // The four summary fields are the maxima of MdlBeamAstt,
                                // MdlBeamAsv and MdlBeamAst1, with max_Asm between the second and
                                // the last. Fragment 688 separates them and none follows the last.
                                // Enumerable.Max throws InvalidOperationException on an empty
                                // array of a non-nullable value type.
                                sFile = sFile + BeamCalArr[iFlr][kFlr].MdlBeamAstt.Max() + TextResources.StringTable.DecodeLookup(688)
                                        + BeamCalArr[iFlr][kFlr].MdlBeamAsv.Max() + TextResources.StringTable.DecodeLookup(688)
                                        + BeamCalArr[iFlr][kFlr].max_Asm + TextResources.StringTable.DecodeLookup(688)
                                        + BeamCalArr[iFlr][kFlr].MdlBeamAst1.Max();
                            }

                            // Closes the type 1 record with the same fragment 384 used for the
                            // other records.
                            sFile += TextResources.StringTable.DecodeLookup(384);
                            sw.Write(sFile);
                            sw.Write(TextResources.StringTable.DecodeLookup(268));
                        }
                    }
                }
            }

            // StreamWriter.Close flushes the buffered text and closes the underlying FileStream,
            // so fs.Close afterward has nothing left to release.
            sw.Close();
            fs.Close();
        }
    }
}
