// Stand-in for the game's stats/data server (PHP) that PhpManage posts to: a small HTTP server on
// 127.0.0.1 answering the form posts under /Game/ (paths matched case-insensitively):
//   PlayerMain.php     GameName                 -> registers a player, answers [{"ID":<new id>}]
//   GameMessage.php    GameName,ID,Active,Value -> stores the message, answers OK
//   GetData.php        Value=<key>              -> answers {"key":<value>} from GetData.json, "" if unknown
//   GetGameMessage.php GameName                 -> answers that game's stored messages as a JSON array
// GetData.json is read on each request from <dataDir>/GetData.json if present, else from
// PhpServer/GetData.json beside the program. With a dataDir, players and messages are also appended
// to players.txt and messages.jsonl there and reloaded on the next start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;

namespace PhpServer
{
    public sealed record StatsMessage(string GameName, string ID, string Active, string Value);

    public sealed class StatsServer : IDisposable
    {
        static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        readonly object gate = new object();
        readonly List<string> players = new List<string>();
        readonly List<StatsMessage> messages = new List<StatsMessage>();
        readonly string dataDir;
        HttpListener listener;
        int nextId = 1;

        /// <summary>Base address, e.g. "http://127.0.0.1:40103" (no trailing slash).</summary>
        public string Url { get; private set; }
        public int Port { get; private set; }

        StatsServer(string dataDir) { this.dataDir = dataDir; }

        /// <summary>Starts listening on 127.0.0.1 (port 0 = pick a free one) and returns the running server.</summary>
        public static StatsServer Start(string dataDir = null, int port = 0)
        {
            var s = new StatsServer(dataDir);
            s.Load();
            for (int attempt = 0; ; attempt++)
            {
                int p = port != 0 ? port : FreePort();
                var l = new HttpListener();
                l.Prefixes.Add("http://127.0.0.1:" + p + "/");
                try { l.Start(); }
                catch (HttpListenerException) when (port == 0 && attempt < 5) { l.Close(); continue; }
                s.listener = l;
                s.Port = p;
                s.Url = "http://127.0.0.1:" + p;
                break;
            }
            Task.Run(s.Loop);
            return s;
        }

        /// <summary>Snapshots of what the server has recorded so far.</summary>
        public IReadOnlyList<string> PlayerIds { get { lock (gate) return players.ToArray(); } }
        public IReadOnlyList<StatsMessage> Messages { get { lock (gate) return messages.ToArray(); } }

        public void Stop() { try { listener.Close(); } catch (ObjectDisposedException) { } }
        public void Dispose() => Stop();

        static int FreePort()
        {
            var t = new TcpListener(IPAddress.Loopback, 0);
            t.Start();
            int p = ((IPEndPoint)t.LocalEndpoint).Port;
            t.Stop();
            return p;
        }

        async Task Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); } catch (Exception) { return; } // stopped
                _ = Task.Run(() => Serve(ctx));
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            try
            {
                string body;
                using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
                var form = System.Web.HttpUtility.ParseQueryString(body);
                var query = ctx.Request.QueryString;
                string F(string name) => form[name] ?? query[name] ?? string.Empty;

                int status = 200;
                string answer;
                switch (ctx.Request.Url.AbsolutePath.ToLowerInvariant())
                {
                    case "/game/playermain.php": answer = Register(F("GameName")); break;
                    case "/game/gamemessage.php":
                        Record(new StatsMessage(F("GameName"), F("ID"), F("Active"), F("Value")));
                        answer = "OK";
                        break;
                    case "/game/getdata.php": answer = GetData(F("Value")); break;
                    case "/game/getgamemessage.php":
                        string game = F("GameName");
                        answer = JsonSerializer.Serialize(Messages.Where(m => m.GameName == game), Json);
                        break;
                    default: status = 404; answer = "Not Found"; break;
                }
                var bytes = Encoding.UTF8.GetBytes(answer);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = (answer.StartsWith("[") || answer.StartsWith("{") ? "application/json" : "text/plain") + "; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("StatsServer: " + e.Message);
                try { ctx.Response.StatusCode = 500; } catch (Exception) { }
            }
            finally { try { ctx.Response.Close(); } catch (Exception) { } }
        }

        string Register(string gameName)
        {
            lock (gate)
            {
                string id = (nextId++).ToString();
                players.Add(id);
                if (dataDir != null) File.AppendAllText(Path.Combine(dataDir, "players.txt"), id + "\t" + gameName + "\n");
                return "[{\"ID\":" + id + "}]";
            }
        }

        void Record(StatsMessage m)
        {
            lock (gate)
            {
                messages.Add(m);
                if (dataDir != null) File.AppendAllText(Path.Combine(dataDir, "messages.jsonl"), JsonSerializer.Serialize(m, Json) + "\n");
            }
        }

        string GetData(string key)
        {
            string b = AppContext.BaseDirectory, value = "\"\"";
            string file = new[] { dataDir == null ? null : Path.Combine(dataDir, "GetData.json"),
                Path.Combine(b, "PhpServer", "GetData.json"), Path.Combine(b, "GetData.json") }.FirstOrDefault(File.Exists);
            if (file != null)
            {
                using var doc = JsonDocument.Parse(File.ReadAllText(file));
                if (doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty(key, out var v))
                    value = v.GetRawText();
            }
            return "{\"key\":" + value + "}";
        }

        void Load()
        {
            if (dataDir == null) return;
            Directory.CreateDirectory(dataDir);
            string p = Path.Combine(dataDir, "players.txt"), m = Path.Combine(dataDir, "messages.jsonl");
            if (File.Exists(p))
                foreach (var line in File.ReadAllLines(p).Where(l => l.Length > 0))
                {
                    string id = line.Split('\t')[0];
                    players.Add(id);
                    if (int.TryParse(id, out int n) && n >= nextId) nextId = n + 1;
                }
            if (File.Exists(m))
                foreach (var line in File.ReadAllLines(m).Where(l => l.Length > 0))
                    messages.Add(JsonSerializer.Deserialize<StatsMessage>(line));
        }
    }
}
