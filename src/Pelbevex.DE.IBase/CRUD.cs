namespace Pelbevex.DE.IBase
{
    /// <summary>
    /// Starts at 1, so Retrieve is 2 and so on up to UpdateAll at 5. None is 9999.
    /// </summary>
    public enum CRUD
    {
        //C
        Create=1,
        //R
        Retrieve,
        //U
        Update,
        //D
        Delete,
        UpdateAll,
        None=9999
    }
}
