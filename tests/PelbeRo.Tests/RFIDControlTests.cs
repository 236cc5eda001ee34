/*
 * Hosts an RFIDControl on a shown form, wired by SetProperties to a TextBox named txtTagNumber. It
 * reaches the control's private serial port and scan button by reflection. One test feeds a tag
 * line through a PtyDevice and checks the text box, the host and the port. The other points the
 * control at a path that does not exist and waits for its message box. xUnit builds a new instance
 * for each test, so each test gets its own form, and Dispose releases it.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RFIDScanner;
using Xunit;

namespace PelbeRo.Tests
{
    public class RFIDControlTests : IDisposable
    {
        private readonly Form m_Host = new Form();
        private readonly TextBox m_Tag = new TextBox { Name = "txtTagNumber" };
        private readonly RFIDControl m_Control = new RFIDControl();

        public RFIDControlTests()
        {
            m_Host.Controls.Add(m_Tag);
            m_Host.Controls.Add(m_Control);
            // Tells the control which form to close and which named text box on it receives the
            // tag.
            m_Control.SetProperties(m_Host, "txtTagNumber", m_Host);
            m_Host.Show();
        }

        private T Field<T>(string p_Name)
        {
            // Reads a private instance field of the control by name. This throws if no field has
            // that name.
            return (T)typeof(RFIDControl).GetField(p_Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_Control);
        }

        [Fact]
        public void StartScan_PutsTagIntoTextBoxAndClosesHost()
        {
            using (var l_Pty = new PtyDevice())
            {
                var l_Port = Field<SerialPort>("serialPort");
                var l_Scan = Field<Button>("btnScan");
                m_Control.PortName = l_Pty.PortName;

                // Clicking Scan opens the port and disables the button while a read is pending.
                l_Scan.PerformClick();
                Assert.True(l_Port.IsOpen);
                Assert.False(l_Scan.Enabled);

                // From the 15-digit number on the line, the first 12 characters "982000123456" end
                // up in the text box.
                l_Pty.Send(l_Port, "TAG 1 982000123456789\r\n");
                // The host is closed on the UI thread once the reader's handler has returned.
                Application.DoEvents();
                // After the tag arrives, the host form is disposed and the port is closed.
                Assert.Equal("982000123456", m_Tag.Text);
                Assert.True(m_Host.IsDisposed);
                Assert.False(l_Port.IsOpen);
            }
        }

        [Fact]
        public void StartScan_ShowsMessageWhenPortFails()
        {
            // A fresh temp path names no device, so opening the port fails.
            m_Control.PortName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var l_Scan = Field<Button>("btnScan");
            Form l_Message = null;
            using (var l_Timer = new Timer { Interval = 100 })
            {
                // Form.ActiveForm stays null under Xvfb (no window manager), so the message box is found among the open forms.
                l_Timer.Tick += (p_Sender, p_E) =>
                {
                    // PerformClick blocks while the modal message box runs its own message loop.
                    // This WinForms timer ticks inside that loop, finds the box as the modal form
                    // and closes it, which lets PerformClick return.
                    var l_Modal = Application.OpenForms.Cast<Form>().FirstOrDefault(p_Form => p_Form.Modal);
                    if (l_Modal != null)
                    {
                        l_Message = l_Modal;
                        l_Modal.Close();
                    }
                };
                l_Timer.Start();
                l_Scan.PerformClick();
            }

            Assert.NotNull(l_Message);
            // After the failure, the Scan button is enabled again.
            Assert.True(l_Scan.Enabled);
        }

        public void Dispose()
        {
            m_Host.Dispose();
        }
    }
}
