/*
 * Decides whether an FTP listing entry counts as a trace, judging only by its URL and file name.
 */
using SeltaNia.DeviceLogDownload;
using System;
using System.IO;

namespace SeltaNia.Odtc.Logs
{
    public class OdtcFtpItem : FtpItem
    {
        public OdtcFtpItem() : base() { }

        public override bool IsTrace
        {
            get
            {
                // Both tests ignore letter case, so an item at ".../TRACES/run.CSV" is a trace,
                // while a .csv file outside any Traces path is not.
                if (URL.IndexOf("Traces", StringComparison.OrdinalIgnoreCase) >= 0 && Path.GetExtension(Value).ToLowerInvariant()==".csv")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
