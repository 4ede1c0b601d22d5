namespace QuariLix.Collections
{
    /// <summary>
    /// Which key/value pairs a ListKeyValue refuses
    /// </summary>
    public enum UniquenessMode
    {
        /// <summary>
        /// A pair whose key and value both equal those of a pair already in the list is not added again
        /// </summary>
        ValuesAndKeys
    }
}
