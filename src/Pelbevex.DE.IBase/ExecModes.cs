/*
 * How a command runs: non-query, scalar, or reader/DataSet, numbered 1–3, with None as 9999.
 */
namespace Pelbevex.DE.IBase
{
    public enum ExecModes
    {
        ExecuteNonQuery = 1,
        ExecuteScalar,
        ExecuteReaderOrDataSet,
        None=9999
    }
}
