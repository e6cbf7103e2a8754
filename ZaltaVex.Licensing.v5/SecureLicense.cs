using System;
using System.Collections.Generic;
using System.Linq;

namespace ZaltaVex.Licensing.v5
{
    /// <summary>
    /// A license: its edition (Type) and the limits that govern it. Written from its callers;
    /// holds only the members the built parts use.
    /// </summary>
    public class SecureLicense
    {
        private readonly LimitCollection _limits = new LimitCollection();

        /// <summary>The edition name, e.g. "Standard" or "Trial".</summary>
        public string Type { get; set; }

        public LimitCollection Limits
        {
            get { return _limits; }
        }

        /// <summary>
        /// True when every feature named in features (comma-separated) is enabled by a
        /// FeatureLimit of this license; a license without feature limits restricts none.
        /// </summary>
        public bool AreFeaturesEnabled(string features)
        {
            if (string.IsNullOrEmpty(features))
                return true;
            List<FeatureLimit> limits = _limits.OfType<FeatureLimit>().ToList();
            if (limits.Count == 0)
                return true;
            return features.Split(',').Select(f => f.Trim()).Where(f => f.Length > 0)
                .All(f => limits.Any(l => l.Features.Contains(f, StringComparer.OrdinalIgnoreCase)));
        }
    }

    /// <summary>Base of the rules a license enforces.</summary>
    public abstract class Limit
    {
        public SecureLicense License { get; internal set; }
    }

    public class LimitCollection : List<Limit>
    {
    }

    /// <summary>Enables the named features.</summary>
    public class FeatureLimit : Limit
    {
        public List<string> Features { get; } = new List<string>();
    }
}
