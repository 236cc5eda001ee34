/*
 * Implementers raise UpdateProgressMessage to report progress, passing a ProgressMessage as event
 * data.
 */
using System;

namespace PelbeRo.Common
{
    public interface IProgressNotification
    {
        event EventHandler<ProgressMessage> UpdateProgressMessage;
    }
}
