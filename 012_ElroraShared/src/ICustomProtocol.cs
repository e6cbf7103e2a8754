using System;

namespace Elrora.Shared
{
    /// <summary>
    /// Describes an object that responds to requests for a protocol by locating the resource required by the request and
    /// returning an open stream to read that resource.
    /// </summary>
    public interface ICustomProtocol
    {
        /// <summary>
        /// Gets whether or not this <see cref="ICustomProtocol"> will behave like a normal scheme when navigating
        /// </summary>
        bool Navigate { get; }
        /// <summary>
        /// Gets the URI scheme that will be used in URIs that associate with this CustomProtocol object
        /// </summary>
        string Scheme { get; }
        /// <summary>
        /// Determines if this <see cref="ICustomProtocol"> is able to process the resource identified by the given <see cref="Uri">
        /// </summary>
        /// <param name="uri">The <see cref="Uri"> to test</param>
        /// <returns>True if this <see cref="ICustomProtocol"> can process the given <see cref="Uri"></returns>
        bool CanProcessUri(Uri uri);
        /// <summary>
        /// Returns a resource stream from the request resource identified by the given <see cref="Uri">. Can return <null>
        /// if no stream is available.
        /// </summary>
        /// <param name="uri">The <see cref="Uri"></param>
        /// <returns>A <see cref="Stream"> of the resource data. If <null> is returned a 404 message will be generated in response</returns>
        System.IO.Stream GetResourceStream(Uri uri);
    }


}
