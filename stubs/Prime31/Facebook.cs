// Stand-in for Prime31 P31RestKit's Facebook Graph client (Prime31.Facebook, HTTPVerb): answers the
// Graph paths the game uses from FacebookStandIn's shared state, synchronously, with an error when there
// is no session.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Prime31
{
    public enum HTTPVerb
    {
        GET,
        POST,
        PUT,
        DELETE
    }

    public class Facebook
    {
        public static Facebook instance = new Facebook();

        public string appAccessToken;

        public void getAppAccessToken(string appId, string appSecret)
        {
            // The token is derived locally from the id and secret and set before this returns,
            // with no request made, whereas Prime31's client gets the app token from Facebook over
            // HTTP and sets it only once the response arrives.
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(appId + "|" + appSecret));
            appAccessToken = appId + "|" + Convert.ToHexString(hash).Substring(0, 27).ToLowerInvariant();
        }

        public void graphRequest(string path, Action<string, object> completionHandler)
        {
            graphRequest(path, HTTPVerb.GET, null, completionHandler);
        }

        public void graphRequest(string path, HTTPVerb verb, Action<string, object> completionHandler)
        {
            graphRequest(path, verb, null, completionHandler);
        }

        /// <summary>
        /// In this stub the completion handler runs before this call returns and is answered from
        /// the shared state in FacebookStandIn, whereas Prime31's client sends an HTTP request and
        /// calls the handler later, when the Graph response comes in.
        /// </summary>
        public void graphRequest(string path, HTTPVerb verb, Dictionary<string, object> parameters, Action<string, object> completionHandler)
        {
            string error = null;
            object result = FacebookStandIn.Shared(() => answer(path, verb, parameters, out error));
            if (completionHandler != null)
                completionHandler(error, error == null ? result : null);
        }

        public void post(string path, Dictionary<string, object> parameters, Action<string, object> completionHandler)
        {
            graphRequest(path, HTTPVerb.POST, parameters, completionHandler);
        }

        public void getFriends(Action<string, object> completionHandler)
        {
            graphRequest("me/friends", completionHandler);
        }

        public void getAppFriends(Action<string, object> completionHandler)
        {
            graphRequest("me/friends?fields=id,name,installed", completionHandler);
        }

        private object answer(string path, HTTPVerb verb, Dictionary<string, object> parameters, out string error)
        {
            error = null;
            if (FacebookStandIn.UserId == null)
            {
                error = "OAuthException: no active session";
                return null;
            }
            Dictionary<string, string> query = new Dictionary<string, string>();
            string[] pq = path.Split('?');
            if (pq.Length > 1)
                foreach (string pair in pq[1].Split('&'))
                {
                    string[] kv = pair.Split('=');
                    query[kv[0]] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : string.Empty;
                }
            string method;
            if (query.TryGetValue("method", out method) && method.ToLowerInvariant() == "delete")
                verb = HTTPVerb.DELETE;
            string fields;
            if (!query.TryGetValue("fields", out fields))
                fields = "id,name";
            List<string> fieldList = new List<string>(fields.Split(','));

            string[] parts = pq[0].Trim('/').Split('/');
            string node = parts[0] == "me" ? FacebookStandIn.UserId : parts[0];

            if (parts.Length == 1 && verb == HTTPVerb.DELETE)
            {
                Dictionary<string, object> request = FacebookStandIn.Requests.Find(r => (string)r["id"] == node);
                if (request == null)
                {
                    error = "GraphMethodException: unknown request " + node;
                    return null;
                }
                FacebookStandIn.Requests.Remove(request);
                return true;
            }
            if (parts.Length == 1 && verb == HTTPVerb.GET)
            {
                string name = FacebookStandIn.NameOf(node);
                if (name == null)
                {
                    error = "GraphMethodException: unknown object " + node;
                    return null;
                }
                Dictionary<string, object> user = new Dictionary<string, object> { { "id", node } };
                if (fieldList.Contains("name"))
                    user["name"] = name;
                if (fieldList.Contains("picture"))
                {
                    Dictionary<string, object> data = new Dictionary<string, object> { { "url", "http://127.0.0.1:9/picture/" + node + ".jpg" }, { "is_silhouette", false } };
                    user["picture"] = new Dictionary<string, object> { { "data", data } };
                }
                return user;
            }
            if (parts.Length == 2 && parts[1] == "apprequests" && verb == HTTPVerb.GET)
            {
                List<object> list = new List<object>();
                foreach (Dictionary<string, object> r in FacebookStandIn.Requests)
                    if ((string)((Dictionary<string, object>)r["to"])["id"] == node)
                        list.Add(r);
                return new Dictionary<string, object> { { "data", list } };
            }
            if (parts.Length == 2 && parts[1] == "apprequests" && verb == HTTPVerb.POST)
            {
                object data, message;
                parameters = parameters ?? new Dictionary<string, object>();
                parameters.TryGetValue("data", out data);
                parameters.TryGetValue("message", out message);
                FacebookStandIn.AddRequest(FacebookStandIn.UserId, node, data as string, message as string);
                return true;
            }
            if (parts.Length == 2 && parts[1] == "friends" && verb == HTTPVerb.GET && node == FacebookStandIn.UserId)
            {
                List<object> list = new List<object>();
                foreach (Dictionary<string, object> f in FacebookStandIn.Friends)
                {
                    if ((string)f["id"] == node)
                        continue;
                    Dictionary<string, object> friend = new Dictionary<string, object> { { "id", f["id"] }, { "name", f["name"] } };
                    if (fieldList.Contains("installed") && (bool)f["installed"])
                        friend["installed"] = true;
                    list.Add(friend);
                }
                return new Dictionary<string, object> { { "data", list } };
            }
            // This stub knows only the Graph paths handled above, so any other request gets this
            // error rather than what the Graph API would answer.
            error = "GraphMethodException: unsupported request " + verb + " " + path;
            return null;
        }
    }
}
