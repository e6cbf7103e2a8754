/*
 * Arranges the editor for a license server limit. Named server-check properties go into "Server
 * Options" with display names, flags and sort ranks, and all others go to "Other Properties". The
 * ranks place ServerRetries (15) between Servers (10) and DelayValidation (20). Each follow-on
 * option sits one above its parent (20/21, 30/31), and AllowedFailures comes last at 40.
 */
using System;
using System.Collections.Generic;
using ZaltaVex.AppDom.v5;
using ZaltaVex.Licensing.v5;

namespace ZaltaVex.Licensing.EldeVan.v5
{
    public class LicenseServerLimitEditor : SimpleLimitEditor
    {
        public LicenseServerLimitEditor(DocumentEditor documentEditor) : base(documentEditor)
        {
            ContextHelp = "License Server Limit.html";
            ReferenceHelp = "garrovel-help://DLXL/5/html/Reference/Limits/License Server Limit.html"; 
        }

        protected override PropertyGroup[] GetPropertyGroups()
        {
            var list1 = new List<EditorProperty>();
            var list2 = new List<EditorProperty>();

            foreach (var ep in GetLimitProperties())
            {
                switch (ep.Property.Name)
                {
                    case "Servers":
                        ep.Flags |= PropertyFlags.Important;
                        ep.SortOrder = 10;
                        list1.Add(ep);
                        break;
                    case "DelayValidation":
                        ep.FriendlyName = "Check server asynchronously";
                        ep.SortOrder = 20;
                        list1.Add(ep);
                        break;
                    case "SkipDelayedIfPending":
                        ep.SortOrder = 21;
                        // Indent is added on top of the existing flags, and rank 21 keeps this
                        // option right after DelayValidation at 20.
                        ep.Flags |= PropertyFlags.Indent;
                        ep.FriendlyName = "Skip async check if pending";
                        list1.Add(ep);
                        break;
                    case "IsPeriodic":
                        ep.SortOrder = 30;
                        ep.FriendlyName = "Only check periodically";
                        list1.Add(ep);
                        break;
                    case "CachePeriodLength":
                        ep.SortOrder = 31;
                        list1.Add(ep);
                        break;
                    case "AllowedFailures":
                        // AllowedFailures is shown only for v3_0 licenses. For any other version
                        // it is added to neither list, so it does not appear at all.
                        if (Limit.License.Version == SecureLicense.v3_0)
                        {
                            ep.SortOrder = 40;
                            list1.Add(ep);
                        }
                        break;
                    case "ServerRetries":
                        ep.SortOrder = 15;
                        ep.FriendlyName = "Retry Attempts";
                        list1.Add(ep);
                        break;
                    default:
                        // Unnamed properties fall through to here. AllowedFailures never does,
                        // because its case breaks even when it is skipped.
                        list2.Add(ep);
                        break;
                }
            }
            return new PropertyGroup[] 
            {
                new PropertyGroup("Server Options", true, list1.ToArray()),
                new PropertyGroup("Other Properties", false, list2.ToArray()),
            }; 
        }
    }
}
