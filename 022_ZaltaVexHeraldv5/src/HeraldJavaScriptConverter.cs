/*
 * Lets JavaScriptSerializer convert System.Version to a dictionary of Major, Minor, Build and
 * Revision numbers and back again. Serialize leaves out any component equal to -1, which is how
 * Version marks an unset Build or Revision. Deserialize fills in any missing components.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace ZaltaVex.Herald.v5
{
    public class HeraldJavaScriptConverter : JavaScriptConverter
    {
        private static readonly Type[] _supportedTypes = new [] {
            typeof(Version)
        };

        public override IEnumerable<Type> SupportedTypes
        {
            get { return _supportedTypes; }
        }

        public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {
            if (type == typeof(Version)) {
                // These casts unbox, so each value must be a boxed int. A missing Major or Minor
                // becomes 0, and a missing Build or Revision becomes -1.
                var major = dictionary.ContainsKey("Major") ? (int)dictionary["Major"] : 0;
                var minor = dictionary.ContainsKey("Minor") ? (int)dictionary["Minor"] : 0;
                var build = dictionary.ContainsKey("Build") ? (int)dictionary["Build"] : -1;
                var revision = dictionary.ContainsKey("Revision") ? (int)dictionary["Revision"] : -1;

                // Picks the constructor by the parts that are present: {Major:1, Minor:2, Build:3}
                // gives 1.2.3, while a Revision with no Build is dropped and gives 1.2.
                return build > -1
                    ? (revision > -1
                        ? new Version(major, minor, build, revision)
                        : new Version(major, minor, build))
                    : new Version(major, minor);
            }
            return null;
        }

        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            var v = obj as Version;
            if (v != null) {
                var o = new Dictionary<string, object>();
                if (v.Major != -1)
                    o["Major"] = v.Major;
                if (v.Minor != -1)
                    o["Minor"] = v.Minor;
                if (v.Build != -1)
                    o["Build"] = v.Build;
                if (v.Revision != -1)
                    o["Revision"] = v.Revision;
                return o;
            }
            // Objects that are not a Version serialize to an empty object.
            return new Dictionary<string, object>();
        }
    }
}
