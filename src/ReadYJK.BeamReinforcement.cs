/*
 * Copies beam reinforcement, beam properties and per-floor beam text-file values into the
 * per-floor beam records in BeamCalArr, derives beam geometry and reinforcement ratios, and maps
 * column rows to column indices by node location. Beam rows from SQLite are matched to records by
 * turning the beam ID into a 1-based floor number and scanning that floor's list for the same
 * BeamId. Several queries write the same fields, so a later query overwrites an earlier one's
 * values for the same beam. LoadBeamAsmFiles and UpdateBeamGeometry fall back to the largest
 * MdlBeamAsv value, so that fallback reflects loaded reinforcement only after
 * LoadBeamReinforcement has run, and UpdateBeamGeometry's material check reads the MdlMaterailType
 * that LoadBeamProperties sets.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Text;
using DataAccess;
using Materials;
using TextResources;


namespace TORLAREL
{
    public partial class ReadYJK
    {
        /// <summary>
        /// Runs three reinforcement queries in turn and parses each row's text columns into
        /// nine-value arrays on the matching beam record. The first and third queries share one
        /// column layout and can fill the unfactored MdlBeamAst1, MdlBeamAstt and MdlBeamAsttc
        /// arrays. The second query has a different layout and fills only the As and Frc arrays.
        /// Rows whose beam is not found are skipped. No exception is caught, so a short or
        /// non-numeric field ends the whole load.
        /// </summary>
        private void LoadBeamReinforcement()
        {
            string j;
            SQLiteDataReader reader, resultReader;
            // Column 0 of each row is the beam ID and columns 1 to 9 are the text fields parsed
            // below.
            reader = sqlHelper.RunPrefixedQuery(BeamRebarQuery);
            while (reader.Read())
            {
                int beamId, floor_id;
                beamId = Convert.ToInt32(reader[0].ToString());
                // The floor number is the beam ID divided by 100000, with one trailing zero digit
                // dropped. For example, 1200345 gives 12 and stays 12, while 2000017 gives 20 and
                // becomes floor 2. The record list used is BeamCalArr[floor - 1].
                floor_id = beamId / 100000;

                if (floor_id % 10 == 0)
                {
                    floor_id = floor_id / 10;
                }
                // Floors past the number of record lists are ignored, so their rows are skipped.
                if (floor_id <= this.BeamCalArr.Length)
                {
                    for (int i = 0; i < this.BeamCalArr[floor_id - 1].Count; i++)
                    {
                        // Only the first record with this BeamId is updated, because the break at
                        // the end stops the scan.
                        if (beamId == this.BeamCalArr[floor_id - 1][i].BeamId)
                        {
                            int j2;
                            j2 = 1;

                            string[] array_AsTop, array_AsBottom, array_Asv, frc_AsTopUnfactor, frc_AsBottomUnfactor, frc_AsvUnfactor, frc_AsTopFactor, frc_AsBottomFactor, frc_AsvFactor;

                            // RemoveEmptyEntries collapses runs of separators, so only the tokens
                            // between them remain. A null or empty column gives an empty array,
                            // since DBNull.ToString returns an empty string.
                            array_AsTop = reader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            array_AsBottom = reader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            array_Asv = reader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            frc_AsTopUnfactor = reader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            // From this field on, ';' is also a separator; the first four fields
                            // do not split on it.
                            frc_AsBottomUnfactor = reader[j2].ToString().Split(new[] { '#', ',', '(', ')', ';', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            frc_AsvUnfactor = reader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            frc_AsTopFactor = reader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            frc_AsBottomFactor = reader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            frc_AsvFactor = reader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;

                            // Nine values are copied per field, so each parsed array must hold at
                            // least nine tokens and each target array at least nine slots.
                            int Max_Loc_Num = 9;
                            // An empty top-steel field selects the second branch. That branch
                            // copies only the three factored arrays, and only when the factored
                            // top field is non-empty. Otherwise the record keeps its previous
                            // values.
                            if (array_AsTop.Length != 0)
                            {
                                for (int j3 = 0; j3 < Max_Loc_Num; j3++)
                                {
                                    this.BeamCalArr[floor_id - 1][i].MdlBeamAsTop[j3] = Convert.ToDouble(array_AsTop[j3]);
                                    this.BeamCalArr[floor_id - 1][i].MdlBeamAsBtm[j3] = Convert.ToDouble(array_AsBottom[j3]);
                                    this.BeamCalArr[floor_id - 1][i].MdlBeamAsv[j3] = Convert.ToDouble(array_Asv[j3]);

                                    this.BeamCalArr[floor_id - 1][i].MdlBeamAst1[j3] = Convert.ToDouble(frc_AsTopUnfactor[j3]);
                                    this.BeamCalArr[floor_id - 1][i].MdlBeamAstt[j3] = Convert.ToDouble(frc_AsBottomUnfactor[j3]);
                                    this.BeamCalArr[floor_id - 1][i].MdlBeamAsttc[j3] = Convert.ToDouble(frc_AsvUnfactor[j3]);
                                    this.BeamCalArr[floor_id - 1][i].MdlBeamFrcAst[j3] = Convert.ToDouble(frc_AsTopFactor[j3]);
                                    this.BeamCalArr[floor_id - 1][i].MdlBeamFrcAsb[j3] = Convert.ToDouble(frc_AsBottomFactor[j3]);
                                    // The Asv factor field is read from token 27 onward. Tokens 27
                                    // to 35 are used, so the field must hold at least 36 tokens;
                                    // for example, j3 = 0 reads token 27.
                                    this.BeamCalArr[floor_id - 1][i].MdlBeamFrcAsv[j3] = Convert.ToDouble(frc_AsvFactor[j3 + 27]);
                                }
                            }
                            else
                            {
                                if (frc_AsTopFactor.Length != 0)
                                {
                                    for (int j3 = 0; j3 < Max_Loc_Num; j3++)
                                    {
                                        this.BeamCalArr[floor_id - 1][i].MdlBeamFrcAst[j3] = Convert.ToDouble(frc_AsTopFactor[j3]);
                                        this.BeamCalArr[floor_id - 1][i].MdlBeamFrcAsb[j3] = Convert.ToDouble(frc_AsBottomFactor[j3]);
                                        this.BeamCalArr[floor_id - 1][i].MdlBeamFrcAsv[j3] = Convert.ToDouble(frc_AsvFactor[j3 + 27]);
                                    }
                                }
                            }

                            // Length is recomputed from the end points for every matched beam,
                            // whether or not any values were copied.
                            this.BeamCalArr[floor_id - 1][i].BeamLength = (this.BeamCalArr[floor_id - 1][i].EndP - this.BeamCalArr[floor_id - 1][i].StP).Length;

                            break;
                        }
                    }
                }

            }
            // The next query text comes from the string table and runs through RunQuery rather
            // than RunPrefixedQuery. The first reader is closed before the new one opens.
            j = StringTable.DecodeLookup(9314);
            reader.Close();
            resultReader = sqlHelper.RunQuery(j);
            while (resultReader.Read())
            {
                int beamId, floor_id;
                beamId = Convert.ToInt32(resultReader[0].ToString());
                floor_id = beamId / 100000;

                if (floor_id % 10 == 0)
                {
                    floor_id = floor_id / 10;
                }
                int Max_Loc_Num = 0;
                if (floor_id <= this.BeamCalArr.Length)
                {
                    for (int i = 0; i < this.BeamCalArr[floor_id - 1].Count; i++)
                    {
                        if (beamId == this.BeamCalArr[floor_id - 1][i].BeamId)
                        {
                            int j2;
                            j2 = 1;

                            string[] t_asTop, t_asBottom, t_asv, t_frcNomUnfactor, t_frcNomFactor, t_frcAsvFactor;

                            t_asTop = resultReader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            t_asBottom = resultReader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            t_asv = resultReader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            // The double increment skips column 4, so the three force fields are
                            // read from columns 5, 6 and 7.
                            j2++;
                            t_frcNomUnfactor = resultReader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            t_frcNomFactor = resultReader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            t_frcAsvFactor = resultReader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;

                            Max_Loc_Num = 9;
                            // An empty top-steel field means the beam has no design results here,
                            // so nothing is copied for it.
                            if (t_asTop.Length == 0)
                            {
                                break;
                            }
                            // Unlike the first pass, this pass does not recompute BeamLength and
                            // does not write the unfactored Ast1, Astt and Asttc arrays.
                            for (int j3 = 0; j3 < Max_Loc_Num; j3++)
                            {
                                BeamCalArr[floor_id - 1][i].MdlBeamAsTop[j3] = Convert.ToDouble(t_asTop[j3]);
                                BeamCalArr[floor_id - 1][i].MdlBeamAsBtm[j3] = Convert.ToDouble(t_asBottom[j3]);
                                BeamCalArr[floor_id - 1][i].MdlBeamAsv[j3] = Convert.ToDouble(t_asv[j3]);
                                // Column 5 goes to MdlBeamFrcAst and column 6 to MdlBeamFrcAsb,
                                // replacing anything the first query stored for this beam.
                                BeamCalArr[floor_id - 1][i].MdlBeamFrcAst[j3] = Convert.ToDouble(t_frcNomUnfactor[j3]);
                                BeamCalArr[floor_id - 1][i].MdlBeamFrcAsb[j3] = Convert.ToDouble(t_frcNomFactor[j3]);
                                BeamCalArr[floor_id - 1][i].MdlBeamFrcAsv[j3] = Convert.ToDouble(t_frcAsvFactor[j3 + 27]);
                            }
                            break;
                        }
                    }
                }
            }
            // The third query uses the same nine-column layout as the first, and its rows
            // overwrite values already stored for the same beam. BeamLength is not recomputed in
            // this pass.
            j = StringTable.DecodeLookup(9376);
            resultReader.Close();
            resultReader = sqlHelper.RunQuery(j);
            while (resultReader.Read())
            {
                int beamId, floor_id;
                beamId = Convert.ToInt32(resultReader[0].ToString());
                floor_id = beamId / 100000;

                if (floor_id % 10 == 0)
                {
                    floor_id = floor_id / 10;
                }
                if (floor_id <= this.BeamCalArr.Length)
                {
                    for (int i = 0; i < this.BeamCalArr[floor_id - 1].Count; i++)
                    {
                        if (beamId == this.BeamCalArr[floor_id - 1][i].BeamId)
                        {
                            int j2;
                            j2 = 1;
                            string[] array_AsTop, array_AsBottom, array_Asv, frc_AsTopUnfactor, frc_AsBottomUnfactor, frc_AsvUnfactor, frc_AsTopFactor, frc_AsBottomFactor, frc_AsvFactor;

                            array_AsTop = resultReader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            array_AsBottom = resultReader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            array_Asv = resultReader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            frc_AsTopUnfactor = resultReader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            frc_AsBottomUnfactor = resultReader[j2].ToString().Split(new[] { '#', ',', '(', ')', ';', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            frc_AsvUnfactor = resultReader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            frc_AsTopFactor = resultReader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            frc_AsBottomFactor = resultReader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;
                            frc_AsvFactor = resultReader[j2].ToString().Split(new[] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);
                            j2++;

                            int Max_Loc_Num = 9;
                            // This applies the same rule as the first pass, written with early
                            // breaks. A non-empty top-steel field copies all nine arrays and ends
                            // the scan. An empty top field together with an empty factored top
                            // field copies nothing. Any other case copies only the three factored
                            // arrays.
                            if (array_AsTop.Length != 0)
                            {
                                for (int j3 = 0; j3 < Max_Loc_Num; j3++)
                                {
                                    this.BeamCalArr[floor_id - 1][i].MdlBeamAsTop[j3] = Convert.ToDouble(array_AsTop[j3]);
                                    this.BeamCalArr[floor_id - 1][i].MdlBeamAsBtm[j3] = Convert.ToDouble(array_AsBottom[j3]);
                                    this.BeamCalArr[floor_id - 1][i].MdlBeamAsv[j3] = Convert.ToDouble(array_Asv[j3]);

                                    this.BeamCalArr[floor_id - 1][i].MdlBeamAst1[j3] = Convert.ToDouble(frc_AsTopUnfactor[j3]);
                                    this.BeamCalArr[floor_id - 1][i].MdlBeamAstt[j3] = Convert.ToDouble(frc_AsBottomUnfactor[j3]);
                                    this.BeamCalArr[floor_id - 1][i].MdlBeamAsttc[j3] = Convert.ToDouble(frc_AsvUnfactor[j3]);
                                    this.BeamCalArr[floor_id - 1][i].MdlBeamFrcAst[j3] = Convert.ToDouble(frc_AsTopFactor[j3]);
                                    this.BeamCalArr[floor_id - 1][i].MdlBeamFrcAsb[j3] = Convert.ToDouble(frc_AsBottomFactor[j3]);
                                    this.BeamCalArr[floor_id - 1][i].MdlBeamFrcAsv[j3] = Convert.ToDouble(frc_AsvFactor[j3 + 27]);
                                }
                                break;
                            }
                            if (frc_AsTopFactor.Length == 0)
                            {
                                break;
                            }
                            for (int j3 = 0; j3 < Max_Loc_Num; j3++)
                            {
                                this.BeamCalArr[floor_id - 1][i].MdlBeamFrcAst[j3] = Convert.ToDouble(frc_AsTopFactor[j3]);
                                this.BeamCalArr[floor_id - 1][i].MdlBeamFrcAsb[j3] = Convert.ToDouble(frc_AsBottomFactor[j3]);
                                this.BeamCalArr[floor_id - 1][i].MdlBeamFrcAsv[j3] = Convert.ToDouble(frc_AsvFactor[j3 + 27]);
                            }
                            break;
                        }
                    }
                }

            }
            resultReader.Close();
        }


        /// <summary>
        /// For each floor, this reads a text file named from ModelPath and the 1-based floor
        /// number, and finds the marked beam blocks in it. Each block's max_Asm and seismic grade
        /// are stored on every beam record of that floor with the same start and end node IDs.
        /// After each file, any beam whose max_Asm is below 1 takes its largest MdlBeamAsv value
        /// instead. BeamCalArr must hold at least FloorNum lists.
        /// </summary>
        private void LoadBeamAsmFiles()
        {
            string filePath = null;
            for (int j = 0; j < this.YJKMdlFloor.FloorNum; j++)
            {
                // For example, floor index 0 gives ModelPath + prefix + "1" + suffix.
                filePath = ModelPath + StringTable.DecodeLookup(9430) + (j + 1).ToString() + StringTable.DecodeLookup(9456);

                // A missing file is reported, but the open is still attempted. The open then
                // throws into the catch below, which sets Status without showing a second message.
                if (!File.Exists(filePath))
                {
                    MessageBox.Show(filePath + StringTable.DecodeLookup(9468));
                }
                try
                {
                    FileStream fileStream = new FileStream(filePath, FileMode.Open);
                    StreamReader streamReader = new StreamReader(fileStream, Encoding.Default);
                    // Lines outside beam blocks, including empty lines before the end, are read
                    // and ignored unless they carry the block marker.
                    while (true)
                    {
                        string line = streamReader.ReadLine();
                        // ReadLine returns null only at the end of the stream, so an empty line
                        // before the end does not stop this loop.
                        if ((line == null || line == "") && streamReader.EndOfStream)
                        {
                            break;
                        }
                        // Both values reset for every outer line, so a block without a grade line
                        // or a maximum line leaves -1 for that value.
                        int max_Asm = -1;
                        int seisGrade = -1;
                        if (line.Contains(StringTable.DecodeLookup(9510)))
                        {
                            // The start and end node IDs are the fourth and sixth tokens of the
                            // marker line after splitting.
                            string[] parts = line.Split(new[] { '#', ',', '(', ')', '=', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            int startNodeId = Convert.ToInt32(parts[3]);
                            int endNodeId = Convert.ToInt32(parts[5]);
                            // The block for one beam runs until the next empty line or the end
                            // of the file.
                            while (!string.IsNullOrEmpty(line = streamReader.ReadLine()))
                            {
                                if (line.Contains(StringTable.DecodeLookup(9522)))
                                {
                                    // This split also breaks on spaces, so the grade marker and
                                    // its value become separate tokens. The value is the token
                                    // right after the marker, and if the pair appears more than
                                    // once, the last pair on the line wins.
                                    parts = line.Split(new[] { '#', ',', ' ', '(', ')', '=', ':' }, StringSplitOptions.RemoveEmptyEntries);
                                    try
                                    {
                                        for (int i = 0; i < parts.Length; i++)
                                        {
                                            if (parts[i] == StringTable.DecodeLookup(9522) && i < parts.Length - 1)
                                            {
                                                seisGrade = Convert.ToInt32(parts[i + 1]);
                                            }
                                        }
                                        // A grade line is never checked for the other markers; the
                                        // loop moves straight on to the next line of the block.
                                        continue;
                                    }
                                    catch
                                    {
                                        // A bad grade value marks the load as failed and reports
                                        // the file, but reading of the block continues.
                                        this.Status = -1;
                                        MessageBox.Show(filePath + StringTable.DecodeLookup(9538));
                                        continue;
                                    }
                                }
                                if (line.Contains(StringTable.DecodeLookup(9570)))
                                {
                                    parts = line.Split(new[] { '#', ',', '(', ')', '=', ':' }, StringSplitOptions.RemoveEmptyEntries);
                                    // The maximum is the last token of its line, and reading of
                                    // the block stops there. The block's remaining lines are then
                                    // consumed by the outer loop and ignored unless one carries
                                    // the block marker.
                                    max_Asm = Convert.ToInt32(parts[parts.Length - 1]);
                                    break;
                                }
                                if (line.Contains(StringTable.DecodeLookup(9590)))
                                {
                                    // This marker ends the block without setting max_Asm, so
                                    // max_Asm stays -1 for the beams updated below.
                                    break;
                                }
                            }
                            // Every record with the same start and end node IDs is updated, not
                            // only the first. max_Asm is written even when it is still -1, while
                            // SeisGrade keeps its previous value unless a grade was found.
                            for (int k = 0; k < this.BeamCalArr[j].Count; k++)
                            {
                                if (this.BeamCalArr[j][k].StId == startNodeId && this.BeamCalArr[j][k].EndId == endNodeId)
                                {
                                    this.BeamCalArr[j][k].max_Asm = max_Asm;
                                    if (seisGrade != -1)
                                    {
                                        this.BeamCalArr[j][k].SeisGrade = seisGrade;
                                    }
                                }
                            }
                        }
                    }
                    streamReader.Close();
                    fileStream.Close();
                }
                catch
                {
                    // Any read or parse failure in the file sets Status to -1 and reports the
                    // path, unless the missing file was reported above. Processing then moves on
                    // to the next floor.
                    this.Status = -1;
                    if (File.Exists(filePath))
                        MessageBox.Show(filePath + StringTable.DecodeLookup(9468));
                }
                // This runs after each file, even when reading it failed. For example, a beam left
                // at -1 by a block without a maximum line takes the largest entry of its
                // MdlBeamAsv array. LINQ Max throws on an empty array.
                for (int l = 0; l < this.BeamCalArr[j].Count; l++)
                {
                    if (this.BeamCalArr[j][l].max_Asm < 1.0)
                    {
                        this.BeamCalArr[j][l].max_Asm = this.BeamCalArr[j][l].MdlBeamAsv.Max();
                    }
                }
            }
        }


        /// <summary>
        /// Recomputes the length and direction vector of every beam record from its end points.
        /// Then, for beams whose MdlMaterailType is not 2, it sets max_Asm to the largest
        /// MdlBeamAsv value when the beam is flagged as a wall beam or has zero height. That
        /// override replaces any value read by LoadBeamAsmFiles. A null BeamCalArr makes the method
        /// do nothing.
        /// </summary>
        private void UpdateBeamGeometry()
        {
            if (this.BeamCalArr != null)
            {
                for (int j = 0; j < this.BeamCalArr.Length; j++)
                {
                    for (int k = 0; k < this.BeamCalArr[j].Count; k++)
                    {
                        // BeamVector points from start to end, and BeamLength is that vector's
                        // length.
                        this.BeamCalArr[j][k].BeamLength = (this.BeamCalArr[j][k].EndP - this.BeamCalArr[j][k].StP).Length;
                        this.BeamCalArr[j][k].BeamVector = this.BeamCalArr[j][k].EndP - this.BeamCalArr[j][k].StP;
                    }
                }
            }
            if (this.BeamCalArr != null)
            {
                for (int l = 0; l < this.BeamCalArr.Length; l++)
                {
                    for (int m = 0; m < this.BeamCalArr[l].Count; m++)
                    {
                        // Type 2 is what LoadBeamProperties stores for every material code it does
                        // not map to 1, so those beams keep their max_Asm here.
                        if (this.BeamCalArr[l][m].MdlMaterailType != 2)
                        {
                            if (this.BeamCalArr[l][m].IsWallBeam == 1)
                            {
                                this.BeamCalArr[l][m].max_Asm = this.BeamCalArr[l][m].MdlBeamAsv.Max();
                            }
                            else if (this.BeamCalArr[l][m].Beam_H == 0)
                            {
                                this.BeamCalArr[l][m].max_Asm = this.BeamCalArr[l][m].MdlBeamAsv.Max();
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Reads beam parameter rows of beam ID, parameter kind and value from two queries, and
        /// stores selected kinds on the matching beam records. The second query runs after the
        /// first, so where both give the same kind for a beam, the second value is kept. Unlike the
        /// reinforcement loader, this method uses only rows whose floor quotient ends in zero.
        /// </summary>
        private void LoadBeamProperties()
        {
            string j;

            SQLiteDataReader reader, nextReader;

            reader = sqlHelper.RunPrefixedQuery(BeamPropertyQuery);
            while (reader.Read())
            {
                int beamId = Convert.ToInt32(reader[0].ToString());
                int floor = beamId / 100000;
                // Only IDs whose quotient beamId / 100000 is a multiple of 10 are kept. For
                // example, 2000017 gives 20 and floor 2, while 1200345 gives 12 and the row is
                // skipped.
                if (floor % 10 == 0)
                {
                    floor = floor / 10;
                    if (floor <= this.BeamCalArr.Length)
                    {
                        for (int k = 0; k < this.BeamCalArr[floor - 1].Count; k++)
                        {
                            if (beamId == this.BeamCalArr[floor - 1][k].BeamId)
                            {
                                // Every record with this BeamId on the floor is updated; unlike
                                // the reinforcement loader, there is no break.
                                int paramKind = Convert.ToInt32(reader[1]);
                                switch (paramKind)
                                {
                                    case 0:
                                        this.BeamCalArr[floor - 1][k].MdlMaterailType = Convert.ToInt32(reader[2]);
                                        // Material codes 6 and 101 map to type 1, and every other
                                        // code maps to type 2.
                                        if (this.BeamCalArr[floor - 1][k].MdlMaterailType == 6 || this.BeamCalArr[floor - 1][k].MdlMaterailType == 101)
                                        {
                                            this.BeamCalArr[floor - 1][k].MdlMaterailType = 1;
                                        }
                                        else
                                        {
                                            this.BeamCalArr[floor - 1][k].MdlMaterailType = 2;
                                        }
                                        break;
                                    case 1:
                                        this.BeamCalArr[floor - 1][k].Rcc = Convert.ToInt32(reader[2]);
                                        break;
                                    // These kinds are matched but nothing is stored for them. Any
                                    // kind not listed, such as 22, falls through the switch with
                                    // no effect.
                                    case 2:
                                    case 4:
                                    case 7:
                                    case 10:
                                    case 11:
                                    case 12:
                                    case 13:
                                    case 14:
                                    case 16:
                                    case 17:
                                    case 18:
                                    case 19:
                                    case 20:
                                    case 21:
                                        break;
                                    case 3:
                                        // The stored grade is the code minus 70101, so a value of
                                        // 70103 gives 2.
                                        this.BeamCalArr[floor - 1][k].SeisGrade = Convert.ToInt32(reader[2]) - 70101;
                                        break;
                                    case 5:
                                        // fy and fyv come from SectionConverter.GetRebarStrength,
                                        // keyed by the integer code in the value column.
                                        this.BeamCalArr[floor - 1][k].fy = SectionConverter.GetRebarStrength(Convert.ToInt32(reader[2]));
                                        break;
                                    case 6:
                                        this.BeamCalArr[floor - 1][k].fyv = SectionConverter.GetRebarStrength(Convert.ToInt32(reader[2]));
                                        break;
                                    case 8:
                                        this.BeamCalArr[floor - 1][k].IsStartHinge = Convert.ToInt32(reader[2]);
                                        break;
                                    case 9:
                                        this.BeamCalArr[floor - 1][k].IsEndHinge = Convert.ToInt32(reader[2]);
                                        break;
                                    case 15:
                                        this.BeamCalArr[floor - 1][k].IsWallBeam = Convert.ToInt32(reader[2]);
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            j = StringTable.DecodeLookup(9610);
            reader.Close();
            // The second query text comes from the string table and goes through RunPrefixedQuery
            // like the first.
            nextReader = sqlHelper.RunPrefixedQuery(j);
            while (nextReader.Read())
            {
                int beamId = Convert.ToInt32(nextReader[0].ToString());
                int floor = beamId / 100000;
                if (floor % 10 == 0)
                {
                    floor = floor / 10;
                    if (floor <= this.BeamCalArr.Length)
                    {
                        for (int k = 0; k < this.BeamCalArr[floor - 1].Count; k++)
                        {
                            if (beamId == this.BeamCalArr[floor - 1][k].BeamId)
                            {
                                int paramKind = Convert.ToInt32(nextReader[1]);
                                switch (paramKind)
                                {
                                    case 0:
                                        this.BeamCalArr[floor - 1][k].MdlMaterailType = Convert.ToInt32(nextReader[2]);
                                        // In this pass only code 6 maps to type 1, so code 101
                                        // becomes type 2 here.
                                        if (this.BeamCalArr[floor - 1][k].MdlMaterailType == 6)
                                        {
                                            this.BeamCalArr[floor - 1][k].MdlMaterailType = 1;
                                        }
                                        else
                                        {
                                            this.BeamCalArr[floor - 1][k].MdlMaterailType = 2;
                                        }
                                        break;
                                    case 1:
                                        this.BeamCalArr[floor - 1][k].Rcc = Convert.ToInt32(nextReader[2]);
                                        break;
                                    case 2:
                                    case 4:
                                    case 7:
                                    case 10:
                                    case 11:
                                    case 12:
                                    case 13:
                                    case 14:
                                    case 16:
                                    case 17:
                                    case 18:
                                    case 19:
                                    case 20:
                                    case 21:
                                        break;
                                    case 3:
                                        this.BeamCalArr[floor - 1][k].SeisGrade = Convert.ToInt32(nextReader[2]) - 70101;
                                        break;
                                    case 5:
                                        this.BeamCalArr[floor - 1][k].fy = SectionConverter.GetRebarStrength(Convert.ToInt32(nextReader[2]));
                                        break;
                                    case 6:
                                        this.BeamCalArr[floor - 1][k].fyv = SectionConverter.GetRebarStrength(Convert.ToInt32(nextReader[2]));
                                        break;
                                    case 8:
                                        this.BeamCalArr[floor - 1][k].IsStartHinge = Convert.ToInt32(nextReader[2]);
                                        break;
                                    case 9:
                                        this.BeamCalArr[floor - 1][k].IsEndHinge = Convert.ToInt32(nextReader[2]);
                                        break;
                                    case 15:
                                        this.BeamCalArr[floor - 1][k].IsWallBeam = Convert.ToInt32(nextReader[2]);
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            nextReader.Close();
        }


        /// <summary>
        /// Builds top and bottom reinforcement ratios for each floor and beam in YJKBeam, as
        /// percentages of the B times H area of the beam's type. The results are jagged arrays
        /// parallel to MdlBeamID. Only beams whose type has material 6 and non-zero B and H get
        /// non-zero values.
        /// </summary>
        private void ComputeBeamRatios()
        {
            // Both outer arrays are recreated on each call, so earlier results are discarded. A
            // floor with a null ID array keeps a null entry.
            this.YJKBeam.MdlBeamTopRatio = new double[this.YJKBeam.MdlBeamID.Length][][];
            this.YJKBeam.MdlBeamBottomRatio = new double[this.YJKBeam.MdlBeamID.Length][][];
            for (int i = 0; i < this.YJKBeam.MdlBeamID.Length; i++)
            {
                if (this.YJKBeam.MdlBeamID[i] != null)
                {
                    this.YJKBeam.MdlBeamTopRatio[i] = new double[this.YJKBeam.MdlBeamID[i].Length][];
                    this.YJKBeam.MdlBeamBottomRatio[i] = new double[this.YJKBeam.MdlBeamID[i].Length][];
                    for (int j = 0; j < this.YJKBeam.MdlBeamID[i].Length; j++)
                    {
                        // A beam with no top-steel array keeps null ratio entries.
                        if (this.YJKBeam.MdlBeamAsTop[i][j] != null)
                        {
                            this.YJKBeam.MdlBeamTopRatio[i][j] = new double[this.YJKBeam.MdlBeamAsTop[i][j].Length];
                            this.YJKBeam.MdlBeamBottomRatio[i][j] = new double[this.YJKBeam.MdlBeamAsBtm[i][j].Length];
                            // The loop count comes from the top array, so MdlBeamAsBtm must be at
                            // least as long as MdlBeamAsTop for this beam.
                            int Max_Loc_Num = this.YJKBeam.MdlBeamAsTop[i][j].Length;
                            for (int k = 0; k < this.YJKBeamType.BeamTypeID.Length; k++)
                            {
                                // All type IDs are scanned without stopping, so if several types
                                // share an ID, the last one decides. With no match, both ratio
                                // arrays stay all zero.
                                if (this.YJKBeam.MdlBeamTypeID[i][j] == this.YJKBeamType.BeamTypeID[k])
                                {
                                    if (this.YJKBeamType.BeamTypeMat[k] == 6 && this.YJKBeamType.BeamSectPara[k].B != 0.0 && this.YJKBeamType.BeamSectPara[k].H != 0.0)
                                    {
                                        for (int l = 0; l < Max_Loc_Num; l++)
                                        {
                                            // For example, As 600 with B 250 and H 500 gives 100 ×
                                            // 600 / 125000 = 0.48.
                                            this.YJKBeam.MdlBeamTopRatio[i][j][l] = 100.0 * this.YJKBeam.MdlBeamAsTop[i][j][l] / (this.YJKBeamType.BeamSectPara[k].B * this.YJKBeamType.BeamSectPara[k].H);
                                            this.YJKBeam.MdlBeamBottomRatio[i][j][l] = 100.0 * this.YJKBeam.MdlBeamAsBtm[i][j][l] / (this.YJKBeamType.BeamSectPara[k].B * this.YJKBeamType.BeamSectPara[k].H);
                                        }
                                    }
                                    else
                                    {
                                        // Other materials, or a zero dimension, give explicit
                                        // zeros, which also avoids dividing by zero.
                                        for (int m = 0; m < Max_Loc_Num; m++)
                                        {
                                            this.YJKBeam.MdlBeamTopRatio[i][j][m] = 0.0;
                                            this.YJKBeam.MdlBeamBottomRatio[i][j][m] = 0.0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds per-floor arrays of column IDs, node IDs and matched column indices for a set of
        /// column rows. It first sizes the arrays from per-floor count queries. Then it locates
        /// each row's node point and picks the first column on that floor whose top location
        /// IsMerge accepts, trying growing tolerances. Rows with no located node or no accepted
        /// column keep index -1. One reader variable is reused, and each reader is closed before
        /// the next query opens.
        /// </summary>
        private void LoadColumnMapping()
        {
            string j;
            SQLiteDataReader reader;
            reader = sqlHelper.RunPrefixedQuery(ColumnMappingQuery);

            // There is one entry per floor; floors whose count is zero keep null arrays.
            this.YJKColumn.ProMdlColumnID = new long[this.YJKMdlFloor.FloorNum][];
            this.YJKColumn.ProMdlColumnIndex = new int[this.YJKMdlFloor.FloorNum][];
            this.YJKColumn.ProMdlColumnNodeID = new int[this.YJKMdlFloor.FloorNum][];
            for (int k = 0; k < this.YJKMdlFloor.FloorNum; k++)
            {
                // The count query text is a string-table prefix followed by the 1-based floor
                // number, and its first column is read as the row count.
                j = StringTable.DecodeLookup(9644) + (k + 1).ToString();
                reader.Close();
                reader = sqlHelper.RunQuery(j);
                reader.Read();
                int col_number = Convert.ToInt32(reader[0].ToString());
                if (col_number != 0)
                {
                    this.YJKColumn.ProMdlColumnID[k] = new long[col_number];
                    this.YJKColumn.ProMdlColumnIndex[k] = new int[col_number];
                    this.YJKColumn.ProMdlColumnNodeID[k] = new int[col_number];
                    for (int i = 0; i < this.YJKColumn.ProMdlColumnID[k].Length; i++)
                    {
                        // Index -1 marks a row with no matched column and stays if nothing is
                        // accepted below.
                        this.YJKColumn.ProMdlColumnIndex[k][i] = -1;
                    }
                }
            }
            for (int j2 = 0; j2 < this.YJKMdlFloor.FloorNum; j2++)
            {
                j = StringTable.DecodeLookup(9740) + (j2 + 1).ToString();
                reader.Close();
                reader = sqlHelper.RunQuery(j);
                reader.Read();
                // The floor's rows are fetched only when this check query returns a non-zero first
                // column. The number of rows must not exceed the size set in the first pass, or
                // the writes at k go out of range.
                if (Convert.ToInt32(reader[0]) != 0)
                {
                    j = StringTable.DecodeLookup(9836) + (j2 + 1).ToString();
                    reader.Close();
                    reader = sqlHelper.RunQuery(j);
                    int k = 0;
                    while (reader.Read())
                    {
                        // Column 0 holds the ID, and column 5 holds the node ID used for the
                        // location search.
                        this.YJKColumn.ProMdlColumnID[j2][k] = Convert.ToInt32(reader[0]);
                        int nodeId = Convert.ToInt32(reader[5]);
                        this.YJKColumn.ProMdlColumnNodeID[j2][k] = nodeId;
                        Point nodeLoc = null;
                        int nodeMatches = 0;
                        // The node is searched in the node lists at floor index j2 + 1, then j2 +
                        // 2, then j2 itself, and the first hit gives the location. For example,
                        // for j2 = 0, lists 1, 2 and 0 are tried in that order. The first two
                        // lists are bounds-checked and null-checked; list j2 must exist.
                        if (j2 + 1 < this.YJKNode.ProMdlNodeID.Length && this.YJKNode.ProMdlNodeID[j2 + 1] != null)
                        {
                            for (int l = 0; l < this.YJKNode.ProMdlNodeID[j2 + 1].Length; l++)
                            {
                                if (nodeId == this.YJKNode.ProMdlNodeID[j2 + 1][l])
                                {
                                    nodeLoc = new Point(this.YJKNode.ProMdlNodeLoc[j2 + 1][l]);
                                    nodeMatches++;
                                    break;
                                }
                            }
                        }
                        if (nodeMatches == 0 && j2 + 2 < this.YJKNode.ProMdlNodeID.Length && this.YJKNode.ProMdlNodeID[j2 + 2] != null)
                        {
                            for (int m = 0; m < this.YJKNode.ProMdlNodeID[j2 + 2].Length; m++)
                            {
                                if (nodeId == this.YJKNode.ProMdlNodeID[j2 + 2][m])
                                {
                                    nodeLoc = new Point(this.YJKNode.ProMdlNodeLoc[j2 + 2][m]);
                                    nodeMatches++;
                                    break;
                                }
                            }
                        }
                        if (nodeMatches == 0)
                        {
                            for (int i = 0; i < this.YJKNode.ProMdlNodeID[j2].Length; i++)
                            {
                                if (nodeId == this.YJKNode.ProMdlNodeID[j2][i])
                                {
                                    nodeLoc = new Point(this.YJKNode.ProMdlNodeLoc[j2][i]);
                                    nodeMatches++;
                                    break;
                                }
                            }
                        }
                        // An unlocated node leaves the row at -1 and moves on to the next slot.
                        if (nodeMatches == 0)
                        {
                            this.YJKColumn.ProMdlColumnIndex[j2][k] = -1;
                            k++;
                        }
                        else
                        {
                            // The tolerances passed to IsMerge grow with l: 100 and 800, then 200
                            // and 1600, up to 900 and 7200. The first column accepted at the
                            // smallest tolerance wins, and the search stops there.
                            for (int l = 1; l < 10; l++)
                            {
                                int columnMatches = 0;
                                for (int j3 = 0; j3 < this.YJKColumn.MdlColumnID[j2].Length; j3++)
                                {
                                    if (this.YJKColumn.MdlTopLoc[j2][j3].IsMerge(nodeLoc, 100 * l, 800 * l))
                                    {
                                        this.YJKColumn.ProMdlColumnIndex[j2][k] = j3;
                                        columnMatches++;
                                        break;
                                    }
                                }
                                if (columnMatches != 0)
                                {
                                    break;
                                }
                            }
                            // k advances for every row, matched or not, so the slots stay in row
                            // order.
                            k++;
                        }
                    }
                }
            }
            reader.Close();
        }
    }
}
