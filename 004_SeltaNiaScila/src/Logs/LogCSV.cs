/*
 * Creates a temporary file when constructed, writes a UTF-8 header line to it, then appends
 * timestamped, semicolon-separated lines, reopening the file on every call.
 */
using System.Globalization;
using System.IO;
using System.Text;

namespace SeltaNia.Scila.Logs
{
	internal class LogCSV
	{
		private readonly string _csvTempFile = Path.GetTempFileName();

		public LogCSV()
		{
			WriteHeader();
		}

		private void WriteHeader()
		{
			using (FileStream fs = File.OpenWrite(_csvTempFile))
			{
				string header = "Logfile Version 1.9.0.0  of the SELNOVIK ODTC  **********************************************************************************" + System.Environment.NewLine;
				var utf8 = new UTF8Encoding(true);
				byte[] info = utf8.GetBytes(header);
				fs.Write(info, 0, info.Length);
			}
		}

		public void AppendLine(string message)
		{
			using (StreamWriter sw = File.AppendText(_csvTempFile))
			{
				// Each line holds the time of day with milliseconds, a fixed zero field and the
				// message, for example 14:03:07.250;00000000;text.
				sw.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture) + ";00000000;" + message);
			}
		}
	}
}
