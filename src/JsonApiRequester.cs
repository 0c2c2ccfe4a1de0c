using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MiniJSON;
using UnityEngine;

namespace pririto.net
{
	/// <summary>
	/// Client of the game server's JSON API. The base URL is app.server_url in the configuration, or
	/// the GAME_SERVER_URL setting over it. Each answer reaches its callback on the main loop, on a
	/// later frame than the call, as (the request's path, the decoded object or null on failure).
	/// "signed" requests carry the player id, which the clubs API requires; "verbose" logs the answer.
	/// </summary>
	public class JsonApiRequester
	{
		private const int DefaultTimeout = 10;

		private static readonly HttpClient client = new HttpClient();

		public string BaseUrl
		{
			get
			{
				string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
				return (string.IsNullOrEmpty(url) ? App.Configuration.appConfig.serverUrl : url).TrimEnd('/');
			}
		}

		public bool Reachable()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		public void DoGet(string url, Action<string, Dictionary<string, object>> onResponse, bool signed, bool verbose)
		{
			Send(HttpMethod.Get, url, null, onResponse, DefaultTimeout, signed, verbose);
		}

		public void DoPost(string url, Dictionary<string, object> parameters, Action<string, Dictionary<string, object>> onResponse, int timeout, bool signed, bool verbose)
		{
			Send(HttpMethod.Post, url, parameters, onResponse, timeout, signed, verbose);
		}

		public void DoPut(string url, Dictionary<string, object> parameters, Action<string, Dictionary<string, object>> onResponse, int timeout, bool signed, bool verbose)
		{
			Send(HttpMethod.Put, url, parameters, onResponse, timeout, signed, verbose);
		}

		public void DoDelete(string url, Action<string, Dictionary<string, object>> onResponse, int timeout, bool signed, bool verbose)
		{
			Send(HttpMethod.Delete, url, null, onResponse, timeout, signed, verbose);
		}

		/// <summary>
		/// key=value pairs joined by '&amp;', escaped; a list goes as its items joined by commas.
		/// </summary>
		public static string ParametersToUrl(Dictionary<string, object> parameters)
		{
			return string.Join("&", parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(UrlValue(p.Value))));
		}

		private static string UrlValue(object value)
		{
			if (value is IEnumerable && !(value is string))
			{
				return string.Join(",", ((IEnumerable)value).Cast<object>().Select(UrlValue));
			}
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		private void Send(HttpMethod method, string url, Dictionary<string, object> parameters, Action<string, Dictionary<string, object>> onResponse, int timeout, bool signed, bool verbose)
		{
			HttpRequestMessage request = new HttpRequestMessage(method, BaseUrl + url);
			if (parameters != null)
			{
				request.Content = new StringContent(Json.Serialize(parameters), Encoding.UTF8, "application/json");
			}
			if (signed)
			{
				request.Headers.Add("X-User-Id", App.Player.id);
			}
			CancellationTokenSource cancel = new CancellationTokenSource(TimeSpan.FromSeconds(timeout > 0 ? timeout : DefaultTimeout));
			Task<string> task = client.SendAsync(request, cancel.Token).ContinueWith(t => t.Result.Content.ReadAsStringAsync().Result);
			AsyncExecution.Instance.StartCoroutine(Answer(method + " " + url, url, task, onResponse, verbose));
		}

		private IEnumerator Answer(string label, string url, Task<string> task, Action<string, Dictionary<string, object>> onResponse, bool verbose)
		{
			yield return null;
			while (!task.IsCompleted)
			{
				yield return null;
			}
			Dictionary<string, object> response = null;
			if (task.Status == TaskStatus.RanToCompletion)
			{
				response = Narrow(Json.Deserialize(task.Result)) as Dictionary<string, object>;
				if (verbose)
				{
					Debug.Log(label + " -> " + task.Result);
				}
			}
			else
			{
				Debug.LogWarning(label + " failed: " + (task.Exception != null ? task.Exception.GetBaseException().Message : "timed out"));
			}
			if (onResponse != null)
			{
				onResponse(url, response);
			}
		}

		// Whole numbers that fit come back as int, the type the game's scripts cast them to.
		private static object Narrow(object value)
		{
			if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
			{
				return (int)(long)value;
			}
			Dictionary<string, object> dict = value as Dictionary<string, object>;
			if (dict != null)
			{
				foreach (string key in dict.Keys.ToList())
				{
					dict[key] = Narrow(dict[key]);
				}
			}
			List<object> list = value as List<object>;
			if (list != null)
			{
				for (int i = 0; i < list.Count; i++)
				{
					list[i] = Narrow(list[i]);
				}
			}
			return value;
		}
	}
}
