using System;
using Microsoft.Extensions.Logging;
using IxvoNo.Internal.LogProviders;

namespace IxvoNo.Internal.LogProviders
{
    /// <summary>
    /// 不同的组件可能使用不同的Logger日志实现，该类型用以统一记录日志
    /// </summary>
    /// <param name="logLevel"></param>
    /// <param name="messageFunc"></param>
    /// <param name="exception"></param>
    /// <param name="formatParameters"></param>
    public delegate bool Logger(LogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters);
}
