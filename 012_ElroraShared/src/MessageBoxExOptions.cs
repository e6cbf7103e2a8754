using System;

namespace Elrora.Shared
{
    /// <summary>
    /// Options for a MessageBoxEx control
    /// </summary>
    /// <remarks>
    /// Options are implemented as flags and can be combined using the binary or operator.
    /// </remarks>
    [Flags()]
    public enum MessageBoxExOptions
    {
        None = 0,
        AllowRememberChoice = 1,
        CopyButton = 2,
        PrintButton = 4,
        EmailButton = 8,
        HelpButton = 16,
        DontUseHistory = 32,
        NonCritical = 64,
        NoReport = 128,
        /// <summary>
        /// SupportButtons is 2 | 4 | 8 = 14, so HasFlag(SupportButtons) is true only when all three
        /// buttons are set.
        /// </summary>
        SupportButtons = CopyButton | PrintButton | EmailButton,
        ScrollableMessage = 256,
        ExpandErrorText = 512,
        IsError = 1024,
        /// <summary>
        /// Default equals None, zero, so it sets no bit.
        /// </summary>
        Default = None,
        DoNotShowAgain = 2048,
        Modeless = 4096,
        AllowDontShowAgain = 8192
        
    }


}
