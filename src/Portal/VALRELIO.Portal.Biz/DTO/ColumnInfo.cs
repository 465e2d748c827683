/*
 * Holds one layout column's id, order, width and row and column spans. Equality and hash code use
 * ColumnID alone, so columns with equal ids match in sets and lookups whatever their width or
 * order.
 */
using System;

namespace VALRELIO.Portal.Biz.DTO
{
    [Serializable]
    public class ColumnInfo
    {
        public long ColumnID { get; set; }
        public int ColumnOrder { get; set; }
        public decimal ColumWidth { get; set; }
        public int Rowspans { get; set; }
        public int Colspans { get; set; }
        public override bool Equals(object o) {
            if (!(o is ColumnInfo)) {
                return false;
            }
            return this.ColumnID == ((ColumnInfo)o).ColumnID;
        }
        public override int GetHashCode() {
            return this.ColumnID.GetHashCode();
        }
    }
}
