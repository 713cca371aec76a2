// Stand-in for the Unity engine's web and JSON services (WWW, WWWForm, JsonUtility). WWW speaks real
// HTTP, but only to this machine: hosts in WWW.HostMap are sent to their mapped address, loopback
// addresses go as they are, and any other host fails at once with "network unavailable".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

        /// <summary>The fields as application/x-www-form-urlencoded.</summary>
        internal byte[] data
        {
            get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)))); }
        }
    }

    /// <summary>A GET (or a POST with a form) on a background task; a coroutine yielding it resumes once it's done.</summary>
    public class WWW : CustomYieldInstruction
    {
        /// <summary>Host name to "host:port" (or "http://host:port") it is sent to instead, e.g. the promo host to "127.0.0.1:5555".</summary>
        public static readonly Dictionary<string, string> HostMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Redirects are not followed here, so a redirect response ends the request with its 3xx
        /// status as the error, and a request gives up after 30 seconds with a connection error.
        /// Unity's WWW follows redirects and has no timeout by default.
        /// </summary>
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false, AllowAutoRedirect = false }) { Timeout = TimeSpan.FromSeconds(30) };
        static int pending;
        volatile bool done;
        byte[] data = new byte[0];
        string failure;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            var target = Route(url);
            if (target == null)
            {
                failure = "network unavailable";
                done = true;
                return;
            }
            Interlocked.Increment(ref pending);
            Task.Run(() => Fetch(target, form));
        }

        public string error { get { return done ? failure : null; } }
        public byte[] bytes { get { return done ? data : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }
        public override bool keepWaiting { get { return !done; } }

        public void LoadImageIntoTexture(Texture2D texture) { texture.LoadImage(bytes); }

        /// <summary>Blocks until every request in flight is done (the loop's clock isn't wall time); false on timeout.</summary>
        public static bool WaitPending(int millisecondsTimeout = 10000)
        {
            var clock = Stopwatch.StartNew();
            while (Volatile.Read(ref pending) > 0)
            {
                if (clock.ElapsedMilliseconds > millisecondsTimeout) return false;
                Thread.Sleep(1);
            }
            return true;
        }

        static Uri Route(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || (uri.Scheme != "http" && uri.Scheme != "https")) return null;
            if (HostMap.TryGetValue(uri.Host, out var to))
            {
                var mapped = new Uri(to.Contains("://") ? to : "http://" + to);
                return new UriBuilder(uri) { Scheme = mapped.Scheme, Host = mapped.Host, Port = mapped.Port }.Uri;
            }
            return uri.IsLoopback ? uri : null;
        }

        async Task Fetch(Uri target, WWWForm form)
        {
            try
            {
                var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, target);
                if (form != null)
                {
                    request.Content = new ByteArrayContent(form.data);
                    request.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                }
                using (var response = await client.SendAsync(request))
                {
                    data = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = "Cannot connect to destination host (" + e.Message + ")";
            }
            done = true;
            Interlocked.Decrement(ref pending);
        }
    }

    /// <summary>
    /// Unity's JSON rules: public and [SerializeField] fields (no properties, no dictionaries),
    /// [Serializable] classes, arrays and List&lt;T&gt;, enums as numbers or names. Stand-in rule for
    /// the data files: an engine object field given as a string is loaded through Resources.
    /// </summary>
    public static class JsonUtility
    {
        static readonly JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            object target = Activator.CreateInstance(typeof(T), true);
            FromJsonOverwrite(json, target);
            return (T)target;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonDocument doc;
            try { doc = JsonDocument.Parse(json, options); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                Fill(objectToOverwrite, doc.RootElement);
            }
        }

        static void Fill(object target, JsonElement json)
        {
            for (var t = target.GetType(); t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serializable(f.FieldType)) continue;
                    if (json.TryGetProperty(f.Name, out var value)) f.SetValue(target, Read(value, f.FieldType, f.GetValue(target)));
                }
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray || IsList(t))
            {
                var e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                return (!t.IsArray || t.GetArrayRank() == 1) && !e.IsArray && !IsList(e) && Serializable(e);
            }
            if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t) || typeof(IDictionary).IsAssignableFrom(t)) return false;
            if (t.Namespace == "UnityEngine") return true; // the engine's own value types: Vector3, Color, Rect...
            return t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        static object Read(JsonElement v, Type t, object existing)
        {
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? existing : null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
            if (t.IsEnum)
            {
                if (v.ValueKind == JsonValueKind.String && Enum.TryParse(t, v.GetString(), true, out var named)) return named;
                return v.ValueKind == JsonValueKind.Number ? Enum.ToObject(t, v.GetInt64()) : existing;
            }
            if (t.IsPrimitive)
            {
                string s = v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
                try
                {
                    if (t == typeof(float) || t == typeof(double)) return Convert.ChangeType(double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
                    return Convert.ChangeType(decimal.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
                }
                catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException) { return existing; }
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return v.ValueKind == JsonValueKind.String ? Resources.Load(v.GetString(), t) : null;
            }
            if (t.IsArray || IsList(t))
            {
                if (v.ValueKind != JsonValueKind.Array) return existing;
                var e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = v.EnumerateArray().Select(x => Read(x, e, e.IsValueType ? Activator.CreateInstance(e) : null)).ToList();
                if (t.IsArray)
                {
                    var array = Array.CreateInstance(e, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in items) list.Add(item);
                return list;
            }
            if (v.ValueKind != JsonValueKind.Object) return existing;
            var target = existing ?? Activator.CreateInstance(t, true);
            Fill(target, v);
            return target;
        }
    }
}
