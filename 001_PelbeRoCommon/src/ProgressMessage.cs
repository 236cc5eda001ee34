using System;

namespace PelbeRo.Common
{
    /// <summary>
    /// Event data of IProgressNotification.UpdateProgressMessage.
    /// </summary>
    public class ProgressMessage : EventArgs
    {
    }
}
