/*
 * Writes text reports of slab supports and slabs from model data held in fields of the partial
 * class ReadYJK. The static constructor loads the class's static strings. All headers, labels and
 * separators come from TextResources.StringTable.DecodeLookup, and each report writes its records
 * in a fixed field order, numbered by a running counter. WriteSupportReport writes a fixed list of
 * 1-based floor numbers to SavePath. WriteFloorPlateReport finds the floor whose top matches an
 * elevation and writes its supports and plates to a given path. Both methods replace the target
 * file and need the YJKPlateSupport, YJKPlate and YJKMdlFloor arrays to be filled first.
 */
using System;
using System.Text;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using System.Windows;

namespace TORLAREL
{
    public partial class ReadYJK
    {
        /// <summary>
        /// Writes a count header for the floor list, then for each floor a header and one record
        /// per support, reading row floor number minus one of every YJKPlateSupport array.
        /// </summary>
        private void WriteSupportReport()
        {
            // Holds 1-based floor numbers. Each one becomes a row index by subtracting one, so the
            // single entry 1 reads row 0.
            int[] floorNumbers = new int[1] { 1 };
            // FileMode.Create truncates an existing file at SavePath or creates a new one.
            // Encoding.Default depends on the runtime and the machine, so the bytes written can
            // differ between environments.
            FileStream stream = File.Open(SavePath, FileMode.Create);
            StreamWriter writer = new StreamWriter(stream, Encoding.Default);
            // A single record counter is shared by all floors, so the numbering does not restart
            // for each floor.
            int counter = 0;
            writer.Write(TextResources.StringTable.DecodeLookup(11176));
            writer.Write(TextResources.StringTable.DecodeLookup(268));
            writer.Write(TextResources.StringTable.DecodeLookup(11192) + floorNumbers.Length.ToString());
            writer.Write(TextResources.StringTable.DecodeLookup(268));

            for (int f = 0; f < floorNumbers.Length; f++)
            {
                writer.Write(TextResources.StringTable.DecodeLookup(11216) + floorNumbers[f].ToString());
                writer.Write(TextResources.StringTable.DecodeLookup(268));
                // The support count comes from the length of the floor's MdlSupportID row, and the
                // loop below walks that same length. The matching SIMIndex, StartLoc, EndLoc,
                // LeftArea and RightArea rows therefore need at least that many entries.
                writer.Write(TextResources.StringTable.DecodeLookup(11226) + YJKPlateSupport.MdlSupportID[floorNumbers[f] - 1].Length.ToString());
                writer.Write(TextResources.StringTable.DecodeLookup(268));
                writer.Write(TextResources.StringTable.DecodeLookup(11248));
                writer.Write(TextResources.StringTable.DecodeLookup(268));
                for (int s = 0; s < YJKPlateSupport.MdlSupportID[floorNumbers[f] - 1].Length; s++)
                {
                    // The pre-increment inside the expression numbers the first record 1. The
                    // fields are written in a fixed order: counter, floor number, support SIM
                    // number, start, end, left area and right area, joined by lookup text. How
                    // StartLoc and EndLoc print depends on their ToString.
                    writer.Write(TextResources.StringTable.DecodeLookup(330) + (counter += 1).ToString() + TextResources.StringTable.DecodeLookup(11362) + floorNumbers[f].ToString() + TextResources.StringTable.DecodeLookup(688) + YJKPlateSupport.SIMIndex[floorNumbers[f] - 1][s].ToString() + TextResources.StringTable.DecodeLookup(688) + YJKPlateSupport.StartLoc[floorNumbers[f] - 1][s].ToString() + TextResources.StringTable.DecodeLookup(688) + YJKPlateSupport.EndLoc[floorNumbers[f] - 1][s].ToString() + TextResources.StringTable.DecodeLookup(688) + YJKPlateSupport.LeftArea[floorNumbers[f] - 1][s].ToString() + TextResources.StringTable.DecodeLookup(688) + YJKPlateSupport.RightArea[floorNumbers[f] - 1][s].ToString() + TextResources.StringTable.DecodeLookup(712));
                    writer.Write(TextResources.StringTable.DecodeLookup(268));
                }
            }
            // Closing the writer flushes its buffered text into the file.
            writer.Close();
            stream.Close();
        }

