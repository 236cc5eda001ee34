using System;
using System.IO.Ports;

namespace PelbeRo.Scale
{
    /// <summary>
    /// Decodes BP-1 frames into one pipe-separated record per weight message instead of a single
    /// number.
    /// </summary>
    public class AMIBP1 : GenericScale
    {
        /// <summary>
        /// Holds received text across events because a frame can arrive split over several reads.
        /// </summary>
        private string _dataReceived = string.Empty;

        //control characters
        private const char CHAR2 = (char)0x02;
        private const char CHAR3 = (char)0x03;

        /// <summary>
        ///     Make a new scale of type AMI_BP1
        /// </summary>
        /// <param name="portName">Com Port</param>
        public AMIBP1(string portName)
        {
            InitializeScale(portName);
        }

        /// <summary>
        ///     Initailize the Device
        /// </summary>
        /// <param name="portName">Com Port</param>
        public void InitializeScale(string portName)
        {
            // The buffer size can only be set on a closed port, so a port that another scale left
            // open is closed, and the close waited for, first.
            ClosePortAndWait();
            serialPort.ReadBufferSize = 1024;
            // ReceivedBytesThreshold of 1 is passed here, unlike the other drivers, which use 16.
            OpenPort(19200, 8, StopBits.One, Parity.None, portName, false, true, 1);

            // Send Command "1" to start transmission of data from scale
            var INIT_COMMAND = new byte[4];
            INIT_COMMAND[0] = 0x02; //CHAR2;   hex value 0x02
            INIT_COMMAND[1] = 0x30; //'0';       hex value 0x30
            INIT_COMMAND[2] = 0x31; //'1';       hex value 0x31
            INIT_COMMAND[3] = 0x03; //CHAR3;   hex value 0x03

            //Send Command "1" to start transmission of data from scale
            if (serialPort.IsOpen)
            {
                serialPort.Write(INIT_COMMAND, 0, INIT_COMMAND.Length);
            }
        }

        /// <summary>
        ///     Event handler to Receive Serial Port Data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            //Get latest Data
            _dataReceived += serialPort.ReadExisting();

            //make sure, BP-1 message is starting with CHAR2
            if (_dataReceived.IndexOf(CHAR2) != -1)
                _dataReceived = _dataReceived.Substring(_dataReceived.IndexOf(CHAR2));

