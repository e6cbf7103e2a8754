/*
 * Holds the encoded background image that AboutForm decodes and draws on.
 */
namespace Elrora.Shared
{
    partial class AboutForm
    {
        internal class AboutBack
        {
            public static byte[] Bytes = null;
        }

    }
}
