namespace Elrora.Shared
{
    /// <summary>
    /// Sets the type of icon on the help tip
    /// </summary>
    public enum PowerTipIcon
    {
        /// <summary>
        /// The default icon set on the PowerToolTip
        /// </summary>
        Default,
        /// <summary>
        /// No icon
        /// </summary>
        None,
        /// <summary>
        /// A custom icon set on the PowerToolTip
        /// </summary>
        Custom,
        /// <summary>
        /// The standard Window error icon
        /// </summary>
        Error,
        /// <summary>
        /// The standard Window information icon
        /// </summary>
        Info,
        /// <summary>
        /// The standard Windows warning icon
        /// </summary>
        Warning,
        //StarOffice icons
        Validation,
        /// <summary>
        /// Numbers are positional: Validation is 6 and Important is 7, so inserting a member shifts
        /// every later value.
        /// </summary>
        Important,
        Conflict,
        Reference,
        OK,
        Checked,
        Help,
        Denied,
        //XP icons
        XpInfo,
        /// <summary>
        /// XpInfo is 14 and XpError is 15, so only appending keeps stored values stable.
        /// </summary>
        XpError,
        XpExclamation,
        Caution,
        Question,
        WarningInfo,
        Information
    }


}
