// Stands in for the game's web services service.example, stats.example and geoip.example: one local HTTP listener.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
    // Answers in the {"code":0,"data":{...}} form. Configs and level lists come from the bundled Resources/Json,
    // plus ServerData/server.json (the country, extra levels, pending shop fixes); users, posted rows and
    // claimed fixes are kept in the ServerData folder.
    public class LocalServer
    {
        static readonly Dictionary<string, string> packSuffix = new Dictionary<string, string>
        {
            { "11", "_France" }, { "22", "" }, { "33", "_Germany" }, { "44", "_Sweden" }, { "55", "_Danmark" }, { "66", "_Norway" }, { "77", "_Finland" }
        };

        readonly HttpListener listener = new HttpListener();
        readonly string folder, jsonFolder;
        readonly JObject settings;
        readonly object sync = new object();

        public string Url { get; private set; }
        public string Country { get; set; }
        // The user type handed to new and known users alike; an odd one puts them on ad plan B. Unset, it follows the
        // user id: 2 for an even id, 3 for an odd one, so that new users alternate between plans A and B.
        public int? UserType { get; set; }
        // The day the first bundled daily puzzle falls on (see Dailies).
        public DateTime? DailyFrom { get; set; }
        public Action<string> Log { get; set; } = line => UnityEngine.Debug.Log(line);

        // The data next to the program: ServerData/ and Resources/Json/.
        public LocalServer() : this(Path.Combine(AppContext.BaseDirectory, "ServerData"), Path.Combine(AppContext.BaseDirectory, "Resources", "Json"))
        {
        }

        public LocalServer(string folder, string jsonFolder)
        {
            this.folder = folder;
            this.jsonFolder = jsonFolder;
            settings = JObject.Parse(File.ReadAllText(Path.Combine(folder, "server.json")));
            Country = (string)settings["country"];
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            Task.Run(Loop);
        }

        public void Stop()
        {
            listener.Close();
        }

        async Task Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            string answer;
            try
            {
                answer = Answer(request.Url.AbsolutePath.TrimEnd('/'), Query(request.Url.Query), body);
            }
            catch (Exception e)
            {
                answer = JsonConvert.SerializeObject(new { code = 1, msg = e.Message });
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        static Dictionary<string, string> Query(string query)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string pair in query.TrimStart('?').Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                    values[pair.Substring(0, eq)] = WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return values;
        }

        static string Get(Dictionary<string, string> q, string key)
        {
            string value;
            return q.TryGetValue(key, out value) ? value : "";
        }

        string Answer(string path, Dictionary<string, string> q, string body)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            switch (name)
            {
                case "":
                    Log("[Server] geoip: " + Country);
                    return JsonConvert.SerializeObject(new { countryName = Country });
                case "insertrow":
                    string id = UserId(Get(q, "device_id"));
                    return Data(new { user_id = id, utype = UserType ?? (2 + int.Parse(id) % 2), tag = "" });
                case "getnewconfig":
                    return Data(new { content = Bundled("AdsNewConfigure") });
                case "getconf":
                    if (Get(q, "ctype") == "4")
                        return Data(new { content = ShopConfig() });
                    if (Get(q, "ctype") == "7")
                        return Data(new { content = Bundled("AdsIdConfigure") });
                    break;
                case "querytable":
                    return Data(new { qtype = 0, content = Levels(Get(q, "language")), language = int.Parse(Get(q, "language")), qid = "q" + Get(q, "language") });
                case "getquestion":
                    return Data(new { qtype = 1, content = Dailies(Get(q, "language")), language = int.Parse(Get(q, "language")), qid = "d" + Get(q, "language") + "-" + Today(0) });
                case "patchlist":
                    return PatchList(Get(q, "uid"));
                case "patchreport":
                    Keep("patchreport", "uid=" + Get(q, "uid") + "&val=" + Get(q, "val") + "&type=" + Get(q, "type"));
                    return Data(new { });
                case "insertlog":
                case "insertdaily":
                case "buyreport":
                    Keep(name, WebUtility.UrlDecode(body));
                    return name == "insertdaily" ? "{\"code\":0,\"data\":\"ok\"}" : Data(new { });
            }
            return JsonConvert.SerializeObject(new { code = 404, msg = "no " + path });
        }

        static string Data(object data)
        {
            return JsonConvert.SerializeObject(new { code = 0, data = data });
        }

        string Bundled(string name)
        {
            return JToken.Parse(File.ReadAllText(Path.Combine(jsonFolder, name + ".json"))).ToString(Formatting.None);
        }

        // The bundled list of that language index, plus the server's extra levels of it.
        string Levels(string language)
        {
            JArray levels = JArray.Parse(Bundled("Dictionary" + packSuffix[language]));
            JArray extra = settings["extraLevels"][language] as JArray;
            if (extra != null)
                foreach (JToken level in extra)
                    levels.Add(level);
            Log("[Server] querytable language " + language + ": " + levels.Count + " levels");
            return levels.ToString(Formatting.None);
        }

        // The bundled daily bodies, dated from today on: a date gets the one as many places after the first as the
        // date is days after DailyFrom (unset, the first one's own date), the list starting over past its end.
        string Dailies(string language)
        {
            JArray pool = JArray.Parse(Bundled("DailyDictionary" + packSuffix[language]));
            DateTime from = DailyFrom ?? DateTime.Parse(((string)pool[0]).Substring(0, 10), CultureInfo.InvariantCulture);
            int days = (DateTime.Today - from).Days;
            JArray dated = new JArray();
            for (int i = 0; i < pool.Count; i++)
            {
                string level = (string)pool[((days + i) % pool.Count + pool.Count) % pool.Count];
                dated.Add(Today(i) + level.Substring(level.IndexOf('%')));
            }
            return dated.ToString(Formatting.None);
        }

        static string Today(int days)
        {
            return DateTime.Now.AddDays(days).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        // A user id per device, handed out once and kept in users.txt.
        string UserId(string device)
        {
            lock (sync)
            {
                string file = Path.Combine(folder, "users.txt");
                string[] lines = File.Exists(file) ? File.ReadAllLines(file) : new string[0];
                foreach (string line in lines)
                    if (line.StartsWith(device + " "))
                        return line.Substring(device.Length + 1);
                string id = (100001 + lines.Length).ToString();
                File.AppendAllText(file, device + " " + id + Environment.NewLine);
                Log("[Server] insertrow: new user " + id);
                return id;
            }
        }

        // The bundled shop config with the fields of server.json's "shopConfig" put over it.
        string ShopConfig()
        {
            JObject config = JObject.Parse(Bundled("ShopConfig"));
            JObject changes = settings["shopConfig"] as JObject;
            if (changes != null)
                config.Merge(changes, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
            return config.ToString(Formatting.None);
        }

        // A fix of server.json's "shopFixes" (user id to {"coins": N, "type": T}) is pending until its report is kept.
        string PatchList(string uid)
        {
            JToken fix = settings["shopFixes"][uid];
            bool reported = File.Exists(Path.Combine(folder, "log.txt")) && File.ReadLines(Path.Combine(folder, "log.txt")).Any(l => l.StartsWith("patchreport uid=" + uid + "&"));
            if (fix == null || reported)
                return "{\"code\":0,\"data\":[]}";
            return Data(new { uid = uid, coins = (int)fix["coins"], type = (int)fix["type"] });
        }

        void Keep(string name, string row)
        {
            lock (sync)
                File.AppendAllText(Path.Combine(folder, "log.txt"), name + " " + row + Environment.NewLine);
            Log("[Server] " + name + " " + row);
        }
    }
}
