using System;

namespace PelbeRo.Common.CustomEventArgs
{
    /// <summary>
    /// Carries a progress message, such as the name of the table being synchronised.
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(string message)
        {
            Message = message;
        }

        public string Message
        {
            get;
            private set;
        }
    }
}
