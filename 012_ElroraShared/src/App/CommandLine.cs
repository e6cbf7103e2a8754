using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Elrora.App.v5
{
    /// <summary>
    /// Fills an object's [Argument] members from the command line and reports errors and usage.
    /// Switches are written /name, -name, /name:value, /name=value or /name value; bool switches
    /// also take + or -. Values without a switch go to the member marked Default.
    /// </summary>
    public static class CommandLine
    {
        private static readonly List<string> _errors = new List<string>();

        /// <summary>
        /// The arguments that Parse(object) reads; the process's own when not set.
        /// </summary>
        public static string[] Arguments { get; set; }

        public static bool HasErrors
        {
            get { return _errors.Count > 0; }
        }

        public static bool Parse(object target)
        {
            return Parse(target, Arguments ?? Environment.GetCommandLineArgs().Skip(1).ToArray());
        }

        /// <summary>
        /// Returns false when errors were found or help (/?) was asked for.
        /// </summary>
        public static bool Parse(object target, string[] args)
        {
            if (target == null)
                throw new ArgumentNullException("target");
            _errors.Clear();
            List<Arg> all = GetArguments(target);
            Arg positional = all.FirstOrDefault(a => a.Attribute.Default);
            var given = new Dictionary<Arg, List<string>>();
            bool help = false;

            for (int i = 0; i < (args ?? new string[0]).Length; i++)
            {
                string token = args[i];
                Arg arg = null;
                string value = null;
                if (token.Length > 1 && (token[0] == '/' || token[0] == '-'))
                {
                    string name = token.Substring(1);
                    int sep = name.IndexOfAny(new[] { ':', '=' });
                    if (sep >= 0)
                    {
                        value = name.Substring(sep + 1);
                        name = name.Substring(0, sep);
                    }
                    else if (name.EndsWith("+") || name.EndsWith("-"))
                    {
                        value = name.EndsWith("+") ? "true" : "false";
                        name = name.Substring(0, name.Length - 1);
                    }
                    arg = all.FirstOrDefault(a => a.Matches(name));
                    if (arg == null && !(token[0] == '/' && (token.IndexOf('/', 1) > 0 || File.Exists(token) || Directory.Exists(token))))
                    {
                        ReportError(string.Format("Unknown argument '{0}'.", token));
                        continue;
                    }
                }
                if (arg == null)
                {
                    if (positional == null)
                    {
                        ReportError(string.Format("Unexpected value '{0}'.", token));
                        continue;
                    }
                    arg = positional;
                    value = token;
                }
                else if (value == null && !arg.IsFlag && i + 1 < args.Length && !IsSwitch(args[i + 1], all))
                {
                    value = args[++i];
                }

                if (arg.Attribute.ShortName == "?")
                    help = true;
                if (!given.TryGetValue(arg, out List<string> values))
                    given[arg] = values = new List<string>();
                else if ((arg.Attribute.Options & ArgumentOptions.AtMostOnce) != 0 || (!arg.IsArray && arg != positional))
                    ReportError(string.Format("The argument '{0}' may be given only once.", arg.Name));
                values.Add(value);
            }

            List<Arg> actions = given.Keys.Where(a => (a.Attribute.Options & ArgumentOptions.Action) != 0).ToList();
            if (actions.Count > 1 && actions.Any(a => (a.Attribute.Options & ArgumentOptions.Combinable) == 0))
                ReportError(string.Format("The arguments {0} can't be combined.", string.Join(", ", actions.Select(a => "/" + a.Name))));

            foreach (KeyValuePair<Arg, List<string>> pair in given)
                Assign(target, pair.Key, pair.Value);

            if (!help && !given.Keys.Any(a => (a.Attribute.Options & ArgumentOptions.HidesAll) != 0))
            {
                foreach (Arg arg in all)
                {
                    if ((arg.Attribute.Options & ArgumentOptions.Required) != 0 && !given.ContainsKey(arg))
                        ReportError(string.Format("The argument '{0}' is required.", arg.Name));
                }
            }

            return !help && !HasErrors;
        }

        private static bool IsSwitch(string token, List<Arg> all)
        {
            if (token.Length < 2 || (token[0] != '/' && token[0] != '-'))
                return false;
            string name = token.Substring(1).Split(':', '=')[0].TrimEnd('+', '-');
            return all.Any(a => a.Matches(name)) || token[0] == '-';
        }

        private static void Assign(object target, Arg arg, List<string> values)
        {
            ArgumentAttribute attr = arg.Attribute;
            List<string> items = new List<string>();
            foreach (string value in values)
            {
                if (value == null)
                {
                    if ((attr.Options & ArgumentOptions.ValueRequired) != 0 || (!arg.IsFlag && attr.Parameters == 0))
                    {
                        ReportError(string.Format("The argument '{0}' needs a value.", arg.Name));
                        return;
                    }
                }
                if (attr.Parameters > 0)
                {
                    // Each occurrence gives Parameters values, the missing ones null.
                    List<string> parts = value == null ? new List<string>() : new List<string>(value.Split(','));
                    int required = attr.RequiredParameters < 0 ? attr.Parameters : attr.RequiredParameters;
                    if (parts.Count < required || parts.Count > attr.Parameters)
                    {
                        ReportError(string.Format("The argument '{0}' takes {1} to {2} values.", arg.Name, required, attr.Parameters));
                        return;
                    }
                    while (parts.Count < attr.Parameters)
                        parts.Add(null);
                    items.AddRange(parts);
                }
                else if (value != null)
                    items.Add(value);
            }

            if (attr.ValidValues != null)
            {
                string[] valid = attr.ValidValues.Split(',');
                foreach (string item in items)
                    if (item != null && !valid.Any(v => string.Equals(v.Trim(), item, StringComparison.OrdinalIgnoreCase)))
                    {
                        ReportError(string.Format("'{0}' is not a valid value for '{1}'.", item, arg.Name));
                        return;
                    }
            }

            if ((attr.Options & ArgumentOptions.EnsureExists) != 0)
                foreach (string item in items)
                    if (item != null && !File.Exists(item) && !Directory.Exists(item))
                    {
                        ReportError(string.Format("The path '{0}' given for '{1}' does not exist.", item, arg.Name));
                        return;
                    }

            try
            {
                object result;
                if (arg.IsArray)
                {
                    Type element = arg.Type.GetElementType();
                    Array array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++)
                        array.SetValue(Convert(items[i], element), i);
                    result = array;
                }
                else if (arg.Type == typeof(bool))
                    result = items.Count == 0 || ParseBool(items[items.Count - 1]);
                else
                    result = Convert(items.Count == 0 ? null : items[items.Count - 1], arg.Type);
                arg.SetValue(target, result);
            }
            catch (Exception ex)
            {
                ReportError(string.Format("'{0}' is not a valid value for '{1}': {2}", string.Join(",", items), arg.Name, (ex.InnerException ?? ex).Message));
            }
        }

        private static bool ParseBool(string value)
        {
            switch (value.ToLowerInvariant())
            {
                case "":
                case "+":
                case "true":
                case "yes":
                case "on":
                case "1":
                    return true;
                case "-":
                case "false":
                case "no":
                case "off":
                case "0":
                    return false;
            }
            throw new FormatException("Expected true or false.");
        }

        private static object Convert(string value, Type type)
        {
            if (type == typeof(string) || type == typeof(object))
                return value;
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value);
        }

        public static void ReportError(string message)
        {
            ReportError(message, null);
        }

        public static void ReportError(string message, string argumentName)
        {
            _errors.Add(argumentName == null ? message : string.Format("/{0}: {1}", argumentName, message));
        }

        public static string MakeErrorReport()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string error in _errors)
                sb.AppendLine("error: " + error);
            return sb.ToString().TrimEnd();
        }

        /// <summary>
        /// Shows the usage when asked for or when there are no errors, else the errors. Returns 0
        /// only for asked-for help.
        /// </summary>
        public static int ShowErrorOrUsage(object target, bool help)
        {
            if (HasErrors && !help)
            {
                Console.Error.WriteLine(MakeErrorReport());
                Console.Error.WriteLine("Use /? for help.");
                return 1;
            }
            Console.WriteLine(MakeUsageString(target, 80, CommandLineUsageFormat.EachOnItsOwnLine, null));
            return help ? 0 : 1;
        }

        public static void ShowCopyright(object target)
        {
            Assembly asm = target.GetType().Assembly;
            var title = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyTitleAttribute));
            var copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyCopyrightAttribute));
            Console.WriteLine("{0} v{1}", title != null ? title.Title : asm.GetName().Name, asm.GetName().Version);
            if (copyright != null)
                Console.WriteLine(copyright.Copyright);
        }

        public static string MakeUsageString(object target, int width, CommandLineUsageFormat format, string header)
        {
            if (width < 40)
                width = 80;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Usage: " + (header ?? Path.GetFileName(Assembly.GetEntryAssembly()?.Location ?? "program") + " [options]"));
            foreach (var group in GetArguments(target).Where(a => (a.Attribute.Options & ArgumentOptions.Hidden) == 0).GroupBy(a => a.Attribute.Group))
            {
                sb.AppendLine();
                if (group.Key != null)
                    sb.AppendLine(group.Key + ":");
                foreach (Arg arg in group)
                {
                    string syntax = arg.Attribute.Default ? "<" + (arg.Attribute.ValueName ?? arg.Name) + ">" : "/" + arg.Name;
                    if (!arg.Attribute.Default && !arg.IsFlag)
                    {
                        string[] names = (arg.Attribute.ValueName ?? "value").Split(',');
                        syntax += ":" + string.Join(",", names.Select(n => "<" + n + ">"));
                    }
                    if (arg.ShortName != null && (arg.Attribute.Options & ArgumentOptions.FullNameRequired) == 0)
                        syntax += " (/" + arg.ShortName + ")";
                    string text = arg.Attribute.HelpText ?? "";
                    if (format == CommandLineUsageFormat.EachOnItsOwnLine || syntax.Length > 24)
                    {
                        sb.AppendLine("  " + syntax);
                        Wrap(sb, text, new string(' ', 6), width);
                    }
                    else
                    {
                        sb.Append("  " + syntax.PadRight(26));
                        Wrap(sb, text, new string(' ', 28), width, true);
                    }
                }
            }
            return sb.ToString().TrimEnd();
        }

        private static void Wrap(StringBuilder sb, string text, string indent, int width, bool firstLineStarted = false)
        {
            StringBuilder line = new StringBuilder(firstLineStarted ? "" : indent);
            int limit = width - (firstLineStarted ? indent.Length : 0);
            foreach (string word in text.Split(' '))
            {
                if (line.Length + word.Length + 1 > limit && line.ToString().Trim().Length > 0)
                {
                    sb.AppendLine(line.ToString().TrimEnd());
                    line = new StringBuilder(indent);
                    limit = width;
                }
                line.Append(word).Append(' ');
            }
            sb.AppendLine(line.ToString().TrimEnd());
        }

        public static string ResolveFileArgument(string path)
        {
            return ResolveFileArgument(path, null);
        }

        /// <summary>
        /// Makes the path absolute, adding defaultExtension when the path has none and the file
        /// without it doesn't exist.
        /// </summary>
        public static string ResolveFileArgument(string path, string defaultExtension)
        {
            if (string.IsNullOrEmpty(path))
                return path;
            string full = Path.GetFullPath(path);
            if (defaultExtension != null && !File.Exists(full) && !Path.HasExtension(full))
                full = Path.ChangeExtension(full, defaultExtension);
            return full;
        }

        /// <summary>
        /// Resolves each path; with expandWildcards, * and ? in the file name select the files that
        /// match, and a pattern matching nothing is an error.
        /// </summary>
        public static string[] ResolveFileArgument(string[] paths, string defaultExtension, bool expandWildcards)
        {
            List<string> result = new List<string>();
            if (paths == null)
                return result.ToArray();
            foreach (string path in paths)
            {
                string name = Path.GetFileName(path);
                if (expandWildcards && name.IndexOfAny(new[] { '*', '?' }) >= 0)
                {
                    string folder = Path.GetDirectoryName(Path.GetFullPath(path));
                    string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, name) : new string[0];
                    if (files.Length == 0)
                        throw new FileNotFoundException(string.Format("No file matches '{0}'.", path), path);
                    Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                    result.AddRange(files);
                }
                else
                    result.Add(ResolveFileArgument(path, defaultExtension));
            }
            return result.ToArray();
        }

        private static List<Arg> GetArguments(object target)
        {
            List<Arg> result = new List<Arg>();
            foreach (MemberInfo member in target.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!(member is FieldInfo) && !(member is PropertyInfo))
                    continue;
                var attr = (ArgumentAttribute)Attribute.GetCustomAttribute(member, typeof(ArgumentAttribute));
                if (attr != null)
                    result.Add(new Arg(member, attr));
            }
            return result;
        }

        private sealed class Arg
        {
            public readonly MemberInfo Member;
            public readonly ArgumentAttribute Attribute;
            public readonly Type Type;
            public readonly string Name;
            public readonly string ShortName;

            public Arg(MemberInfo member, ArgumentAttribute attribute)
            {
                Member = member;
                Attribute = attribute;
                Type = member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
                Name = attribute.Name ?? char.ToLowerInvariant(member.Name[0]) + member.Name.Substring(1);
                ShortName = attribute.ShortName ?? Name.Substring(0, 1);
                if (ShortName.Length == 0)
                    ShortName = null;
            }

            public bool IsArray
            {
                get { return Type.IsArray; }
            }

            public bool IsFlag
            {
                get { return Type == typeof(bool); }
            }

            public bool Matches(string name)
            {
                if (string.Equals(name, Name, StringComparison.OrdinalIgnoreCase))
                    return true;
                return ShortName != null && (Attribute.Options & ArgumentOptions.FullNameRequired) == 0
                    && string.Equals(name, ShortName, StringComparison.OrdinalIgnoreCase);
            }

            public void SetValue(object target, object value)
            {
                if (Member is FieldInfo f)
                    f.SetValue(target, value);
                else
                    ((PropertyInfo)Member).SetValue(target, value, null);
            }
        }
    }
}
