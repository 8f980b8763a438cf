namespace BraraRia.Entities
{
    /// <summary>
    /// One bracket column of a freight import sheet: its header, its position, and the bounds read
    /// from the header (weight in tons, or in mode 6 the price in yuan).
    /// </summary>
    public class WeightIntervalColumn
    {
        public string ColumnName { get; set; }
        public int ColumnIndex { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        /// <summary>The header could not be read, so the bounds are the default 0..9999.</summary>
        public bool IsUnparsed { get; set; }
    }
}
