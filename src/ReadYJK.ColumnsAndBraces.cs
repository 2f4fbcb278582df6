/*
 * Loads cantilever slabs, column and column-cap sections, column segments, and brace sections and
 * segments from a SQLite model database into the holders YJKCantiPlate, YJKColumnType,
 * capTypeList, YJKColumn, YJKBraceType and YJKBrace. Per-standard-floor rows are then expanded
 * into jagged arrays indexed [model floor][segment], with model IDs that pack the floor index as
 * ID * 1000 + floor. Braces are merged into the column data twice: as extra section types behind
 * the column types, and as extra segments at the end of each floor's column row. Order matters:
 * column sections, caps and nodes must be loaded before column segments, and column segments and
 * brace sections before brace segments. Both the column and the brace readers may append missing
 * lower nodes to YJKNode.
 */
using System;
using System.Linq;
using System.Data.SQLite;
using TORLAREL;
using System.Windows.Forms;
using DataAccess;
using Materials;
using TextResources;


namespace TORLAREL
{
	/// <summary>
	/// 读取模型存放的其他信息，悬挑板，柱，支撑等
	/// </summary>
	public partial class ReadYJK
	{

        #region 悬挑板关联化

	/// <summary>
	/// Fills YJKCantiPlate's parallel arrays, one slot per row, from result columns 0 to 7 in fixed
	/// order, with the count from QueryInt sizing every array. The loop stops at whichever runs out
	/// first, rows or slots, so when the query returns fewer rows than counted the trailing slots
	/// stay 0. A NULL cell reads as an empty string, and Convert.ToInt32 throws on it.
	/// </summary>
	public void ReadPretblCantiSlab()
	{

		int iCantiPlateNum = sqlHelper.QueryInt(CantiPlateSql);
		using SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(CantiPlateSql);
		YJKCantiPlate.CantiPlateNum = iCantiPlateNum;
		YJKCantiPlate.CantiPlateID = new long[iCantiPlateNum];
		YJKCantiPlate.CantiPlateNo = new int[iCantiPlateNum];
		YJKCantiPlate.StdFlrID = new long[iCantiPlateNum];
		YJKCantiPlate.CantiPlateTypeID = new long[iCantiPlateNum];
		YJKCantiPlate.GridID = new long[iCantiPlateNum];
		YJKCantiPlate.ZOffSet = new int[iCantiPlateNum];
		YJKCantiPlate.XOffset = new int[iCantiPlateNum];
		YJKCantiPlate.Direction = new int[iCantiPlateNum];
		for (int i = 0; reader.Read() && i < iCantiPlateNum; i++)
		{
			// j walks the result columns left to right, so each assignment must stay in the
			// query's column order.
			int j = 0;
			YJKCantiPlate.CantiPlateID[i] = Convert.ToInt32(reader[j].ToString()); 
			j++;
			YJKCantiPlate.CantiPlateNo[i] = Convert.ToInt32(reader[j].ToString()); 
			j++;
			YJKCantiPlate.StdFlrID[i] = Convert.ToInt32(reader[j].ToString()); 
			j++;
			YJKCantiPlate.CantiPlateTypeID[i] = Convert.ToInt32(reader[j].ToString()); 
			j++;
			YJKCantiPlate.GridID[i] = Convert.ToInt32(reader[j].ToString()); 
			j++;
			YJKCantiPlate.ZOffSet[i] = Convert.ToInt32(reader[j].ToString()); 
			j++;
			YJKCantiPlate.XOffset[i] = Convert.ToInt32(reader[j].ToString()); 
			j++;
			YJKCantiPlate.Direction[i] = Convert.ToInt32(reader[j].ToString()); 
			j++;
		}
		reader.Close();
	}

	#endregion

	#region 钢筋构件关联化

	#region 柱截面	

