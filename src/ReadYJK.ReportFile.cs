/*
 * Writes a text report to SavePath from static model data held in the YJK classes: a project
 * header, node records, floor records and column records. Every literal piece of text comes from
 * TextResources.StringTable.DecodeLookup by numeric index, and only the data values are written
 * directly. A single counter, iNum, numbers the records across all sections. YJKNode.GetShowIndex
 * and YJKBeam.updateSIMIndex are called before any writing, and the loops then read
 * YJKNode.ShowIndex and the SIMIndex tables of the node, floor and column classes.
 */
using System.Data.SQLite;
using System.IO;
using System.Windows;
using System.Windows.Forms;

namespace TORLAREL
{
    public partial class ReadYJK
    {
        /// <summary>
        /// Builds the whole report in one pass with a single StreamWriter, writing each section in
        /// a fixed order and closing the streams at the end.
        /// </summary>
        private void WriteReportFile()
        {
            // An existing file is truncated to zero length by File.Create, and its handle is
            // disposed at once. Without this, FileMode.OpenOrCreate would write from the start of
            // the old file and leave its trailing bytes whenever the new report is shorter.
            if (File.Exists(SavePath))
            {
                File.Create(SavePath).Dispose();
            }
            FileStream fileStream = File.Open(SavePath, FileMode.OpenOrCreate);
            // Text is encoded with Encoding.Default, so any reader of the report has to use the
            // same encoding.
            StreamWriter streamWriter = new StreamWriter(fileStream, System.Text.Encoding.Default);
            // Running record number shared by every section. It is pre-incremented, so the header
            // record is 1 and the node records continue from 2 without restarting.
            int iNum = 0;
            YJKNode.GetShowIndex();
            YJKBeam.updateSIMIndex();

            //写表
            /*****************************************最顶层***************************************************/
            streamWriter.Write(TextResources.StringTable.DecodeLookup(276));
            streamWriter.Write(TextResources.StringTable.DecodeLookup(268));
            streamWriter.Write(TextResources.StringTable.DecodeLookup(330) + (++iNum) + TextResources.StringTable.DecodeLookup(336) +
                YJKProInfo.BasementNum + TextResources.StringTable.DecodeLookup(3344) +
                YJKProInfo.WallHoriSpace + TextResources.StringTable.DecodeLookup(3362) +
                YJKProInfo.Seismic_Intensity + TextResources.StringTable.DecodeLookup(384));

            streamWriter.Write(TextResources.StringTable.DecodeLookup(268) + TextResources.StringTable.DecodeLookup(390));
            streamWriter.Write(TextResources.StringTable.DecodeLookup(268) + TextResources.StringTable.DecodeLookup(434));

            streamWriter.Write(TextResources.StringTable.DecodeLookup(268) + TextResources.StringTable.DecodeLookup(646) + YJKNode.MdlTotalNum);
            streamWriter.Write(TextResources.StringTable.DecodeLookup(268));
            // Each ShowIndex entry is a pair [idx1, idx2] that selects one node in the jagged
            // SIMIndex and MdlNodeLoc tables. Nodes are therefore written in ShowIndex order, not
            // in storage order.
            for (int i = 0; i < YJKNode.ShowIndex.Count; i++)
            {
                int idx1 = YJKNode.ShowIndex[i][0], idx2 = YJKNode.ShowIndex[i][1];
                // One node record holds the node's SIM index, its location object as text, and
                // then five counts read from that location: beams, wall beams, columns, braces and
                // walls.
                streamWriter.Write(TextResources.StringTable.DecodeLookup(330) + (++iNum) + TextResources.StringTable.DecodeLookup(660) +
                    YJKNode.SIMIndex[idx1][idx2] + TextResources.StringTable.DecodeLookup(688) + YJKNode.MdlNodeLoc[idx1][idx2] + TextResources.StringTable.DecodeLookup(694) +
                    YJKNode.MdlNodeLoc[idx1][idx2].BeamNum + TextResources.StringTable.DecodeLookup(702) +
                    YJKNode.MdlNodeLoc[idx1][idx2].WallBeamNum + TextResources.StringTable.DecodeLookup(702) +
                    YJKNode.MdlNodeLoc[idx1][idx2].ColumnNum + TextResources.StringTable.DecodeLookup(702) +
                    YJKNode.MdlNodeLoc[idx1][idx2].BraceNum + TextResources.StringTable.DecodeLookup(702) +
                    YJKNode.MdlNodeLoc[idx1][idx2].WallNum + TextResources.StringTable.DecodeLookup(712));
                streamWriter.Write(TextResources.StringTable.DecodeLookup(268));
            }

            streamWriter.Write(TextResources.StringTable.DecodeLookup(944));
            streamWriter.Write(TextResources.StringTable.DecodeLookup(268));
            streamWriter.Write(TextResources.StringTable.DecodeLookup(3378));
            streamWriter.Write(TextResources.StringTable.DecodeLookup(268));
            streamWriter.Write(TextResources.StringTable.DecodeLookup(1224) + YJKMdlFloor.FloorNum);
            streamWriter.Write(TextResources.StringTable.DecodeLookup(268));
            // Writes one record per floor, indexing the YJKMdlFloor, YJKColumn and YJKWall tables
            // by the same floor position i.
            for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
            {
                streamWriter.Write(TextResources.StringTable.DecodeLookup(330) + (++iNum) + TextResources.StringTable.DecodeLookup(1238) + YJKMdlFloor.SIMIndex[i] + TextResources.StringTable.DecodeLookup(694));
                // Column count for the floor. A null table, or a null entry for this floor, writes
                // 0 instead of a length, so the count is never skipped.
                streamWriter.Write(YJKColumn.SIMIndex == null || YJKColumn.SIMIndex[i] == null ? 0 + TextResources.StringTable.DecodeLookup(688) : YJKColumn.SIMIndex[i].Length + TextResources.StringTable.DecodeLookup(688));
                // Same rule as the column count, applied to walls.
                streamWriter.Write(YJKWall.SIMIndex == null || YJKWall.SIMIndex[i] == null ? 0 + TextResources.StringTable.DecodeLookup(688) : YJKWall.SIMIndex[i].Length + TextResources.StringTable.DecodeLookup(688));
                // Writes the floor height, then the sum of the height and LevelB. For example,
                // Height 3 with LevelB 12 writes 3 and then 15.
                streamWriter.Write(YJKMdlFloor.Height[i] + TextResources.StringTable.DecodeLookup(688) +
                    (YJKMdlFloor.Height[i] + YJKMdlFloor.LevelB[i])
                    + TextResources.StringTable.DecodeLookup(1266));
                streamWriter.Write(TextResources.StringTable.DecodeLookup(268));
            }
            streamWriter.Write(TextResources.StringTable.DecodeLookup(3562));
            streamWriter.Write(TextResources.StringTable.DecodeLookup(268));
            streamWriter.Write(TextResources.StringTable.DecodeLookup(3606));
            streamWriter.Write(TextResources.StringTable.DecodeLookup(268));
            streamWriter.Write(TextResources.StringTable.DecodeLookup(3766));
            streamWriter.Write(TextResources.StringTable.DecodeLookup(268));
            streamWriter.Write(TextResources.StringTable.DecodeLookup(3814));
            streamWriter.Write(TextResources.StringTable.DecodeLookup(268));
            streamWriter.Write(TextResources.StringTable.DecodeLookup(3970));
            streamWriter.Write(TextResources.StringTable.DecodeLookup(268));
            // The whole column section is skipped when the table is null, and floors whose entry
            // is null are skipped inside the loop.
            if (YJKColumn.SIMIndex != null)
                for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
                {
                    if (YJKColumn.SIMIndex[i] != null)
                        for (int j = 0; j < YJKColumn.SIMIndex[i].Length; j++)
                        {
                            // One column record holds the floor's SIM index, the column's SIM
                            // index, its top, bottom and type indices, then its rotation, brace
                            // flag, top and bottom locations, seismic grade and material type. All
                            // of these are read at the same [i][j] position.
                            streamWriter.Write(TextResources.StringTable.DecodeLookup(330) + (++iNum) +
                                TextResources.StringTable.DecodeLookup(4240) + YJKMdlFloor.SIMIndex[i] + TextResources.StringTable.DecodeLookup(694) + YJKColumn.SIMIndex[i][j] + TextResources.StringTable.DecodeLookup(694) +
                                YJKColumn.SIMTopIndex[i][j] + TextResources.StringTable.DecodeLookup(688) + YJKColumn.SIMBottomIndex[i][j] + TextResources.StringTable.DecodeLookup(3292) + YJKColumn.SIMTypeIndex[i][j] + TextResources.StringTable.DecodeLookup(688) +
                                YJKColumn.MdlRot[i][j] + TextResources.StringTable.DecodeLookup(688) + YJKColumn.MdlIsBrace[i][j] + TextResources.StringTable.DecodeLookup(688) + YJKColumn.MdlTopLoc[i][j] + TextResources.StringTable.DecodeLookup(688) +
                                YJKColumn.MdlBottomLoc[i][j] + TextResources.StringTable.DecodeLookup(688) + YJKColumn.MdlSeismisGrade[i][j] + TextResources.StringTable.DecodeLookup(688) + YJKColumn.MdlMaterialType[i][j] + TextResources.StringTable.DecodeLookup(712));

                            // Only columns with material type 1 get the extra line of design
                            // fields. Other columns end right after the base record.
                            if (YJKColumn.MdlMaterialType[i][j] == 1)
                            {
                                streamWriter.Write(TextResources.StringTable.DecodeLookup(268));
                                streamWriter.Write(TextResources.StringTable.DecodeLookup(4270));
                                streamWriter.Write(YJKColumn.MdlZuStrType[i][j] + TextResources.StringTable.DecodeLookup(688)
                                    + YJKColumn.MdlFy[i][j] + TextResources.StringTable.DecodeLookup(688) + YJKColumn.MdlFyv[i][j] + TextResources.StringTable.DecodeLookup(688)
                                    + YJKColumn.MdlMdlRcc[i][j] + TextResources.StringTable.DecodeLookup(688) + YJKColumn.MdlUc[i][j] + TextResources.StringTable.DecodeLookup(688) + YJKColumn.MdlUcMax[i][j] + TextResources.StringTable.DecodeLookup(688)
                                    + YJKColumn.MdlAsc[i][j] + TextResources.StringTable.DecodeLookup(688) + YJKColumn.MdlAsx[i][j] + TextResources.StringTable.DecodeLookup(688)
                                    + YJKColumn.MdlAsy[i][j] + TextResources.StringTable.DecodeLookup(688) + YJKColumn.MdlAsRatio[i][j] + TextResources.StringTable.DecodeLookup(688) + YJKColumn.MdlAsv[i][j] + TextResources.StringTable.DecodeLookup(688)
                                    + YJKColumn.MdlAsv0[i][j] + TextResources.StringTable.DecodeLookup(688) + YJKColumn.MdlAsvj[i][j] + TextResources.StringTable.DecodeLookup(688) + YJKColumn.Mdlv[i][j] + TextResources.StringTable.DecodeLookup(688)
                                    + YJKColumn.MdlColumnLocInfo[i][j] + TextResources.StringTable.DecodeLookup(384));
                            }
                            // Ends the column's record, whether or not the material-type-1 block
                            // was written.
                            streamWriter.Write(TextResources.StringTable.DecodeLookup(268));
                        }
                }
            // The writer is closed before the stream so that its buffered text is flushed into the
            // file first.
            streamWriter.Close();
            fileStream.Close();
        }
    }
}
