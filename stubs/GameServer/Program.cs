// Game-server stand-in: listens on 127.0.0.1, reads each form request and writes the handler's JSON reply.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using LitJson;
using Form = System.Collections.Generic.Dictionary<string, string>;

namespace GameServer
{
    public static class Program
    {
        static State state;
        static string statePath;

        // Servers listening so far (one process may start several, as the tests do).
        public static volatile int Started;

        // GameServer [port] [seed file]; the port may also come from GAME_SERVER_PORT. GAME_SERVER_STATE names the
        // file the state is saved to after each request and loaded from at start when it exists (unset: memory only).
        public static void Main(string[] args)
        {
            string portText = args.Length > 0 && args[0] != string.Empty ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            int port = string.IsNullOrEmpty(portText) ? 8765 : int.Parse(portText);
            string seed = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "seed.json");
            statePath = Environment.GetEnvironmentVariable("GAME_SERVER_STATE");
            if (!string.IsNullOrEmpty(statePath) && File.Exists(statePath))
            {
                seed = statePath;
            }
            state = State.Load(seed);
            Handlers handlers = new Handlers(state, AppContext.BaseDirectory);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Started++;
            Console.WriteLine("game server on http://127.0.0.1:" + port + "/ with " + seed);
            while (true)
            {
                Serve(listener.GetContext(), handlers);
            }
        }

        static void Serve(HttpListenerContext context, Handlers handlers)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath.Trim('/');
            string shown = request.Url.AbsolutePath;
            if (path.StartsWith("bundles/", StringComparison.Ordinal) || path.StartsWith("Apps/", StringComparison.Ordinal))
            {
                ServeBundle(context, path);
                return;
            }
            // A player's picture on the avatar host: the one stand-in picture beside the server, for everybody.
            if (path.StartsWith("avatar/", StringComparison.Ordinal))
            {
                ServeBundle(context, "bundles/avatar.png");
                return;
            }
            int code = 200;
            string status;
            JsonData reply;
            try
            {
                reply = handlers.Handle(path, ReadForm(request), "http://" + request.Headers["Host"] + "/");
                if (reply == null)
                {
                    Console.WriteLine("unknown path " + shown);
                    reply = Handlers.Fail(0, "unknown action");
                }
                status = reply.ContainsKey("status") ? reply["status"].ToString() : "-";
                if (!string.IsNullOrEmpty(statePath))
                {
                    state.Save(statePath);
                }
            }
            catch (Exception e)
            {
                code = 500;
                reply = Handlers.Fail(0, e.Message);
                status = e.ToString();
            }
            Console.WriteLine(request.HttpMethod + " " + shown + " -> " + (code == 200 ? string.Empty : code + " ") + status);
            byte[] body = new UTF8Encoding(false).GetBytes(reply.ToJson());
            context.Response.StatusCode = code;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        // A file the game downloads: an asset bundle from the bundles folder beside the server, or a data-file update from the Apps folder (what the download and update hosts hold).
        static void ServeBundle(HttpListenerContext context, string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, path);
            bool found = File.Exists(file);
            byte[] body = found ? File.ReadAllBytes(file) : new byte[0];
            Console.WriteLine(context.Request.HttpMethod + " /" + path + " -> " + (found ? "200" : "404"));
            context.Response.StatusCode = found ? 200 : 404;
            context.Response.ContentType = "application/octet-stream";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        // The query string and the posted fields, url-encoded or multipart.
        static Form ReadForm(HttpListenerRequest request)
        {
            Form form = new Form();
            AddEncoded(form, request.Url.Query.TrimStart('?'));
            if (!request.HasEntityBody)
            {
                return form;
            }
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            string type = request.ContentType ?? string.Empty;
            int boundaryAt = type.IndexOf("boundary=", StringComparison.Ordinal);
            if (type.StartsWith("multipart/form-data", StringComparison.Ordinal) && boundaryAt >= 0)
            {
                AddMultipart(form, body, "--" + type.Substring(boundaryAt + 9).Trim('"'));
            }
            else
            {
                AddEncoded(form, body);
            }
            return form;
        }

        static void AddEncoded(Form form, string text)
        {
            foreach (string pair in text.Split('&'))
            {
                if (pair == string.Empty)
                {
                    continue;
                }
                int eq = pair.IndexOf('=');
                string name = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                form[name] = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
        }

        static void AddMultipart(Form form, string body, string boundary)
        {
            foreach (string part in body.Split(boundary))
            {
                int headerEnd = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                int nameAt = part.IndexOf("name=\"", StringComparison.Ordinal);
                if (headerEnd < 0 || nameAt < 0 || nameAt > headerEnd)
                {
                    continue;
                }
                string name = part.Substring(nameAt + 6, part.IndexOf('"', nameAt + 6) - nameAt - 6);
                string value = part.Substring(headerEnd + 4);
                form[name] = value.EndsWith("\r\n", StringComparison.Ordinal) ? value.Substring(0, value.Length - 2) : value;
            }
        }
    }
}