        /// <summary>
        /// Finds the floor whose top, LevelB plus Height, lies within 10 units of elevation. It
        /// then writes that floor's support header and records, followed by its plate header and
        /// records, to path.
        /// </summary>
        private void WriteFloorPlateReport(string path, int elevation)
        {
            int floorIndex = -1;
            for (int f = 0; f < YJKMdlFloor.FloorNum; f++)
            {
                // For example, LevelB 3000 and Height 3000 give a top of 6000, so an elevation of
                // 6005 matches (difference 5) but 6010 does not. The loop does not stop at a
                // match, so if several floors qualify the last one is used.
                if (Math.Abs(YJKMdlFloor.LevelB[f] + YJKMdlFloor.Height[f] - elevation) < 10)
                {
                    floorIndex = f;
                }
            }
            // With no floor at the elevation there is nothing to report, and an existing file at
            // path is left as it was.
            if (floorIndex == -1)
            {
                throw new ArgumentOutOfRangeException(nameof(elevation));
            }
            // The file is opened only after a floor has been found.
            FileStream stream = File.Open(path, FileMode.Create);
            StreamWriter writer = new StreamWriter(stream, Encoding.Default);
            int counter = 0;
            // The floor is labelled by its SIMIndex value, not by its array position.
            writer.Write(TextResources.StringTable.DecodeLookup(11216) + YJKMdlFloor.SIMIndex[floorIndex].ToString());
            writer.Write(TextResources.StringTable.DecodeLookup(268));
            writer.Write(TextResources.StringTable.DecodeLookup(11226) + YJKPlateSupport.MdlSupportID[floorIndex].Length.ToString());
            writer.Write(TextResources.StringTable.DecodeLookup(268));
            writer.Write(TextResources.StringTable.DecodeLookup(11248));
            writer.Write(TextResources.StringTable.DecodeLookup(268));
            for (int s = 0; s < YJKPlateSupport.MdlSupportID[floorIndex].Length; s++)
            {
                writer.Write(TextResources.StringTable.DecodeLookup(330) + (counter += 1).ToString() + TextResources.StringTable.DecodeLookup(11362) + YJKMdlFloor.SIMIndex[floorIndex].ToString() + TextResources.StringTable.DecodeLookup(688) + YJKPlateSupport.SIMIndex[floorIndex][s].ToString() + TextResources.StringTable.DecodeLookup(688) + YJKPlateSupport.StartLoc[floorIndex][s].ToString() + TextResources.StringTable.DecodeLookup(688) + YJKPlateSupport.EndLoc[floorIndex][s].ToString() + TextResources.StringTable.DecodeLookup(688) + YJKPlateSupport.LeftArea[floorIndex][s].ToString() + TextResources.StringTable.DecodeLookup(688) + YJKPlateSupport.RightArea[floorIndex][s].ToString() + TextResources.StringTable.DecodeLookup(712));
                writer.Write(TextResources.StringTable.DecodeLookup(268));
            }
            // The header count comes from the MdlPlateID row, while the loop below runs over the
            // SIMIndex row. The two rows must have the same length for the count to match the
            // number of records written.
            writer.Write(TextResources.StringTable.DecodeLookup(11396) + YJKPlate.MdlPlateID[floorIndex].Length.ToString());
            writer.Write(TextResources.StringTable.DecodeLookup(268));
            writer.Write(TextResources.StringTable.DecodeLookup(11414));
            writer.Write(TextResources.StringTable.DecodeLookup(268));
            for (int p = 0; p < YJKPlate.SIMIndex[floorIndex].Length; p++)
            {
                // The counter keeps running on from the support records, so plate records are
                // numbered after them. Each plate record starts with the floor and plate numbers,
                // the number of points in MdlLocArr, MdlIsRoomHole and MdlThick.
                writer.Write(TextResources.StringTable.DecodeLookup(330) + (counter += 1).ToString() + TextResources.StringTable.DecodeLookup(6940) + YJKMdlFloor.SIMIndex[floorIndex].ToString() + TextResources.StringTable.DecodeLookup(694) + YJKPlate.SIMIndex[floorIndex][p].ToString() + TextResources.StringTable.DecodeLookup(688) + YJKPlate.MdlLocArr[floorIndex][p].Length.ToString() + TextResources.StringTable.DecodeLookup(3292) + YJKPlate.MdlIsRoomHole[floorIndex][p].ToString() + TextResources.StringTable.DecodeLookup(688) + YJKPlate.MdlThick[floorIndex][p].ToString() + TextResources.StringTable.DecodeLookup(694));
                // Each SIMIndexArr entry is written with a separator after it, while the points
                // below get their separator in front.
                for (int k = 0; k < YJKPlate.SIMIndexArr[floorIndex][p].Length; k++)
                {
                    writer.Write(YJKPlate.SIMIndexArr[floorIndex][p][k].ToString() + TextResources.StringTable.DecodeLookup(688));
                }
                writer.Write(TextResources.StringTable.DecodeLookup(384));
                for (int n = 0; n < YJKPlate.MdlLocArr[floorIndex][p].Length; n++)
                {
                    writer.Write(TextResources.StringTable.DecodeLookup(688) + YJKPlate.MdlLocArr[floorIndex][p][n].ToString());
                }
                // Ends the record with MdlRebarX, MdlRebarY and MdlRebarAngle.
                writer.Write(TextResources.StringTable.DecodeLookup(688) + YJKPlate.MdlRebarX[floorIndex][p].ToString() + TextResources.StringTable.DecodeLookup(688) + YJKPlate.MdlRebarY[floorIndex][p].ToString() + TextResources.StringTable.DecodeLookup(688) + YJKPlate.MdlRebarAngle[floorIndex][p].ToString() + TextResources.StringTable.DecodeLookup(384));
                writer.Write(TextResources.StringTable.DecodeLookup(268));
            }
            writer.Close();
            stream.Close();
        }

