namespace selvalin.CLASS.DB_CLASS
{
    /// <summary>
    /// Data access of the diary (scheduler) page. The main window only declares a field of this type.
    /// </summary>
    public class DBCONN_SCHEDULER
    {
    }
}
