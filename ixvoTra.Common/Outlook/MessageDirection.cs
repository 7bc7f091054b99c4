using System;

namespace ixvoTra.Common.Outlook
{
    /// <summary>
    /// Whether a message was sent by the user, received by the user, or both.
    /// </summary>
    [Flags]
    public enum MessageDirection
    {
        Unknown = 0,
        Sent = 1,
        Received = 2
    }
}
