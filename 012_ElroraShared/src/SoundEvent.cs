namespace Elrora.Shared
{
    /// <summary>
    /// Describes the string of a system sound to play or other special instructions.
    /// </summary>
    public enum SoundEvent
    {
        /// <summary>
        /// Specifies to use the standard system beep.
        /// </summary>
        NotSet = 0,
        /// <summary>
        /// Specifies to not play a sound.
        /// </summary>
        NoSound = 1,
        /// <summary>
        /// Specifies to play the SystemAsterisk sound.
        /// </summary>
        SystemAsterisk = 2,
        /// <summary>
        /// Specifies to play the SystemExclamation sound.
        /// </summary>
        SystemExclamation = 4,
        /// <summary>
        /// Specifies to play the SystemExit sound.
        /// </summary>
        SystemExit = 8,
        /// <summary>
        /// Specifies to play the SystemHand sound.
        /// </summary>
        SystemHand = 16,
        /// <summary>
        /// Specifies to play the SystemNotification sound.
        /// </summary>
        SystemNotification = 32,
        /// <summary>
        /// Specifies to play the SystemQuestion sound.
        /// </summary>
        SystemQuestion = 64,
        /// <summary>
        /// Specifies to play the SystemStart sound.
        /// </summary>
        SystemStart = 128,
        /// <summary>
        /// Specifies to play the SystemDefault sound.
        /// </summary>
        SystemDefault = 256,
        Warning = SystemExclamation
    }


}
