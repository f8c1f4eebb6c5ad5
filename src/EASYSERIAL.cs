namespace selvalin
{
    /// <summary>
    /// Recognises the serials of the standard edition (headers BZPB1S-, BZPN3S-, BZPN5S-), which the
    /// version check leaves to it. The key must be the one SYSCHECK.check_true accepts for the serial.
    /// </summary>
    public class EASYSERIAL
    {
        /// <returns>1 for a single-seat serial (B), 2 for the others, 0 for anything else.</returns>
        public int check_serial(string keys, string serial)
        {
            if (serial == null || serial.Length < 7 || keys == null || keys.Length < 7) return 0;
            string header = serial.Substring(0, 7);
            if (header != "BZPB1S-" && header != "BZPN3S-" && header != "BZPN5S-") return 0;
            if (!new SYSCHECK().check_true(serial, keys)) return 0;
            return header.Substring(3, 1) == "B" ? 1 : 2;
        }
    }
}
