using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Threading;

namespace PelbeRo.Tests
{
    /// <summary>
    /// Stand-in serial device: a socat pty pair, PortName for the code under test and Device for the test playing the
    /// scale or reader. Opening either end needs stubs/SerialPty preloaded, as tests/run.sh does.
    /// </summary>
    public class PtyDevice : IDisposable
    {
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "pty" + Guid.NewGuid().ToString("N"));
        private readonly Process m_Socat;

        public string PortName { get; }
        public SerialPort Device { get; }

        public PtyDevice()
        {
            Directory.CreateDirectory(m_Folder);
            PortName = Path.Combine(m_Folder, "port");
            var l_Device = Path.Combine(m_Folder, "device");
            m_Socat = Process.Start(new ProcessStartInfo("socat",
                $"pty,raw,echo=0,link={PortName} pty,raw,echo=0,link={l_Device}") { UseShellExecute = false });
            for (var l_Try = 0; l_Try < 100 && !(File.Exists(PortName) && File.Exists(l_Device)); l_Try++)
                Thread.Sleep(50);
            Device = new SerialPort(l_Device) { ReadTimeout = 2000 };
            Device.Open();
        }

        /// <summary>
        /// Sends p_Data from the device, then raises p_Port's DataReceived once the data has arrived, as Windows
        /// would (Mono never raises it).
        /// </summary>
        public void Send(SerialPort p_Port, string p_Data)
        {
            Device.Write(p_Data);
            for (var l_Try = 0; l_Try < 100 && p_Port.BytesToRead < p_Data.Length; l_Try++)
                Thread.Sleep(20);
            var l_Args = Activator.CreateInstance(typeof(SerialDataReceivedEventArgs),
                BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { SerialData.Chars }, null);
            typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { typeof(SerialDataReceivedEventArgs) }, null).Invoke(p_Port, new[] { l_Args });
        }

        /// <summary>
        /// Reads p_Count characters that the code under test wrote to the device.
        /// </summary>
        public string Receive(int p_Count)
        {
            var l_Buffer = new char[p_Count];
            for (var l_Read = 0; l_Read < p_Count; )
                l_Read += Device.Read(l_Buffer, l_Read, p_Count - l_Read);
            return new string(l_Buffer);
        }

        public void Dispose()
        {
            Device.Close();
            m_Socat.Kill();
            m_Socat.WaitForExit();
            Directory.Delete(m_Folder, true);
        }
    }
}
