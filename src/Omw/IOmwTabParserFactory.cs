/*
 * Makes an OMW tab file parser over a stream, with a logger.
 */
using System.IO;
using Microsoft.Extensions.Logging;

namespace IxvoNo.Omw
{
    public interface IOmwTabParserFactory
    {
        IOmwTabFileParser CreateParser(Stream tabStream, ILogger log);
    }
}
