/*
 * Holds a type count, an index value and an integer thickness array.
 */
namespace TORLAREL
{
    public class PlateType
    {
        public int PlateTypeNum;
        public int SimPlateTypeIndex;
        public int[] PlateThick;
    }
}
