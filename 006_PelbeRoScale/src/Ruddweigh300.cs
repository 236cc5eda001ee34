using System;
using System.IO.Ports;

namespace PelbeRo.Scale
{
    internal class Ruddweigh300 : GenericScale
    {
        /// <summary>
        ///     Make new Scale of type RUDDWEIGH_300
        /// </summary>
        /// <param name="portName"></param>
        public Ruddweigh300(string portName)
        {
            InitializeScale(portName);
        }

        public void InitializeScale(string comPort)
        {
            // Runs at 38400 baud, faster than the other drivers.
            OpenPort(38400, 8, StopBits.One, Parity.None, comPort, true, false, 16);

            if (serialPort.IsOpen)
            {
                // scale output of 'Less Frequent Transmission'
                serialPort.Write(new[] {'!'}, 0, 1);
            }
        }

        /// <summary>
        ///     Scale Port DataReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Frames end with two null characters; the second and third space-separated fields
            // carry the weight and its unit.
            var dummyArray = serialPort.ReadTo("\0\0").Split(new[] {' '});
            if (dummyArray.Length > 2)
            {
                var strVal = dummyArray[1] + " " + dummyArray[2];
                OnScaleValueReceived(strVal);
            }
        }
 
        /// <summary>
        /// Sends the continuous-transmission command before the port closes, so the scale is left
        /// in its default output mode.
        /// </summary>
        public override void ClosePort()
        {
            // Does nothing when the port is already closed, so no command is sent.
            if (_serialPort != null && _serialPort.IsOpen)
            {
                // scale output of 'Continuous Transmission'
                serialPort.Write(new[] {'?'}, 0, 1);
                base.ClosePort();
            }
        }
    }
}
