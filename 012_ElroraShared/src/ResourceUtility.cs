/*
 * Loads resources embedded in the assembly of a given type and returns them as a raw stream, a
 * decoded image, or text. The lookup tries names from the bare resource name up through each
 * namespace and class level of that type. Images can also be redrawn into another pixel format.
 * The image and text helpers both go through the stream lookup and return null when no name
 * matches.
 */
using System;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Drawing.Imaging;

namespace Elrora.Shared
{
    public class ResourceUtility
    {
        /// <summary>
        /// Tries each prefix from shortest to longest. For type Elrora.Shared.Foo and name a.png it
        /// asks for .a.png, Elrora.a.png, Elrora.Shared.a.png, then Elrora.Shared.Foo.a.png, and
        /// returns the first stream found or null; the caller disposes it.
        /// </summary>
        public static Stream GetEmbeddedResource(
            string resourceName, Type scopeType)
        {
            string scope = null;	//default.

            // tokenize scopeType.FullName on . and then probe up tree...
            string[] classNames = scopeType.FullName.Split(new char[] { '.' });
            for (int i = 0; i <= classNames.Length; i++)
            {
                if (scope != null) scope += ".";
                if (i > 0) scope += classNames[i - 1];

                Stream res = 
                    scopeType.Assembly.GetManifestResourceStream(
                    scope + "." + resourceName);
                if (res != null)
                {
                    return res;
                }
            }

            return null;
        }

        public static Image GetEmbeddedImage(
            string resourceName, Type scopeType, System.Drawing.Imaging.PixelFormat format)
        {
            Image b = null;
            using (Stream res = GetEmbeddedResource(resourceName, scopeType))
            {
                if (res == null) return null;
                
                b = Image.FromStream(res, true);
                // Undefined means keep whatever format the image was decoded with.
                if (b == null || b.PixelFormat == format || format == System.Drawing.Imaging.PixelFormat.Undefined)
                {
                    return b;
                }

                // Convert..
                
                try
                {
                    // Conversion draws the decoded image onto a new bitmap of the requested
                    // format, and the finally block disposes the decoded image whether or not
                    // drawing succeeds.
                    Bitmap retv = new Bitmap(b.Width, b.Height, format);

                    using (Graphics g = Graphics.FromImage(retv))
                    {
                        g.DrawImage(b, 0, 0);
                    }


                    return retv;
                }
                finally
                {
                    b.Dispose();
                }
            } 

        }

        public static Image GetEmbeddedImage(
            string resourceName, Type scopeType)
        {
            return GetEmbeddedImage(resourceName, scopeType, System.Drawing.Imaging.PixelFormat.Undefined);
        }

        public static string GetEmbeddedText(
            string resourceName, Type scopeType)
        {
            using (Stream res = GetEmbeddedResource(resourceName, scopeType))
            {
                if (res == null) return null;

                using (StreamReader sr = new StreamReader(res))
                {
                    return sr.ReadToEnd();
                }
            }
        }
    }
}
