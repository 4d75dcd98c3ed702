// Stand-in for the Firebase database client (not served): posts objects as JSON over HTTP to
// the database's REST address, {url}{child}.json.
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Firebase.Database.Query;

namespace Firebase.Database
{
    public class FirebaseClient
    {
        internal static readonly HttpClient Http = new HttpClient();

        public FirebaseClient(string baseUrl)
        {
            BaseUrl = baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/";
        }

        public string BaseUrl { get; }

        public ChildQuery Child(string resourceName) => new ChildQuery(this, resourceName);
    }
}

namespace Firebase.Database.Query
{
    public class ChildQuery
    {
        public ChildQuery(FirebaseClient client, string path)
        {
            Client = client;
            Path = path;
        }

        public FirebaseClient Client { get; }
        public string Path { get; }

        public string Url => Client.BaseUrl + Path + ".json";
    }

    public static class QueryExtensions
    {
        /// <summary>
        /// Posts the object under the child; the database answers with the key it made.
        /// generateKeyOffline is kept for the caller's signature: the key comes from the server.
        /// </summary>
        public static async Task<string> PostAsync<T>(this ChildQuery query, T obj, bool generateKeyOffline = true)
        {
            var json = JsonSerializer.Serialize(obj);
            using var content = new StringContent(json, Encoding.UTF8, "application/json");
            using var response = await FirebaseClient.Http.PostAsync(query.Url, content);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }
    }
}
