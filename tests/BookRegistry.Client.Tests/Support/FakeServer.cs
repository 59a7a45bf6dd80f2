using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BookRegistry.Client.Tests.Support;

/// <summary>
/// Test stand-in of BookRegistry.Server: answers the client's requests (by path) with the JSON that
/// the client's Newtonsoft contracts read, and records every request.
/// </summary>
public sealed class FakeServer : HttpMessageHandler
{
   public record Request(string Path, JObject Body, string Authorization);

   public readonly List<Request> Requests = new();
   public readonly Dictionary<string, Func<JObject, object>> Routes = new();

   public IEnumerable<JObject> BodiesOf(string path) => Requests.Where(r => r.Path == path).Select(r => r.Body);

   protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
   {
      string path = request.RequestUri!.AbsolutePath.TrimStart('/');
      if (path == "appconfig.json") return Json(new { Query = new { Language = "EN" } });

      string text = request.Content != null ? await request.Content.ReadAsStringAsync(cancellationToken) : "";
      var body = text.Length > 0 ? JObject.Parse(text) : new JObject();
      Requests.Add(new Request(path, body, request.Headers.Authorization?.ToString()));

      return Routes.TryGetValue(path, out var answer) ? Json(answer(body)) : new HttpResponseMessage(HttpStatusCode.NotFound);
   }

   static HttpResponseMessage Json(object value)
      => new(HttpStatusCode.OK) { Content = new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json") };

   /// <summary>
   /// A successful GeneralApiResponse with the given members added (response_Items, Authors, …).
   /// </summary>
   public static JObject Ok(object members = null)
   {
      var response = new JObject
      {
         ["response_Success"] = true, ["response_Message"] = null,
         ["response_Status"] = Guid.Empty, ["response_SpecialCategory"] = null
      };
      if (members != null) response.Merge(JObject.FromObject(members));
      return response;
   }

   public static JObject Error(string message, Guid status = default) => new()
   {
      ["response_Success"] = false, ["response_Message"] = message,
      ["response_Status"] = status, ["response_SpecialCategory"] = null
   };
}
