namespace GalroTo.SystemFramework
{
    /// <summary>
    /// Error Codes documentation.
    /// <see href="https://dev.mysql.com/doc/refman/5.1/en/error-messages-server.html"/> "https://dev.mysql.com/doc/refman/5.1/en/error-messages-server.html"
    /// <see href="https://msdn.microsoft.com/en-us/library/cc645603.aspx?f=255&MSPPError=-2147217396"/> "https://msdn.microsoft.com/en-us/library/cc645603.aspx?f=255&MSPPError=-2147217396"
    /// </summary>
    public static class ErrorCodes
    {
        /// <summary>
        /// The custom error occurs when validation errors are raised during data persistence process against the database
        /// </summary>
        public const byte ValidationError = 0x1;
        /// <summary>
        /// ValidationError and ConcurrencyViolationError are bytes, so these two custom codes must
        /// fit in 0 to 255.
        /// </summary>
        public const byte ConcurrencyViolationError = 0x2;
        /// <summary>
        /// The SQL User Error occures when custom exeception are raised inside stored procedures using the function RAISERROR
        /// or inside the database using TRIGGERS
        /// </summary>
        public const int SqlUserRaisedError = 50000;
        /// <summary>
        /// The connection error occurs when a connection attempt to an OLE DB data source fails
        /// using invalid database name or not valid user credentials
        /// </summary>
        public const int ConnectionError = 4060;
        /// <summary>
        /// The error occurs when a connection to the data source could not be made using the supplied OLE DB provider
        /// </summary>
        public const int NetworkRelatedError = 2;
        /// <summary>
        /// The Transport Level Error occurs when a connection attempt to a server causes an internal transport-level error
        /// </summary>
        public const int TransportLevelErrorOccurred = 233;
        /// <summary>
        /// A negative value lies outside the positive server range above, so it cannot clash with a
        /// real server error number.
        /// </summary>
        public const int GeneralDBConnectionErrorDetected = -1;
    }
}
