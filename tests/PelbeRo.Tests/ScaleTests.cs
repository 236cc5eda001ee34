/*
 * Tests the scale drivers against a PtyDevice. Each test creates a scale through ScaleFactory on
 * the device's port name and reads GenericScale's static serial port by reflection to check its
 * settings. It then checks any bytes the driver writes on opening, sends raw readings, and
 * collects the values the driver raises through ScaleValueReceived. Dispose closes the scale and
 * waits for the static port field to clear before releasing the device, because every test builds
 * a new one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using PelbeRo.Scale;
using Xunit;

namespace PelbeRo.Tests
{
    public class ScaleTests : IDisposable
    {
        // A BP-1 weight message split over two reads: ID text, then tag, carcase, left and right leg and rail time fields.
        private const string AMI_HEAD = "\u000205" + "393832303030313233343536373839";
        private const string AMI_TAIL = "0000000000" + "00" + "010203" + "0001F4" + "040506" + "000064" + "070809" + "000000" +
                                        "0A0B0C" + "00007B" + "\u0003";

        /// <summary>
        /// All drivers share this one static SerialPort, so tests read it by reflection; the field
        /// becomes null once the port is dropped.
        /// </summary>
        private static readonly FieldInfo s_Port = typeof(GenericScale).GetField("_serialPort", BindingFlags.NonPublic | BindingFlags.Static);
        private readonly PtyDevice m_Pty = new PtyDevice();
        private IScale m_Scale;

        /// <summary>
        /// For AMI, the head alone raises nothing and the tail completes the first message. The
        /// last read carries two whole messages, so three reads give three values. Ruddweigh values
        /// keep their unit, while ADAM and the generic driver pass the number only.
        /// </summary>
        [Theory]
        [InlineData("Ruddweigh 300", "Ruddweigh300", 38400, true, false, "!",
                    new[] { "ST 125.5 kg\0\0", "GS 130.0 kg\0\0" }, new[] { "125.5 kg", "130.0 kg" })]
        [InlineData("AMI BP-1", "AMIBP1", 19200, false, true, "\u000201\u0003",
                    new[] { AMI_HEAD, AMI_TAIL + "\u000204\u0003", AMI_HEAD + AMI_TAIL + AMI_HEAD + AMI_TAIL },
                    new[] { "982000123456789|1/2/3|50|4/5/6|10|7/8/9|0|10/11/12|12.3", "982000123456789|1/2/3|50|4/5/6|10|7/8/9|0|10/11/12|12.3",
                            "982000123456789|1/2/3|50|4/5/6|10|7/8/9|0|10/11/12|12.3" })]
        [InlineData("ADAM AE202", "ADAM202", 9600, true, false, "", new[] { "Gross Wt      3.100 kg\r", "Gross Wt    4.200 kg\r" }, new[] { "3.100", "4.200" })]
        // A weight of dashes (a stray sign) reports nothing.
        [InlineData("TRU-Test (XR3000)", "GenericScale", 9600, true, false, "",
                    new[] { "Gross Wt    10.25 kg\r\n", "Net Wt   -2.5 kg\r\n", "Gross Wt  -- kg\r\n" }, new[] { "10.25", "-2.5" })]
        // A status line and a line cut off before its end (which times out) report nothing.
        [InlineData(ScaleType.Scale_3, "GenericScale", 9600, true, false, "",
                    new[] { "GROSS   12.5 kg\r\n", "GROSS  -3.5 kg\r\n", "   7.5\r\n", "  OVER\r\n", "   9.5" }, new[] { "12.5", "-3.5", "7.5" })]
        public void CreateScale_OpensPortAndReportsWeights(object p_Scale, string p_Driver, int p_BaudRate, bool p_Rts,
                                                           bool p_Dtr, string p_Start, string[] p_Sent, string[] p_Expected)
        {
            // The culture is invariant so numbers use '.' whatever the host culture is.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // Names go through the string overload and ScaleType values through the enum overload,
            // so both lookups are covered.
            m_Scale = p_Scale is ScaleType
                ? ScaleFactory.CreateScale((ScaleType)p_Scale, m_Pty.PortName)
                : ScaleFactory.CreateScale((string)p_Scale, m_Pty.PortName);
            var l_Values = new List<string>();
            // Subscribed before any data is sent, so no reading is missed.
            m_Scale.ScaleValueReceived += (p_Sender, p_Value) => l_Values.Add(p_Value);
            var l_Port = (SerialPort)s_Port.GetValue(null);

            Assert.Equal(p_Driver, m_Scale.GetType().Name);
            Assert.True(l_Port.IsOpen);
            Assert.Equal(new object[] { m_Pty.PortName, p_BaudRate, p_Rts, p_Dtr },
                         new object[] { l_Port.PortName, l_Port.BaudRate, l_Port.RtsEnable, l_Port.DtrEnable });
            // Receive reads exactly as many bytes as the driver should write on opening; an empty
            // p_Start expects none.
            Assert.Equal(p_Start, m_Pty.Receive(p_Start.Length));
            foreach (var l_Data in p_Sent)
                m_Pty.Send(l_Port, l_Data);
            Assert.Equal(p_Expected, l_Values);
        }

        [Fact]
        public void CreateScale_AgainWhileThePortIsOpen_ReopensIt()
        {
            // The first scale is not closed; creating the second must replace the shared port with
            // one using the AMI settings.
            ScaleFactory.CreateScale(ScaleType.Scale_3, m_Pty.PortName);
            m_Scale = ScaleFactory.CreateScale(ScaleType.AMI_BP1, m_Pty.PortName);
            Thread.Sleep(200);
            var l_Port = (SerialPort)s_Port.GetValue(null);

            Assert.True(l_Port.IsOpen);
            Assert.Equal(19200, l_Port.BaudRate);
            // These start-up bytes show that the second driver, not the first, owns the port.
            Assert.Equal("\u000201\u0003", m_Pty.Receive(4));
        }

        [Fact]
        public void CreateScale_UnknownNameThrows()
        {
            // A name with no matching driver throws ArgumentException.
            Assert.Throws<ArgumentException>(() => ScaleFactory.CreateScale("Ruddweigh 900", m_Pty.PortName));
        }

        public void Dispose()
        {
            // ClosePort closes the shared port on another thread and then drops it; the next test needs it gone.
            m_Scale?.ClosePort();
            // Polls up to 200 times at 10 ms, about two seconds, for the port field to clear; the
            // loop is skipped when no scale was kept, as in the unknown-name test.
            for (var l_Try = 0; m_Scale != null && l_Try < 200 && s_Port.GetValue(null) != null; l_Try++)
                Thread.Sleep(10);
            m_Pty.Dispose();
        }
    }
}
