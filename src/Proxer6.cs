/*
 * Opens a serial port at 115200 baud and raises OnCardRead once per CRLF-terminated ASCII line,
 * using that line as the card number. Text after the last CRLF is kept and prefixed to the next
 * received chunk, so a number split across reads arrives whole.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.IO.Ports;

namespace Proxer6Lib
{
   public delegate void dOnCardRead(Proxer6 p, Card card);

    public class Proxer6 : IDisposable
    {
        SerialPort sp = null;

        public event dOnCardRead OnCardRead;


        /// <summary>
        /// Returns 0 on success, or -1 if the port cannot be created or opened; the handler is
        /// attached only after opening.
        /// </summary>
        public int Init(uint ComPortNumber)
        {
            try
            {
                sp = new SerialPort(@"COM" + ComPortNumber, 115200);

                sp.Open();

                sp.DataReceived += new SerialDataReceivedEventHandler(sp_DataReceived);
            }
            catch (System.Exception)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// SerialPort raises this on a secondary thread, so OnCardRead handlers run there too.
        /// </summary>
        void sp_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            Trace.TraceInformation("sp_DataReceived " + sp.BytesToRead);

            var data = new byte[sp.BytesToRead];
            
            sp.Read(data, 0, data.Length);
            ProcessData(data);
        }

        /// <summary>
        /// Unterminated tail carried between reads; e.g. "12" then "34\r\n" yields one card "1234".
        /// </summary>
        string rest = "";

        private void ProcessData(byte[] data)
        {
            var stringData = rest + Encoding.ASCII.GetString(data);


            var startIndex = stringData.IndexOf("\r\n");
            while( startIndex > -1)
            {
                var card = new Card() { Number = stringData.Substring(0, startIndex) };

                if (OnCardRead != null)
                    OnCardRead(this, card);
                stringData = stringData.Substring(startIndex + 2);
                startIndex = stringData.IndexOf("\r\n");
            }
            rest = stringData;
            
            
        }

        public void Dispose()
        {
            if(sp != null)
            {
                sp.Close();
                sp.Dispose();
            }
            if(OnCardRead != null)
            {
                OnCardRead = null;
            }
        }
    }
}
