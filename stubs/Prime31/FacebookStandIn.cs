// Stand-in state for Prime31's Facebook plugin (FacebookAndroid, Prime31.Facebook): the session, the
// session user's friends, app requests between users and recorded shares. For tests and the debug platform.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Prime31
{
    public static class FacebookStandIn
    {
        public static string UserId;
        public static string UserName;
        public static string AccessToken;
        /// <summary>{id, name, installed}</summary>
        public static readonly List<Dictionary<string, object>> Friends = new List<Dictionary<string, object>>();
        /// <summary>Requests in the Graph shape: {id, from{id,name}, to{id,name}, data, message, created_time}.</summary>
        public static readonly List<Dictionary<string, object>> Requests = new List<Dictionary<string, object>>();
        public static readonly List<Dictionary<string, string>> Shares = new List<Dictionary<string, string>>();
        private static long _requestSeq = 400000000000000;

        public static void Reset()
        {
            UserId = UserName = AccessToken = null;
            Friends.Clear();
            Requests.Clear();
            Shares.Clear();
        }

        public static void AddFriend(string id, string name, bool installed = true)
        {
            Friends.Add(new Dictionary<string, object> { { "id", id }, { "name", name }, { "installed", installed } });
        }

        public static string AddRequest(string fromId, string toId, string data, string message)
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
        }

        /// <summary>The name of the session user or of a friend; null for anyone else.</summary>
        public static string NameOf(string id)
        {
            if (id == UserId)
                return UserName;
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
