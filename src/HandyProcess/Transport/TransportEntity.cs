/*
 * Envelope pairing a TransportType with an untyped payload, serialized whole as JSON.
 */
using System;

namespace HandyProcess.Transport
{
    /// <summary>
    /// 基础传输协议.
    /// </summary>
    public class TransportEntity
    {
        public TransportType Type { get; set; }
        public Object TransportData { get; set; }
    }
}
