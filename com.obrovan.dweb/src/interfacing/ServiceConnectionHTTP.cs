/*
 * Sends JSON-RPC calls over HTTP POST to one endpoint and keeps a cookie-based session with it.
 * Invoke first runs Login, which sends session.login with Basic credentials when no session
 * exists. The Set-Cookie header of any response becomes the session id sent on later requests.
 * Each call gets an id from a locked counter, and its HttpWebRequest is tracked in a concurrent
 * map until it ends, so Logout can abort the ones still pending. DoInvoke checks the reply's error
 * member and id before returning its result. Connection failures and 401 replies drop the session,
 * so the next Invoke logs in again.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Text;
using com.obrovan.dweb.Rpc;
using com.obrovan.dweb.Contracts.Rpc.Methods;
using Newtonsoft.Json.Linq;

namespace com.obrovan.dweb.interfacing
{
    public class ServiceConnectionHTTP : ServiceConnection
    {
        /// <summary>
        /// HttpWebRequest.Timeout is in milliseconds, so 120*1000 gives 120000.
        /// </summary>
        private const int RequestTimeout = 120*1000;
        private const String ContentType = "application/json-rpc";

        private readonly System.Uri _endPoint;
        private readonly string _userName;
        private readonly string _password;
        /// <summary>
        /// Holds the Set-Cookie header text of the last response that carried one; null means no
        /// session.
        /// </summary>
        private string _sessionId;
        
        /// <summary>
        /// Next request id. It starts at 0 and is advanced only inside CreateRequestId, under
        /// _requestIdLock.
        /// </summary>
        private int _requestId;
        
        /// <summary>
        /// Serialises logins, so concurrent first calls send a single login: later callers wait
        /// here, then see HasSession and return.
        /// </summary>
        private readonly object _createSessionLock = new object ();
        /// <summary>
        /// Guards _sessionId. Monitor locks are reentrant, so SetCookie and Logout can hold it and
        /// still go through the locking SessionId property.
        /// </summary>
        private readonly object _sessionLock = new object ();
        /// <summary>
        /// In-flight requests by id. An entry lives from CreateRequest until ReleaseRequest in
        /// HttpRemoteCall's finally block, so Count is the number of calls still pending.
        /// </summary>
        private readonly ConcurrentDictionary<int,HttpWebRequest> _requests = new ConcurrentDictionary<int,HttpWebRequest> ();
        private readonly object _requestIdLock = new object ();

        public ServiceConnectionHTTP (Uri endPoint, string userName, string password)
        {
            _endPoint = endPoint;
            _userName = userName;
            _password = password;
        }

        public bool HasSession => SessionId != null;

        private string SessionId
        {
            get
            {
                lock (_sessionLock)
                {
                    return _sessionId;
                }
            }
            set
            {
                lock (_sessionLock)
                {
                    _sessionId = value;
                }
            }
        }

        /// <summary>
        /// The login result is discarded. The session arrives through SetCookie inside the call,
        /// and the request carries Basic credentials because AddSessionId finds no session yet.
        /// </summary>
        private void Login()
        {
            lock (_createSessionLock)
            {
                if (HasSession)
                {
                    return;
                }
                DoInvoke(new RpcCall("session", "login", null));
            }
        }

        public void Logout()
        {
            // The whole logout runs under _sessionLock, so no other thread can set or reset the
            // session between sending the logout call and clearing it.
            lock (_sessionLock)
            {
                if (!HasSession)
                {
                    return;
                }
                // The logout call goes out with the current cookie. Its own request is already
                // released by the time AbortExistingRequests runs.
                DoInvoke(new RpcCall("session", "logout", null));
                SessionId = null;

                AbortExistingRequests();
            }
        }

        public bool IsConnected()
        {
            return HasSession;
        }

        public JToken Invoke (BaseRpcMethod method)
        {
            return Invoke(method.GetCall());
        }

        public JToken Invoke(RpcCall call)
        {
            try
            {
                // Login returns at once when a session exists, so only the first call after
                // startup or after a session reset pays for a login round trip.
                Login();
                return DoInvoke(call);
            }
            catch (Exception e)
            {
                // Every failure, including a server RpcException, surfaces as a
                // ConnectionException that wraps the cause. The cause's error code is kept only
                // when the cause already was a ConnectionException; otherwise the code is NoError.
                throw new ConnectionException ((e as ConnectionException)?.ErrorCode ?? ConnectionErrorCodes.NoError,
                    string.Format("Cannot execute remote call: {0}", call), e);
            }
        }

        /// <summary>
        /// Hands out 0, 1, 2 and so on in call order across threads. Each id goes both into the
        /// JSON-RPC payload and into _requests.
        /// </summary>
        private int CreateRequestId ()
        {
            int id;
            lock (_requestIdLock)
            {
                id = _requestId++;
            }
            return id;
        }

        /// <summary>
        /// Turns the raw response text into the call's result. Server errors become RpcException,
        /// and any other failure while reading the reply becomes an RPC_INTERNAL_ERROR RpcException
        /// that quotes the text.
        /// </summary>
        private JToken DoInvoke(RpcCall call)
        {
            string contents;
            int id;
            contents = HttpRemoteCall(call, out id);

            try
            {
                var fullResult = JObject.Parse (contents);
                var error = fullResult.GetValue("error");
                
                if (error != null)
                {
                    var errorObject = (JObject) error;

                    // With a type in the error object, the three-argument constructor keeps it;
                    // without one, Type stays null.
                    if (errorObject.ContainsKey("type"))
                    {
                        throw new RpcException(
                            errorObject.GetValue ("code").ToObject<int>(), 
                            errorObject.GetValue ("type").ToString(), 
                            errorObject.GetValue ("message").ToString());
                    }

                    throw new RpcException (
                        errorObject.GetValue ("code").ToObject<int> (),
                        errorObject.GetValue ("message").ToString());
                }
                
                // A reply whose id differs from the one sent, e.g. id 7 returned for request 8, is
                // rejected as RPC_INVALID_REQUEST.
                if (fullResult.GetValue ("id").ToObject<int>() != id)
                {
                    throw new RpcException(
                        RpcException.RPC_INVALID_REQUEST, 
                        "InvalidRequest", 
                        string.Format ("Request id is {0}, expected {1}", fullResult.GetValue("id"), id));
                }

                // JObject.GetValue gives null when the reply has no result member.
                return fullResult.GetValue ("result");
            }
            catch (RpcException)
            {
                // Rethrown as is, so the catch below does not rewrap server errors as internal
                // errors.
                throw;
            }
            catch (Exception e)
            {
                throw new RpcException (RpcException.RPC_INTERNAL_ERROR, "Internal error",
                    string.Format ("Error: {0} < {1}", e.Message, contents)
                    );
            }
        }

        /// <summary>
        /// Performs the POST and returns the body, or null for an empty body. The id is passed out
        /// so that DoInvoke can match it against the reply.
        /// </summary>
        private string HttpRemoteCall(RpcCall call, out int id)
        {
            id = CreateRequestId ();
            byte[] payload = Encoding.UTF8.GetBytes(call.GetPayLoad(id));
            Uri remoteCall = call.GetEndpointUri(_endPoint);
            try
            {
                HttpWebRequest request = CreateRequest(id, remoteCall);

                request.ContentLength = payload.Length;
                Stream stream = request.GetRequestStream();
                stream.Write(payload, 0, payload.Length);
                stream.Flush();
                stream.Close();

                WebResponse response;
                try
                {
                    response = request.GetResponse ();
                }
                catch (WebException we)
                {
                    // ReceiveFailure goes to the outer handler, which resets the session.
                    if (we.Status == WebExceptionStatus.ReceiveFailure)
                    {
                        throw;
                    }
                    // Only an HTTP 500 that carries a response is read as if it had succeeded, so
                    // its body reaches DoInvoke's error parsing. Any other status goes to the
                    // outer handler.
                    if (we.Response == null || ((HttpWebResponse) we.Response).StatusCode != HttpStatusCode.InternalServerError)
                    {
                        throw;
                    }
                    response = we.Response;
                }

                // Any response with a Set-Cookie header, including the login reply or a 500 reply,
                // replaces the stored session id.
                SetCookie (response);

                var responseStream = new StreamReader(response?.GetResponseStream ());
                string responseText = responseStream.ReadToEnd();
                responseStream.Close();

                return responseText.Length == 0 ? null : responseText;
            }
            catch (WebException we)
            {
                // Connect and receive failures drop the session so the next Invoke logs in again.
                // A protocol error is mapped by its status in HandleHttpWebException. An exception
                // thrown inside this catch block skips the sibling catch clauses and leaves the
                // method after the finally block.
                switch(we.Status)
                {
                    case WebExceptionStatus.ConnectFailure:
                        ResetSession ();
                        break;

                    case WebExceptionStatus.ReceiveFailure:
                        ResetSession ();
                        break;

                    case WebExceptionStatus.ProtocolError:
                        HandleHttpWebException ((HttpWebResponse) we.Response);
                        break;
                }

                // Reached for any other status, or when HandleHttpWebException returns without
                // throwing, e.g. for HTTP 403.
                throw new ConnectionException(ConnectionErrorCodes.NoMainUnit, "Could not contact the unit " + Convert.ToString(we.Status));
            }
            catch (RemoteException)
            {
                // RemoteException passes through unchanged instead of being wrapped by the catch
                // below.
                throw;
            }
            catch (Exception e)
            {
                // Everything else is wrapped in a new ConnectionException, including the
                // ConnectionException thrown by CreateRequest.
                throw new ConnectionException("Could not connect with VPU", e);
            }
            finally
            {
                // Runs on every path, so a finished or failed call never stays in _requests.
                ReleaseRequest(id);
            }
        }
        
        /// <summary>
        /// Maps 401 to a session reset plus InvalidUserNamePassword, and 404 to NoMainUnit. Other
        /// statuses return without throwing.
        /// </summary>
        private void HandleHttpWebException (HttpWebResponse wr)
        {
            switch (wr.StatusCode)
            {
                case (HttpStatusCode.Unauthorized):
                    ResetSession ();
                    throw new ConnectionException(ConnectionErrorCodes.InvalidUserNamePassword, "Invalid username or password");

                case (HttpStatusCode.NotFound):
                    throw new ConnectionException(ConnectionErrorCodes.NoMainUnit, "Could not contact the unit web response " + Convert.ToString(wr.StatusCode));
            }
        }
        

        private HttpWebRequest CreateRequest(int id, System.Uri req)
        {
            // Without a session, at most two requests may be in flight. With none or one
            // registered, e.g. the login call, a new request is allowed; with two registered it is
            // refused.
            if (!HasSession && _requests.Count > 1)
            {
                throw new ConnectionException(ConnectionErrorCodes.NoNetworkContact, "Connection is closed");
            }
            
            HttpWebRequest httpWRequest = (HttpWebRequest) WebRequest.Create(req);
            httpWRequest.Method = "POST";
            httpWRequest.AutomaticDecompression = DecompressionMethods.GZip;

			// Disables caching so each POST reaches the endpoint.
			httpWRequest.CachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);
            httpWRequest.Timeout = RequestTimeout; // 2 minutes
            httpWRequest.ContentType = ContentType;
            httpWRequest.Accept = ContentType;
            AddSessionId(httpWRequest);

            // TryAdd fails only when the id is already registered.
            if (!_requests.TryAdd (id, httpWRequest))
            {
                throw new ConnectionException (ConnectionErrorCodes.InternalError, "Invalid request id");
            }
            return httpWRequest;
        }

        /// <summary>
        /// A stored session is sent as the Cookie header. Without one, the user name and password
        /// go as HTTP Basic credentials, so only requests made while no session exists carry the
        /// password.
        /// </summary>
        private void AddSessionId (HttpWebRequest httpWRequest)
        {
            if (HasSession)
            {
                httpWRequest.Headers["Cookie"] = SessionId;
            }
            else
            {
                // For user u and password p this yields Basic followed by the Base64 form of
                // "u:p".
                var credentials = Convert.ToBase64String(Encoding.Default.GetBytes(string.Format("{0}:{1}", _userName, _password)));
                httpWRequest.Headers["Authorization"] = "Basic " + credentials;
            }

            // Every request gets the same fixed API version header and the keep-alive setting.
            httpWRequest.Headers["VelosAPIVerion"] = "3.0";
            httpWRequest.KeepAlive = true;
        }

        /// <summary>
        /// Writes the field directly under the lock, which has the same effect as setting SessionId
        /// to null.
        /// </summary>
        private void ResetSession()
        {
            lock (_sessionLock)
            {
                _sessionId = null;
            }
        }

        /// <summary>
        /// A response without Set-Cookie keeps the existing session.
        /// </summary>
        private void SetCookie(WebResponse response)
        {
            if (response.Headers["Set-Cookie"] == null)
            {
                return;
            }
            
            lock (_sessionLock)
            {
                SessionId = response.Headers["Set-Cookie"];
            }
        }

        private void ReleaseRequest(int id)
        {
            if (_requests.ContainsKey(id))
            {
                HttpWebRequest notused;
                _requests.TryRemove(id, out notused);
            }
        }

        /// <summary>
        /// Aborts every tracked request and empties the map. Each aborted call then ends with a
        /// WebException that HttpRemoteCall reports as a NoMainUnit ConnectionException.
        /// </summary>
        private void AbortExistingRequests ()
        {
            foreach (var request in _requests)
            {
                request.Value.Abort ();
            }
            _requests.Clear ();
        }

    }
}
