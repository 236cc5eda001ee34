using System;
using System.Globalization;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace PelbeRo.Scale
{
    /// <summary>
    ///     Base Scale Class
    /// </summary>
    public class GenericScale : IDisposable, IScale
    {
        /// <summary>
        /// The port is static, so every scale instance shares one port and opening a second scale
        /// closes the first.
        /// </summary>
        protected static SerialPort _serialPort;

        /// <summary>
        /// The thread that closes the shared port; OpenPort waits for it before setting the port up.
        /// </summary>
        private static Thread _closeThread;

        /// <summary>
        ///     Scale value received Event Handler
        /// </summary>
        public event ScaleValueReceivedEventHandler ScaleValueReceived;

        /// <summary>
        ///     Serail Port
        /// </summary>
        protected static SerialPort serialPort
        {
            // Recreates the port after CloseSerialOnExit has set it to null, so later opens get a
            // fresh SerialPort.
            get { return _serialPort ?? (_serialPort = new SerialPort()); }
            set { _serialPort = value; }
        }

        #region "Constructor"

        /// <summary>
        ///     Base Constructor
        /// </summary>
        protected GenericScale()
        {
        }

        /// <summary>
        ///     Base COnstructor with com port specified
        /// </summary>
        /// <param name="comPort">Com Port</param>
        public GenericScale(string comPort)
        {
            OpenPort(9600, 8, StopBits.One, Parity.None, comPort, true, false, 16);
        }

        #endregion

        #region "Event Handling Procedures"

        /// <summary>
        ///     Open the specified COM Port (Base definition)
        /// </summary>
        /// <param name="baudRate">Baud Rate</param>
        /// <param name="dataBits">Data Bits</param>
        /// <param name="stopBits">Stop Bits</param>
        /// <param name="parity">Parity</param>
        /// <param name="comPort">Com Port</param>
        /// <param name="rtsEnable">Request to Send Enable (true/false)</param>
        /// <param name="dtrEnable">data Terminal Ready Enable (true/false)</param>
        /// <param name="rcvdBytesThreshold">Received Byte Threshold</param>
        protected void OpenPort(int baudRate, int dataBits, StopBits stopBits, Parity parity, string comPort,
                                bool rtsEnable, bool dtrEnable, int rcvdBytesThreshold)
        {
            ClosePortAndWait();
            serialPort.BaudRate = baudRate;
            serialPort.DataBits = dataBits;
            serialPort.StopBits = stopBits;
            serialPort.Parity = parity;
            serialPort.PortName = comPort;
            // The 500 ms timeouts last only until the first read in the base handler, which raises
            // the read timeout to 2000 ms.
            serialPort.ReadTimeout = 500;
            serialPort.WriteTimeout = 500;
            serialPort.RtsEnable = rtsEnable;
            serialPort.DtrEnable = dtrEnable;
            try
            {
                serialPort.ReceivedBytesThreshold = rcvdBytesThreshold;
            }
            catch (NotImplementedException)
            {
                // Mono has no ReceivedBytesThreshold (nor raises DataReceived); the port works without it.
            }
            serialPort.Open();
            // The handler is attached after Open, so bytes arriving during Open are only read by
            // the next event.
            serialPort.DataReceived += port_DataReceived;
        }

        /// <summary>
        ///     Close Port
        /// </summary>
        public virtual void ClosePort()
        {
            if (serialPort != null && serialPort.IsOpen)
            {
                // Detached before closing so no read runs against a port that is closing.
                serialPort.DataReceived -= port_DataReceived;

                //Close the Serial on a new Thread to avoid Locking the UI
                _closeThread = new Thread(CloseSerialOnExit);
                _closeThread.Start();
            }
        }

        /// <summary>
        /// Closes the port and waits for the close thread, so the shared port can be set up again.
        /// </summary>
        protected void ClosePortAndWait()
        {
            ClosePort();
            if (_closeThread != null)
                _closeThread.Join();
        }

        /// <summary>
        ///     Close Serial Port in new Thread
        /// </summary>
        private void CloseSerialOnExit()
        {
            try
            {
                serialPort.Close();
                serialPort.Dispose();
                // Nulling makes the serialPort getter build a new port on next use.
                serialPort = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        ///     Port Data Received Event handler
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        protected virtual void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            var skipRecord = true;
            // Lines matching none of the branches are skipped and the next line is read; a timeout
            // in ReadLine ends this handler without a value.
            while (skipRecord != false)
            {
                _serialPort.ReadTimeout = 2000;
                string dataReceived;
                try
                {
                    dataReceived = _serialPort.ReadLine();
                }
                catch (TimeoutException)
                {
                    return;
                }
                if (dataReceived.Contains("Gross Wt") || dataReceived.Contains("Net Wt"))
                {
                    // The offset skips only the "W", so the text starts with "t" and the regex
                    // below removes it.
                    var trimVal = dataReceived.Substring(dataReceived.IndexOf("Wt") + 1).Trim();
                    //This will return just number. example: returns "10.25" from "gross  wt  10.25  kg"
                    var strVal = "";
                    // The character class keeps digits, '.', '-', '?' and '+'; text that stray signs
                    // leave unparsable reports no value.
                    strVal = strVal + Regex.Replace(trimVal.Trim(), @"[^-?\d+\.]", "");
                    double dVal = 0;
                    if (double.TryParse(strVal, NumberStyles.Float, CultureInfo.InvariantCulture, out dVal))
                        OnScaleValueReceived(dVal.ToString());
                    skipRecord = false;
                }
                else if (dataReceived.Contains("GROSS"))
                {
                    // The minus sign is kept, so a negative gross weight stays negative.
                    var trimVal = Regex.Replace(dataReceived, "[^-0-9.]", "");
                    double dVal = 0;
                    if (double.TryParse(trimVal, NumberStyles.Float, CultureInfo.InvariantCulture, out dVal))
                        OnScaleValueReceived(dVal.ToString());
                    skipRecord = false;
                }
                else if (dataReceived.Contains("\r"))
                {
                    string strVal = null;
                    strVal = dataReceived.Replace("\r", "").Trim();

                    double dVal = 0;
                    try
                    {
                        // An unparsable line, such as a status line, reports no value rather than
                        // stopping the loop.
                        dVal = double.Parse(strVal, CultureInfo.InvariantCulture);
                        OnScaleValueReceived(dVal.ToString());
                    }
                    catch (Exception)
                    {
                    }

                    skipRecord = false;
                }
            }
        }

        /// <summary>
        ///     Scale Value Received Event Handler
        /// </summary>
        /// <param name="dataRead">Scale Value</param>
        protected void OnScaleValueReceived(string dataRead)
        {
            // Does nothing when no one has subscribed or the value is null.
            if (ScaleValueReceived != null && dataRead != null)
                ScaleValueReceived(this, dataRead);
        }

        protected string ReadLine(SerialDataReceivedEventArgs e)
        {
            switch (e.EventType)
            {
                case SerialData.Chars:
                    return serialPort.ReadLine();
                case SerialData.Eof:
                    return null;
                default:
                    return null;
            }
        }

        #endregion

        #region "Dispose Implementation"

        /// <summary>
        ///     Dispose Scale
        /// </summary>
        public void Dispose()
        {
            ClosePort();
        }

        #endregion
    }
}
