// Stand-in for Microsoft.Azure.Mobile.Client (Microsoft.WindowsAzure.MobileServices), which NuGet
// does not serve here: only the members the app calls. It does real HTTP with Newtonsoft.Json:
// GET {base}/api/{name}?params, GET/POST {base}/tables/{Type}, PATCH {base}/tables/{Type}/{id}.
// The setting MOBILE_SERVICE_URL, when set, replaces the address the code gives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.WindowsAzure.MobileServices
{
    public class MobileServiceInvalidOperationException : InvalidOperationException
    {
        public MobileServiceInvalidOperationException(string message, HttpResponseMessage response) : base(message)
        {
            Response = response;
        }

        public HttpResponseMessage Response { get; }
    }

    public class MobileServiceClient : IDisposable
    {
        readonly HttpClient _http = new HttpClient();

        public MobileServiceClient(string mobileAppUri)
        {
            var setting = Environment.GetEnvironmentVariable("MOBILE_SERVICE_URL");
            MobileAppUri = new Uri((string.IsNullOrEmpty(setting) ? mobileAppUri : setting).TrimEnd('/') + "/");
        }

        public Uri MobileAppUri { get; }

        public async Task<T> InvokeApiAsync<T>(string apiName, HttpMethod method, IDictionary<string, string> parameters)
        {
            var query = string.Join("&", (parameters ?? new Dictionary<string, string>())
                .Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? "")));
            var json = await SendAsync(new HttpRequestMessage(method, "api/" + apiName + (query.Length > 0 ? "?" + query : "")));
            return JsonConvert.DeserializeObject<T>(json);
        }

        public IMobileServiceTable<T> GetTable<T>()
        {
            // The table name here is always the type's own name. The real client can also take it
            // from a DataTable attribute on the type.
            return new MobileServiceTable<T>(this, typeof(T).Name);
        }

        internal async Task<string> SendAsync(HttpRequestMessage request)
        {
            request.RequestUri = new Uri(MobileAppUri, request.RequestUri.ToString());
            var response = await _http.SendAsync(request);
            var body = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
                throw new MobileServiceInvalidOperationException($"The request could not be completed. ({(int)response.StatusCode} {response.ReasonPhrase})", response);
            return body;
        }

        public void Dispose()
        {
            _http.Dispose();
        }
    }

    public interface IMobileServiceTableQuery<T>
    {
        IMobileServiceTableQuery<T> Where(Expression<Func<T, bool>> predicate);
        IMobileServiceTableQuery<T> Take(int count);
        Task<IEnumerable<T>> ToEnumerableAsync();
        Task<List<T>> ToListAsync();
        /// <summary>
        /// In the real client ToCollectionAsync gives a MobileServiceCollection that can load
        /// further pages. Here it is just the list from ToListAsync.
        /// </summary>
        Task<List<T>> ToCollectionAsync();
    }

    public interface IMobileServiceTable<T> : IMobileServiceTableQuery<T>
    {
        Task InsertAsync(T instance);
        Task UpdateAsync(T instance);
    }

    /// <summary>
    /// Reads the whole table and applies the query's filter and count to the rows it gets back.
    /// </summary>
    class MobileServiceTable<T> : IMobileServiceTable<T>
    {
        readonly MobileServiceClient _client;
        readonly string _name;
        readonly List<Func<T, bool>> _filters = new List<Func<T, bool>>();
        int? _take;

        public MobileServiceTable(MobileServiceClient client, string name)
        {
            _client = client;
            _name = name;
        }

        public IMobileServiceTableQuery<T> Where(Expression<Func<T, bool>> predicate)
        {
            var query = Copy();
            query._filters.Add(predicate.Compile());
            return query;
        }

        public IMobileServiceTableQuery<T> Take(int count)
        {
            var query = Copy();
            query._take = count;
            return query;
        }

        MobileServiceTable<T> Copy()
        {
            var query = new MobileServiceTable<T>(_client, _name) { _take = _take };
            query._filters.AddRange(_filters);
            return query;
        }

        public async Task<List<T>> ToListAsync()
        {
            var json = await _client.SendAsync(new HttpRequestMessage(HttpMethod.Get, "tables/" + _name));
            // The real client sends Where and Take to the server as $filter and $top on the
            // request. Here the request carries neither, so the server returns every row.
            var rows = JsonConvert.DeserializeObject<List<T>>(json).Where(row => _filters.All(f => f(row)));
            return (_take.HasValue ? rows.Take(_take.Value) : rows).ToList();
        }

        public async Task<IEnumerable<T>> ToEnumerableAsync()
        {
            return await ToListAsync();
        }

        public Task<List<T>> ToCollectionAsync()
        {
            return ToListAsync();
        }

        public async Task InsertAsync(T instance)
        {
            var json = await _client.SendAsync(new HttpRequestMessage(HttpMethod.Post, "tables/" + _name) { Content = Body(instance) });
            JsonConvert.PopulateObject(json, instance);
        }

        public async Task UpdateAsync(T instance)
        {
            var id = (string)JObject.FromObject(instance)["id"];
            var json = await _client.SendAsync(new HttpRequestMessage(new HttpMethod("PATCH"), "tables/" + _name + "/" + Uri.EscapeDataString(id)) { Content = Body(instance) });
            JsonConvert.PopulateObject(json, instance);
        }

        static StringContent Body(T instance)
        {
            return new StringContent(JsonConvert.SerializeObject(instance), Encoding.UTF8, "application/json");
        }
    }
}
