/*
 * Holds a grid cell's row and column index, as recorded by LeaveCell.
 */
namespace Pub_Class
{
    /// <summary>表格单元格位置</summary>
    public class Cell
    {
        public int Row;
        public int Col;
    }
}
