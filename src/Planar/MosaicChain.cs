namespace Planar
{
    using System;
    using System.Collections.Generic;
    using System.IO.Ports;

    public static class ComPort
    {
        /// <summary>
        /// "3" and "COM3" (any letter case) give 3; bSkip tells that a COM prefix was skipped.
        /// Text that names no port number throws.
        /// </summary>
        public static int PortNameToNumber(string text, out bool bSkip)
        {
            string s = (text ?? "").Trim();
            bSkip = s.StartsWith("COM", StringComparison.OrdinalIgnoreCase);
            if (bSkip) s = s.Substring(3);
            int n = int.Parse(s, System.Globalization.NumberStyles.None);
            if (n < 1) throw new FormatException("No COM port number in '" + text + "'");
            return n;
        }

        public static SerialPort Open(int portNumber)
        {
            SerialPort port = new SerialPort("COM" + portNumber, 9600, Parity.None, 8, StopBits.One);
            port.ReadTimeout = 2000;
            port.WriteTimeout = 2000;
            port.NewLine = "\r";
            port.Open();
            return port;
        }
    }

    /// <summary>
    /// The displays of a wall, chained on one serial line. Every command goes out as one frame,
    /// "@&lt;Addr&gt; KEY=VALUE" and a carriage return, where Addr is a display ID or "*" for every
    /// display; the chain answers with one line, "OK ..." or "ERR ...".
    /// </summary>
    public class MosaicChain
    {
        public int Port = 1;
        public string Addr = "*";
        public readonly List<string> IDs = new List<string>();

        public void IDsClear()
        {
            IDs.Clear();
        }

        public void IDsAdd(string id)
        {
            if (!string.IsNullOrEmpty(id) && !IDs.Contains(id)) IDs.Add(id);
        }

        public string Send(string command)
        {
            try
            {
                using (SerialPort port = ComPort.Open(Port))
                {
                    port.DiscardInBuffer();
                    port.Write("@" + Addr + " " + command + "\r");
                    string answer = port.ReadLine().Trim();
                    if (!answer.StartsWith("OK")) throw new InvalidOperationException("COM" + Port + " @" + Addr + " " + command + ": " + answer);
                    return answer;
                }
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "MosaicChain.Send COM" + Port);
                throw;
            }
        }

        /// <summary>The video input format and the way the output is mounted.</summary>
        public void SendSetup(string inputResolution, bool bPortrait)
        {
            Send("INPUT=" + inputResolution);
            Send("OUTPUT=" + (bPortrait ? "PORTRAIT" : "LANDSCAPE"));
        }
    }
}
