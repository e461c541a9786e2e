/*
 * Exception that carries a DEExceptionType along with its message. The type is fixed in the
 * constructor and read back through ExceptionType, so callers can branch on the kind of failure.
 */
using System;

namespace Pelbevex.DE.Common
{
    /// <summary>
    /// 类说明：系统异常，带有异常类型
    /// </summary>
    public class DEException : Exception
    {
        private DEExceptionType exceptionType;

        public DEException(DEExceptionType exceptionType, string message)
            : base(message)
        {
            this.exceptionType = exceptionType;
        }

        /// <summary>
        /// 异常类型
        /// </summary>
        public DEExceptionType ExceptionType
        {
            get { return exceptionType; }
        }
    }
}
