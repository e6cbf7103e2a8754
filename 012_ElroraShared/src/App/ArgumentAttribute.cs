using System;

namespace Elrora.App.v5
{
    /// <summary>
    /// How CommandLine treats an argument. Several names mean the same rule.
    /// </summary>
    [Flags]
    public enum ArgumentOptions
    {
        None = 0,
        Optional = 0,
        Default = 0,
        DefaultOption = 0,
        AllowUnspecifiedDefaults = 0,
        StringValue = 0,
        /// <summary>The argument must be given.</summary>
        Required = 0x01,
        PositionalRequired = Required,
        /// <summary>The argument must carry a value.</summary>
        ValueRequired = 0x02,
        /// <summary>The value names a file or folder that must exist.</summary>
        EnsureExists = 0x04,
        /// <summary>A flag that takes no value.</summary>
        Switch = 0x08,
        Swtich = Switch,
        IsSwitch = Switch,
        /// <summary>Left out of the usage text.</summary>
        Hidden = 0x10,
        HideOption = Hidden,
        /// <summary>When given, the other arguments' Required rule is not checked.</summary>
        HidesAll = 0x20,
        /// <summary>Only the full name matches, never the short name.</summary>
        FullNameRequired = 0x40,
        FullName = FullNameRequired,
        NoShortcuts = FullNameRequired,
        /// <summary>Given more than once is an error.</summary>
        AtMostOnce = 0x80,
        /// <summary>An action; two actions may be given together only when both are Combinable.</summary>
        Action = 0x100,
        Combinable = 0x200,
    }

    /// <summary>
    /// Marks a field or property that CommandLine.Parse fills from the command line.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ArgumentAttribute : Attribute
    {
        public ArgumentAttribute() { }

        public ArgumentAttribute(ArgumentOptions options)
        {
            Options = options;
        }

        public ArgumentOptions Options { get; set; }
        /// <summary>Full name; defaults to the member name with a lower-case first letter.</summary>
        public string Name { get; set; }
        /// <summary>Short name; defaults to the first letter of the name, "" for none.</summary>
        public string ShortName { get; set; }
        public string ValueName { get; set; }
        public string HelpText { get; set; }
        public string Group { get; set; }
        /// <summary>Takes the values given without a switch.</summary>
        public bool Default { get; set; }
        /// <summary>Number of comma-separated values; 0 means one value, or a flag for bool.</summary>
        public int Parameters { get; set; }
        public int RequiredParameters { get; set; } = -1;
        /// <summary>Comma-separated list of the values allowed.</summary>
        public string ValidValues { get; set; }
    }

    public enum CommandLineUsageFormat
    {
        EachOnItsOwnLine,
        UseCommaSeperatedValuesFormat,
    }
}
