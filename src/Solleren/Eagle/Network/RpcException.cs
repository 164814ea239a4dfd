/*
 * An exception that carries an error type, a numeric code and a target scene alongside its
 * message; the setters are private, so these values are fixed at construction.
 */
using System;

namespace Solleren.Eagle.Network
{
    public class RpcException : Exception
    {
        /// <summary>
        /// A null message is replaced with an empty string, so the base never receives null.
        /// </summary>
        public RpcException(string errorType, int code, string message, string targetScene) : base(message ?? String.Empty)
        {
            ErrorType = errorType;
            TargetScene = targetScene;
            Code = code;
        }

        /// <summary>
        /// With no code argument, Code is stored as -1.
        /// </summary>
        public RpcException(string errorType, string message, string targetScene) : base(message ?? String.Empty)
        {
            ErrorType = errorType;
            TargetScene = targetScene;
            Code = -1;
        }

        /// <summary>
        /// Keeps the causing exception as InnerException; Code is still -1.
        /// </summary>
        public RpcException(string errorType, string message, string targetScene, Exception innerException) : base(
            message ?? String.Empty, innerException)
        {
            ErrorType = errorType;
            TargetScene = targetScene;
            Code = -1;
        }

        public string ErrorType { get; private set; }
        public string TargetScene { get; private set; }
        public int Code { get; private set; }
    }
}
