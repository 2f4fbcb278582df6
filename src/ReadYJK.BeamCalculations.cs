/*
 * Reads beam data for every floor from a YJK SQLite model into shared per-floor arrays and lists.
 * InitBeamProperties sizes the per-beam property arrays from MdlBeamID, fills them with
 * project-wide defaults, then overwrites them from property rows. LoadBeamCalculations builds
 * BeamCalArr, one BeamCal list per floor, from the numbered beam tables, and appends any unmatched
 * section sizes to YJKBeamType. LoadBeamLoads writes dead and live shear and moment values into
 * BeamCal objects matched by id. MatchBeamSegments pairs each BeamCal with a model beam by
 * direction and endpoint distance, copying section, rise and coordinates. The last two read the
 * BeamCalArr that LoadBeamCalculations fills.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Windows.Forms;

namespace TORLAREL
{
    /// <summary>
    /// 读取YJK中的信息
    /// </summary>
    public partial class ReadYJK
    {
        /// <summary>
        /// 获得YJK中的梁属性数据
        /// </summary>
        private void InitBeamProperties()
        {
            {
                // Every property array is jagged by floor, with outer length FloorNum. Inner
                // arrays are created below only for floors whose MdlBeamID entry is non-null, so
                // floors without beams keep null inner entries.
                YJKBeam.MdlMaterailType = new int[YJKMdlFloor.FloorNum][];
                YJKBeam.MdlRcc = new int[YJKMdlFloor.FloorNum][];
                YJKBeam.Fy = new int[YJKMdlFloor.FloorNum][];
                YJKBeam.Fyv = new int[YJKMdlFloor.FloorNum][];
                YJKBeam.MdlIsStartHinge = new int[YJKMdlFloor.FloorNum][];
                YJKBeam.MdlIsEndHinge = new int[YJKMdlFloor.FloorNum][];
                YJKBeam.MdlIsCoupingBeam = new int[YJKMdlFloor.FloorNum][];
                YJKBeam.MdlSeismisGrade = new int[YJKMdlFloor.FloorNum][];
                YJKBeam.MdlProtectiveLayerThick = new int[YJKMdlFloor.FloorNum][];
                YJKBeam.MdlIsWallBeam = new int[YJKMdlFloor.FloorNum][];

                // Each inner array gets one slot per model beam on that floor. Rows below reach
                // these slots through ProMdlBeamIndex, not through their position in ProMdlBeamID.
                for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
                {
                    if (YJKBeam.MdlBeamID[i] != null)
                    {
                        YJKBeam.MdlMaterailType[i] = new int[YJKBeam.MdlBeamID[i].Length];
                        YJKBeam.MdlRcc[i] = new int[YJKBeam.MdlBeamID[i].Length];
                        YJKBeam.Fy[i] = new int[YJKBeam.MdlBeamID[i].Length];
                        YJKBeam.Fyv[i] = new int[YJKBeam.MdlBeamID[i].Length];
                        YJKBeam.MdlIsStartHinge[i] = new int[YJKBeam.MdlBeamID[i].Length];
                        YJKBeam.MdlIsEndHinge[i] = new int[YJKBeam.MdlBeamID[i].Length];
                        YJKBeam.MdlIsCoupingBeam[i] = new int[YJKBeam.MdlBeamID[i].Length];
                        YJKBeam.MdlSeismisGrade[i] = new int[YJKBeam.MdlBeamID[i].Length];
                        YJKBeam.MdlProtectiveLayerThick[i] = new int[YJKBeam.MdlBeamID[i].Length];
                        YJKBeam.MdlIsWallBeam[i] = new int[YJKBeam.MdlBeamID[i].Length];
                        for (int j = 0; j < YJKBeam.MdlBeamID[i].Length; j++)
                        {
                            // These defaults stay for any beam with no matching property row:
                            // MdlRcc 30, rebar strengths, seismic grade and cover from project
                            // info, and every flag 0. MdlMaterailType gets no default, so a beam
                            // without a code-0 row keeps 0.
                            YJKBeam.MdlRcc[i][j] = 30;
                            YJKBeam.Fy[i][j] = YJKProInfo.BeamLongRebarStrength;
                            YJKBeam.Fyv[i][j] = YJKProInfo.BeamStirrupRebarStrength;

                            YJKBeam.MdlIsStartHinge[i][j] = 0;
                            YJKBeam.MdlIsEndHinge[i][j] = 0;
                            YJKBeam.MdlIsCoupingBeam[i][j] = 0;
                            YJKBeam.MdlSeismisGrade[i][j] = YJKProInfo.FrameSeismisGrade;
                            YJKBeam.MdlProtectiveLayerThick[i][j] = YJKProInfo.BeamProtectiveLayerThick;
                            YJKBeam.MdlIsWallBeam[i][j] = 0;
                        }
                    }
                }

                using SQLiteDataReader tReader = sqlHelper.RunPrefixedQuery(BeamPropertyQuery);
                // Each row holds a beam id in column 0, a property code in column 1 and the value
                // in column 2. The using declaration disposes the reader when the enclosing block
                // ends.
                while (tReader.Read())
                {
                    // The floor comes from the id. For example, id 2000123 gives 2000123 / 100000
                    // = 20; 20 % 10 == 0, so tid becomes 2, the second floor (index 1). An id like
                    // 2100123 gives 21, fails the check, and the row is ignored.
                    int id = Convert.ToInt32(tReader[0].ToString());
                    int tid = id / 100000;
                    if ((tid % 10) == 0)
                    {
                        tid = tid / 10;
                        // tid counts floors from 1, so tid - 1 indexes ProMdlBeamID. Ids for
                        // floors past its length are skipped.
                        if (tid <= YJKBeam.ProMdlBeamID.Length)
                        {
                            // Each row triggers a linear scan of the floor's ids. The matching
                            // position i is turned into the array slot through ProMdlBeamIndex.
                            for (int i = 0; i < YJKBeam.ProMdlBeamID[tid - 1].Length; i++)
                            {
                                if (id == YJKBeam.ProMdlBeamID[tid - 1][i])
                                {
                                    int index = YJKBeam.ProMdlBeamIndex[tid - 1][i];
                                    // Only codes 0, 1, 3, 5, 6, 8, 9 and 15 change anything. Other
                                    // codes leave the defaults, and MdlIsCoupingBeam and
                                    // MdlProtectiveLayerThick are not written by any case.
                                    switch (Convert.ToInt32(tReader[1]))
                                    {
                                        case 0:

                                            YJKBeam.MdlMaterailType[tid - 1][index] = Convert.ToInt32(tReader[2]);
                                            // The raw material code collapses to two values: 6 or
                                            // anything above 100 becomes 1, and every other value
                                            // becomes 2. For example, 5 gives 2 and 101 gives 1.
                                            if (YJKBeam.MdlMaterailType[tid - 1][index] == 6 || YJKBeam.MdlMaterailType[tid - 1][index] > 100)
                                                YJKBeam.MdlMaterailType[tid - 1][index] = 1;
                                            else
                                                YJKBeam.MdlMaterailType[tid - 1][index] = 2;
                                            break;
                                        case 1:
                                            YJKBeam.MdlRcc[tid - 1][index] = Convert.ToInt32(tReader[2]);
                                            break;
                                        case 3:
                                            // The stored grade is the raw value minus 70101, so
                                            // 70102 is stored as 1.
                                            YJKBeam.MdlSeismisGrade[tid - 1][index] = Convert.ToInt32(tReader[2]) - 70101;
                                            break;
                                        case 5:
                                            // The raw value is passed through GetRebarStrength
                                            // before it is stored as a strength, the same
                                            // conversion used for the floor-level grades below.
                                            YJKBeam.Fy[tid - 1][index] = Materials.SectionConverter.GetRebarStrength(Convert.ToInt32(tReader[2]));
                                            break;
                                        case 6:
                                            // The stirrup value goes through the same
                                            // GetRebarStrength conversion as code 5, but into Fyv.
                                            YJKBeam.Fyv[tid - 1][index] = Materials.SectionConverter.GetRebarStrength(Convert.ToInt32(tReader[2]));
                                            break;
                                        case 8:
                                            // Hinge and wall-beam flags are stored exactly as
                                            // read, with no range check.
                                            YJKBeam.MdlIsStartHinge[tid - 1][index] = Convert.ToInt32(tReader[2]);
                                            break;
                                        case 9:
                                            YJKBeam.MdlIsEndHinge[tid - 1][index] = Convert.ToInt32(tReader[2]);
                                            break;
                                        case 15:
                                            YJKBeam.MdlIsWallBeam[tid - 1][index] = Convert.ToInt32(tReader[2]);
                                            break;
                                        
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获得YJK中的梁数据
        /// </summary>
        private void LoadBeamCalculations()
        {
            // One list per floor is created empty up front, so later Add and Count calls never
            // meet a null list.
            BeamCalArr = new List<BeamCal>[YJKMdlFloor.FloorNum];

            for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
            {
                BeamCalArr[i] = new List<BeamCal>();
            }

            // tReader holds one open reader at a time. Each step closes the previous reader before
            // opening the next, and the last one is closed after both loops.
            SQLiteDataReader tReader = sqlHelper.RunPrefixedQuery(BeamDataQuery);

            for (int iStdNo = 0; iStdNo < YJKMdlFloor.FloorNum; iStdNo++)
            {
                // Table numbers start at 1, so floor index 0 reads TABLE_BEAM_1.
                string tablename = "TABLE_BEAM_" + (iStdNo + 1).ToString();
                tReader.Close();
                tReader = sqlHelper.RunQuery(tablename);

                while (tReader.Read())
                {
                    BeamCal cal = new BeamCal();
                    // In this table, column 0 is the beam id and columns 5 and 6 are the start and
                    // end node ids.
                    cal.BeamId = Convert.ToInt32(tReader[0]);
                    int tStdId = Convert.ToInt32(tReader[5]);
                    int tMdlId = Convert.ToInt32(tReader[6]);
                    cal.StId = tStdId;
                    cal.EndId = tMdlId;
                    Point tPt = null, tPt1 = null;
                    //梁节点坐标中不包含竖向杆件节点坐标，导致latbm属性判断失败
                    int tMdlFlrNo = iStdNo + 1;
                    // Node coordinates come from the next floor's node list (iStdNo + 1). They
                    // fall back to the same floor when that index is past the end or the entry is
                    // null. For example, with ProMdlNodeID of length 3, floor index 2 uses 3 >= 3
                    // and falls back to index 2.
                    if (iStdNo + 1 >= YJKNode.ProMdlNodeID.Length || YJKNode.ProMdlNodeID[iStdNo + 1] == null)
                    { tMdlFlrNo = iStdNo; }
                    // The first node whose id matches gives the start point, copied into a new
                    // Point. The next loop finds the end point the same way.
                    for (int iNode = 0; iNode < YJKNode.ProMdlNodeID[tMdlFlrNo].Length; iNode++)
                    {
                        if (tStdId == YJKNode.ProMdlNodeID[tMdlFlrNo][iNode])
                        {
                            tPt = new Point(YJKNode.ProMdlNodeLoc[tMdlFlrNo][iNode]);
                            break;
                        }
                    }
                    for (int iNode = 0; iNode < YJKNode.ProMdlNodeID[tMdlFlrNo].Length; iNode++)
                    {
                        if (tMdlId == YJKNode.ProMdlNodeID[tMdlFlrNo][iNode])
                        {
                            tPt1 = new Point(YJKNode.ProMdlNodeLoc[tMdlFlrNo][iNode]);
                            break;
                        }
                    }
                    // A beam is kept only when both end nodes were found. Otherwise it is dropped,
                    // so list positions need not follow table row order.
                    if (tPt1 != null && tPt != null)
                    {
                        cal.StP = tPt;
                        cal.EndP = tPt1;
                        BeamCalArr[iStdNo].Add(cal);
                    }
                }
            }

            for (int iStdNo = 0; iStdNo < YJKMdlFloor.FloorNum; iStdNo++)
            {
                // TABLE_LTBEAM_n only acts as a test here. When its first row's column 0 is
                // non-empty, the beam rows are read from TABLE_MLTBEAM_n instead.
                string tablename = "TABLE_LTBEAM_" + (iStdNo + 1).ToString();
                tReader.Close();
                tReader = sqlHelper.RunQuery(tablename);
                tReader.Read();
                if (tReader[0].ToString() != "")
                {
                    tablename = "TABLE_MLTBEAM_" + (iStdNo + 1).ToString();
                    tReader.Close();
                    tReader = sqlHelper.RunQuery(tablename);

                    while (tReader.Read())
                    {
                        BeamCal cal = new BeamCal();
                        cal.BeamId = Convert.ToInt32(tReader[0]);
                        // Columns 5 and 6 are read as ltH and ltB. They are compared crosswise
                        // below: ltH against a type's B and ltB against its H.
                        int ltH = Convert.ToInt32(tReader[5]);
                        int ltB = Convert.ToInt32(tReader[6]);
                        int typeid = 0;
                        // Only types with BeamTypeKind 1 are candidates, and both differences must
                        // be strictly under 10. typeid works only as a found flag that stops at
                        // the first hit; the matched type itself is not recorded on cal.
                        for (int itype = 0; itype < YJKBeamType.BeamTypeNum; itype++)
                        {
                            if (YJKBeamType.BeamTypeKind[itype] == 1 && Math.Abs(ltH - YJKBeamType.BeamSectPara[itype].B) < 10 && Math.Abs(ltB - YJKBeamType.BeamSectPara[itype].H) < 10)
                            {
                                typeid++;
                                break;
                            }
                        }
                        // With no matching type, a new one is appended. Every parallel YJKBeamType
                        // array grows by one, so they keep equal lengths and share the last index.
                        if (typeid == 0)
                        {
                            // The first type ever gets TypeID 1 and TypeNo 1; each later one
                            // takes the previous type's values plus 1.
                            int ID = YJKBeamType.BeamTypeNum;
                            // With no existing types, the arrays are created fresh at length 1
                            // instead of resized.
                            if (YJKBeamType.BeamTypeNum == 0)
                            {
                                YJKBeamType.BeamTypeID = new long[1];
                                YJKBeamType.BeamTypeNo = new int[1];
                                YJKBeamType.BeamTypeName = new string[1];
                                YJKBeamType.BeamTypeMat = new int[1];
                                YJKBeamType.BeamTypeKind = new int[1];
                                YJKBeamType.BeamTypePara = new string[1];
                                YJKBeamType.BeamSectPara = new SectPara[1];

                            }
                            else
                            {
                                Array.Resize(ref YJKBeamType.BeamTypeID, YJKBeamType.BeamTypeID.Length + 1);
                                Array.Resize(ref YJKBeamType.BeamTypeNo, YJKBeamType.BeamTypeNo.Length + 1);
                                Array.Resize(ref YJKBeamType.BeamTypeName, YJKBeamType.BeamTypeName.Length + 1);
                                Array.Resize(ref YJKBeamType.BeamTypeMat, YJKBeamType.BeamTypeMat.Length + 1);
                                Array.Resize(ref YJKBeamType.BeamTypeKind, YJKBeamType.BeamTypeKind.Length + 1);
                                Array.Resize(ref YJKBeamType.BeamTypePara, YJKBeamType.BeamTypePara.Length + 1);
                                Array.Resize(ref YJKBeamType.BeamSectPara, YJKBeamType.BeamSectPara.Length + 1);
                            }
                            // The count rises before the name is built, so the name suffix equals
                            // the new count. For example, with 4 existing types the new one is
                            // named with 5.
                            YJKBeamType.BeamTypeNum++;
                            if (ID == 0)
                            {
                                YJKBeamType.BeamTypeID[YJKBeamType.BeamTypeID.Length - 1] = 1;
                                YJKBeamType.BeamTypeNo[YJKBeamType.BeamTypeNo.Length - 1] = 1;

                            }
                            else
                            {
                                YJKBeamType.BeamTypeID[YJKBeamType.BeamTypeID.Length - 1] = YJKBeamType.BeamTypeID[YJKBeamType.BeamTypeID.Length - 2] + 1;
                                YJKBeamType.BeamTypeNo[YJKBeamType.BeamTypeNo.Length - 1] = YJKBeamType.BeamTypeNo[YJKBeamType.BeamTypeNo.Length - 2] + 1;
                            }
                            YJKBeamType.BeamTypeName[YJKBeamType.BeamTypeName.Length - 1] = "偏心梁自定义" + YJKBeamType.BeamTypeNum.ToString();
                            // Each added type gets material 6, kind 1 and the same fixed SECT
                            // string. Kind 1 makes it a candidate in the search above, so later
                            // rows with about the same size reuse it.
                            YJKBeamType.BeamTypeMat[YJKBeamType.BeamTypeMat.Length - 1] = 6;
                            YJKBeamType.BeamTypeKind[YJKBeamType.BeamTypeKind.Length - 1] = 1;
                            YJKBeamType.BeamTypePara[YJKBeamType.BeamTypePara.Length - 1] = "{SECT=210;2;2;0;0;-100;-100,210;-2;-2;0;0;-100;-100,250;-1;-1;0;0;-100;-100,210;-3;-3;0;0;-100;-100,210;-4;-4;0;0;-100;-100,250;0;0;3;0;-100;-100,300;0;0;3;0;-100;-100,300;1;1;3;0;-100;-100,300;-1;-1;4;0;-100;-100}";
                            YJKBeamType.BeamSectPara[YJKBeamType.BeamSectPara.Length - 1] = new SectPara();
                            // The size is stored crosswise (B = ltH, H = ltB), matching the
                            // comparison in the search, so a repeat of the same row finds this
                            // type.
                            YJKBeamType.BeamSectPara[YJKBeamType.BeamSectPara.Length - 1].B = ltH;
                            YJKBeamType.BeamSectPara[YJKBeamType.BeamSectPara.Length - 1].H = ltB;

                        }
                        // In this table the node ids sit in columns 7 and 8, not 5 and 6.
                        int tStdId = Convert.ToInt32(tReader[7]);
                        int tMdlId = Convert.ToInt32(tReader[8]);
                        cal.StId = tStdId;
                        cal.EndId = tMdlId;
                        int stflag = 0;
                        int endflag = 0;
                        //梁节点坐标中不包含竖向杆件节点坐标，导致latbm属性判断失败
                        int tMdlFlrNo = iStdNo + 1;
                        if (iStdNo + 1 >= YJKNode.ProMdlNodeID.Length || YJKNode.ProMdlNodeID[iStdNo + 1] == null)
                        { tMdlFlrNo = iStdNo; }

                        // One scan looks for both nodes at once. The flags count hits and the loop
                        // stops once both are set. Equal start and end ids are both satisfied by a
                        // single node.
                        for (int iNode = 0; iNode < YJKNode.ProMdlNodeID[tMdlFlrNo].Length; iNode++)
                        {
                            if (tStdId == YJKNode.ProMdlNodeID[tMdlFlrNo][iNode])
                            {
                                cal.StP = new Point(YJKNode.ProMdlNodeLoc[tMdlFlrNo][iNode]);
                                stflag++;
                            }
                            if (tMdlId == YJKNode.ProMdlNodeID[tMdlFlrNo][iNode])
                            {
                                cal.EndP = new Point(YJKNode.ProMdlNodeLoc[tMdlFlrNo][iNode]);
                                endflag++;

                            }
                            if (stflag != 0 && endflag != 0)
                            {
                                break;
                            }
                        }
                        // As in the first pass, only beams with both end points found are added.
                        if (stflag != 0 && endflag != 0)
                        {
                            BeamCalArr[iStdNo].Add(cal);
                        }
                    }
                }
            }
            tReader.Close();
            // SIMIndex is rebuilt only when types exist. MatchBeamSegments reads SIMIndex for each
            // type, including the ones appended above.
            if (YJKBeamType.BeamTypeNum != 0)
            {
                YJKBeamType.GetSIMIndex();
            }
        }

        /// <summary>
        /// 获得梁计算信息
        /// </summary>
        private void LoadBeamLoads()
        {
            // Rows hold a beam id, a load case number and a result string. Only rows whose case
            // equals DeadCaseNum or LiveCaseNum are used.
            SQLiteDataReader tReader = sqlHelper.RunPrefixedQuery(BeamForceQuery);

            while (tReader.Read())
            {
                if (Convert.ToInt32(tReader[1].ToString()) == YJKProInfo.DeadCaseNum)
                {
                    int id = Convert.ToInt32(tReader[0].ToString());
                    // Unlike InitBeamProperties, an id whose tid does not end in 0 is kept as is
                    // rather than skipped. For example, id 300456 gives 3, which stays 3 and maps
                    // to floor index 2 if it is in range.
                    int tid = id / 100000;
                    if ((tid % 10) == 0)
                    {
                        tid = tid / 10;
                    }
                    // continue skips the rest of this row, including the live-case check. A row
                    // carries one case number, so nothing else on it is lost.
                    if (tid > BeamCalArr.Length)
                        continue;
                    // Every BeamCal with this id is updated, not just the first one found.
                    for (int i = 0; i < BeamCalArr[tid - 1].Count; i++)
                    {
                        if (id == BeamCalArr[tid - 1][i].BeamId)
                        {
                            string[] shear = tReader[2].ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            //0：弯矩，1：左剪，3右剪
                            string[] t1 = shear[3].Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            string[] m1 = shear[0].Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            for (int isec = 0; isec < t1.Length; isec++)
                            {
                                // Token k goes into slot k, so MdlBeamDLVForce must have at least
                                // as many slots as there are tokens.
                                BeamCalArr[tid - 1][i].MdlBeamDLVForce[isec] = Convert.ToDouble(t1[isec]);
                            }
                            for (int isec = 0; isec < m1.Length; isec++)
                            {
                                BeamCalArr[tid - 1][i].MdlBeamDLMoment[isec] = Convert.ToDouble(m1[isec]);
                            }
                        }
                    }
                }
                //继续添加活荷载
                if (Convert.ToInt32(tReader[1].ToString()) == YJKProInfo.LiveCaseNum)
                {
                    int id = Convert.ToInt32(tReader[0].ToString());
                    int tid = id / 100000;
                    if ((tid % 10) == 0)
                    {
                        tid = tid / 10;
                    }
                    if (tid > BeamCalArr.Length)
                        continue;
                    // The live case is handled like the dead case but writes into the LL arrays.
                    for (int i = 0; i < BeamCalArr[tid - 1].Count; i++)
                    {
                        if (id == BeamCalArr[tid - 1][i].BeamId)
                        {
                            string[] shear = tReader[2].ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            //0：弯矩，1：左剪，3右剪
                            string[] t1 = shear[3].Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            string[] m1 = shear[0].Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            for (int isec = 0; isec < t1.Length; isec++)
                            {
                                BeamCalArr[tid - 1][i].MdlBeamLLVForce[isec] = Convert.ToDouble(t1[isec]);
                            }
                            for (int isec = 0; isec < m1.Length; isec++)
                            {
                                BeamCalArr[tid - 1][i].MdlBeamLLMoment[isec] = Convert.ToDouble(m1[isec]);
                            }
                        }
                    }
                }
            }
            //修改活载
            string afx = "SELECT * FROM TABLE_LIVE_RESULT_BEAM";
            // TABLE_LIVE_RESULT_BEAM is read after the main query, so its live-case rows overwrite
            // the LL values written above. Slots past its token count keep the earlier values.
            tReader.Close();
            tReader = sqlHelper.RunQuery(afx);
            while (tReader.Read())
            {
                if (Convert.ToInt32(tReader[1].ToString()) == YJKProInfo.LiveCaseNum)
                {
                    int id = Convert.ToInt32(tReader[0].ToString());
                    int tid = id / 100000;
                    if ((tid % 10) == 0)
                    {
                        tid = tid / 10;
                    }
                    // Here floors past the end are skipped by the if rather than by continue; the
                    // effect is the same.
                    if (tid <= BeamCalArr.Length)
                    {
                        for (int i = 0; i < BeamCalArr[tid - 1].Count; i++)
                        {
                            if (id == BeamCalArr[tid - 1][i].BeamId)
                            {
                                string[] shear = tReader[2].ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                //0：弯矩，1：左剪，3右剪
                                string[] t1 = shear[3].Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                                string[] m1 = shear[0].Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                                for (int isec = 0; isec < t1.Length; isec++)
                                {
                                    BeamCalArr[tid - 1][i].MdlBeamLLVForce[isec] = Convert.ToDouble(t1[isec]);
                                }
                                for (int isec = 0; isec < m1.Length; isec++)
                                {
                                    BeamCalArr[tid - 1][i].MdlBeamLLMoment[isec] = Convert.ToDouble(m1[isec]);
                                }
                            }
                        }
                    }
                }
            }
            tReader.Close();
        }

        /// <summary>
        /// 将信息整理到梁对象中
        /// </summary>
        private void MatchBeamSegments()
        {

            // Each floor finds its standard floor by matching StdFloorID against
            // YJKStdFloor.FloorID. With no match, FloorNo stays 0 and the first standard floor's
            // grades are used.
            for (int iStdNo = 0; iStdNo < BeamCalArr.Length; iStdNo++)
            {
                int tfid = (int)YJKMdlFloor.StdFloorID[iStdNo];
                int FloorNo = 0;
                for (int istd = 0; istd < YJKStdFloor.FloorID.Length; istd++)
                {
                    if (tfid == YJKStdFloor.FloorID[istd])
                    {
                        FloorNo = istd;
                        break;
                    }
                }
                // Floor-level rebar grades pass through GetRebarStrength, while concrete grade and
                // the project's frame seismic grade are copied directly. All four overwrite every
                // BeamCal on the floor.
                int beamfy = Materials.SectionConverter.GetRebarStrength(YJKStdFloor.SingleStdFloor[FloorNo].BeamLongRebarGrade);
                int beamfyv = Materials.SectionConverter.GetRebarStrength(YJKStdFloor.SingleStdFloor[FloorNo].BeamStirrupGrade);
                int fc = YJKStdFloor.SingleStdFloor[FloorNo].BeamConcGrade;
                int seis = YJKProInfo.FrameSeismisGrade;
                // One flag per BeamCal and one per model beam. A model beam flagged true is no
                // longer offered, so each model beam is claimed by at most one BeamCal.
                bool[] ISMerageCalArr = null;
                bool[] ISMerageMdlArr = null;
                if (BeamCalArr[iStdNo].Count != 0)
                {
                    ISMerageCalArr = new bool[BeamCalArr[iStdNo].Count];
                }
                else
                {
                    ISMerageCalArr = new bool[1];
                }
                // ISMerageMdlArr stays null on floors without model beams. Both matching loops
                // test MdlBeamID for null and break before they index it.
                if (YJKBeam.MdlBeamID[iStdNo] != null)
                {
                    ISMerageMdlArr = new bool[YJKBeam.MdlBeamID[iStdNo].Length];
                }

                for (int iBeam = 0; iBeam < BeamCalArr[iStdNo].Count; iBeam++)
                {
                    BeamCalArr[iStdNo][iBeam].fy = beamfy;
                    BeamCalArr[iStdNo][iBeam].fyv = beamfyv;
                    BeamCalArr[iStdNo][iBeam].Rcc = fc;
                    BeamCalArr[iStdNo][iBeam].SeisGrade = seis;

                    // Up to 12 passes with a widening tolerance: pass t passes 200 + 100 * t as
                    // the first IsMerge tolerance (200 up to 1300), while the second stays 200.
                    // The loop ends at the first pass that finds a match.
                    int bounday = 12;
                    int t = 0;
                    Point t2 = BeamCalArr[iStdNo][iBeam].EndP - BeamCalArr[iStdNo][iBeam].StP;
                    while (t < bounday)
                    {
                        int numAddBeams = 0;
                        if (YJKBeam.MdlBeamID[iStdNo] == null)
                        {
                            break;
                        }
                        for (int mdlBeam = 0; mdlBeam < YJKBeam.MdlBeamID[iStdNo].Length; mdlBeam++)
                        {
                            if (ISMerageMdlArr[mdlBeam] == false)
                            {

                                Point t1 = YJKBeam.MdlBeamEndLoc[iStdNo][mdlBeam] - YJKBeam.MdlBeamStartLoc[iStdNo][mdlBeam];
                                // Direction filter: a model beam is skipped when |dot| < 0.3 *
                                // |t2| * |t1|, meaning the lines are more than about 72.5 degrees
                                // apart. Abs accepts both orientations. A zero-length vector gives
                                // 0 < 0, which is false, so it is not skipped.
                                if (Math.Abs(t2.x * t1.x + t2.y * t1.y) < 0.3 * t2.Length * t1.Length)
                                {
                                    continue;
                                }
                                // A match needs both ends close, either start-to-start and
                                // end-to-end or crosswise for a reversed model beam.
                                if ((BeamCalArr[iStdNo][iBeam].StP.IsMerge(YJKBeam.MdlBeamStartLoc[iStdNo][mdlBeam], 200 + 100 * t, 200) && BeamCalArr[iStdNo][iBeam].EndP.IsMerge(YJKBeam.MdlBeamEndLoc[iStdNo][mdlBeam], 200 + 100 * t, 200)) ||
                                    (BeamCalArr[iStdNo][iBeam].EndP.IsMerge(YJKBeam.MdlBeamStartLoc[iStdNo][mdlBeam], 200 + 100 * t, 200) && BeamCalArr[iStdNo][iBeam].StP.IsMerge(YJKBeam.MdlBeamEndLoc[iStdNo][mdlBeam], 200 + 100 * t, 200)))
                                {
                                    // The scan has no break, so if several types share this
                                    // TypeID, the last one sets H, B and BeamSectType.
                                    int TypeID = (int)YJKBeam.MdlBeamTypeID[iStdNo][mdlBeam];
                                    for (int itype = 0; itype < YJKBeamType.BeamTypeID.Length; itype++)
                                    {
                                        if (TypeID == YJKBeamType.BeamTypeID[itype])
                                        {
                                            BeamCalArr[iStdNo][iBeam].Beam_H = YJKBeamType.BeamSectPara[itype].H;
                                            BeamCalArr[iStdNo][iBeam].Beam_B = YJKBeamType.BeamSectPara[itype].B;
                                            BeamCalArr[iStdNo][iBeam].BeamSectType = YJKBeamType.SIMIndex[itype];
                                        }
                                    }
                                    // Both branches snap the ends to the model beam's points while
                                    // keeping the BeamCal's own direction. When the model beam
                                    // runs the other way, its start becomes EndP and its end
                                    // becomes StP.
                                    if (BeamCalArr[iStdNo][iBeam].StP.IsMerge(YJKBeam.MdlBeamStartLoc[iStdNo][mdlBeam], 200 + 100 * t, 200) && BeamCalArr[iStdNo][iBeam].EndP.IsMerge(YJKBeam.MdlBeamEndLoc[iStdNo][mdlBeam], 200 + 100 * t, 200))
                                    {
                                        BeamCalArr[iStdNo][iBeam].StP = new Point(YJKBeam.MdlBeamStartLoc[iStdNo][mdlBeam]);
                                        BeamCalArr[iStdNo][iBeam].EndP = new Point(YJKBeam.MdlBeamEndLoc[iStdNo][mdlBeam]);
                                    }
                                    else
                                    {
                                        BeamCalArr[iStdNo][iBeam].EndP = new Point(YJKBeam.MdlBeamStartLoc[iStdNo][mdlBeam]);
                                        BeamCalArr[iStdNo][iBeam].StP = new Point(YJKBeam.MdlBeamEndLoc[iStdNo][mdlBeam]);
                                    }
                                    // After MdlRise is copied and both flags set, break ends the
                                    // scan, so each BeamCal takes at most one model beam per pass.
                                    BeamCalArr[iStdNo][iBeam].MdlRise = YJKBeam.MdlRise[iStdNo][mdlBeam];
                                    numAddBeams++;
                                    ISMerageCalArr[iBeam] = true;
                                    ISMerageMdlArr[mdlBeam] = true;
                                    break;
                                }
                            }
                        }
                        // t grows after every pass, and the outer while ends once a pass has
                        // matched.
                        t++;
                        if (numAddBeams != 0)
                        {
                            break;
                        }
                    }
                }
                // The positions of BeamCals still unmatched after the first pass are collected for
                // a second try.
                List<int> NotFindCalBeamID = new List<int>();

                for (int i = 0; i < BeamCalArr[iStdNo].Count; i++)
                {
                    if (ISMerageCalArr[i] == false)
                    {
                        NotFindCalBeamID.Add(i);
                    }
                }

                if (NotFindCalBeamID.Count != 0)
                {
                    for (int i = 0; i < NotFindCalBeamID.Count; i++)
                    {
                        int CalBeamIndex = NotFindCalBeamID[i];
                        int bounday = 12;
                        int t = 0;
                        Point t2 = BeamCalArr[iStdNo][CalBeamIndex].EndP - BeamCalArr[iStdNo][CalBeamIndex].StP;
                        // This retry repeats the first pass, but both IsMerge tolerances grow as
                        // 200 + 100 * t. The first pass already tried every step with the second
                        // tolerance fixed at 200, so only the larger second tolerance can add
                        // matches. Model beams claimed earlier stay excluded.
                        while (t < bounday)
                        {
                            if (YJKBeam.MdlBeamID[iStdNo] == null)
                            {
                                break;
                            }
                            int numAddBeams = 0;
                            for (int j = 0; j < YJKBeam.MdlBeamID[iStdNo].Length; j++)
                            {
                                if (ISMerageMdlArr[j] == false)
                                {
                                    Point t1 = YJKBeam.MdlBeamEndLoc[iStdNo][j] - YJKBeam.MdlBeamStartLoc[iStdNo][j];
                                    if (Math.Abs(t2.x * t1.x + t2.y * t1.y) < 0.3 * t2.Length * t1.Length)
                                    {
                                        continue;
                                    }
                                    // Same two-way end test as the first pass, with both
                                    // tolerances widened.
                                    if ((BeamCalArr[iStdNo][CalBeamIndex].StP.IsMerge(YJKBeam.MdlBeamStartLoc[iStdNo][j], 200 + 100 * t, 200 + 100 * t) && BeamCalArr[iStdNo][CalBeamIndex].EndP.IsMerge(YJKBeam.MdlBeamEndLoc[iStdNo][j], 200 + 100 * t, 200 + 100 * t)) ||
                                        (BeamCalArr[iStdNo][CalBeamIndex].EndP.IsMerge(YJKBeam.MdlBeamStartLoc[iStdNo][j], 200 + 100 * t, 200 + 100 * t) && BeamCalArr[iStdNo][CalBeamIndex].StP.IsMerge(YJKBeam.MdlBeamEndLoc[iStdNo][j], 200 + 100 * t, 200 + 100 * t)))
                                    {
                                        int TypeID = (int)YJKBeam.MdlBeamTypeID[iStdNo][j];
                                        for (int itype = 0; itype < YJKBeamType.BeamTypeID.Length; itype++)
                                        {
                                            if (TypeID == YJKBeamType.BeamTypeID[itype])
                                            {
                                                BeamCalArr[iStdNo][CalBeamIndex].Beam_H = YJKBeamType.BeamSectPara[itype].H;
                                                BeamCalArr[iStdNo][CalBeamIndex].Beam_B = YJKBeamType.BeamSectPara[itype].B;
                                                BeamCalArr[iStdNo][CalBeamIndex].BeamSectType = YJKBeamType.SIMIndex[itype];
                                            }
                                        }
                                        if (BeamCalArr[iStdNo][CalBeamIndex].StP.IsMerge(YJKBeam.MdlBeamStartLoc[iStdNo][j], 200 + 100 * t, 200 + 100 * t) && BeamCalArr[iStdNo][CalBeamIndex].EndP.IsMerge(YJKBeam.MdlBeamEndLoc[iStdNo][j], 200 + 100 * t, 200 + 100 * t))
                                        {
                                            // As in the first pass, the ends snap to model points
                                            // while the BeamCal keeps its direction.
                                            BeamCalArr[iStdNo][CalBeamIndex].StP = new Point(YJKBeam.MdlBeamStartLoc[iStdNo][j]);
                                            BeamCalArr[iStdNo][CalBeamIndex].EndP = new Point(YJKBeam.MdlBeamEndLoc[iStdNo][j]);
                                        }
                                        else
                                        {
                                            BeamCalArr[iStdNo][CalBeamIndex].EndP = new Point(YJKBeam.MdlBeamStartLoc[iStdNo][j]);
                                            BeamCalArr[iStdNo][CalBeamIndex].StP = new Point(YJKBeam.MdlBeamEndLoc[iStdNo][j]);
                                        }
                                        // After the rise is copied and the flags set, this model
                                        // beam is no longer offered to later unmatched BeamCals on
                                        // the floor.
                                        BeamCalArr[iStdNo][CalBeamIndex].MdlRise = YJKBeam.MdlRise[iStdNo][j];
                                        numAddBeams++;
                                        ISMerageCalArr[CalBeamIndex] = true;
                                        ISMerageMdlArr[j] = true;
                                        break;
                                    }
                                }
                            }
                            t++;
                            if (numAddBeams != 0)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
