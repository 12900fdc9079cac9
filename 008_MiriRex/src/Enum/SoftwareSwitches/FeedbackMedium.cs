/*
 * Feedback channel: mail client (0, default) or SMTP (1).
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum FeedbackMedium
    {
        MailClient,
        Smtp
    }
}
