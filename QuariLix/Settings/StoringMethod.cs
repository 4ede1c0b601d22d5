namespace QuariLix.Settings
{
    /// <summary>
    /// Format of a settings file
    /// </summary>
    public enum StoringMethod
    {
        /// <summary>
        /// Name and value texts written with a BinaryWriter
        /// </summary>
        Binary,
        /// <summary>
        /// An XML document with one element per setting
        /// </summary>
        Xml
    }
}
