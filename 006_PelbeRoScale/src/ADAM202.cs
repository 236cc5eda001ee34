using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace PelbeRo.Scale
{
    /// <summary>
    ///     Adam 202 Scale
    /// </summary>
    internal class ADAM202 : GenericScale
    {
        /// <summary>
        ///     Make a new scale of type ADAM_2002
        /// </summary>
        /// <param name="comPort"></param>
        public ADAM202(string comPort)
        {
            // Opens the port only; no start command is written, so the scale must already be
            // sending weights on its own.
            InitializeScale(comPort);
        }

        /// <summary>
        /// When manual is true the scale is sent a print request after opening, otherwise the port
        /// is just opened.
        /// </summary>
        public ADAM202(string comPort, bool manual)
        {
            if (manual)
            {
                InitializeManualScale(comPort);
                return;
            }
            InitializeScale(comPort);
        }

        public void InitializeScale(string comPort)
        {
            OpenPort(9600, 8, StopBits.One, Parity.None, comPort, true, false, 16);
        }

        public void InitializeManualScale(string comPort)
        {
            try
            {
                // The port must be open before the print request, so the write below is skipped if
                // opening left it closed.
                InitializeScale(comPort);

                //Send the letter "P" followed by a new line to the ADAM scale
                if (serialPort.IsOpen)
                {
                    serialPort.Write("P" + "\r" + "\n");
                }
            }
            catch (Exception ex)
            {
                // Open failures are shown to the user and swallowed, so the constructor still
                // returns a scale whose port may be closed.
                MessageBox.Show("An exception occurred opening the port for the scale." + "\n" + ex.Message,
                                "Open Scale Port", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        ///     Scale Port DataReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            //A portion of the data received from the scale is "Gross Wt    3.100 kg".  This event will strip
            //the Gross Wt and kg to get the weight and return it.
            var dataReceived = serialPort.ReadExisting();

            if (dataReceived.Contains("Gross Wt"))
            {
                // The label is removed whatever the gap after it, and the spaces are trimmed.
                var strVal = dataReceived.Replace("Gross Wt", "").Replace(" kg", "").Replace("\r", "").Trim();
                OnScaleValueReceived(strVal);
            }
        }
    }
}
