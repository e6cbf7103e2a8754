/*
 * Supplies update-checking settings: the server address, a REST service bound to it, and the rules
 * for which updates are offered. Both version methods read this assembly's file version attribute.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZaltaVex.Herald.v5;
using System.Reflection;
using Elrora.Shared;
using System.Linq;

namespace ZaltaVex.AppDom.v5
{
    [CLSCompliant(false)]
    public class ZaltaVexHeraldSyndicate : IHeraldSyndicate
    {
        public string CompanyName
        {
            get { return "ELRORA"; }
        }

        public Uri Server
        {
            // The server from Settings wins when set; otherwise the fixed default address is used.
            get { return new Uri(Settings?.Server ?? "http://updates.example/herald"); }
        }

        public ZaltaVex.Herald.v5.Settings.Syndicate Settings { get; set; }

        public IHeraldService CreateService(Uri serverAddress)
        {
            // A null address falls back to Server.
            RestfulHeraldService service = new RestfulHeraldService(serverAddress ?? this.Server, null);

            return service;
        }

        public IEnumerable<IProductUpdate> FilterUpdates(IEnumerable<IProductUpdate> updates)
        {
            AssemblyFileVersionAttribute version = Attribute.GetCustomAttribute(typeof(ZaltaVexHeraldSyndicate).Assembly, typeof(AssemblyFileVersionAttribute)) as AssemblyFileVersionAttribute;
            ParsedVersion parsedVersion = new ParsedVersion(version.Version);
            Version current = parsedVersion.ToVersion();

            // Keeps updates at or above the current version within its major version; with current
            // 5.2, updates 5.2 and 5.3 pass while 6.0 and 5.1 do not.
            return updates.Where(productUpdate => productUpdate.Version >= current && productUpdate.Version.Major == current.Major);
        }

        public Version GetCurrentVersion(IProduct update)
        {
            // The product argument is not used; the result is this assembly's file version.
            AssemblyFileVersionAttribute version = Attribute.GetCustomAttribute(typeof(ZaltaVexHeraldSyndicate).Assembly, typeof(AssemblyFileVersionAttribute)) as AssemblyFileVersionAttribute;
            ParsedVersion parsedVersion = new ParsedVersion(version.Version);

            return parsedVersion.ToVersion();
        }
    }
}
