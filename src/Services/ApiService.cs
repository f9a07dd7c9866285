/*
 * Sends JSON requests to the app's web API and turns each reply into a typed result. Each public
 * helper builds a GET, or a POST whose body is the given object serialized by Newtonsoft.Json, for
 * one controller and action. It then hands the request to Send, with or without a loading dialog.
 * A reply with a non-success status yields default(T), which is null for reference types. Network
 * errors and timeouts are not caught and surface at the caller's await.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Newtonsoft.Json;

namespace LifeStyle.Services
{
    /// <summary>
    /// Calls the app's web API: {BaseUrl}api/{controller}/{action}. The base address comes from
    /// the setting LIFESTYLE_API_URL and points at this machine by default; uploaded images are
    /// served under the same address. A failed call returns the default of its result type.
    /// </summary>
    public class ApiService
    {
        /// <summary>
        /// Read on every call, so a change to the variable takes effect on the next request.
        /// </summary>
        public static string BaseUrl =>
            Environment.GetEnvironmentVariable("LIFESTYLE_API_URL") ?? "http://127.0.0.1:5080/";

        public static string ImageUrl => BaseUrl;

        /// <summary>
        /// One client is shared by all calls; a request lasting over 30 seconds throws a
        /// TaskCanceledException out of Send.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        static string Url(string controller, string action) => $"{BaseUrl}api/{controller}/{action}";

        static async Task<T> Send<T>(HttpRequestMessage request, bool loading)
        {
            using (loading ? UserDialogs.Instance.Loading() : null)
            using (var response = await client.SendAsync(request))
            {
                // The body of a failed reply is neither read nor deserialized.
                if (!response.IsSuccessStatusCode)
                    return default(T);
                return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
            }
        }

        static HttpRequestMessage Post<TBody>(TBody body, string controller, string action)
        {
            return new HttpRequestMessage(HttpMethod.Post, Url(controller, action))
            {
                Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")
            };
        }

        public static Task<TRes> GetOneWithPost<TRes, TBody>(TBody body, string controller, string action)
        {
            return Send<TRes>(Post(body, controller, action), true);
        }

        public static Task<TRes> GetOneWithOutLoading<TRes, TBody>(TBody body, string controller, string action)
        {
            return Send<TRes>(Post(body, controller, action), false);
        }

        public static Task<T> GetOneWithoutData<T>(string controller, string action)
        {
            return Send<T>(new HttpRequestMessage(HttpMethod.Get, Url(controller, action)), true);
        }

        public static Task<T> GetDataWithoutLoading<T>(string controller, string action)
        {
            return Send<T>(new HttpRequestMessage(HttpMethod.Get, Url(controller, action)), false);
        }

        public static Task<T> GetOneWithoutDataWithoutLoading<T>(string controller, string action)
        {
            return GetDataWithoutLoading<T>(controller, action);
        }
    }
}
