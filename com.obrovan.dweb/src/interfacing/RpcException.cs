/*
 * Exception for JSON-RPC failures. It keeps the numeric code, an optional error type and the
 * server's bare message apart from the composed Exception.Message.
 */
using System;

namespace com.obrovan.dweb.interfacing
{
    public class RpcException : Exception
    {
        /// <summary>
        /// -32700 through -32603 are the standard JSON-RPC 2.0 error codes. -32000 and -32001 lie
        /// in the range -32000 to -32099, which the standard leaves to servers.
        /// </summary>
        public static readonly int RPC_PARSE_ERROR = -32700;
        public static readonly int RPC_INVALID_REQUEST = -32600;
        public static readonly int RPC_METHOD_NOT_FOUND = -32601;
        public static readonly int RPC_INVALID_PARAMS = -32602;
        public static readonly int RPC_INTERNAL_ERROR = -32603;
        public static readonly int RPC_HTTP_GET_NOT_SUPPORTED = -32000;
        public static readonly int RPC_ERROR_INVOKING_METHOD = -32001;

        private readonly int m_code;
        private readonly string m_type;
        private readonly string m_message;

        public RpcException (int code, string type, string message) : base ("RpcException of type " + type + ", error code: " + code + ", message: \"" + message + "\"")
        {
            m_code = code;
            m_type = type;
            m_message = message;
        }
        
        /// <summary>
        /// Without a type, Type stays null.
        /// </summary>
        public RpcException (int code, string message): base ("RpcException with error code: " + code + ", message: \"" + message + "\"")
        {
            m_code = code;
            m_message = message;
        }


        public int Code
        {
            get { return m_code; }
        }
        public string Type
        {
            get { return m_type; }
        }
        /// <summary>
        /// Holds the bare server message. Exception.Message holds the composed text, e.g.
        /// RpcException with error code: -32601, message: "x".
        /// </summary>
        public string message
        {
            get { return m_message; }
        }
    }
}
