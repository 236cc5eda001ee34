namespace PelbeRo.Repository
{
    /// <summary>
    /// Inherits its opened connection and query helpers from FensalixDb; dispose after use.
    /// </summary>
    public class ReportControl : FensalixDb
    {
        public ReportControl()
            : base()
        { }

        public ReportControl(string sqlConnection)
            : base(sqlConnection)
        { }
    }
}