            // A frame is only parsed once both its start and end control characters are buffered;
            // a partial frame waits for the next read.
            if (_dataReceived.IndexOf(CHAR2) != -1 && _dataReceived.IndexOf(CHAR3) != -1)
            {
                while (_dataReceived.IndexOf(CHAR2) != -1 && _dataReceived.IndexOf(CHAR3) != -1)
                {
                    // Each frame starts its own record.
                    var dataFormatted = "";
                    // After the start character is dropped, every offset below counts from the
                    // two-digit message type.
                    _dataReceived = _dataReceived.Substring(1); //exclude CHAR2
                    // An end-of-data message stops parsing and returns, leaving the rest of the
                    // buffer in place for the next event.
                    if (_dataReceived.Substring(0, 2) == "04") //End of Weight Data
                    {
                        OnDataReceived("END");
                        return;
                    }
                    else if (_dataReceived.Substring(0, 2) == "05") //Weight Data
                    {
                        int nVal;
                        double dVal;
                        // Each pair of hex digits is one character, so offsets 2 to 40 give 20
                        // characters; zero bytes are padding and are dropped.
                        for (var iChar = 2; iChar < 42; iChar += 2) //0x10 conversion hex value to char code point
                        {
                            var iInt = Convert.ToInt32(("0x" + _dataReceived.Substring(iChar, 2)), 16);
                            if (iInt != 0)
                                dataFormatted += Convert.ToChar(iInt);
                        }
                        dataFormatted += "|"; //seperator between dataFormatted

                        //Animal Distinguish ID
                        for (var iInt = 44; iInt < 50; iInt += 2)
                        {
                            //0x10 conversion hex value to char code point
                            var iVal = Convert.ToInt32(("0x" + _dataReceived.Substring(iInt, 2)), 16);
                            // Three bytes print as a/b/c with a pipe after the last, for example
                            // hex 01 02 03 gives "1/2/3|".
                            dataFormatted += iInt == 48 ? iVal.ToString() + "|" : iVal.ToString() + "/";
                        }
                        //Carcase weight
                        nVal = 0;
                        for (var iInt = 50; iInt < 56; iInt += 2)
                        {
                            //0x10 conversion hex value to char code point
                            var iVal = Convert.ToInt32(("0x" + _dataReceived.Substring(iInt, 2)), 16);
                            nVal = nVal | iVal;
                            // Shifting after every byte leaves one extra shift at the end, which
                            // the division below undoes; bytes 00 01 F4 give 500.
                            nVal = (int)(nVal * Math.Pow(2, 8)); //Byte << 8               
                        }
                        nVal = (int)(nVal / Math.Pow(2, 8));
                        dVal = 0;
                        // The raw value is in tenths, so 500 becomes 50.0; zero stays 0.
                        if (nVal > 0)
                            dVal = (nVal / 10.0);
                        dataFormatted += dVal.ToString() + "|";

                        //Left Leg weight
                        for (var iInt = 56; iInt < 62; iInt += 2)
                        {
                            //0x10 conversion hex value to char code point
                            var iVal = Convert.ToInt32(("0x" + _dataReceived.Substring(iInt, 2)), 16);
                            dataFormatted += iInt == 60 ? iVal.ToString() + "|" : iVal.ToString() + "/";
                        }
                        nVal = 0;
                        for (var iInt = 62; iInt < 68; iInt += 2)
                        {
                            //0x10 conversion hex value to char code point
                            var iVal = Convert.ToInt32(("0x" + _dataReceived.Substring(iInt, 2)), 16);
                            nVal = nVal | iVal;
                            nVal = (int)(nVal * Math.Pow(2, 8)); //Byte << 8               
                        }
                        nVal = (int)(nVal / Math.Pow(2, 8));
                        dVal = 0;
                        if (nVal > 0)
                            dVal = (nVal / 10.0);
                        dataFormatted += dVal.ToString() + "|";

                        //Right Leg weight
                        for (var iInt = 68; iInt < 74; iInt += 2)
                        {
                            //0x10 conversion hex value to char code point
                            var iVal = Convert.ToInt32(("0x" + _dataReceived.Substring(iInt, 2)), 16);
                            dataFormatted += iInt == 72 ? iVal.ToString() + "|" : iVal.ToString() + "/";
                        }
                        nVal = 0;
                        for (var iInt = 74; iInt < 80; iInt += 2)
                        {
                            //0x10 conversion hex value to char code point
                            var iVal = Convert.ToInt32(("0x" + _dataReceived.Substring(iInt, 2)), 16);
                            nVal = nVal | iVal;
                            nVal = (int)(nVal * Math.Pow(2, 8)); //Byte << 8               
                        }
                        nVal = (int)(nVal / Math.Pow(2, 8));
                        dVal = 0;
                        if (nVal > 0)
                            dVal = (nVal / 10.0);
                        dataFormatted += dVal.ToString() + "|";

                        //Carcase rail time
                        for (var iInt = 80; iInt < 86; iInt += 2)
                        {
                            //0x10 conversion hex value to char code point
                            var iVal = Convert.ToInt32(("0x" + _dataReceived.Substring(iInt, 2)), 16);
                            dataFormatted += iInt == 84 ? iVal.ToString() + "|" : iVal.ToString() + "/";
                        }
                        nVal = 0;
                        for (var iInt = 86; iInt < 92; iInt += 2)
                        {
                            //0x10 conversion hex value to char code point
                            var iVal = Convert.ToInt32(("0x" + _dataReceived.Substring(iInt, 2)), 16);
                            nVal = nVal | iVal;
                            nVal = (int)(nVal * Math.Pow(2, 8)); //Byte << 8               
                        }
                        nVal = (int)(nVal / Math.Pow(2, 8));
                        dVal = 0;
                        if (nVal > 0)
                            dVal = (nVal / 10.0);
                        dataFormatted += dVal.ToString();

                        //send back to virtual port process
                        OnDataReceived(dataFormatted);

                        //clean the earlier data;
                        _dataReceived = _dataReceived.Substring(_dataReceived.IndexOf(CHAR3) + 1);
                    }
                }
            }
        }

        /// <summary>
        ///     Raise OnDataReceived event with formatted data
        /// </summary>
        /// <param name="data"></param>
        public void OnDataReceived(string data)
        {
            // END markers are swallowed here so only weight records reach subscribers.
            if (!data.Trim().Equals("END"))
            {
                OnScaleValueReceived(data);
            }
        }
    }
}
