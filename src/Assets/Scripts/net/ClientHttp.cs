using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Assets.Scripts.net
{
    /// <summary>
    /// HTTP requests as coroutines through WWW; the callback, when given, gets the response text,
    /// or the error text when the request failed.
    /// </summary>
    public class ClientHttp
    {
        private static ClientHttp _instance;

        public static ClientHttp getInstance()
        {
            if (_instance == null)
            {
                _instance = new ClientHttp();
            }
            return _instance;
        }

        public IEnumerator POST(string url, Dictionary<string, string> fields, Action<string> callback)
        {
            WWWForm form = new WWWForm();
            foreach (KeyValuePair<string, string> field in fields)
            {
                form.AddField(field.Key, field.Value);
            }
            WWW www = new WWW(url, form);
            yield return www;
            done(www, callback);
        }

        /// <summary>The values are put in the query string as they are (callers pass them encoded).</summary>
        public IEnumerator GET(string url, Dictionary<string, string> fields, Action<string> callback)
        {
            StringBuilder query = new StringBuilder(url);
            char sep = url.Contains("?") ? '&' : '?';
            foreach (KeyValuePair<string, string> field in fields)
            {
                query.Append(sep).Append(field.Key).Append('=').Append(field.Value);
                sep = '&';
            }
            WWW www = new WWW(query.ToString());
            yield return www;
            done(www, callback);
        }

        private void done(WWW www, Action<string> callback)
        {
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log("http: " + www.error);
            }
            if (callback != null)
            {
                callback(string.IsNullOrEmpty(www.error) ? www.text : www.error);
            }
        }
    }
}
