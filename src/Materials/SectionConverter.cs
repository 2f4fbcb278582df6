/*
 * Converts integer codes and text descriptions from a section table into program values.
 * GetSectionName turns a few codes into Chinese labels, and GetRebarStrength turns a code into an
 * integer from a fixed table. ParseSection splits a text description into integers and places them
 * in the fields of a SectPara, using a numeric kind code to choose the layout and the Type. All
 * three methods are static and share no state, so they can be called in any order.
 */
using System;
using TORLAREL;

namespace Materials
{
	internal class SectionConverter
	{
		/// <summary>
		/// Only codes 1, 2, 3, 5, 6, 10 and 16 have a label; any other code, including 4, returns
		/// null, so callers must handle null.
		/// </summary>
		public static string GetSectionName(int i)
		{
			string result = null;
			switch (i)
			{
			case 1:
				result = "矩形截面";
				break;
			case 2:
				result = "工字形截面";
				break;
			case 3:
				result = "圆形截面";
				break;
			case 5:
				result = "承插";
				break;
			case 6:
				result = "焊接";
				break;
			case 10:
				result = "槽钢";
				break;
			case 16:
				result = "混凝土";
				break;
			}
			return result;
		}

		/// <summary>
		/// i picks the layout of j and the Type written to the result, and j's integers fill B, H,
		/// U, T, D, F and the other fields. A Type still 0 after all branches means i had no
		/// branch, and it becomes -1 at the end, so -1 marks an unsupported section.
		/// </summary>
		public static SectPara ParseSection(long i, string j)
		{
			SectPara sectPara = new SectPara();
			// Every token must be an integer, the first one included: Convert.ToInt32 throws
			// FormatException on other text, and too few tokens make the index reads throw. For
			// instance "1#200,500" gives {1,200,500}, and with i = 1 that sets B = 200 and H =
			// 500; no branch reads values[0].
			string[] parts = j.Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
			int[] values = new int[parts.Length];
			for (int k = 0; k < values.Length; k++)
			{
				values[k] = Convert.ToInt32(parts[k]);
			}
			if (i == 1L)
			{
				sectPara.Type = 1;
				sectPara.B = values[1];
				sectPara.H = values[2];
			}
			else if (i == 2L)
			{
				sectPara.Type = 2;
				sectPara.B = values[1];
				sectPara.H = values[2];
				sectPara.U = values[3];
				sectPara.T = values[4];
				sectPara.D = values[5];
				sectPara.F = values[6];
			}
			else if (i == 3L)
			{
				sectPara.Type = 3;
				sectPara.D = values[1];
			}
			else if (i == 4L)
			{
				sectPara.Type = 4;
				sectPara.B = values[1];
				sectPara.N = values[2];
			}
			else if (i == 5L)
			{
				sectPara.Type = 5;
				sectPara.B = values[1];
				sectPara.H = values[2];
				sectPara.U = values[3];
				sectPara.T = values[4];
				sectPara.D = values[5];
				sectPara.F = values[6];
			}
			else if (i == 6L)
			{
				// Code 6 starts as Type 9. The tests below check which of U, D and F are zero and
				// whether H equals U + T, then rearrange the fields into the layout of Type 10 to
				// 17; if no test matches, Type 9 and the raw values stay.
				sectPara.Type = 9;
				sectPara.B = values[1];
				sectPara.H = values[2];
				sectPara.U = values[3];
				sectPara.T = values[4];
				sectPara.D = values[5];
				sectPara.F = values[6];
				if (sectPara.U != 0 && sectPara.D != 0 && sectPara.F == 0 && sectPara.H - sectPara.U - sectPara.T == 0)
				{
					// Example: B=200, H=500, U=400, T=100, D=20, F=0 gives Type 10 with B=200,
					// H=500, D=20, F=100, and U and T cleared.
					sectPara.Type = 10;
					sectPara.F = sectPara.T;
					sectPara.H = sectPara.U + sectPara.T;
					sectPara.U = 0;
					sectPara.T = 0;
				}
				else if (sectPara.D == 0 && sectPara.U != 0 && sectPara.F != 0 && sectPara.H - sectPara.T - sectPara.U == 0)
				{
					sectPara.Type = 11;
					sectPara.D = sectPara.U;
					sectPara.H = sectPara.F + sectPara.B;
					sectPara.F = sectPara.B;
					sectPara.B = sectPara.T;
					sectPara.U = 0;
					sectPara.T = 0;
				}
				else if (sectPara.U == 0 && sectPara.D == 0 && sectPara.F != 0 && sectPara.H - sectPara.U - sectPara.T != 0)
				{
					sectPara.Type = 12;
					sectPara.H -= sectPara.U;
					sectPara.D = sectPara.F;
					sectPara.F = sectPara.T;
					sectPara.U = 0;
					sectPara.T = 0;
				}
				else if (sectPara.U == 0 && sectPara.D != 0 && sectPara.F == 0 && sectPara.H - sectPara.U - sectPara.T != 0)
				{
					// h keeps the raw H, which is needed after H is overwritten. Example: B=200,
					// H=500, U=0, T=100, D=30, F=0 gives H=230, F=200, B=100, D=400.
					sectPara.Type = 13;
					int h = sectPara.H;
					sectPara.H = sectPara.D + sectPara.B;
					sectPara.F = sectPara.B;
					sectPara.B = sectPara.T;
					sectPara.D = h - sectPara.U - sectPara.T;
					sectPara.U = 0;
					sectPara.T = 0;
				}
				else if (sectPara.U != 0 && sectPara.D != 0 && sectPara.F != 0 && sectPara.H - sectPara.U - sectPara.T == 0)
				{
					sectPara.Type = 14;
					sectPara.U = sectPara.F;
					sectPara.F = sectPara.T;
					sectPara.T = 0;
				}
				else if (sectPara.U != 0 && sectPara.D == 0 && sectPara.F != 0 && sectPara.H - sectPara.U - sectPara.T != 0)
				{
					sectPara.Type = 15;
					int h = sectPara.H;
					sectPara.H = sectPara.F + sectPara.B;
					sectPara.D = sectPara.U;
					sectPara.U = h - sectPara.U - sectPara.T;
					sectPara.F = sectPara.B;
					sectPara.B = sectPara.T;
					sectPara.T = 0;
				}
				else if (sectPara.U == 0 && sectPara.D != 0 && sectPara.F != 0 && sectPara.H - sectPara.U - sectPara.T != 0)
				{
					sectPara.Type = 16;
					// Both values are copied before any assignment, so the shift U from D, D from
					// F, F from T reads the original values.
					int oldD = sectPara.D;
					int oldF = sectPara.F;
					sectPara.H -= sectPara.U;
					sectPara.U = oldD;
					sectPara.D = oldF;
					sectPara.F = sectPara.T;
					sectPara.T = 0;
				}
				else if (sectPara.U != 0 && sectPara.D != 0 && sectPara.F == 0 && sectPara.H - sectPara.U - sectPara.T != 0)
				{
					sectPara.Type = 17;
					int h = sectPara.H;
					sectPara.H = sectPara.D + sectPara.B;
					sectPara.F = sectPara.B;
					sectPara.D = h - sectPara.U - sectPara.T;
					sectPara.B = sectPara.T;
					sectPara.T = 0;
				}
			}
			else if (i == 7L)
			{
				sectPara.Type = 18;
				sectPara.B = values[1];
				sectPara.H = values[2];
				sectPara.U = values[3];
				sectPara.T = values[4];
				sectPara.D = values[5];
				sectPara.F = values[6];
			}
			else if (i == 8L)
			{
				sectPara.Type = 19;
				int outer = values[1];
				int inner = values[2];
				// Integer division truncates: outer 100 and inner 79 give T = 10 and D = 100.
				sectPara.T = (outer - inner) / 2;
				sectPara.D = outer;
			}
			else if (i == 9L)
			{
				sectPara.Type = 21;
				sectPara.B = values[1];
				sectPara.H = values[2];
				sectPara.U = values[3];
				sectPara.T = values[4];
				sectPara.D = values[5];
				sectPara.F = values[6];
			}
			else if (i == 10L)
			{
				// This code reads T, F, U, D in that order, not the U, T, D, F order used
				// elsewhere, and it needs nine tokens because of L and P.
				sectPara.Type = 22;
				sectPara.B = values[1];
				sectPara.H = values[2];
				sectPara.T = values[3];
				sectPara.F = values[4];
				sectPara.U = values[5];
				sectPara.D = values[6];
				sectPara.L = values[7];
				sectPara.P = values[8];
			}
			else if (i == 11L)
			{
				sectPara.B = values[1];
				sectPara.H = values[2];
				sectPara.T = values[3];
				sectPara.F = values[4];
				// Type 23 when T or F is positive; zero or negative values for both give Type 24.
				if (sectPara.T > 0 || sectPara.F > 0)
				{
					sectPara.Type = 23;
				}
				else
				{
					sectPara.Type = 24;
				}
			}
			else if (i == 12L)
			{
				sectPara.Type = 25;
				int outer = values[1];
				int inner = values[2];
				sectPara.T = (outer - inner) / 2;
				sectPara.D = outer;
			}
			else if (i == 13L)
			{
				sectPara.Type = 26;
				sectPara.B = values[1];
				sectPara.H = values[2];
				sectPara.U = values[3];
				sectPara.T = values[4];
				sectPara.D = values[5];
				sectPara.F = values[6];
			}
			else if (i == 14L)
			{
				sectPara.Type = 27;
				sectPara.B = values[1];
				sectPara.H = values[2];
				sectPara.U = values[3];
				sectPara.T = values[4];
				sectPara.D = values[5];
				sectPara.F = values[6];
			}
			else if (i == 15L)
			{
				sectPara.Type = 29;
				sectPara.B = values[1];
				sectPara.H = values[2];
				sectPara.U = values[3];
				sectPara.T = values[4];
				sectPara.D = values[5];
				sectPara.F = values[6];
			}
			else if (i == 21L)
			{
				sectPara.Type = 30;
				sectPara.B = values[1];
				sectPara.H = values[2];
				sectPara.T = values[3];
			}
			else if (i == 22L)
			{
				// Code 22 also yields Type 22, but in the usual U, T, D, F order, with L and no P.
				sectPara.Type = 22;
				sectPara.B = values[1];
				sectPara.H = values[2];
				sectPara.U = values[3];
				sectPara.T = values[4];
				sectPara.D = values[5];
				sectPara.F = values[6];
				sectPara.L = values[7];
			}
			else if (i == 23L)
			{
				sectPara.Type = -1;
				sectPara.B = values[1];
				sectPara.H = values[2];
				sectPara.U = values[3];
				sectPara.T = values[4];
				sectPara.D = values[5];
			}
			else if (i == 26L)
			{
				// values[1] chooses a subkind, and only 31 and 36 to 39 are mapped. values[2] and
				// values[4] are not read, and U and D share values[5] while T and F share
				// values[6].
				switch (values[1])
				{
				case 31:
				case 36:
				case 37:
				case 38:
				case 39:
					sectPara.Type = 2;
					sectPara.H = values[3];
					sectPara.D = (sectPara.U = values[5]);
					sectPara.F = (sectPara.T = values[6]);
					sectPara.B = values[7];
					break;
				default:
					sectPara.Type = -1;
					break;
				}
			}
			else if (i == 28L)
			{
				sectPara.Type = 10;
				sectPara.B = values[1];
				sectPara.H = values[2];
				sectPara.D = values[3];
				sectPara.F = values[4];
				// The signs of H and D select the variant and are then dropped: H>0 and D<0 give
				// 11, both negative give 12, and H<0 with D>0 gives 13. Any other combination,
				// zeros included, keeps Type 10 and the values as read.
				if (sectPara.H > 0 && sectPara.D < 0)
				{
					sectPara.Type = 11;
					sectPara.D *= -1;
				}
				else if (sectPara.H < 0 && sectPara.D < 0)
				{
					sectPara.Type = 12;
					sectPara.H *= -1;
					sectPara.D *= -1;
				}
				else if (sectPara.H < 0 && sectPara.D > 0)
				{
					sectPara.Type = 13;
					sectPara.H *= -1;
				}
			}
			else if (i == 29L)
			{
				sectPara.Type = 14;
				sectPara.B = values[1];
				sectPara.H = values[2];
				sectPara.D = values[3];
				sectPara.F = values[4];
				// U and D both become half of D minus B, truncated: B=100 and D=300 give 100.
				sectPara.D = (sectPara.U = (sectPara.D - sectPara.B) / 2);
			}
			else if (i == 101L)
			{
				sectPara.Type = 32;
				sectPara.B = values[1];
				sectPara.H = values[2];
				sectPara.U = values[3];
				sectPara.T = values[4];
				sectPara.D = values[5];
				sectPara.F = values[6];
				sectPara.U1 = values[7];
				sectPara.T1 = values[8];
				sectPara.D1 = values[9];
				sectPara.F1 = values[10];
			}
			else if (i == 103L)
			{
				sectPara.Type = 34;
				sectPara.B = values[1];
				sectPara.U = values[2];
				sectPara.T = values[3];
				sectPara.D = values[4];
				sectPara.F = values[5];
			}
			else if (i == 105L)
			{
				sectPara.Type = 36;
				sectPara.B = values[1];
				sectPara.U = values[2];
				sectPara.T = values[3];
				sectPara.D = values[4];
				sectPara.F = values[5];
				sectPara.U1 = values[6];
				sectPara.T1 = values[7];
				sectPara.D1 = values[8];
				sectPara.F1 = values[9];
			}
			if (sectPara.Type == 0)
			{
				sectPara.Type = -1;
			}
			return sectPara;
		}

		/// <summary>
		/// Codes of at least 81100 are reduced by 81100, and lower codes are shifted up by one, so
		/// 0 and 81101 both reach entry 1. Example: 81104 gives 4 and returns 360, and 2 gives 3
		/// and returns 300. Entries outside 1 to 6 return 0.
		/// </summary>
		public static int GetRebarStrength(int i)
		{
			int result = 0;
			if (i >= 81100)
			{
				i -= 81100;
			}
			else
			{
				i++;
			}
			switch (i)
			{
			case 1:
				result = 210;
				break;
			case 2:
				result = 270;
				break;
			case 3:
				result = 300;
				break;
			case 4:
				result = 360;
				break;
			case 5:
				result = 435;
				break;
			case 6:
				result = 210;
				break;
			}
			return result;
		}
	}
}
