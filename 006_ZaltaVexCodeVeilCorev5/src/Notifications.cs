using System.Drawing;
using System.IO;

namespace ZaltaVex.CodeVeil.Core.v5
{
    /// <summary>Severity of a progress notification; more severe levels compare lower.</summary>
    public enum NotificationLevel
    {
        Error,
        Warning,
        Success,
        Verbose,
        Batch,
        Done
    }

    /// <summary>One logged item or status with its level.</summary>
    public class NotificationEntry
    {
        public NotificationEntry(string itemOrStatus, NotificationLevel level)
        {
            ItemOrStatus = itemOrStatus;
            Level = level;
        }

        public string ItemOrStatus { get; }
        public NotificationLevel Level { get; }
    }

    /// <summary>Names of the images embedded beside the status controls.</summary>
    public static class EmbeddedResourceIcons
    {
        public const string infobig32 = "infobig32.png";
        public const string errorbig32 = "errorbig32.png";
        public const string goodbig32 = "goodbig32.png";
        public const string warningbig32 = "warningbig32.png";
        public const string error = "error.png";
        public const string warning = "warning.png";
        public const string hideitem = "hideitem.png";
        public const string showitem = "showitem.png";
    }

    public static class Reflection
    {
        /// <summary>An image embedded in the type's assembly under the type's namespace, or null.</summary>
        public static Image GetResource(string name, System.Type type)
        {
            using (Stream stream = type.Assembly.GetManifestResourceStream(type.Namespace + "." + name))
                return stream == null ? null : new Bitmap(Image.FromStream(stream));
        }
    }

    /// <summary>Texts of the status controls.</summary>
    internal static class Strings
    {
        public const string ViewLog = "View Log";
        public const string ViewLogs = "View Logs";
        public const string Message = "Message";
        public const string ErrorsOccurred = "Errors occurred";
        public const string ErrorsOccurredLog = "Errors Occurred - Log";
        public const string ClickLogButton = "The messages below were logged while processing.";
    }
}

namespace ZaltaVex.CodeVeil.Startup
{
    using ZaltaVex.CodeVeil.Core.v5;

    /// <summary>Receives the progress of a veil run; processors form a chain.</summary>
    public interface INotificationProcessor
    {
        bool IsFinished { get; set; }
        void UpdateOverallProgress(string status, int progress, int maxProgress, NotificationLevel statusLevel, int threadId);
        void UpdateItemProgress(string item, int progress, int maxProgress, NotificationLevel statusLevel, int threadId);
        bool ShouldCancelProgress();
    }

    /// <summary>The options of the progress window, kept for the run.</summary>
    public static class Bootstrap
    {
        public static class Initializer
        {
            public static readonly Settings CachedSettings = new Settings();
        }

        public class Settings
        {
            public bool ShowWarnings { get; set; }
            public bool EnableEncryption { get; set; }
            public bool UseCache { get; set; }
        }
    }
}
