// Stand-in state for Prime31's Facebook plugin (FacebookAndroid, Prime31.Facebook): the session of this
// program, and, shared by every program on this machine through one file (facebook.json in the folder
// FB_STANDIN_DIR, default ~/.config/facebook-standin), the users who logged in through it (each other's
// friends, installed), app requests between them and recorded shares.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Prime31
{
    public static class FacebookStandIn
    {
        public static string UserId;
        public static string UserName;
        public static string AccessToken;
        /// <summary>Every user known to the stand-in, the session user too: {id, name, installed}.</summary>
        public static readonly List<Dictionary<string, object>> Friends = new List<Dictionary<string, object>>();
        /// <summary>Requests in the Graph shape: {id, from{id,name}, to{id,name}, data, message, created_time}.</summary>
        public static readonly List<Dictionary<string, object>> Requests = new List<Dictionary<string, object>>();
        /// <summary>The dialog's parameters and the sharing user's id, "from".</summary>
        public static readonly List<Dictionary<string, object>> Shares = new List<Dictionary<string, object>>();
        private static long _requestSeq = 400000000000000;
        // Calls of Shared inside Shared run on the state already read.
        private static int _depth;

        public static string Folder
        {
            get
            {
                return Environment.GetEnvironmentVariable("FB_STANDIN_DIR")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "facebook-standin");
            }
        }

        /// <summary>
        /// Runs f on the shared state: the file is read into the lists, under a lock that keeps other
        /// programs out, and written back after if f changed it.
        /// </summary>
        public static T Shared<T>(Func<T> f)
        {
            if (_depth > 0)
                return f();
            Directory.CreateDirectory(Folder);
            string file = Path.Combine(Folder, "facebook.json");
            using (FileStream lockFile = Lock(file + ".lock"))
            {
                _depth++;
                string text = File.Exists(file) ? File.ReadAllText(file) : null;
                Dictionary<string, object> state = Json.jsonDecode(text) as Dictionary<string, object>;
                Load(Friends, state, "users");
                Load(Requests, state, "requests");
                Load(Shares, state, "shares");
                _requestSeq = state != null ? (long)state["seq"] : 400000000000000;
                T result;
                try
                {
                    result = f();
                }
                finally
                {
                    _depth--;
                }
                state = new Dictionary<string, object> { { "users", Friends }, { "requests", Requests }, { "shares", Shares }, { "seq", _requestSeq } };
                string json = Json.jsonEncode(state);
                if (json != text)
                    File.WriteAllText(file, json);
                return result;
            }
        }

        private static FileStream Lock(string path)
        {
            while (true)
            {
                try
                {
                    return new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                }
                catch (IOException)
                {
                    Thread.Sleep(10);
                }
            }
        }

        private static void Load(List<Dictionary<string, object>> list, Dictionary<string, object> state, string key)
        {
            list.Clear();
            if (state != null)
                foreach (object o in (List<object>)state[key])
                    list.Add((Dictionary<string, object>)o);
        }

        /// <summary>The session ends and the shared state is emptied.</summary>
        public static void Reset()
        {
            UserId = UserName = AccessToken = null;
            Shared(() =>
            {
                Friends.Clear();
                Requests.Clear();
                Shares.Clear();
                return true;
            });
        }

        /// <summary>A user known to the stand-in, as one who logged in; a known id keeps its entry.</summary>
        public static void AddFriend(string id, string name, bool installed = true)
        {
            Shared(() =>
            {
                if (NameOf(id) == null)
                    Friends.Add(new Dictionary<string, object> { { "id", id }, { "name", name }, { "installed", installed } });
                return true;
            });
        }

        public static string AddRequest(string fromId, string toId, string data, string message)
        {
            return Shared(() =>
            {
                string id = (++_requestSeq) + "_" + toId;
                Dictionary<string, object> request = new Dictionary<string, object>();
                request["id"] = id;
                request["from"] = user(fromId);
                request["to"] = user(toId);
                if (data != null)
                    request["data"] = data;
                if (message != null)
                    request["message"] = message;
                request["created_time"] = DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss'+0000'", CultureInfo.InvariantCulture);
                Requests.Add(request);
                return id;
            });
        }

        /// <summary>The name of a known user; null for anyone else.</summary>
        public static string NameOf(string id)
        {
            foreach (Dictionary<string, object> f in Friends)
                if ((string)f["id"] == id)
                    return (string)f["name"];
            return null;
        }

        private static Dictionary<string, object> user(string id)
        {
            Dictionary<string, object> u = new Dictionary<string, object> { { "id", id } };
            string name = NameOf(id);
            if (name != null)
                u["name"] = name;
            return u;
        }
    }
}
