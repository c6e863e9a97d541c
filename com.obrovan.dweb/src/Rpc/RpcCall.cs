/*
 * Holds a service name, a method name and positional arguments, and turns them into an endpoint
 * address and a JSON-RPC 2.0 request body. The service picks the URL, while the method and
 * arguments go into the body under a caller-supplied id.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace com.obrovan.dweb.Rpc
{
    public class RpcCall
    {
        internal string Service { get; }
        internal string Method { get; }
        internal IList<object> Arguments { get; }

        public RpcCall(string service, string method, IList<object> arguments)
        {
            Service = service;
            Method = method;
            Arguments = arguments;
        }

        public Uri GetEndpointUri(Uri baseUri)
        {
            if (Service == null)
            {
                return new Uri(baseUri, Method);
            }
            return new Uri(baseUri, $"api/{Service}");
        }

        public string GetPayLoad(int id)
        {
            // Service is not in the body. A null Arguments list is written as JSON null.
            return JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                {"jsonrpc", "2.0"},
                {"method", Method},
                {"params", Arguments},
                {"id", id}
            });
        }

        public override string ToString()
        {
            // A null Service leaves only a leading dot before the method name.
            return $"{Service}.{Method}";
        }
    }
}
