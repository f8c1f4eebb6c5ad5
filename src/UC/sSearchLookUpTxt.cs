namespace selvalin.UC
{
    /// <summary>
    /// Search look-up text box of the payroll page; the settings dialog hands it the shop database before
    /// the page is filled.
    /// </summary>
    public class sSearchLookUpTxt
    {
        public static DBCONN dbconn_setting { get; set; }
    }
}