        /// <summary>
        /// Runs once, before the first use of ReadYJK, and fills its static strings from the lookup
        /// table. Three pairs read the same entry and so hold the same text: BeamDataQuery and
        /// BeamSegSql (11846), ColumnMappingQuery and ColumnSegSql (11998), and NodeQuery and
        /// JointSql (11692).
        /// </summary>
        static ReadYJK()
        {
            StdFlrInfoSql = TextResources.StringTable.DecodeLookup(11584);
            LookupText02 = TextResources.StringTable.DecodeLookup(11606);
            FlrInfoSql = TextResources.StringTable.DecodeLookup(11636);
            AxisSql = TextResources.StringTable.DecodeLookup(11656);
            GridSql = TextResources.StringTable.DecodeLookup(11674);
            JointSql = TextResources.StringTable.DecodeLookup(11692);
            WallSectSql = TextResources.StringTable.DecodeLookup(11712);
            WallSegSql = TextResources.StringTable.DecodeLookup(11738);
            WallHoleDefSql = TextResources.StringTable.DecodeLookup(11762);
            WallHoleSql = TextResources.StringTable.DecodeLookup(11794);
            BeamSectSql = TextResources.StringTable.DecodeLookup(11820);
            BeamSegSql = TextResources.StringTable.DecodeLookup(11846);
            SubBeamSql = TextResources.StringTable.DecodeLookup(11870);
            SlabSql = TextResources.StringTable.DecodeLookup(11894);
            CantiSlabDefSql = TextResources.StringTable.DecodeLookup(11912);
            CantiPlateSql = TextResources.StringTable.DecodeLookup(11946);
            ColumnTypeSql = TextResources.StringTable.DecodeLookup(11974);
            ColumnSegSql = TextResources.StringTable.DecodeLookup(11998);
            ColCapSql = TextResources.StringTable.DecodeLookup(12020);
            BraceTypeSql = TextResources.StringTable.DecodeLookup(12050);
            BraceSegSql = TextResources.StringTable.DecodeLookup(12078);
            ProjectInfoSql = TextResources.StringTable.DecodeLookup(12104);
            BeamDataQuery = TextResources.StringTable.DecodeLookup(11846);
            BeamPropertyQuery = TextResources.StringTable.DecodeLookup(12136);
            BeamForceQuery = TextResources.StringTable.DecodeLookup(12168);
            BeamRebarQuery = TextResources.StringTable.DecodeLookup(12196);
            ColumnMappingQuery = TextResources.StringTable.DecodeLookup(11998);
            ColumnMaterialQuery = TextResources.StringTable.DecodeLookup(12224);
            ColumnDesignQuery = TextResources.StringTable.DecodeLookup(12254);
            LookupText30 = TextResources.StringTable.DecodeLookup(12280);
            WallDataQuery = TextResources.StringTable.DecodeLookup(12304);
            WallResultQuery = TextResources.StringTable.DecodeLookup(12336);
            NodeQuery = TextResources.StringTable.DecodeLookup(11692);
            CaseCountQuery = TextResources.StringTable.DecodeLookup(12370);
        }
    }
}
