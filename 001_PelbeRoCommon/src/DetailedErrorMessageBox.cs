using System;
using System.Windows.Forms;

namespace PelbeRo.Common
{
    public static class DetailedErrorMessageBox
    {
        /// <summary>
        /// Shows the message with the exception's details below it.
        /// </summary>
        public static void Show(string message, string caption, Exception exception)
        {
            MessageBox.Show(message + Environment.NewLine + Environment.NewLine + exception, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
