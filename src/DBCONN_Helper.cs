/*
 * Holds one static DBCONN instance that the other helpers use for queries and error logging; it is
 * null until assigned.
 */
namespace selvalin
{
    public class DBCONN_Helper
    {
        // mssql db connection method
        private static DBCONN _mdbconn;
        public static DBCONN mdbconn
        {
            get
            {
                return _mdbconn;
            }
            set
            {
                _mdbconn = value;
            }
        }

    }
}
