// Stand-in for the game's server and for Deezer's track API, which cannot be had here: an HTTP
// service on the loopback address given at its start. It serves api/Punchline and api/MusicBoss
// from the project's own generators, QuestionManagementText and QuestionManagementMusic, keeps the
// rows of tables/Score, and answers track/{id} for the songs of QuestionManagementMusic's catalogue
// with a preview address on this service, where a small audio file is served.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using mbossService.DataObjects;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Backend
{
    public sealed class Server : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly List<JObject> _scores = new List<JObject>();
        readonly Dictionary<string, Songline> _tracks;

        /// <param name="address">host:port on the loopback, e.g. 127.0.0.1:5080</param>
        public Server(string address)
        {
            Address = "http://" + address + "/";
            _tracks = new QuestionManagementMusic("", 0, false).TotalQuestion.ToDictionary(s => s.SongId);
            _listener.Prefixes.Add(Address);
            _listener.Start();
            Task.Run(Listen);
        }

        public string Address { get; }

        public static void Main(string[] args)
        {
            using (var server = new Server(args.Length > 0 ? args[0] : "127.0.0.1:5080"))
            {
                Console.WriteLine("Backend stand-in listening on " + server.Address);
                Task.Delay(-1).Wait();
            }
        }

        async Task Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(context));
            }
        }

        void Serve(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath.Trim('/').Split('/');
            var query = request.QueryString;
            int status = 200;
            object answer;
            try
            {
                switch (path[0])
                {
                    case "api" when path[1] == "Punchline":
                        answer = new QuestionManagementText(query["appName"], byte.Parse(query["gameLevel"]), false).QuestionDisplay(bool.Parse(query["isArtist"]));
                        break;
                    case "api" when path[1] == "MusicBoss":
                        answer = new QuestionManagementMusic(query["appName"], byte.Parse(query["gameLevel"]), false).QuestionDisplay(bool.Parse(query["isArtist"]));
                        break;
                    case "tables" when path[1] == "Score":
                        answer = Scores(request.HttpMethod, path.Length > 2 ? path[2] : null, request.HasEntityBody ? JObject.Parse(new StreamReader(request.InputStream).ReadToEnd()) : null);
                        break;
                    case "track":
                        answer = Track(path[1], request.Url.GetLeftPart(UriPartial.Authority));
                        break;
                    case "preview" when _tracks.ContainsKey(Path.GetFileNameWithoutExtension(path[1])):
                        Write(context, 200, "audio/wav", Preview());
                        return;
                    default:
                        status = 404;
                        answer = new { error = "Not found" };
                        break;
                }
            }
            catch (KeyNotFoundException e)
            {
                status = 404;
                answer = new { error = e.Message };
            }
            catch (Exception e)
            {
                status = 500;
                answer = new { error = e.Message };
            }
            Write(context, status, "application/json", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer)));
        }

        object Scores(string method, string id, JObject row)
        {
            lock (_scores)
            {
                switch (method)
                {
                    case "GET":
                        return _scores.ToList();
                    case "POST":
                        row["id"] = Guid.NewGuid().ToString("N");
                        _scores.Add(row);
                        return row;
                    case "PATCH":
                        var stored = _scores.FirstOrDefault(s => (string)s["id"] == id) ?? throw new KeyNotFoundException("No Score row " + id);
                        stored.Merge(row);
                        return stored;
                    default:
                        throw new NotSupportedException(method);
                }
            }
        }

        /// <summary>Deezer's answer for a track: a catalogue song, or Deezer's error answer.</summary>
        object Track(string id, string authority)
        {
            if (!_tracks.TryGetValue(id, out var song))
                return new { error = new { type = "DataException", message = "no data", code = 800 } };
            // Deezer's track answer carries many more fields than these three, and its preview
            // address points at Deezer's servers, not back at this service.
            return new { id = long.Parse(id), title = song.SongName, preview = authority + "/preview/" + id + ".wav" };
        }

        /// <summary>A tenth of a second of silence as a WAV file.</summary>
        static byte[] Preview()
        {
            // Every track gets this same silent clip, unlike Deezer, whose previews are 30-second
            // MP3 clips of each song.
            const int rate = 8000, samples = rate / 10;
            var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                writer.Write(36 + samples);
                writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                writer.Write(16);
                writer.Write((short)1);
                writer.Write((short)1);
                writer.Write(rate);
                writer.Write(rate);
                writer.Write((short)1);
                writer.Write((short)8);
                writer.Write(Encoding.ASCII.GetBytes("data"));
                writer.Write(samples);
                writer.Write(Enumerable.Repeat((byte)128, samples).ToArray());
            }
            return stream.ToArray();
        }

        static void Write(HttpListenerContext context, int status, string type, byte[] body)
        {
            var response = context.Response;
            response.StatusCode = status;
            response.ContentType = type;
            response.ContentLength64 = body.Length;
            if (context.Request.HttpMethod != "HEAD")
                response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
