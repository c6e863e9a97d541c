/*
 * Contract for a connection that runs RPC calls, given either as a method object or as a ready
 * RpcCall, and returns the JSON result. It also defines the error codes carried by connection
 * failures.
 */
using System;
using System.Net.Sockets;
using com.obrovan.dweb.Contracts.Rpc.Methods;
using com.obrovan.dweb.io;
using com.obrovan.dweb.Rpc;
using Newtonsoft.Json.Linq;
using com.obrovan.dweb.eventmgt;
using System.Net.NetworkInformation;

namespace com.obrovan.dweb.interfacing
{
    /// <summary>
    /// Error codes carried by ConnectionException. ServiceConnectionHTTP also uses NoError when the
    /// failing cause had no code of its own.
    /// </summary>
    public enum ConnectionErrorCodes
    {
        NoError,
        NoNetworkContact,
        NoMainUnit, 
        InvalidUserNamePassword,
        ChannelNotInitialized,
        InternalError
    }

    public interface ServiceConnection
    {
        void Logout();
        Boolean IsConnected();

        JToken Invoke(BaseRpcMethod method);
        JToken Invoke(RpcCall call);
    }
}