	/// <summary>
	/// Loads column section types into YJKColumnType from columns 0 to 5: ID, number, name text,
	/// material, kind and a raw parameter string. GetSectPara works from these arrays, so it must
	/// run after the loop. ReadPretblColSeg matches segment type IDs against ColumnTypeID and reads
	/// SIMIndex, and ReadPretblBraceSect later appends brace types behind the entries written here.
	/// </summary>
	public void ReadPretblColumnSect()
    {
		int iColumnTypeNum = sqlHelper.QueryInt(ColumnTypeSql);
		using SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(ColumnTypeSql);
		YJKColumnType.ColumnTypeNum = iColumnTypeNum;
		YJKColumnType.ColumnTypeID = new long[iColumnTypeNum];
		YJKColumnType.ColumnTypeNo = new int[iColumnTypeNum];
		YJKColumnType.ColumnTypeName = new string[iColumnTypeNum];
		YJKColumnType.ColumnTypeMat = new int[iColumnTypeNum];
		YJKColumnType.ColumnTypeKind = new int[iColumnTypeNum];
		YJKColumnType.ColumnTypePara = new string[iColumnTypeNum];
		for (int i = 0; reader.Read() && i < iColumnTypeNum; i++)
		{
			int j = 0;
			YJKColumnType.ColumnTypeID[i] = Convert.ToInt32(reader[j].ToString()); 
			j++;
			YJKColumnType.ColumnTypeNo[i] = Convert.ToInt32(reader[j].ToString()); 
			j++;
			YJKColumnType.ColumnTypeName[i] = reader[j].ToString(); 
			j++;
			YJKColumnType.ColumnTypeMat[i] = Convert.ToInt32(reader[j].ToString()); 
			j++;
			YJKColumnType.ColumnTypeKind[i] = Convert.ToInt32(reader[j].ToString()); 
			j++;
			YJKColumnType.ColumnTypePara[i] = reader[j].ToString(); 
			j++;
		}
		YJKColumnType.GetSectPara();

	}
	/// <summary>
	/// Appends one CapType per row to capTypeList, which ReadPretblColSeg searches to turn a
	/// column's cap ID into a list position. This method must therefore run first; otherwise the
	/// list is empty and caps resolve to -1. Entries are added without replacing what the list
	/// already holds, so positions depend on its prior contents.
	/// </summary>
	public void ReadPretblColCapSect()
    {
		int iColCapTypeNum = sqlHelper.QueryInt(ColCapSql);
		using SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(ColCapSql);

		for (int i = 0; reader.Read() && i < iColCapTypeNum; i++)
		{
			int j = 0;
			CapType temp = new CapType();
			temp.CapID =Convert.ToInt32(reader[j].ToString());
			j++;
			// The second j++ skips result column 1, so CapKind comes from column 2 and W, L, H,
			// SW, SL and SH come from columns 3 to 8.
			j++;
			temp.CapKind = Convert.ToInt32(reader[j].ToString());
			j++;
			temp.W = Convert.ToInt32(reader[j].ToString());
			j++;
			temp.L = Convert.ToInt32(reader[j].ToString());
			j++;
			temp.H = Convert.ToInt32(reader[j].ToString());
			j++;
			temp.SW = Convert.ToInt32(reader[j].ToString());
			j++;
			temp.SL = Convert.ToInt32(reader[j].ToString());
			j++;
			temp.SH = Convert.ToInt32(reader[j].ToString());
			j++;
			capTypeList.Add(temp);
		}
		
		
	}	
	/// <summary>
	/// Works in two passes. The first fills YJKColumn's standard-floor arrays from ColumnSegSql.
	/// The second walks the model floors, re-queries each floor's segments by its standard-floor ID
	/// and builds [floor][segment] arrays. These hold model IDs, section and node indexes, plan
	/// positions with eccentricity, bottom heights, rebar strengths and cap data. It needs
	/// YJKMdlFloor, YJKStdFloor, YJKColumnType and YJKNode with FloorNum + 1 levels already loaded.
	/// </summary>
	public void ReadPretblColSeg()
	{
		int iColumnNum = sqlHelper.QueryInt(ColumnSegSql);
		// This reader is reassigned for each floor below, so it is closed before each new query
		// and once more at the end.
		SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(ColumnSegSql);
		YJKColumn.ColumnNum = iColumnNum;
		YJKColumn.ColumnID = new long[iColumnNum];
		YJKColumn.ColumnNo = new long[iColumnNum];
		YJKColumn.StdFlrID = new long[iColumnNum];
		YJKColumn.ColumnTypeID = new long[iColumnNum];
		YJKColumn.ColumnLocNodeID = new long[iColumnNum];
		YJKColumn.EccX = new int[iColumnNum];
		YJKColumn.EccY = new int[iColumnNum];
		YJKColumn.Rotation = new double[iColumnNum];
		YJKColumn.ButtomZOff = new int[iColumnNum];
		YJKColumn.ColCapID = new long[iColumnNum];
		YJKColumn.Cut_Col = new string[iColumnNum];
		YJKColumn.Cut_Cap = new string[iColumnNum];
		YJKColumn.Cut_Slab = new string[iColumnNum];


		// Each outer array gets one row per model floor. A floor with zero segments keeps a null
		// row in every one of them, so readers of these arrays must test for null, as UpdateColSeg
		// does.
		YJKColumn.MdlColumnID = new long[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlColumnTypeID = new long[YJKMdlFloor.FloorNum][];
		YJKColumn.SIMTypeIndex = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlBottomNodeID = new long[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlTopNodeID = new long[YJKMdlFloor.FloorNum][];
		YJKColumn.SIMBottomIndex = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.SIMTopIndex = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlBottomLoc = new Point[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlTopLoc = new Point[YJKMdlFloor.FloorNum][];

		YJKColumn.MdlRot = new double[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlEccX = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlEccY = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdllBottomZoff = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlFyv = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlFy = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlMdlRcc = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlZuStrType = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlSeismisGrade = new int[YJKMdlFloor.FloorNum][];

		YJKColumn.MdlUc = new double[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlUcMax = new double[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlAsRatio = new double[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlAsvRatio = new double[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlAsvjRatio = new double[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlAsc = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlAsx = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlAsy = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlAsx = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlAsv = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlAsvj = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlAsv0 = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.Mdlv = new double[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlAsvjRatio = new double[YJKMdlFloor.FloorNum][];

		YJKColumn.MdlIsStartHinge = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlIsEndHinge = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlSeismisGrade = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlColumnLocInfo = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlProtectiveLayerThick = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlIsSupBeam = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlZuStrType = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlMaterialType = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.SIMIndex = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.SIMTypeIndex = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.SIMTopIndex = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.SIMBottomIndex = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlIsBrace = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlCapTypeID = new int[YJKMdlFloor.FloorNum][];
		YJKColumn.MdlIfregionSee = new int[YJKMdlFloor.FloorNum][][];
		// Uses the same fixed column order as the section loaders; Rotation is the only double,
		// and the three cut fields are kept as raw text.
		for (int i = 0; reader.Read() && i < iColumnNum; i++)
		{
			int j = 0;
			YJKColumn.ColumnID[i] = Convert.ToInt32(reader[j].ToString());
			j++;
			YJKColumn.ColumnNo[i] = Convert.ToInt32(reader[j].ToString());
			j++;
			YJKColumn.StdFlrID[i] = Convert.ToInt32(reader[j].ToString());
			j++;
			YJKColumn.ColumnTypeID[i] = Convert.ToInt32(reader[j].ToString());
			j++;
			YJKColumn.ColumnLocNodeID[i] = Convert.ToInt32(reader[j].ToString());
			j++;
			YJKColumn.EccX[i] = Convert.ToInt32(reader[j].ToString());
			j++;
			YJKColumn.EccY[i] = Convert.ToInt32(reader[j].ToString());
			j++;
			YJKColumn.Rotation[i] = Convert.ToDouble(reader[j].ToString());
			j++;
			YJKColumn.ButtomZOff[i] = Convert.ToInt32(reader[j].ToString());
			j++;
			YJKColumn.ColCapID[i] = Convert.ToInt32(reader[j].ToString());
			j++;
			YJKColumn.Cut_Col[i] = reader[j].ToString();
			j++;
			YJKColumn.Cut_Cap[i] = reader[j].ToString();
			j++;
			YJKColumn.Cut_Slab[i] = reader[j].ToString();
			j++;
		}
		// 读取模型层中柱构建的各种参数
		for (int k = 0; k <= YJKMdlFloor.FloorNum; k++)
		{
			if ( k < YJKMdlFloor.FloorNum)
			{
				// The first per-floor query returns one row whose column 0 is the segment count
				// for this floor's standard floor. That count sizes every row array for floor k
				// and bounds the row loop below.
				string sql = StringTable.DecodeLookup(8232) + YJKMdlFloor.StdFloorID[k].ToString();
				reader.Close();
				reader = sqlHelper.RunQuery(sql);
				reader.Read();
				int iColiumnSegNum = Convert.ToInt32(reader[0].ToString());
				if (iColiumnSegNum != 0)
				{
					YJKColumn.MdlColumnID[k] = new long[iColiumnSegNum];
					YJKColumn.MdlColumnTypeID[k] = new long[iColiumnSegNum];
					YJKColumn.SIMTypeIndex[k] = new int[iColiumnSegNum];
					YJKColumn.MdlBottomNodeID[k] = new long[iColiumnSegNum];
					YJKColumn.MdlTopNodeID[k] = new long[iColiumnSegNum];
					YJKColumn.SIMBottomIndex[k] = new int[iColiumnSegNum];
					YJKColumn.SIMTopIndex[k] = new int[iColiumnSegNum];
					YJKColumn.MdlBottomLoc[k] = new Point[iColiumnSegNum];
					YJKColumn.MdlTopLoc[k] = new Point[iColiumnSegNum];

					YJKColumn.MdlRot[k] = new double[iColiumnSegNum];
					YJKColumn.MdlEccX[k] = new int[iColiumnSegNum];
					YJKColumn.MdlEccY[k] = new int[iColiumnSegNum];
					YJKColumn.MdllBottomZoff[k] = new int[iColiumnSegNum];
					YJKColumn.MdlFy[k] = new int[iColiumnSegNum];
					YJKColumn.MdlFyv[k] = new int[iColiumnSegNum];
					// If several standard floors carry this ID the last match wins, and with no
					// match both strengths stay 0. Every segment on the floor gets the same two
					// values.
					int iMaxZujinGrade = 0;
					int iMaxGyvGrade = 0;
					for (int i = 0; i < YJKStdFloor.FloorID.Length; i++)
					{
						if (YJKStdFloor.FloorID[i] == YJKMdlFloor.StdFloorID[k])
						{
							iMaxZujinGrade = SectionConverter.GetRebarStrength(YJKStdFloor.SingleStdFloor[i].ColumnLongRebarGrade);
							iMaxGyvGrade = SectionConverter.GetRebarStrength(YJKStdFloor.SingleStdFloor[i].ColumnStirrupGrade);
						}
					}
					for (int i = 0; i < iColiumnSegNum; i++)
					{
						YJKColumn.MdlFy[k][i] = iMaxZujinGrade;
						YJKColumn.MdlFyv[k][i] = iMaxGyvGrade;
					}
					YJKColumn.MdlMdlRcc[k] = new int[iColiumnSegNum];
					YJKColumn.MdlZuStrType[k] = new int[iColiumnSegNum];
					YJKColumn.MdlSeismisGrade[k] = new int[iColiumnSegNum];

					YJKColumn.MdlUc[k] = new double[iColiumnSegNum];
					YJKColumn.MdlUcMax[k] = new double[iColiumnSegNum];
					YJKColumn.MdlAsRatio[k] = new double[iColiumnSegNum];
					YJKColumn.MdlAsvRatio[k] = new double[iColiumnSegNum];
					YJKColumn.MdlAsvjRatio[k] = new double[iColiumnSegNum];
					YJKColumn.MdlAsc[k] = new int[iColiumnSegNum];
					YJKColumn.MdlAsx[k] = new int[iColiumnSegNum];
					YJKColumn.MdlAsy[k] = new int[iColiumnSegNum];
					YJKColumn.MdlAsv[k] = new int[iColiumnSegNum];
					YJKColumn.MdlAsvj[k] = new int[iColiumnSegNum];
					YJKColumn.MdlAsv0[k] = new int[iColiumnSegNum];
					YJKColumn.Mdlv[k] = new double[iColiumnSegNum];
					YJKColumn.MdlAsvjRatio[k] = new double[iColiumnSegNum];

					YJKColumn.MdlIsStartHinge[k] = new int[iColiumnSegNum];
					YJKColumn.MdlIsEndHinge[k] = new int[iColiumnSegNum];
					YJKColumn.MdlSeismisGrade[k] = new int[iColiumnSegNum];
					YJKColumn.MdlColumnLocInfo[k] = new int[iColiumnSegNum];
					YJKColumn.MdlProtectiveLayerThick[k] = new int[iColiumnSegNum];
					YJKColumn.MdlIsSupBeam[k] = new int[iColiumnSegNum];
					YJKColumn.MdlZuStrType[k] = new int[iColiumnSegNum];
					YJKColumn.MdlMaterialType[k] = new int[iColiumnSegNum];
					YJKColumn.SIMIndex[k] = new int[iColiumnSegNum];
					YJKColumn.SIMTypeIndex[k] = new int[iColiumnSegNum];
					YJKColumn.SIMTopIndex[k] = new int[iColiumnSegNum];
					YJKColumn.SIMBottomIndex[k] = new int[iColiumnSegNum];
					YJKColumn.MdlIsBrace[k] = new int[iColiumnSegNum];
					YJKColumn.MdlColumnLocInfo[k] = new int[iColiumnSegNum];
					YJKColumn.MdlCapTypeID[k] = new int[iColiumnSegNum];
					YJKColumn.MdlIfregionSee[k] = new int[iColiumnSegNum][];
					// Rows of this query are read by position: 0 segment ID, 3 section type ID, 4
					// top node ID, 5 and 6 eccentricities, 7 rotation, 8 bottom offset, 9 cap ID,
					// 10 to 12 cut strings and 13 region text.
					sql = StringTable.DecodeLookup(8332) + YJKMdlFloor.StdFloorID[k].ToString();
					reader.Close();
					reader = sqlHelper.RunQuery(sql);
					// Reads exactly iColiumnSegNum rows, one for each slot i.
					for(int i = 0; i<iColiumnSegNum; i++)
					{
						reader.Read();
						// Model IDs pack the floor into the low three digits: segment 57 on floor
						// 2 becomes 57 * 1000 + 2 = 57002.
						YJKColumn.MdlColumnID[k][i] = (Convert.ToInt64(reader[0].ToString())) * 1000 + k; // 此处构件编号改变
						YJKColumn.MdlColumnTypeID[k][i] = Convert.ToInt32(reader[3].ToString());
						// Maps the section type ID to its SIM index; the last match wins, and an
						// unmatched type leaves 0.
						for (int j = 0; j < YJKColumnType.SIMIndex.Length; j++)
						{
							if (YJKColumn.MdlColumnTypeID[k][i] == YJKColumnType.ColumnTypeID[j])
							{
								YJKColumn.SIMTypeIndex[k][i] = YJKColumnType.SIMIndex[j];
							}
						}
						// The top node belongs to level k + 1, so node 12 above floor 2 becomes 12
						// * 1000 + 3 = 12003, the form stored in YJKNode.MdlNodeID[k + 1].
						YJKColumn.MdlTopNodeID[k][i] = (Convert.ToInt64(reader[4].ToString())) * 1000 + k + 1; // 此处节点编号改变
						// Geometry, bottom node and cap data below are set only when the top node
						// is found on level k + 1; otherwise the segment keeps default values in
						// those slots.
						for (int j = 0; j < YJKNode.MdlNodeID[k+1].Length; j++)
						{
							if (YJKColumn.MdlTopNodeID[k][i] == YJKNode.MdlNodeID[k + 1][j])
							{
								YJKColumn.SIMTopIndex[k][i] = YJKNode.SIMIndex[k + 1][j];
								YJKColumn.MdlTopLoc[k][i] = new Point(YJKNode.MdlNodeLoc[k + 1][j]);
								YJKColumn.MdlRot[k][i] = Convert.ToDouble(reader[7].ToString());
								int ix = Convert.ToInt32(reader[5].ToString());
								int iy = Convert.ToInt32(reader[6].ToString());
								YJKColumn.MdlEccX[k][i] = ix;
								YJKColumn.MdlEccY[k][i] = iy;
								// Rotates the eccentricity by MdlRot degrees into plan axes. With
								// ix = 100, iy = 0 and 90 degrees, ixr = round(100 cos 90°) = 0
								// and iyr = round(100 sin 90°) = 100, so the top point moves 100
								// along y. Convert.ToInt32 rounds to the nearest integer, with
								// halves going to even.
								int ixr = Convert.ToInt32(ix * Math.Cos(YJKColumn.MdlRot[k][i] / 180 * Math.PI) - iy * Math.Sin(YJKColumn.MdlRot[k][i] / 180 * Math.PI));
								int iyr = Convert.ToInt32(ix * Math.Sin(YJKColumn.MdlRot[k][i] / 180 * Math.PI) + iy * Math.Cos(YJKColumn.MdlRot[k][i] / 180 * Math.PI));
								YJKColumn.MdlTopLoc[k][i].x += ixr;
								YJKColumn.MdlTopLoc[k][i].y += iyr;
								// On the lowest floor the bottom node is taken at the same index j
								// on level 0 as the top node on level 1, so both levels must list
								// their nodes in the same order. The bottom point is the shifted
								// top point with z set to LevelB[0] plus the offset in column 8.
								if (k == 0)
								{
									YJKColumn.MdlBottomNodeID[k][i] = YJKNode.MdlNodeID[k][j];
									YJKColumn.SIMBottomIndex[k][i] = YJKNode.SIMIndex[k][j];
									YJKColumn.MdlBottomLoc[k][i] = new Point(YJKColumn.MdlTopLoc[k][i]);
									YJKColumn.MdlBottomLoc[k][i].z = YJKMdlFloor.LevelB[k];
									YJKColumn.MdlBottomLoc[k][i].z += Convert.ToInt32(reader[8].ToString());
								}
								else
								{
									// Looks for the level-k node within 10 of the top node's plan
									// position in both x and y, then shifts it by the same rotated
									// eccentricity as the top. If level k holds no nodes the loop
									// body never runs and the bottom stays unset.
									for (int l = 0; l < YJKNode.MdlNodeID[k].Length; l++)
									{
										if (Math.Abs(YJKNode.MdlNodeLoc[k + 1][j].x - YJKNode.MdlNodeLoc[k][l].x) < 10 && Math.Abs(YJKNode.MdlNodeLoc[k + 1][j].y - YJKNode.MdlNodeLoc[k][l].y) < 10)
										{
											YJKColumn.MdlBottomNodeID[k][i] = YJKNode.MdlNodeID[k][l];
											YJKColumn.SIMBottomIndex[k][i] = YJKNode.SIMIndex[k][l];
											YJKColumn.MdlBottomLoc[k][i] = new Point(YJKNode.MdlNodeLoc[k][l]);
											YJKColumn.MdlBottomLoc[k][i].x += ixr;
											YJKColumn.MdlBottomLoc[k][i].y += iyr;
											if (Math.Abs(YJKColumn.MdlTopLoc[k][i].z - YJKMdlFloor.Height[k] - YJKColumn.MdlBottomLoc[k][i].z) < 1)
											{
												YJKColumn.MdlBottomLoc[k][i].z = YJKMdlFloor.LevelB[k];
												YJKColumn.MdlBottomLoc[k][i].z += Convert.ToInt32(reader[8].ToString());
											}
											else
											{
												YJKColumn.MdlBottomLoc[k][i].z = YJKMdlFloor.LevelB[k];
												YJKColumn.MdlBottomLoc[k][i].z += Convert.ToInt32(reader[8].ToString());
											}
											break;
										}

										else if (l == YJKNode.MdlNodeID[k].Length - 1)
										{
											// Reached only at the last index when no node matched.
											// A bottom node is appended to level k with an ID one
											// less than the top's, so 12003 becomes 12002, which
											// is the same node number on level k. It takes the
											// next SIM index by bumping MdlTotalNum, the top
											// node's plan position at height LevelB[k], and IsAdd
											// = 1. Because the loop re-reads Length, the next pass
											// tests this new node, finds it at distance 0, sets
											// the same bottom values again and breaks.
											int NodeCount = YJKNode.MdlNodeID[k].Length;
											Array.Resize(ref YJKNode.MdlNodeID[k], YJKNode.MdlNodeID[k].Length + 1);
											Array.Resize(ref YJKNode.SIMIndex[k], YJKNode.SIMIndex[k].Length + 1);
											Array.Resize(ref YJKNode.MdlNodeLoc[k], YJKNode.MdlNodeLoc[k].Length + 1);
											Array.Resize(ref YJKNode.IsAdd[k], YJKNode.IsAdd[k].Length + 1);
											YJKNode.MdlNodeID[k][NodeCount] = YJKNode.MdlNodeID[k + 1][j] - 1;
											YJKNode.SIMIndex[k][NodeCount] = YJKNode.MdlTotalNum + 1;
											YJKNode.MdlTotalNum++;
											YJKNode.MdlNodeLoc[k][NodeCount] = new Point(YJKNode.MdlNodeLoc[k + 1][j]);
											YJKNode.MdlNodeLoc[k][NodeCount].z = YJKMdlFloor.LevelB[k];
											YJKNode.IsAdd[k][NodeCount] = 1;
											YJKColumn.MdlBottomNodeID[k][i] = YJKNode.MdlNodeID[k][NodeCount];
											YJKColumn.SIMBottomIndex[k][i] = YJKNode.SIMIndex[k][NodeCount];
											YJKColumn.MdlBottomLoc[k][i] = new Point(YJKColumn.MdlTopLoc[k][i]);
											YJKColumn.MdlBottomLoc[k][i].z = YJKMdlFloor.LevelB[k];
											YJKColumn.MdlBottomLoc[k][i].z += Convert.ToInt32(reader[8].ToString());
										}
									}
								}
								// Defaults set before the cap data is read: no cap (-1) and all
								// four corner flags 0.
								YJKColumn.MdlCapTypeID[k][i] = -1;
								YJKColumn.MdlIfregionSee[k][i] = new int[4];
								for (int n = 0; n < 4; n++)
								{
									YJKColumn.MdlIfregionSee[k][i][n] = 0;
								}
								// Any exception during cap and region parsing, such as a
								// non-numeric cap ID or a region string with too few entries, is
								// caught and dropped. Whatever was assigned before the exception
								// stays in place.
								try
								{
									// Cap data is read only when at least one of the three cut
									// strings in columns 10 to 12 is longer than 3 characters.
									if (reader[10].ToString() != null && reader[10].ToString().Length > 3 || reader[11].ToString() != null && reader[11].ToString().Length > 3 || reader[12].ToString() != null && reader[12].ToString().Length > 3)
									{
										// The raw cap ID is replaced by its position in
										// capTypeList, or by -1 when the list is empty or has no
										// such ID. With list IDs {5, 9}, cap 9 becomes 1 and cap 7
										// becomes -1.
										YJKColumn.MdlCapTypeID[k][i] = Convert.ToInt32(reader[9].ToString());
										if (capTypeList.Count == 0)
										{
											YJKColumn.MdlCapTypeID[k][i] = -1;
										}
										for (int ik = 0; ik < capTypeList.Count; ik++)
										{
											if (YJKColumn.MdlCapTypeID[k][i] == capTypeList[ik].CapID)
											{
												YJKColumn.MdlCapTypeID[k][i] = ik;
												break;
											}
											else if (ik == capTypeList.Count - 1)
											{
												YJKColumn.MdlCapTypeID[k][i] = -1;
											}
										}
										// Four test corners at (±300, ±300) are checked against
										// the region polygon, and flag n becomes 1 when corner n
										// lies inside.
										Point[] corners = new Point[4];
										corners[0] = new Point(300, 300, 0);
										corners[1] = new Point(300, -300, 0);
										corners[2] = new Point(-300, -300, 0);
										corners[3] = new Point(-300, 300, 0);
										// Column 13 is a comma list: a point count followed by x,y
										// pairs. For "4,-400,-400,400,-400,400,0,-400,0" the
										// region spans y from -400 to 0. Only corners 1 (300,-300)
										// and 2 (-300,-300) fall inside, so MdlIfregionSee becomes
										// {0,1,1,0}.
										string[] t = reader[13].ToString().Split(new char[1]
										{
											','
										}, StringSplitOptions.RemoveEmptyEntries);
										Point[] PointsRegion = new Point[Convert.ToInt32(t[0])];
										for (int ised = 0; ised < PointsRegion.Length; ised++)
										{
											PointsRegion[ised] = new Point();
											PointsRegion[ised].x = Convert.ToDouble(t[2 * ised + 1]);
											PointsRegion[ised].y = Convert.ToDouble(t[2 * ised + 2]);
										}
										for (int iii = 0; iii < corners.Length; iii++)
										{
											if (PlateLine.IsPointInPolygon(PointsRegion, corners[iii]))
											{
												YJKColumn.MdlIfregionSee[k][i][iii] = 1;
											}
										}
									}
								}
								catch
								{
								}
							}
						}
					}
				}
			}

		}
		// Closes the reader from the last floor query, or the first-pass reader when FloorNum is
		// 0.
		reader.Close();

	}

	/// <summary>
	/// Within each model floor, removes any later segment whose top point lies within 30 of an
	/// earlier segment's top point, keeping the lower-indexed one, and lowers ColumnNum once per
	/// removal. A null outer array or null floor row is skipped.
	/// </summary>
	public void UpdateColSeg()
	{
		if (YJKColumn.MdlColumnID != null)
		{
			for (int i = 0; i < YJKColumn.MdlColumnID.Length; i++)
			{
				if (YJKColumn.MdlColumnID[i] != null) {
					for (int j = 0; j < YJKColumn.MdlColumnID[i].Length; j++)
					{
						for (int k = j + 1; k < YJKColumn.MdlColumnID[i].Length; k++)
						{
							// After Delete, k-- makes the next pass test the same index again, in
							// case Delete moves later segments down into it. The loop bound
							// re-reads Length on each pass.
							if (YJKColumn.MdlTopLoc[i][j].IsSame(YJKColumn.MdlTopLoc[i][k], 30) == true)
							{
								YJKColumn.Delete(i, k);
								YJKColumn.ColumnNum--;
								k--;
							}
						}
					}
				}
			}
		}
	}
	#endregion


	#region 支撑截面	

	/// <summary>
	/// Loads brace section types into YJKBraceType. When column types already exist, it also
	/// appends them behind the column types in YJKColumnType, so braces can later be stored as
	/// column segments. With no brace types it returns before touching either holder.
	/// </summary>
	public void ReadPretblBraceSect()
	{
		int iBraceTypeNum = sqlHelper.QueryInt(BraceTypeSql);

		if (iBraceTypeNum == 0)
		{
			return;
		}
		using SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(BraceTypeSql);
		YJKBraceType.BraceTypeNum = iBraceTypeNum;
		YJKBraceType.BraceTypeID = new long[iBraceTypeNum];
		YJKBraceType.BraceTypeNo = new int[iBraceTypeNum];
		YJKBraceType.BraceTypeName = new string[iBraceTypeNum];
		YJKBraceType.BraceTypeMat = new int[iBraceTypeNum];
		YJKBraceType.BraceTypeKind = new int[iBraceTypeNum];
		YJKBraceType.BraceTypePara = new string[iBraceTypeNum];
		for (int i = 0; reader.Read() && i < iBraceTypeNum; i++)
		{
			int j = 0;
			YJKBraceType.BraceTypeID[i] = Convert.ToInt32(reader[j].ToString());
			j++;
			YJKBraceType.BraceTypeNo[i] = Convert.ToInt32(reader[j].ToString());
			j++;
			YJKBraceType.BraceTypeName[i] = reader[j].ToString();
			j++;
			YJKBraceType.BraceTypeMat[i] = Convert.ToInt32(reader[j].ToString());
			j++;
			YJKBraceType.BraceTypeKind[i] = Convert.ToInt32(reader[j].ToString());
			j++;
			YJKBraceType.BraceTypePara[i] = reader[j].ToString();
			j++;
		}
		// GetSectPara runs here on the brace arrays before the merge, and again on the column
		// arrays after it.
		YJKBraceType.GetSectPara();

		// Merges only when column types have SIM indexes; originTypeNum records where the brace
		// types start. With 6 column types and 2 brace types the arrays grow to 8, and brace type
		// i lands at 6 + i, the offset AppendBracesToColumns reads. GetSIMIndex and GetSectPara
		// then run over the merged list.
		if (YJKColumnType.SIMIndex.Length != 0)
		{
			int originTypeNum = YJKColumnType.originTypeNum = YJKColumnType.SIMIndex.Length;
			Array.Resize(ref YJKColumnType.ColumnSectPara, YJKColumnType.originTypeNum + iBraceTypeNum);
			Array.Resize(ref YJKColumnType.ColumnTypeID, YJKColumnType.originTypeNum + iBraceTypeNum);
			Array.Resize(ref YJKColumnType.ColumnTypeNo, YJKColumnType.originTypeNum + iBraceTypeNum);
			Array.Resize(ref YJKColumnType.ColumnTypeName, YJKColumnType.originTypeNum + iBraceTypeNum);
			Array.Resize(ref YJKColumnType.ColumnTypeMat, YJKColumnType.originTypeNum + iBraceTypeNum);
			Array.Resize(ref YJKColumnType.ColumnTypeKind, YJKColumnType.originTypeNum + iBraceTypeNum);
			Array.Resize(ref YJKColumnType.ColumnTypePara, YJKColumnType.originTypeNum + iBraceTypeNum);
			YJKColumnType.ColumnTypeNum += iBraceTypeNum;
			for (int i = 0; i < iBraceTypeNum; i++)
			{
				YJKColumnType.ColumnTypeMat[originTypeNum + i] = YJKBraceType.BraceTypeMat[i];
				YJKColumnType.ColumnTypeID[originTypeNum + i] = YJKBraceType.BraceTypeID[i];
				YJKColumnType.ColumnTypeKind[originTypeNum + i] = YJKBraceType.BraceTypeKind[i];
				YJKColumnType.ColumnTypePara[originTypeNum + i] = YJKBraceType.BraceTypePara[i];
			}
			YJKColumnType.GetSIMIndex();
			YJKColumnType.GetSectPara();
		}
	}
	/// <summary>
	/// Reads all brace rows once, then, for each model floor, selects the braces on that floor's
	/// standard floor. It builds [floor][brace] arrays of model IDs, node indexes, end points and
	/// rebar strengths, and merges them into YJKColumn. It needs YJKBraceType, YJKNode with
	/// FloorNum + 1 levels and the column rows from ReadPretblColSeg, and it may append start nodes
	/// to YJKNode.
	/// </summary>
	public void ReadPretblBraceSeg()
	{
		int iBraceNum = sqlHelper.QueryInt(BraceSegSql);
		using SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(BraceSegSql);
		YJKBrace.BraceNum = iBraceNum;
		YJKBrace.BraceID = new long[iBraceNum];
		YJKBrace.BraceNo = new int[iBraceNum];
		YJKBrace.StdFlrID = new long[iBraceNum];
		YJKBrace.BraceTypeID = new long[iBraceNum];
		YJKBrace.BraceStartNodeID = new long[iBraceNum];
		YJKBrace.BraceEndNodeID = new long[iBraceNum];
		YJKBrace.EccStartX = new int[iBraceNum];
		YJKBrace.EccStartY = new int[iBraceNum];
		YJKBrace.EccStartZ = new int[iBraceNum];
		YJKBrace.EccEndX = new int[iBraceNum];
		YJKBrace.EccEndY = new int[iBraceNum];
		YJKBrace.EccEndZ = new int[iBraceNum];
		YJKBrace.Rotation = new double[iBraceNum];
		// Columns 0 to 12 are read by fixed position, and the start and end eccentricities each
		// carry x, y and z.
		for (int i = 0; reader.Read() && i < iBraceNum; i++)
		{
			YJKBrace.BraceID[i] = Convert.ToInt32(reader[0].ToString());
			YJKBrace.BraceNo[i] = Convert.ToInt32(reader[1].ToString());
			YJKBrace.StdFlrID[i] = Convert.ToInt32(reader[2].ToString());
			YJKBrace.BraceTypeID[i] = Convert.ToInt32(reader[3].ToString());
			YJKBrace.BraceStartNodeID[i] = Convert.ToInt32(reader[4].ToString());
			YJKBrace.BraceEndNodeID[i] = Convert.ToInt32(reader[5].ToString());
			YJKBrace.EccStartX[i] = Convert.ToInt32(reader[6].ToString());
			YJKBrace.EccStartY[i] = Convert.ToInt32(reader[7].ToString());
			YJKBrace.EccStartZ[i] = Convert.ToInt32(reader[8].ToString());
			YJKBrace.EccEndX[i] = Convert.ToInt32(reader[9].ToString());
			YJKBrace.EccEndY[i] = Convert.ToInt32(reader[10].ToString());
			YJKBrace.EccEndZ[i] = Convert.ToInt32(reader[11].ToString());
			YJKBrace.Rotation[i] = Convert.ToDouble(reader[12].ToString());
		}
		// Every model floor gets a row, null when its standard floor has no braces, because
		// GetPair and ReadColumnMdl index MdlBraceID[i] without a check.
		int floorNum = YJKMdlFloor.FloorNum;
		YJKBrace.MdlBraceID = new long[floorNum][];
		YJKBrace.MdlBraceTypeID = new long[floorNum][];
		YJKBrace.SIMTypeIndex = new int[floorNum][];
		YJKBrace.MdlStartID = new long[floorNum][];
		YJKBrace.MdlEndID = new long[floorNum][];
		YJKBrace.SIMStartIndex = new int[floorNum][];
		YJKBrace.SIMEndIndex = new int[floorNum][];
		YJKBrace.MdlStartLoc = new Point[floorNum][];
		YJKBrace.MdlEndLoc = new Point[floorNum][];
		YJKBrace.MdlRot = new double[floorNum][];
		YJKBrace.MdlFy = new int[floorNum][];
		YJKBrace.MdlFyv = new int[floorNum][];
		for (int k = 0; k < floorNum; k++)
		{
			// Indexes into the flat brace arrays for this floor's standard floor, in row order. If
			// braces 0, 3 and 4 share the floor's standard-floor ID, braces = {0, 3, 4} and n = 3.
			var braces = Enumerable.Range(0, iBraceNum).Where(b => YJKBrace.StdFlrID[b] == YJKMdlFloor.StdFloorID[k]).ToArray();
			if (braces.Length == 0)
			{
				continue;
			}
			int n = braces.Length;
			YJKBrace.MdlBraceID[k] = new long[n];
			YJKBrace.MdlBraceTypeID[k] = new long[n];
			YJKBrace.SIMTypeIndex[k] = new int[n];
			YJKBrace.MdlStartID[k] = new long[n];
			YJKBrace.MdlEndID[k] = new long[n];
			YJKBrace.SIMStartIndex[k] = new int[n];
			YJKBrace.SIMEndIndex[k] = new int[n];
			YJKBrace.MdlStartLoc[k] = new Point[n];
			YJKBrace.MdlEndLoc[k] = new Point[n];
			YJKBrace.MdlRot[k] = new double[n];
			YJKBrace.MdlFy[k] = new int[n];
			YJKBrace.MdlFyv[k] = new int[n];
			// Braces take the column longitudinal and stirrup grades of the matching standard
			// floor; the last match wins, and no match leaves 0.
			int iMaxZujinGrade = 0;
			int iMaxGyvGrade = 0;
			for (int i = 0; i < YJKStdFloor.FloorID.Length; i++)
			{
				if (YJKStdFloor.FloorID[i] == YJKMdlFloor.StdFloorID[k])
				{
					iMaxZujinGrade = SectionConverter.GetRebarStrength(YJKStdFloor.SingleStdFloor[i].ColumnLongRebarGrade);
					iMaxGyvGrade = SectionConverter.GetRebarStrength(YJKStdFloor.SingleStdFloor[i].ColumnStirrupGrade);
				}
			}
			for (int i = 0; i < n; i++)
			{
				int b = braces[i];
				// Brace 57 on floor 2 gets model ID 57002. Its start node 12 becomes 12002 and its
				// end node 14 becomes 14003.
				YJKBrace.MdlBraceID[k][i] = YJKBrace.BraceID[b] * 1000 + k;
				YJKBrace.MdlBraceTypeID[k][i] = YJKBrace.BraceTypeID[b];
				for (int j = 0; j < YJKBraceType.BraceTypeNum; j++)
				{
					if (YJKBrace.BraceTypeID[b] == YJKBraceType.BraceTypeID[j])
					{
						YJKBrace.SIMTypeIndex[k][i] = YJKBraceType.SIMIndex[j];
					}
				}
				// The start node sits on level k and the end node on level k + 1.
				YJKBrace.MdlStartID[k][i] = YJKBrace.BraceStartNodeID[b] * 1000 + k;
				YJKBrace.MdlEndID[k][i] = YJKBrace.BraceEndNodeID[b] * 1000 + k + 1;
				// t looks for the start node's number one level up, so 12002 + 1 = 12003 on level
				// k + 1. If neither is found, s stays -1 and the start index and point keep their
				// defaults.
				int s = Array.IndexOf(YJKNode.MdlNodeID[k], YJKBrace.MdlStartID[k][i]);
				int t = Array.IndexOf(YJKNode.MdlNodeID[k + 1], YJKBrace.MdlStartID[k][i] + 1);
				if (s < 0 && t >= 0)
				{
					// A start node missing on level k is appended there under the same node on
					// level k + 1, as ReadPretblColSeg appends a missing bottom node.
					s = YJKNode.MdlNodeID[k].Length;
					Array.Resize(ref YJKNode.MdlNodeID[k], s + 1);
					Array.Resize(ref YJKNode.SIMIndex[k], s + 1);
					Array.Resize(ref YJKNode.MdlNodeLoc[k], s + 1);
					Array.Resize(ref YJKNode.IsAdd[k], s + 1);
					YJKNode.MdlNodeID[k][s] = YJKBrace.MdlStartID[k][i];
					YJKNode.SIMIndex[k][s] = YJKNode.MdlTotalNum + 1;
					YJKNode.MdlTotalNum++;
					YJKNode.MdlNodeLoc[k][s] = new Point(YJKNode.MdlNodeLoc[k + 1][t]);
					YJKNode.MdlNodeLoc[k][s].z = YJKMdlFloor.LevelB[k];
					YJKNode.IsAdd[k][s] = 1;
				}
				// The end node is looked up only on level k + 1 and is never appended; if it is
				// absent, the end index and point keep their defaults.
				int e = Array.IndexOf(YJKNode.MdlNodeID[k + 1], YJKBrace.MdlEndID[k][i]);
				if (s >= 0)
				{
					YJKBrace.SIMStartIndex[k][i] = YJKNode.SIMIndex[k][s];
					// Each end point is the node position plus the brace's own x, y and z
					// eccentricity, with no rotation applied, unlike the column eccentricity.
					YJKBrace.MdlStartLoc[k][i] = YJKNode.MdlNodeLoc[k][s] + new Point(YJKBrace.EccStartX[b], YJKBrace.EccStartY[b], YJKBrace.EccStartZ[b]);
				}
				if (e >= 0)
				{
					YJKBrace.SIMEndIndex[k][i] = YJKNode.SIMIndex[k + 1][e];
					YJKBrace.MdlEndLoc[k][i] = YJKNode.MdlNodeLoc[k + 1][e] + new Point(YJKBrace.EccEndX[b], YJKBrace.EccEndY[b], YJKBrace.EccEndZ[b]);
				}
				YJKBrace.MdlRot[k][i] = YJKBrace.Rotation[b];
				YJKBrace.MdlFy[k][i] = iMaxZujinGrade;
				YJKBrace.MdlFyv[k][i] = iMaxGyvGrade;
			}
			// Runs once for each floor that has braces, after that floor's brace rows are
			// complete; floors without braces skip it through the continue above.
			AppendBracesToColumns(k);
		}
		// Called once, after every floor's braces have been merged into YJKColumn.
		YJKColumn.GetSIMIndex();
	}

	/// <summary>
	/// Appends floor k's braces to the end of every per-column row of YJKColumn; ReadColumnMdl and
	/// the writers take the last MdlBraceID[k].Length slots of a row as the braces.
	/// </summary>
	private void AppendBracesToColumns(int k)
	{
		// start is the first free slot: a floor with 5 column segments and 2 braces gives start =
		// 5 and size = 7, with braces at 5 and 6. A null row, from a floor with no column
		// segments, gives start = 0, and Array.Resize creates the array.
		Column c = YJKColumn;
		int start = c.MdlColumnID[k] == null ? 0 : c.MdlColumnID[k].Length;
		int size = start + YJKBrace.MdlBraceID[k].Length;
		Array.Resize(ref c.MdlColumnID[k], size);
		Array.Resize(ref c.MdlColumnTypeID[k], size);
		Array.Resize(ref c.SIMTypeIndex[k], size);
		Array.Resize(ref c.MdlBottomNodeID[k], size);
		Array.Resize(ref c.MdlTopNodeID[k], size);
		Array.Resize(ref c.SIMBottomIndex[k], size);
		Array.Resize(ref c.SIMTopIndex[k], size);
		Array.Resize(ref c.MdlBottomLoc[k], size);
		Array.Resize(ref c.MdlTopLoc[k], size);
		Array.Resize(ref c.MdlRot[k], size);
		Array.Resize(ref c.MdlEccX[k], size);
		Array.Resize(ref c.MdlEccY[k], size);
		Array.Resize(ref c.MdllBottomZoff[k], size);
		Array.Resize(ref c.MdlFy[k], size);
		Array.Resize(ref c.MdlFyv[k], size);
		Array.Resize(ref c.MdlMdlRcc[k], size);
		Array.Resize(ref c.MdlZuStrType[k], size);
		Array.Resize(ref c.MdlSeismisGrade[k], size);
		Array.Resize(ref c.MdlUc[k], size);
		Array.Resize(ref c.MdlUcMax[k], size);
		Array.Resize(ref c.MdlAsRatio[k], size);
		Array.Resize(ref c.MdlAsvRatio[k], size);
		Array.Resize(ref c.MdlAsvjRatio[k], size);
		Array.Resize(ref c.MdlAsc[k], size);
		Array.Resize(ref c.MdlAsx[k], size);
		Array.Resize(ref c.MdlAsy[k], size);
		Array.Resize(ref c.MdlAsv[k], size);
		Array.Resize(ref c.MdlAsvj[k], size);
		Array.Resize(ref c.MdlAsv0[k], size);
		Array.Resize(ref c.Mdlv[k], size);
		Array.Resize(ref c.MdlIsStartHinge[k], size);
		Array.Resize(ref c.MdlIsEndHinge[k], size);
		Array.Resize(ref c.MdlColumnLocInfo[k], size);
		Array.Resize(ref c.MdlProtectiveLayerThick[k], size);
		Array.Resize(ref c.MdlIsSupBeam[k], size);
		Array.Resize(ref c.MdlMaterialType[k], size);
		Array.Resize(ref c.MdlIsBrace[k], size);
		Array.Resize(ref c.MdlCapTypeID[k], size);
		// New MdlIfregionSee slots are null until the loop below gives each an int[4]. Fields the
		// loop does not set, such as eccentricities, hinges and reinforcement, stay 0 from the
		// resize.
		Array.Resize(ref c.MdlIfregionSee[k], size);
		for (int i = start; i < size; i++)
		{
			// j indexes floor k's brace row, while i indexes the merged column row.
			int j = i - start;
			c.MdlColumnID[k][i] = YJKBrace.MdlBraceID[k][j];
			c.MdlColumnTypeID[k][i] = YJKBrace.MdlBraceTypeID[k][j];
			// The brace sections stand after the column sections that ReadPretblBraceSect kept.
			for (int t = 0; t < YJKBraceType.BraceTypeNum && YJKColumnType.originTypeNum + t < YJKColumnType.SIMIndex.Length; t++)
			{
				// The last matching brace type wins, and no match leaves SIMTypeIndex at 0.
				if (YJKBraceType.BraceTypeID[t] == YJKBrace.MdlBraceTypeID[k][j])
				{
					c.SIMTypeIndex[k][i] = YJKColumnType.SIMIndex[YJKColumnType.originTypeNum + t];
				}
			}
			// The brace start fills the bottom slots and the brace end fills the top slots.
			c.MdlBottomNodeID[k][i] = YJKBrace.MdlStartID[k][j];
			c.MdlTopNodeID[k][i] = YJKBrace.MdlEndID[k][j];
			c.SIMBottomIndex[k][i] = YJKBrace.SIMStartIndex[k][j];
			c.SIMTopIndex[k][i] = YJKBrace.SIMEndIndex[k][j];
			c.MdlBottomLoc[k][i] = YJKBrace.MdlStartLoc[k][j];
			c.MdlTopLoc[k][i] = YJKBrace.MdlEndLoc[k][j];
			c.MdlRot[k][i] = YJKBrace.MdlRot[k][j];
			c.MdlFy[k][i] = YJKBrace.MdlFy[k][j];
			c.MdlFyv[k][i] = YJKBrace.MdlFyv[k][j];
			// MdlIsBrace = 1 marks the slot as a brace, and -1 means no cap.
			c.MdlIsBrace[k][i] = 1;
			c.MdlCapTypeID[k][i] = -1;
			c.MdlIfregionSee[k][i] = new int[4];
		}
	}
	#endregion
	#endregion

}
}
