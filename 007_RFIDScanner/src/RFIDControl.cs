/*
 * Reads an RFID tag from a serial reader and writes it into a named TextBox on another form. The
 * host calls SetProperties and sets PortName and BaudRate, and then the user presses Start Scan to
 * open the port. Each received line is split on spaces, and the first 12 characters of its third
 * field go into the matching TextBox. After a successful write the handler unhooks itself and
 * queues the cancel path, which closes the port, disposes this control and closes
 * currentControlParent as a Form.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.IO.Ports;
using System.Windows.Forms.Design;

namespace RFIDScanner
{
    public class RFIDControl : System.Windows.Forms.UserControl
    {
        #region Controls

        /// <summary>
        /// Owns serialPort through the SerialPort(IContainer) constructor, so disposing this
        /// container also disposes the port.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.IO.Ports.SerialPort serialPort;
        private System.Windows.Forms.Button btnScan;
        private System.Windows.Forms.Button btnCancel;
        #endregion Controls

        #region Attributes
        /// <summary>
        /// These three fields are set only through SetProperties. They are read by the data handler
        /// and by Cancel.
        /// </summary>
        private Control parentControl;
        private string currentControlName;
        private Control currentControlParent;
        #endregion Attributes

        #region MethodLayout

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.serialPort = new System.IO.Ports.SerialPort(this.components);
            btnScan = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // serialPort
            // 
            this.serialPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort_DataReceived);
            // 
            // btnScan
            // 
            btnScan.Location = new System.Drawing.Point(19, 31);
            btnScan.Name = "btnScan";
            btnScan.Size = new System.Drawing.Size(97, 23);
            btnScan.TabIndex = 0;
            btnScan.Text = "Start Scan";
            btnScan.UseVisualStyleBackColor = true;
            btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // btnCancel
            // 
            btnCancel.Location = new System.Drawing.Point(138, 31);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(97, 23);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // RFIDControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(btnCancel);
            this.Controls.Add(btnScan);
            this.Name = "RFIDControl";
            this.Size = new System.Drawing.Size(267, 81);
            this.Load += new System.EventHandler(this.RFIDControl_Load);
            this.ResumeLayout(false);

        }
        #endregion MethodLayout

        public RFIDControl()
        {
            InitializeComponent();

        }

        #region Events
        private void serialPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            try
            {
                // Blocks until the port's NewLine arrives, on the thread SerialPort uses to raise
                // DataReceived.
                string RawData = serialPort.ReadLine();
                // For example, "ID 01 0123456789ABCDEF" gives cleanData[2] = "0123456789ABCDEF",
                // which is stored as "0123456789AB". Fewer than three fields, or a shorter third
                // field, throws and is shown below.
                string[] cleanData = RawData.Split(' ');

                // Find searches all descendants of parentControl. Its first match is cast to
                // TextBox, so a missing name or a different control type also throws.
                if(parentControl == null || (currentControlName == null || currentControlName.Equals(""))){
                    throw new System.Exception("ParentControl and CurrentControlName properties can't be null.");
                }
                ((System.Windows.Forms.TextBox)parentControl.Controls.Find(currentControlName, true).GetValue(0)).Text = cleanData[2].Substring(0, 12);

                // The port cannot be closed inside its own event handler, nor the form from the
                // reader thread, so the close runs on the UI thread once this handler has returned.
                // It needs currentControlParent to be a Form. Later reads no longer reach this
                // handler, so the close is queued once.
                this.serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort_DataReceived);
                this.BeginInvoke(new System.EventHandler(btnCancel_Click), sender, e); // Close the RFID Scanner control.
            }
            catch (System.Exception ex)
            {
                // An error here happens before the unhook, so the handler stays subscribed and the
                // next line is tried again.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion Events

        #region ControlActivity
        private void RFIDControl_Load(object sender, System.EventArgs e)
        {

        }

        private void btnScan_Click(object sender, System.EventArgs e)
        {
            try
            {
                // This setting is static and process-wide. It is what lets the data handler assign
                // TextBox.Text from the port's thread.
                System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
                this.serialPort.Open();
                // Disabled only after Open succeeds, so a failed open leaves Start Scan available
                // for another attempt.
                btnScan.Enabled = false;
            }
            catch (System.Exception)
            {
                MessageBox.Show("Unable to establish a connection to the COM port for the RFID Scanner.");
                this.serialPort.Close();
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            serialPort.Close(); // Ensure that the Serial Port is closed before closing the control.
            this.Dispose();
            ((Form)currentControlParent).Close();
        }
        #endregion ControlActivity

        #region MyRegion
        /// <summary>
        /// The reader's serial port, for example "COM3"; set before scanning.
        /// </summary>
        public string PortName
        {
            get { return this.serialPort.PortName; }
            set { this.serialPort.PortName = value; }
        }

        /// <summary>
        /// The reader's baud rate; set before scanning.
        /// </summary>
        public int BaudRate
        {
            get { return this.serialPort.BaudRate; }
            set { this.serialPort.BaudRate = value; }
        }

        public void SetProperties(Control p_ParentControl, string p_CurrentControlName, Control p_CurrentControlParent) 
        {   // Extra steps to ensure that proper properties are set before using them for visual changes.
            this.parentControl = p_ParentControl;
            this.currentControlName = p_CurrentControlName;
            this.currentControlParent = p_CurrentControlParent;
        }
        #endregion
    }
}
