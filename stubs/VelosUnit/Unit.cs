/*
 * Stand-in for the Velos herd management unit (a server that commands the farm's machines), for
 * runs and tests on this machine only. It is not the unit: it answers the unit's JSON-RPC calls on
 * 127.0.0.1 from a JSON data file and keeps no herd of its own.
 *   - HTTP JSON-RPC 2.0 at /api/<module>; session.login checks HTTP Basic against the user and
 *     password it was started with and hands out a session cookie, which every other call must carry.
 *   - processunit.get_version answers Version.
 *   - the licence module always refuses, whatever the data file says: every has_* call is false,
 *     get_license_state is INVALID_UNKNOWN (-1), get_license_property is null, register is answered
 *     with a JSON-RPC error, and the serial number is no GEA one.
 *   - other reads are answered from the data file: "answers" holds { "call": "module.method",
 *     "args": [leading arguments], "result": ... }; the entry with the longest matching leading
 *     arguments wins; a read with no entry gets a JSON-RPC error.
 *   - add, modify, remove, set, update, clear, queue and start calls without an entry are answered
 *     plainly: add with a new id, the others with true.
 *   - a calendar event given to calendar.remove_calendar_event is gone from then on: the calendar's
 *     answers leave it out of a list and give null in place of it alone.
 *   - the polling call (POST /subscribe) hands each event of the data file's "events" once, to the
 *     first poll that asks for its ob_type.
 * Every call but polling and version checks is printed with its arguments and kept in Calls.
 * Given a UDN (AnnounceAs), it also answers SSDP searches on the loopback interface as a basic UPnP
 * device of manufacturer Obrovan (its description names an icon, which is not served), and serves its device description at GET /description.xml.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VelosUnit
{
    public class Unit : IDisposable
    {
        public string Version { get; set; } = "5.84.0.1";
        public const string SerialNumber = "1000000100";
        private const string Cookie = "VELOSSESSION";
        private static readonly string[] WriteVerbs = { "add", "modify", "remove", "set", "update", "clear", "queue", "start" };

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _basic;
        private readonly List<JObject> _answers;
        private readonly List<JObject> _events;
        private readonly HashSet<string> _sessions = new HashSet<string>();
        private readonly HashSet<int> _removedEvents = new HashSet<int>();
        private int _nextId = 1000;
        private UdpClient _ssdp;
        private string _description;

        public List<string> Calls { get; } = new List<string>();
        public int Port { get; }
        public Uri Url => new Uri($"http://127.0.0.1:{Port}/");

        public Unit(int port, string user, string password, string dataFile)
        {
            Port = port;
            _basic = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            var data = dataFile == null ? new JObject() : Parse(File.ReadAllText(dataFile));
            _answers = (data["answers"] as JArray)?.Cast<JObject>().ToList() ?? new List<JObject>();
            _events = (data["events"] as JArray)?.Cast<JObject>().ToList() ?? new List<JObject>();
            _listener.Prefixes.Add(Url.ToString());
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
            _ssdp?.Close();
        }

        /// <summary>Answers SSDP searches on loopback as the device udn, named friendlyName, whose pages are at presentationUrl.</summary>
        public void AnnounceAs(string udn, string friendlyName, Uri presentationUrl)
        {
            _description = "<?xml version=\"1.0\"?><root xmlns=\"urn:schemas-upnp-org:device-1-0\"><specVersion><major>1</major><minor>0</minor></specVersion>"
                + "<device><deviceType>" + DeviceType + "</deviceType><friendlyName>" + SecurityElement.Escape(friendlyName) + "</friendlyName>"
                + "<manufacturer>Obrovan</manufacturer><modelName>Velos</modelName><UDN>uuid:" + udn + "</UDN>"
                + "<iconList><icon><mimetype>image/png</mimetype><width>48</width><height>48</height><depth>24</depth><url>/icon.png</url></icon></iconList>"
                + "<presentationURL>" + SecurityElement.Escape(presentationUrl.ToString()) + "</presentationURL></device></root>";
            _ssdp = new UdpClient();
            _ssdp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _ssdp.Client.Bind(new IPEndPoint(IPAddress.Any, 1900));
            _ssdp.JoinMulticastGroup(IPAddress.Parse("239.255.255.250"), IPAddress.Loopback);
            new Thread(() => AnswerSearches(udn)) { IsBackground = true }.Start();
        }

        private const string DeviceType = "urn:schemas-upnp-org:device:Basic:1";

        private void AnswerSearches(string udn)
        {
            while (true)
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                string search;
                try
                {
                    search = Encoding.ASCII.GetString(_ssdp.Receive(ref from));
                }
                catch (Exception)
                {
                    return;
                }
                var st = search.Split(new[] { "\r\n" }, StringSplitOptions.None)
                    .FirstOrDefault(l => l.StartsWith("ST:", StringComparison.OrdinalIgnoreCase))?.Substring(3).Trim();
                if (!search.StartsWith("M-SEARCH") || !IPAddress.IsLoopback(from.Address)
                    || st != "ssdp:all" && st != "upnp:rootdevice" && st != DeviceType && st != "uuid:" + udn)
                {
                    continue;
                }
                var answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nCACHE-CONTROL: max-age=1800\r\nEXT:\r\nLOCATION: " + Url + "description.xml\r\n"
                    + "ST: " + st + "\r\nUSN: uuid:" + udn + "::" + DeviceType + "\r\n\r\n");
                _ssdp.Send(answer, answer.Length, from);
            }
        }

        private static JObject Parse(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                return JObject.Load(reader);
            }
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var path = context.Request.Url.AbsolutePath.Trim('/');
                if (path == "description.xml" && _description != null)
                {
                    var bytes = Encoding.UTF8.GetBytes(_description);
                    response.ContentType = "text/xml";
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                    response.Close();
                    return;
                }
                var request = Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
                var method = (string)request["method"];
                var args = request["params"] as JArray ?? new JArray();
                var module = path.StartsWith("api/") ? path.Substring(4) : null;
                JToken result;
                if (module == "session" && method == "login")
                {
                    if (context.Request.Headers["Authorization"] != _basic)
                    {
                        response.StatusCode = 401;
                        response.Close();
                        return;
                    }
                    var session = Guid.NewGuid().ToString("N");
                    lock (_sessions) _sessions.Add(session);
                    response.Headers["Set-Cookie"] = Cookie + "=" + session;
                    result = true;
                }
                else if (!HasSession(context.Request.Headers["Cookie"]))
                {
                    response.StatusCode = 401;
                    response.Close();
                    return;
                }
                else if (module == "session" && method == "logout")
                {
                    lock (_sessions) _sessions.Remove(SessionOf(context.Request.Headers["Cookie"]));
                    result = true;
                }
                else if (module == null && method == "subscribe")
                {
                    result = Poll(args[0]["events"].Select(e => (string)e).ToList());
                }
                else
                {
                    result = Answer(module, method, args, out var error);
                    if (error != null)
                    {
                        Reply(response, new JObject { { "jsonrpc", "2.0" }, { "error", error }, { "id", request["id"] } });
                        return;
                    }
                }
                Reply(response, new JObject { { "jsonrpc", "2.0" }, { "result", result }, { "id", request["id"] } });
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                response.StatusCode = 500;
                response.Close();
            }
        }

        private static void Reply(HttpListenerResponse response, JObject body)
        {
            var bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            response.ContentType = "application/json-rpc";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private static string SessionOf(string cookie)
        {
            var prefix = Cookie + "=";
            return cookie?.Split(';').Select(c => c.Trim()).FirstOrDefault(c => c.StartsWith(prefix))?.Substring(prefix.Length);
        }

        private bool HasSession(string cookie)
        {
            var session = SessionOf(cookie);
            lock (_sessions) return session != null && _sessions.Contains(session);
        }

        private JArray Poll(List<string> eventNames)
        {
            lock (_events)
            {
                var due = _events.Where(e => eventNames.Contains((string)e["ob_type"])).ToList();
                due.ForEach(e => _events.Remove(e));
                return new JArray(due);
            }
        }

        private JToken Answer(string module, string method, JArray args, out JObject error)
        {
            error = null;
            var call = module + "." + method;
            if (call == "processunit.get_version")
            {
                return Version;
            }
            var line = call + " " + args.ToString(Formatting.None);
            lock (Calls) Calls.Add(line);
            Console.WriteLine(line);

            if (module == "license")
            {
                if (method.StartsWith("has_")) return false;
                if (method == "get_serial_number") return SerialNumber;
                if (method == "get_license_state") return -1;
                if (method == "get_license_property") return JValue.CreateNull();
                if (method == "register")
                {
                    error = new JObject { { "code", -32000 }, { "message", "Licence refused" } };
                    return null;
                }
            }
            if (call == "calendar.remove_calendar_event")
            {
                lock (_removedEvents) _removedEvents.Add((int)args[0]);
            }
            var entry = _answers
                .Where(a => (string)a["call"] == call && IsPrefix(a["args"] as JArray, args))
                .OrderByDescending(a => (a["args"] as JArray)?.Count ?? 0)
                .FirstOrDefault();
            if (entry != null)
            {
                return module == "calendar" ? WithoutRemovedEvents(entry["result"]) : entry["result"];
            }
            var verb = method.Split('_')[0];
            if (verb == "add")
            {
                return Interlocked.Increment(ref _nextId);
            }
            if (WriteVerbs.Contains(verb))
            {
                return true;
            }
            error = new JObject { { "code", -32601 }, { "message", "No data for " + call } };
            return null;
        }

        private JToken WithoutRemovedEvents(JToken result)
        {
            bool Removed(JToken token) => token is JObject calendarEvent && calendarEvent["animal_id"] != null
                && calendarEvent["id"]?.Type == JTokenType.Integer && _removedEvents.Contains((int)calendarEvent["id"]);
            lock (_removedEvents)
            {
                if (result is JArray list)
                {
                    return new JArray(list.Where(e => !Removed(e)));
                }
                return Removed(result) ? JValue.CreateNull() : result;
            }
        }

        private static bool IsPrefix(JArray prefix, JArray args)
        {
            return prefix == null || prefix.Count <= args.Count && prefix.Select((p, i) => JToken.DeepEquals(p, args[i])).All(b => b);
        }
    }
}
