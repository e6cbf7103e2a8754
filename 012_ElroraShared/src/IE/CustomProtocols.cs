using System;
using System.Collections.Generic;

namespace Elrora.Shared.IE
{
    /// <summary>
    /// The custom URI schemes that the browser control resolves itself, by scheme name; "asmres"
    /// (embedded resources) is always there.
    /// </summary>
    public static class CustomProtocols
    {
        private static readonly Dictionary<string, ICustomProtocol> _protocols = new Dictionary<string, ICustomProtocol>(StringComparer.OrdinalIgnoreCase);

        static CustomProtocols()
        {
            Register(new AsmResProtocol().Scheme, new AsmResProtocol());
        }

        public static void Register(string scheme, ICustomProtocol protocol)
        {
            lock (_protocols)
                _protocols[scheme] = protocol;
        }

        /// <summary>The protocol for the URI's scheme that can process it, or null.</summary>
        public static ICustomProtocol Find(Uri uri)
        {
            ICustomProtocol protocol;
            lock (_protocols)
                if (uri == null || !_protocols.TryGetValue(uri.Scheme, out protocol))
                    return null;
            return protocol.CanProcessUri(uri) ? protocol : null;
        }
    }
}
