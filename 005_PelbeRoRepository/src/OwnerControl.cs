namespace PelbeRo.Repository
{
    /// <summary>
    /// Inherits its opened connection and query helpers from FensalixDb; dispose after use.
    /// </summary>
    public class OwnerControl : FensalixDb
    {
        public OwnerControl()
            : base()
        { }

        public OwnerControl(string sqlConnection)
            : base(sqlConnection)
        { }
    }
}
