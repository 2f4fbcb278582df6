/*
 * Fills in the 9-point reinforcement and force values of each beam flagged -1 in ToProMdlIDIndex
 * by borrowing them from a parallel beam that shares one of its nodes, and lists those flagged
 * beams per group in MdlDeleteID. For each flagged beam, GetPair collects the beams, columns,
 * walls and braces touching its start and end node IDs. It then picks one of three cases: a
 * column, wall or brace only at the start node, one only at the end node, or none at either node.
 * In the first two cases one neighbour's value at the shared node is scaled by 1.1 and spread over
 * all points; in the third, the neighbours at both nodes supply the end points and the inner
 * points take their average. Each flagged beam is then set to -100, which keeps it out of the -1
 * test on any later call.
 */
using System;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using TORLAREL.Properties;

namespace TORLAREL
{
	/// <summary>
	/// Works on the YJKBeam, YJKColumn, YJKWall and YJKBrace arrays, indexed first by
	/// group i and then by member. Every call changes them in place.
	/// </summary>
	public partial class ReadYJK
	{
		/// <summary>
		/// Works group by group and beam by beam; only beams whose ToProMdlIDIndex is exactly -1
		/// are written, and all others keep their values. Neighbours are found by node ID, but a
		/// neighbour's values are used only when IsSame, with a tolerance of 30.0, accepts the
		/// match between its end and this beam's node location. Throws if a chosen neighbour's
		/// value array holds fewer than nine entries, since its points 0 and 8 are read outside any
		/// try.
		/// </summary>
		public void GetPair()
		{
			// Rebuilt on every call with one slot per group. A group whose beam or index array is
			// null keeps a null slot, and so does a group with no -1 entries.
			YJKBeam.MdlDeleteID = new long[YJKBeam.MdlBeamID.Length][];
			for (int i = 0; i < YJKBeam.MdlBeamID.Length; i++)
			{
				// Groups missing either the beam list or the index list are skipped entirely, so
				// none of their beams is filled or marked.
				if (YJKBeam.MdlBeamID[i] != null && YJKBeam.ToProMdlIDIndex[i] != null)
				{
					// The group's list starts as null and stays null when no beam in the group is
					// flagged.
					YJKBeam.MdlDeleteID[i] = null;
					for (int j = 0; j < YJKBeam.MdlBeamID[i].Length; j++)
					{
						// Neighbours are used as sources whatever their own flag. Because beams
						// are handled in index order, a flagged neighbour with a lower index has
						// already been filled in this call, while one with a higher index still
						// holds its old values.
						if (YJKBeam.ToProMdlIDIndex[i][j] == -1)
						{
							if (YJKBeam.MdlDeleteID[i] == null)
							{
								YJKBeam.MdlDeleteID[i] = new long[1];
							}
							else
							{
								Array.Resize<long>(ref YJKBeam.MdlDeleteID[i], YJKBeam.MdlDeleteID[i].Length + 1);
							}
							// The list grows by one for each flagged beam, so it holds the indices
							// j in ascending order; for example, flags at j = 2 and j = 5 give {2,
							// 5}.
							YJKBeam.MdlDeleteID[i][YJKBeam.MdlDeleteID[i].Length - 1] = j;
							// startPoint and endPoint are read only in the case where no column,
							// wall or brace touches either node; the node IDs drive all the
							// neighbour searches.
							Point startPoint = new Point(YJKBeam.MdlBeamStartLoc[i][j]);
							// Node IDs, not locations, decide which members touch this beam, so
							// two members at the same place with different node IDs are not
							// neighbours.
							long startNodeId = YJKBeam.MdlBeamStartID[i][j];
							Point endPoint = new Point(YJKBeam.MdlBeamEndLoc[i][j]);
							long endNodeId = YJKBeam.MdlBeamEndID[i][j];
							// Each list holds member indices within group i, not IDs, and grows
							// one element at a time; an empty list means nothing of that kind
							// touches the node.
							int[] startBeams = new int[0];
							int[] startColumns = new int[0];
							int[] startWalls = new int[0];
							int[] startBraces = new int[0];
							int[] endBeams = new int[0];
							int[] endColumns = new int[0];
							int[] endWalls = new int[0];
							int[] endBraces = new int[0];
							if (YJKBeam.MdlBeamID[i] != null)
							{
								// Any other beam whose start or end node ID equals one of this
								// beam's node IDs counts as a neighbour at that node; a beam
								// touching both nodes lands in both lists.
								for (int k = 0; k < YJKBeam.MdlBeamID[i].Length; k++)
								{
									if (k != j)
									{
										if (YJKBeam.MdlBeamStartID[i][k] == startNodeId || YJKBeam.MdlBeamEndID[i][k] == startNodeId)
										{
											Array.Resize<int>(ref startBeams, startBeams.Length + 1);
											startBeams[startBeams.Length - 1] = k;
										}
										if (YJKBeam.MdlBeamStartID[i][k] == endNodeId || YJKBeam.MdlBeamEndID[i][k] == endNodeId)
										{
											Array.Resize<int>(ref endBeams, endBeams.Length + 1);
											endBeams[endBeams.Length - 1] = k;
										}
									}
								}
							}
							// Columns are matched only on their top node ID, so a column whose
							// bottom node is this beam's node does not count.
							if (YJKColumn.MdlColumnID[i] != null)
							{
								for (int l = 0; l < YJKColumn.MdlColumnID[i].Length; l++)
								{
									if (YJKColumn.MdlTopNodeID[i][l] == startNodeId)
									{
										Array.Resize<int>(ref startColumns, startColumns.Length + 1);
										startColumns[startColumns.Length - 1] = l;
									}
									if (YJKColumn.MdlTopNodeID[i][l] == endNodeId)
									{
										Array.Resize<int>(ref endColumns, endColumns.Length + 1);
										endColumns[endColumns.Length - 1] = l;
									}
								}
							}
							// Walls count at a node when either of their two end node IDs matches
							// it.
							if (YJKWall.MdlWallID[i] != null)
							{
								for (int m = 0; m < YJKWall.MdlWallID[i].Length; m++)
								{
									if (YJKWall.MdlWallStartID[i][m] == startNodeId || YJKWall.MdlWallEndID[i][m] == startNodeId)
									{
										Array.Resize<int>(ref startWalls, startWalls.Length + 1);
										startWalls[startWalls.Length - 1] = m;
									}
									if (YJKWall.MdlWallStartID[i][m] == endNodeId || YJKWall.MdlWallEndID[i][m] == endNodeId)
									{
										Array.Resize<int>(ref endWalls, endWalls.Length + 1);
										endWalls[endWalls.Length - 1] = m;
									}
								}
							}
							// Braces are matched the same way as walls, on either end node ID.
							if (YJKBrace.MdlBraceID[i] != null)
							{
								for (int n = 0; n < YJKBrace.MdlBraceID[i].Length; n++)
								{
									if (YJKBrace.MdlStartID[i][n] == startNodeId || YJKBrace.MdlEndID[i][n] == startNodeId)
									{
										Array.Resize<int>(ref startBraces, startBraces.Length + 1);
										startBraces[startBraces.Length - 1] = n;
									}
									if (YJKBrace.MdlStartID[i][n] == endNodeId || YJKBrace.MdlEndID[i][n] == endNodeId)
									{
										Array.Resize<int>(ref endBraces, endBraces.Length + 1);
										endBraces[endBraces.Length - 1] = n;
									}
								}
							}
							// Case one: a column, wall or brace touches the start node. The beam
							// is marked -100 after this block whether or not any values were
							// copied.
							if (startColumns.Length != 0 || startBraces.Length != 0 || startWalls.Length != 0)
							{
								// Values are copied only when the end node has no column, wall or
								// brace and has at least one beam. If both nodes have such
								// members, or the end node has no beam, nothing is copied.
								if (endColumns.Length == 0 && endBraces.Length == 0 && endWalls.Length == 0 && endBeams.Length != 0)
								{
									// Only the first neighbour parallel to this beam is acted on.
									// Every path inside the parallel test ends in break, so a
									// later parallel neighbour is never tried, even when the first
									// one's ends do not line up.
									for (int endIndex = 0; endIndex < endBeams.Length; endIndex++)
									{
										// Parallelism is checked on the stored direction vectors
										// in MdlBeamVec; a neighbour that is not parallel is
										// passed over and the search moves on.
										if (Point.IsParallel(YJKBeam.MdlBeamVec[i][endBeams[endIndex]], YJKBeam.MdlBeamVec[i][j]))
										{
											// Here the neighbour's start location meets this
											// beam's end location, so its point 0 is the value at
											// the shared node.
											if (YJKBeam.MdlBeamStartLoc[i][endBeams[endIndex]].IsSame(YJKBeam.MdlBeamEndLoc[i][j], 30.0))
											{
												// Material type is copied only once a location match
												// is found. In the end-node case below it is copied
												// before the location test.
												YJKBeam.MdlMaterailType[i][j] = YJKBeam.MdlMaterailType[i][endBeams[endIndex]];
												int pointCount = 9;
												// Fresh nine-entry arrays replace whatever this beam
												// held, so its earlier values are lost. Every
												// copying branch rebuilds the same thirteen
												// quantities.
												YJKBeam.MdlBeamAsBtm[i][j] = new double[pointCount];
												YJKBeam.MdlBeamAst1[i][j] = new double[pointCount];
												YJKBeam.MdlBeamAsTop[i][j] = new double[pointCount];
												YJKBeam.MdlBeamAstt[i][j] = new double[pointCount];
												YJKBeam.MdlBeamAsttc[i][j] = new double[pointCount];
												YJKBeam.MdlBeamAsv[i][j] = new double[pointCount];
												YJKBeam.MdlBeamDLMoment[i][j] = new double[pointCount];
												YJKBeam.MdlBeamDLVForce[i][j] = new double[pointCount];
												YJKBeam.MdlBeamLLMoment[i][j] = new double[pointCount];
												YJKBeam.MdlBeamLLVForce[i][j] = new double[pointCount];
												YJKBeam.MdlBeamFrcAsb[i][j] = new double[pointCount];
												YJKBeam.MdlBeamFrcAst[i][j] = new double[pointCount];
												YJKBeam.MdlBeamFrcAsv[i][j] = new double[pointCount];
												// Any exception from this copy, such as a null or
												// too short MdlBeamMaxAsm row, is swallowed and
												// leaves this beam's MaxAsm as it was; the copy of
												// the other values below still runs.
												try
												{
													YJKBeam.MdlBeamMaxAsm[i][j] = YJKBeam.MdlBeamMaxAsm[i][endBeams[endIndex]];
												}
												catch
												{
												}
												// All nine points get the same value: the
												// neighbour's value at the shared node times 1.1.
												// For example, a neighbour AsBtm of 500 at point 0
												// gives 550 at every point of this beam.
												for (int pos = 0; pos < pointCount; pos++)
												{
													YJKBeam.MdlBeamAsBtm[i][j][pos] = YJKBeam.MdlBeamAsBtm[i][endBeams[endIndex]][0] * 1.1;
													YJKBeam.MdlBeamAst1[i][j][pos] = YJKBeam.MdlBeamAst1[i][endBeams[endIndex]][0] * 1.1;
													YJKBeam.MdlBeamAsTop[i][j][pos] = YJKBeam.MdlBeamAsTop[i][endBeams[endIndex]][0] * 1.1;
													YJKBeam.MdlBeamAstt[i][j][pos] = YJKBeam.MdlBeamAstt[i][endBeams[endIndex]][0] * 1.1;
													YJKBeam.MdlBeamAsttc[i][j][pos] = YJKBeam.MdlBeamAsttc[i][endBeams[endIndex]][0] * 1.1;
													YJKBeam.MdlBeamAsv[i][j][pos] = YJKBeam.MdlBeamAsv[i][endBeams[endIndex]][0] * 1.1;
													YJKBeam.MdlBeamDLMoment[i][j][pos] = YJKBeam.MdlBeamDLMoment[i][endBeams[endIndex]][0] * 1.1;
													YJKBeam.MdlBeamDLVForce[i][j][pos] = YJKBeam.MdlBeamDLVForce[i][endBeams[endIndex]][0] * 1.1;
													YJKBeam.MdlBeamLLMoment[i][j][pos] = YJKBeam.MdlBeamLLMoment[i][endBeams[endIndex]][0] * 1.1;
													YJKBeam.MdlBeamLLVForce[i][j][pos] = YJKBeam.MdlBeamLLVForce[i][endBeams[endIndex]][0] * 1.1;
													YJKBeam.MdlBeamFrcAsb[i][j][pos] = YJKBeam.MdlBeamFrcAsb[i][endBeams[endIndex]][0] * 1.1;
													YJKBeam.MdlBeamFrcAst[i][j][pos] = YJKBeam.MdlBeamFrcAst[i][endBeams[endIndex]][0] * 1.1;
													YJKBeam.MdlBeamFrcAsv[i][j][pos] = YJKBeam.MdlBeamFrcAsv[i][endBeams[endIndex]][0] * 1.1;
												}
												break;
											}
											else
											{
												// Otherwise the neighbour's end location must meet
												// this beam's end location; if it does not, the
												// search stops with nothing copied.
												if (!YJKBeam.MdlBeamEndLoc[i][endBeams[endIndex]].IsSame(YJKBeam.MdlBeamEndLoc[i][j], 30.0))
												{
													break;
												}
												YJKBeam.MdlMaterailType[i][j] = YJKBeam.MdlMaterailType[i][endBeams[endIndex]];
												int pointCount = 9;
												YJKBeam.MdlBeamAsBtm[i][j] = new double[pointCount];
												YJKBeam.MdlBeamAst1[i][j] = new double[pointCount];
												YJKBeam.MdlBeamAsTop[i][j] = new double[pointCount];
												YJKBeam.MdlBeamAstt[i][j] = new double[pointCount];
												YJKBeam.MdlBeamAsttc[i][j] = new double[pointCount];
												YJKBeam.MdlBeamAsv[i][j] = new double[pointCount];
												YJKBeam.MdlBeamDLMoment[i][j] = new double[pointCount];
												YJKBeam.MdlBeamDLVForce[i][j] = new double[pointCount];
												YJKBeam.MdlBeamLLMoment[i][j] = new double[pointCount];
												YJKBeam.MdlBeamLLVForce[i][j] = new double[pointCount];
												YJKBeam.MdlBeamFrcAsb[i][j] = new double[pointCount];
												YJKBeam.MdlBeamFrcAst[i][j] = new double[pointCount];
												YJKBeam.MdlBeamFrcAsv[i][j] = new double[pointCount];
												try
												{
													YJKBeam.MdlBeamMaxAsm[i][j] = YJKBeam.MdlBeamMaxAsm[i][endBeams[endIndex]];
												}
												catch
												{
												}
												for (int pos = 0; pos < pointCount; pos++)
												{
													// When the ends meet this way, the neighbour's value
													// at the shared node is its last point, index 8.
													// That value, again scaled by 1.1, is spread over
													// all nine points.
													YJKBeam.MdlBeamAsBtm[i][j][pos] = YJKBeam.MdlBeamAsBtm[i][endBeams[endIndex]][pointCount - 1] * 1.1;
													YJKBeam.MdlBeamAst1[i][j][pos] = YJKBeam.MdlBeamAst1[i][endBeams[endIndex]][pointCount - 1] * 1.1;
													YJKBeam.MdlBeamAsTop[i][j][pos] = YJKBeam.MdlBeamAsTop[i][endBeams[endIndex]][pointCount - 1] * 1.1;
													YJKBeam.MdlBeamAstt[i][j][pos] = YJKBeam.MdlBeamAstt[i][endBeams[endIndex]][pointCount - 1] * 1.1;
													YJKBeam.MdlBeamAsttc[i][j][pos] = YJKBeam.MdlBeamAsttc[i][endBeams[endIndex]][pointCount - 1] * 1.1;
													YJKBeam.MdlBeamAsv[i][j][pos] = YJKBeam.MdlBeamAsv[i][endBeams[endIndex]][pointCount - 1] * 1.1;
													YJKBeam.MdlBeamDLMoment[i][j][pos] = YJKBeam.MdlBeamDLMoment[i][endBeams[endIndex]][pointCount - 1] * 1.1;
													YJKBeam.MdlBeamDLVForce[i][j][pos] = YJKBeam.MdlBeamDLVForce[i][endBeams[endIndex]][pointCount - 1] * 1.1;
													YJKBeam.MdlBeamLLMoment[i][j][pos] = YJKBeam.MdlBeamLLMoment[i][endBeams[endIndex]][pointCount - 1] * 1.1;
													YJKBeam.MdlBeamLLVForce[i][j][pos] = YJKBeam.MdlBeamLLVForce[i][endBeams[endIndex]][pointCount - 1] * 1.1;
													YJKBeam.MdlBeamFrcAsb[i][j][pos] = YJKBeam.MdlBeamFrcAsb[i][endBeams[endIndex]][pointCount - 1] * 1.1;
													YJKBeam.MdlBeamFrcAst[i][j][pos] = YJKBeam.MdlBeamFrcAst[i][endBeams[endIndex]][pointCount - 1] * 1.1;
													YJKBeam.MdlBeamFrcAsv[i][j][pos] = YJKBeam.MdlBeamFrcAsv[i][endBeams[endIndex]][pointCount - 1] * 1.1;
												}
												break;
											}
										}
									}
								}
								// Marked whether or not anything was copied, so the flag no longer
								// reads -1 after this call.
								YJKBeam.ToProMdlIDIndex[i][j] = -100;
							}
							else
							{
								// Case two mirrors case one with the nodes swapped: a column, wall
								// or brace at the end node only, with values taken from a parallel
								// beam found at the start node.
								if (endColumns.Length != 0 || endBraces.Length != 0 || endWalls.Length != 0)
								{
									// Values are copied only when at least one beam meets the
									// start node; without one, the beam is just marked.
									if (startColumns.Length == 0 && startBraces.Length == 0 && startWalls.Length == 0 && startBeams.Length != 0)
									{
										// As in case one, the first parallel neighbour ends the
										// search, whatever its location test gives.
										for (int startIndex = 0; startIndex < startBeams.Length; startIndex++)
										{
											if (Point.IsParallel(YJKBeam.MdlBeamVec[i][startBeams[startIndex]], YJKBeam.MdlBeamVec[i][j]))
											{
												// Material type is taken as soon as a parallel
												// neighbour is found, before the location test. It
												// therefore changes even when that test fails and no
												// values are copied.
												YJKBeam.MdlMaterailType[i][j] = YJKBeam.MdlMaterailType[i][startBeams[startIndex]];
												// The neighbour was found through the start node, so
												// its ends are compared with this beam's start.
												if (YJKBeam.MdlBeamStartLoc[i][startBeams[startIndex]].IsSame(YJKBeam.MdlBeamStartLoc[i][j], 30.0))
												{
													// The neighbour's start location sits at this beam's
													// start, so its point 0 is read. That value times
													// 1.1 fills all nine points.
													int pointCount = 9;
													YJKBeam.MdlBeamAsBtm[i][j] = new double[pointCount];
													YJKBeam.MdlBeamAst1[i][j] = new double[pointCount];
													YJKBeam.MdlBeamAsTop[i][j] = new double[pointCount];
													YJKBeam.MdlBeamAstt[i][j] = new double[pointCount];
													YJKBeam.MdlBeamAsttc[i][j] = new double[pointCount];
													YJKBeam.MdlBeamAsv[i][j] = new double[pointCount];
													YJKBeam.MdlBeamDLMoment[i][j] = new double[pointCount];
													YJKBeam.MdlBeamDLVForce[i][j] = new double[pointCount];
													YJKBeam.MdlBeamLLMoment[i][j] = new double[pointCount];
													YJKBeam.MdlBeamLLVForce[i][j] = new double[pointCount];
													YJKBeam.MdlBeamFrcAsb[i][j] = new double[pointCount];
													YJKBeam.MdlBeamFrcAst[i][j] = new double[pointCount];
													YJKBeam.MdlBeamFrcAsv[i][j] = new double[pointCount];
													try
													{
														YJKBeam.MdlBeamMaxAsm[i][j] = YJKBeam.MdlBeamMaxAsm[i][startBeams[startIndex]];
													}
													catch
													{
													}
													for (int pos = 0; pos < pointCount; pos++)
													{
														YJKBeam.MdlBeamAsBtm[i][j][pos] = YJKBeam.MdlBeamAsBtm[i][startBeams[startIndex]][0] * 1.1;
														YJKBeam.MdlBeamAst1[i][j][pos] = YJKBeam.MdlBeamAst1[i][startBeams[startIndex]][0] * 1.1;
														YJKBeam.MdlBeamAsTop[i][j][pos] = YJKBeam.MdlBeamAsTop[i][startBeams[startIndex]][0] * 1.1;
														YJKBeam.MdlBeamAstt[i][j][pos] = YJKBeam.MdlBeamAstt[i][startBeams[startIndex]][0] * 1.1;
														YJKBeam.MdlBeamAsttc[i][j][pos] = YJKBeam.MdlBeamAsttc[i][startBeams[startIndex]][0] * 1.1;
														YJKBeam.MdlBeamAsv[i][j][pos] = YJKBeam.MdlBeamAsv[i][startBeams[startIndex]][0] * 1.1;
														YJKBeam.MdlBeamDLMoment[i][j][pos] = YJKBeam.MdlBeamDLMoment[i][startBeams[startIndex]][0] * 1.1;
														YJKBeam.MdlBeamDLVForce[i][j][pos] = YJKBeam.MdlBeamDLVForce[i][startBeams[startIndex]][0] * 1.1;
														YJKBeam.MdlBeamLLMoment[i][j][pos] = YJKBeam.MdlBeamLLMoment[i][startBeams[startIndex]][0] * 1.1;
														YJKBeam.MdlBeamLLVForce[i][j][pos] = YJKBeam.MdlBeamLLVForce[i][startBeams[startIndex]][0] * 1.1;
														YJKBeam.MdlBeamFrcAsb[i][j][pos] = YJKBeam.MdlBeamFrcAsb[i][startBeams[startIndex]][0] * 1.1;
														YJKBeam.MdlBeamFrcAst[i][j][pos] = YJKBeam.MdlBeamFrcAst[i][startBeams[startIndex]][0] * 1.1;
														YJKBeam.MdlBeamFrcAsv[i][j][pos] = YJKBeam.MdlBeamFrcAsv[i][startBeams[startIndex]][0] * 1.1;
													}
													break;
												}
												else
												{
													// Otherwise the neighbour's end must meet this
													// beam's start; if not, the search stops and only
													// the material type has changed.
													if (!YJKBeam.MdlBeamEndLoc[i][startBeams[startIndex]].IsSame(YJKBeam.MdlBeamStartLoc[i][j], 30.0))
													{
														break;
													}
													int pointCount = 9;
													YJKBeam.MdlBeamAsBtm[i][j] = new double[pointCount];
													YJKBeam.MdlBeamAst1[i][j] = new double[pointCount];
													YJKBeam.MdlBeamAsTop[i][j] = new double[pointCount];
													YJKBeam.MdlBeamAstt[i][j] = new double[pointCount];
													YJKBeam.MdlBeamAsttc[i][j] = new double[pointCount];
													YJKBeam.MdlBeamAsv[i][j] = new double[pointCount];
													YJKBeam.MdlBeamDLMoment[i][j] = new double[pointCount];
													YJKBeam.MdlBeamDLVForce[i][j] = new double[pointCount];
													YJKBeam.MdlBeamLLMoment[i][j] = new double[pointCount];
													YJKBeam.MdlBeamLLVForce[i][j] = new double[pointCount];
													YJKBeam.MdlBeamFrcAsb[i][j] = new double[pointCount];
													YJKBeam.MdlBeamFrcAst[i][j] = new double[pointCount];
													YJKBeam.MdlBeamFrcAsv[i][j] = new double[pointCount];
													try
													{
														YJKBeam.MdlBeamMaxAsm[i][j] = YJKBeam.MdlBeamMaxAsm[i][startBeams[startIndex]];
													}
													catch
													{
													}
													for (int pos = 0; pos < pointCount; pos++)
													{
														// The neighbour's point 8, at the shared node, times
														// 1.1 fills every point.
														YJKBeam.MdlBeamAsBtm[i][j][pos] = YJKBeam.MdlBeamAsBtm[i][startBeams[startIndex]][pointCount - 1] * 1.1;
														YJKBeam.MdlBeamAst1[i][j][pos] = YJKBeam.MdlBeamAst1[i][startBeams[startIndex]][pointCount - 1] * 1.1;
														YJKBeam.MdlBeamAsTop[i][j][pos] = YJKBeam.MdlBeamAsTop[i][startBeams[startIndex]][pointCount - 1] * 1.1;
														YJKBeam.MdlBeamAstt[i][j][pos] = YJKBeam.MdlBeamAstt[i][startBeams[startIndex]][pointCount - 1] * 1.1;
														YJKBeam.MdlBeamAsttc[i][j][pos] = YJKBeam.MdlBeamAsttc[i][startBeams[startIndex]][pointCount - 1] * 1.1;
														YJKBeam.MdlBeamAsv[i][j][pos] = YJKBeam.MdlBeamAsv[i][startBeams[startIndex]][pointCount - 1] * 1.1;
														YJKBeam.MdlBeamDLMoment[i][j][pos] = YJKBeam.MdlBeamDLMoment[i][startBeams[startIndex]][pointCount - 1] * 1.1;
														YJKBeam.MdlBeamDLVForce[i][j][pos] = YJKBeam.MdlBeamDLVForce[i][startBeams[startIndex]][pointCount - 1] * 1.1;
														YJKBeam.MdlBeamLLMoment[i][j][pos] = YJKBeam.MdlBeamLLMoment[i][startBeams[startIndex]][pointCount - 1] * 1.1;
														YJKBeam.MdlBeamLLVForce[i][j][pos] = YJKBeam.MdlBeamLLVForce[i][startBeams[startIndex]][pointCount - 1] * 1.1;
														YJKBeam.MdlBeamFrcAsb[i][j][pos] = YJKBeam.MdlBeamFrcAsb[i][startBeams[startIndex]][pointCount - 1] * 1.1;
														YJKBeam.MdlBeamFrcAst[i][j][pos] = YJKBeam.MdlBeamFrcAst[i][startBeams[startIndex]][pointCount - 1] * 1.1;
														YJKBeam.MdlBeamFrcAsv[i][j][pos] = YJKBeam.MdlBeamFrcAsv[i][startBeams[startIndex]][pointCount - 1] * 1.1;
													}
													break;
												}
											}
										}
									}
									// Marked -100 even when the start node has no beam and nothing
									// was copied.
									YJKBeam.ToProMdlIDIndex[i][j] = -100;
								}
								else
								{
									// Case three: no column, wall or brace at either node. Values
									// are built only when beams meet both nodes; a beam with a
									// node that no other beam touches is just marked.
									if (startBeams.Length != 0 && endBeams.Length != 0)
									{
										// matchEnds records, for the start node and then the end
										// node, which end of the chosen neighbour met the node: 0
										// for its end location, 1 for its start location and -1
										// for none.
										int[] matchEnds = new int[]
										{
											-1,
											-1
										};
										// matchIndices holds the chosen neighbour's position in
										// startBeams or endBeams, not its beam index; -1 means no
										// neighbour qualified.
										int[] matchIndices = new int[]
										{
											-1,
											-1
										};
										// Unlike cases one and two, a parallel neighbour whose
										// ends miss startPoint does not stop the search, so the
										// first parallel neighbour with a matching end is chosen.
										for (int startIndex = 0; startIndex < startBeams.Length; startIndex++)
										{
											if (Point.IsParallel(YJKBeam.MdlBeamVec[i][startBeams[startIndex]], YJKBeam.MdlBeamVec[i][j]))
											{
												// Material type is overwritten by each parallel
												// neighbour examined, matched or not. The end-node
												// loop runs second, so the last parallel beam it
												// examines decides the type whenever it finds one.
												YJKBeam.MdlMaterailType[i][j] = YJKBeam.MdlMaterailType[i][startBeams[startIndex]];
												// The end location is tested before the start
												// location, so a neighbour with both ends within
												// tolerance of startPoint counts as matching at its
												// end (0).
												if (YJKBeam.MdlBeamEndLoc[i][startBeams[startIndex]].IsSame(startPoint, 30.0))
												{
													matchEnds[0] = 0;
													matchIndices[0] = startIndex;
													break;
												}
												if (YJKBeam.MdlBeamStartLoc[i][startBeams[startIndex]].IsSame(startPoint, 30.0))
												{
													matchEnds[0] = 1;
													matchIndices[0] = startIndex;
													break;
												}
											}
										}
										// The same search runs for the end node against endPoint
										// and fills slot 1 of both arrays.
										for (int endIndex = 0; endIndex < endBeams.Length; endIndex++)
										{
											if (Point.IsParallel(YJKBeam.MdlBeamVec[i][endBeams[endIndex]], YJKBeam.MdlBeamVec[i][j]))
											{
												YJKBeam.MdlMaterailType[i][j] = YJKBeam.MdlMaterailType[i][endBeams[endIndex]];
												if (YJKBeam.MdlBeamEndLoc[i][endBeams[endIndex]].IsSame(endPoint, 30.0))
												{
													matchEnds[1] = 0;
													matchIndices[1] = endIndex;
													break;
												}
												if (YJKBeam.MdlBeamStartLoc[i][endBeams[endIndex]].IsSame(endPoint, 30.0))
												{
													matchEnds[1] = 1;
													matchIndices[1] = endIndex;
													break;
												}
											}
										}
										// Without a collinear neighbour at both nodes nothing is
										// copied, and the beam keeps its values.
										if (matchIndices[0] == -1 || matchIndices[1] == -1)
										{
											// The continue skips the array rebuild and the later
											// -100 assignment, so the marking is done here, and
											// the beam keeps its old values.
											YJKBeam.ToProMdlIDIndex[i][j] = -100;
											continue;
										}
										// From here a neighbour has matched at both nodes. Points
										// 0 and 8 come from the blocks below, and points 1 to 7
										// from the averaging loop.
										int pointCount = 9;
										YJKBeam.MdlBeamAsBtm[i][j] = new double[pointCount];
										YJKBeam.MdlBeamAst1[i][j] = new double[pointCount];
										YJKBeam.MdlBeamAsTop[i][j] = new double[pointCount];
										YJKBeam.MdlBeamAstt[i][j] = new double[pointCount];
										YJKBeam.MdlBeamAsttc[i][j] = new double[pointCount];
										YJKBeam.MdlBeamAsv[i][j] = new double[pointCount];
										YJKBeam.MdlBeamDLMoment[i][j] = new double[pointCount];
										YJKBeam.MdlBeamDLVForce[i][j] = new double[pointCount];
										YJKBeam.MdlBeamLLMoment[i][j] = new double[pointCount];
										YJKBeam.MdlBeamLLVForce[i][j] = new double[pointCount];
										YJKBeam.MdlBeamFrcAsb[i][j] = new double[pointCount];
										YJKBeam.MdlBeamFrcAst[i][j] = new double[pointCount];
										YJKBeam.MdlBeamFrcAsv[i][j] = new double[pointCount];
										// MaxAsm is taken from the end-node neighbour only; a
										// failure is swallowed as in the other cases.
										try
										{
											if (matchIndices[1] != -1)
											{
												YJKBeam.MdlBeamMaxAsm[i][j] = YJKBeam.MdlBeamMaxAsm[i][endBeams[matchIndices[1]]];
											}
										}
										catch
										{
										}
										// The four blocks below cover each pair of matched ends. A
										// value of 0 in matchEnds means the neighbour's end
										// location met this beam's node, so its point 8 is read,
										// and 1 means its start location did, so its point 0 is
										// read: the value taken is the one at the shared node.
										// Only one block can run, because each matchEnds slot
										// holds a single value.
										if (matchEnds[0] == 0 && matchEnds[1] == 0)
										{
											// Point 8 of this beam is filled from the beam found
											// at its end node, and point 0 from the beam found at
											// its start node.
											YJKBeam.MdlBeamAsBtm[i][j][pointCount - 1] = YJKBeam.MdlBeamAsBtm[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamAst1[i][j][pointCount - 1] = YJKBeam.MdlBeamAst1[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamAsTop[i][j][pointCount - 1] = YJKBeam.MdlBeamAsTop[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamAstt[i][j][pointCount - 1] = YJKBeam.MdlBeamAstt[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamAsttc[i][j][pointCount - 1] = YJKBeam.MdlBeamAsttc[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamAsv[i][j][pointCount - 1] = YJKBeam.MdlBeamAsv[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamDLMoment[i][j][pointCount - 1] = YJKBeam.MdlBeamDLMoment[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamDLVForce[i][j][pointCount - 1] = YJKBeam.MdlBeamDLVForce[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamLLMoment[i][j][pointCount - 1] = YJKBeam.MdlBeamLLMoment[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamLLVForce[i][j][pointCount - 1] = YJKBeam.MdlBeamLLVForce[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamFrcAsb[i][j][pointCount - 1] = YJKBeam.MdlBeamFrcAsb[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamFrcAst[i][j][pointCount - 1] = YJKBeam.MdlBeamFrcAst[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamFrcAsv[i][j][pointCount - 1] = YJKBeam.MdlBeamFrcAsv[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamAsBtm[i][j][0] = YJKBeam.MdlBeamAsBtm[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamAst1[i][j][0] = YJKBeam.MdlBeamAst1[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamAsTop[i][j][0] = YJKBeam.MdlBeamAsTop[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamAstt[i][j][0] = YJKBeam.MdlBeamAstt[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamAsttc[i][j][0] = YJKBeam.MdlBeamAsttc[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamAsv[i][j][0] = YJKBeam.MdlBeamAsv[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamDLMoment[i][j][0] = YJKBeam.MdlBeamDLMoment[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamDLVForce[i][j][0] = YJKBeam.MdlBeamDLVForce[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamLLMoment[i][j][0] = YJKBeam.MdlBeamLLMoment[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamLLVForce[i][j][0] = YJKBeam.MdlBeamLLVForce[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamFrcAsb[i][j][0] = YJKBeam.MdlBeamFrcAsb[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamFrcAst[i][j][0] = YJKBeam.MdlBeamFrcAst[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamFrcAsv[i][j][0] = YJKBeam.MdlBeamFrcAsv[i][startBeams[matchIndices[0]]][pointCount - 1];
										}
										// The start neighbour met at its start location, so its
										// point 0 feeds this beam's point 0. The end neighbour met
										// at its end location, so its point 8 feeds point 8.
										if (matchEnds[0] == 1 && matchEnds[1] == 0)
										{
											YJKBeam.MdlBeamAsBtm[i][j][pointCount - 1] = YJKBeam.MdlBeamAsBtm[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamAst1[i][j][pointCount - 1] = YJKBeam.MdlBeamAst1[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamAsTop[i][j][pointCount - 1] = YJKBeam.MdlBeamAsTop[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamAstt[i][j][pointCount - 1] = YJKBeam.MdlBeamAstt[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamAsttc[i][j][pointCount - 1] = YJKBeam.MdlBeamAsttc[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamAsv[i][j][pointCount - 1] = YJKBeam.MdlBeamAsv[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamDLMoment[i][j][pointCount - 1] = YJKBeam.MdlBeamDLMoment[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamDLVForce[i][j][pointCount - 1] = YJKBeam.MdlBeamDLVForce[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamLLMoment[i][j][pointCount - 1] = YJKBeam.MdlBeamLLMoment[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamLLVForce[i][j][pointCount - 1] = YJKBeam.MdlBeamLLVForce[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamFrcAsb[i][j][pointCount - 1] = YJKBeam.MdlBeamFrcAsb[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamFrcAst[i][j][pointCount - 1] = YJKBeam.MdlBeamFrcAst[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamFrcAsv[i][j][pointCount - 1] = YJKBeam.MdlBeamFrcAsv[i][endBeams[matchIndices[1]]][pointCount - 1];
											YJKBeam.MdlBeamAsBtm[i][j][0] = YJKBeam.MdlBeamAsBtm[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamAst1[i][j][0] = YJKBeam.MdlBeamAst1[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamAsTop[i][j][0] = YJKBeam.MdlBeamAsTop[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamAstt[i][j][0] = YJKBeam.MdlBeamAstt[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamAsttc[i][j][0] = YJKBeam.MdlBeamAsttc[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamAsv[i][j][0] = YJKBeam.MdlBeamAsv[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamDLMoment[i][j][0] = YJKBeam.MdlBeamDLMoment[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamDLVForce[i][j][0] = YJKBeam.MdlBeamDLVForce[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamLLMoment[i][j][0] = YJKBeam.MdlBeamLLMoment[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamLLVForce[i][j][0] = YJKBeam.MdlBeamLLVForce[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamFrcAsb[i][j][0] = YJKBeam.MdlBeamFrcAsb[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamFrcAst[i][j][0] = YJKBeam.MdlBeamFrcAst[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamFrcAsv[i][j][0] = YJKBeam.MdlBeamFrcAsv[i][startBeams[matchIndices[0]]][0];
										}
										// The start neighbour met at its end location, so its
										// point 8 feeds point 0. The end neighbour met at its
										// start location, so its point 0 feeds point 8.
										if (matchEnds[0] == 0 && matchEnds[1] == 1)
										{
											YJKBeam.MdlBeamAsBtm[i][j][pointCount - 1] = YJKBeam.MdlBeamAsBtm[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamAst1[i][j][pointCount - 1] = YJKBeam.MdlBeamAst1[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamAsTop[i][j][pointCount - 1] = YJKBeam.MdlBeamAsTop[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamAstt[i][j][pointCount - 1] = YJKBeam.MdlBeamAstt[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamAsttc[i][j][pointCount - 1] = YJKBeam.MdlBeamAsttc[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamAsv[i][j][pointCount - 1] = YJKBeam.MdlBeamAsv[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamDLMoment[i][j][pointCount - 1] = YJKBeam.MdlBeamDLMoment[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamDLVForce[i][j][pointCount - 1] = YJKBeam.MdlBeamDLVForce[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamLLMoment[i][j][pointCount - 1] = YJKBeam.MdlBeamLLMoment[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamLLVForce[i][j][pointCount - 1] = YJKBeam.MdlBeamLLVForce[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamFrcAsb[i][j][pointCount - 1] = YJKBeam.MdlBeamFrcAsb[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamFrcAst[i][j][pointCount - 1] = YJKBeam.MdlBeamFrcAst[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamFrcAsv[i][j][pointCount - 1] = YJKBeam.MdlBeamFrcAsv[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamAsBtm[i][j][0] = YJKBeam.MdlBeamAsBtm[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamAst1[i][j][0] = YJKBeam.MdlBeamAst1[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamAsTop[i][j][0] = YJKBeam.MdlBeamAsTop[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamAstt[i][j][0] = YJKBeam.MdlBeamAstt[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamAsttc[i][j][0] = YJKBeam.MdlBeamAsttc[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamAsv[i][j][0] = YJKBeam.MdlBeamAsv[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamDLMoment[i][j][0] = YJKBeam.MdlBeamDLMoment[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamDLVForce[i][j][0] = YJKBeam.MdlBeamDLVForce[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamLLMoment[i][j][0] = YJKBeam.MdlBeamLLMoment[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamLLVForce[i][j][0] = YJKBeam.MdlBeamLLVForce[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamFrcAsb[i][j][0] = YJKBeam.MdlBeamFrcAsb[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamFrcAst[i][j][0] = YJKBeam.MdlBeamFrcAst[i][startBeams[matchIndices[0]]][pointCount - 1];
											YJKBeam.MdlBeamFrcAsv[i][j][0] = YJKBeam.MdlBeamFrcAsv[i][startBeams[matchIndices[0]]][pointCount - 1];
										}
										// Both neighbours met at their start locations, so each
										// one's point 0 is read.
										if (matchEnds[0] == 1 && matchEnds[1] == 1)
										{
											YJKBeam.MdlBeamAsBtm[i][j][pointCount - 1] = YJKBeam.MdlBeamAsBtm[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamAst1[i][j][pointCount - 1] = YJKBeam.MdlBeamAst1[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamAsTop[i][j][pointCount - 1] = YJKBeam.MdlBeamAsTop[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamAstt[i][j][pointCount - 1] = YJKBeam.MdlBeamAstt[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamAsttc[i][j][pointCount - 1] = YJKBeam.MdlBeamAsttc[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamAsv[i][j][pointCount - 1] = YJKBeam.MdlBeamAsv[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamDLMoment[i][j][pointCount - 1] = YJKBeam.MdlBeamDLMoment[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamDLVForce[i][j][pointCount - 1] = YJKBeam.MdlBeamDLVForce[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamLLMoment[i][j][pointCount - 1] = YJKBeam.MdlBeamLLMoment[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamLLVForce[i][j][pointCount - 1] = YJKBeam.MdlBeamLLVForce[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamFrcAsb[i][j][pointCount - 1] = YJKBeam.MdlBeamFrcAsb[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamFrcAst[i][j][pointCount - 1] = YJKBeam.MdlBeamFrcAst[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamFrcAsv[i][j][pointCount - 1] = YJKBeam.MdlBeamFrcAsv[i][endBeams[matchIndices[1]]][0];
											YJKBeam.MdlBeamAsBtm[i][j][0] = YJKBeam.MdlBeamAsBtm[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamAst1[i][j][0] = YJKBeam.MdlBeamAst1[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamAsTop[i][j][0] = YJKBeam.MdlBeamAsTop[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamAstt[i][j][0] = YJKBeam.MdlBeamAstt[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamAsttc[i][j][0] = YJKBeam.MdlBeamAsttc[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamAsv[i][j][0] = YJKBeam.MdlBeamAsv[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamDLMoment[i][j][0] = YJKBeam.MdlBeamDLMoment[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamDLVForce[i][j][0] = YJKBeam.MdlBeamDLVForce[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamLLMoment[i][j][0] = YJKBeam.MdlBeamLLMoment[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamLLVForce[i][j][0] = YJKBeam.MdlBeamLLVForce[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamFrcAsb[i][j][0] = YJKBeam.MdlBeamFrcAsb[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamFrcAst[i][j][0] = YJKBeam.MdlBeamFrcAst[i][startBeams[matchIndices[0]]][0];
											YJKBeam.MdlBeamFrcAsv[i][j][0] = YJKBeam.MdlBeamFrcAsv[i][startBeams[matchIndices[0]]][0];
										}
										// Points 1 to 7 all take the plain mean of the two end
										// points, with no 1.1 factor. For example, a point 0 of
										// 400 and a point 8 of 600 give 500 at each of the seven
										// inner points.
										for (int pos = 1; pos < pointCount - 1; pos++)
										{
											YJKBeam.MdlBeamAsBtm[i][j][pos] = (YJKBeam.MdlBeamAsBtm[i][j][0] + YJKBeam.MdlBeamAsBtm[i][j][pointCount - 1]) / 2.0;
											YJKBeam.MdlBeamAst1[i][j][pos] = (YJKBeam.MdlBeamAst1[i][j][0] + YJKBeam.MdlBeamAst1[i][j][pointCount - 1]) / 2.0;
											YJKBeam.MdlBeamAsTop[i][j][pos] = (YJKBeam.MdlBeamAsTop[i][j][0] + YJKBeam.MdlBeamAsTop[i][j][pointCount - 1]) / 2.0;
											YJKBeam.MdlBeamAstt[i][j][pos] = (YJKBeam.MdlBeamAstt[i][j][0] + YJKBeam.MdlBeamAstt[i][j][pointCount - 1]) / 2.0;
											YJKBeam.MdlBeamAsttc[i][j][pos] = (YJKBeam.MdlBeamAsttc[i][j][0] + YJKBeam.MdlBeamAsttc[i][j][pointCount - 1]) / 2.0;
											YJKBeam.MdlBeamAsv[i][j][pos] = (YJKBeam.MdlBeamAsv[i][j][0] + YJKBeam.MdlBeamAsv[i][j][pointCount - 1]) / 2.0;
											YJKBeam.MdlBeamDLMoment[i][j][pos] = (YJKBeam.MdlBeamDLMoment[i][j][0] + YJKBeam.MdlBeamDLMoment[i][j][pointCount - 1]) / 2.0;
											YJKBeam.MdlBeamDLVForce[i][j][pos] = (YJKBeam.MdlBeamDLVForce[i][j][0] + YJKBeam.MdlBeamDLVForce[i][j][pointCount - 1]) / 2.0;
											YJKBeam.MdlBeamLLMoment[i][j][pos] = (YJKBeam.MdlBeamLLMoment[i][j][0] + YJKBeam.MdlBeamLLMoment[i][j][pointCount - 1]) / 2.0;
											YJKBeam.MdlBeamLLVForce[i][j][pos] = (YJKBeam.MdlBeamLLVForce[i][j][0] + YJKBeam.MdlBeamLLVForce[i][j][pointCount - 1]) / 2.0;
											YJKBeam.MdlBeamFrcAsb[i][j][pos] = (YJKBeam.MdlBeamFrcAsb[i][j][0] + YJKBeam.MdlBeamFrcAsb[i][j][pointCount - 1]) / 2.0;
											YJKBeam.MdlBeamFrcAst[i][j][pos] = (YJKBeam.MdlBeamFrcAst[i][j][0] + YJKBeam.MdlBeamFrcAst[i][j][pointCount - 1]) / 2.0;
											YJKBeam.MdlBeamFrcAsv[i][j][pos] = (YJKBeam.MdlBeamFrcAsv[i][j][0] + YJKBeam.MdlBeamFrcAsv[i][j][pointCount - 1]) / 2.0;
										}
									}
									// Reached when neighbours matched at both nodes, or when
									// either node has no beam; in the second case nothing was
									// copied.
									YJKBeam.ToProMdlIDIndex[i][j] = -100;
								}
							}
						}
					}
				}
			}
		}
	}
}
