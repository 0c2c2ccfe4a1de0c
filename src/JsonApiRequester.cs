using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MiniJSON;
using UnityEngine;

namespace pririto.net
{
	/// <summary>
	/// Client of the game server's JSON API at the GAME_SERVER_URL setting (127.0.0.1:5080 when
	/// unset). Each answer reaches its callback on the main loop on a later frame than the call, as
	/// (the request's path, the decoded object or null on failure).
	/// </summary>
	public class JsonApiRequester
	{
		private static readonly HttpClient client = new HttpClient();

		public string BaseUrl
		{
			get
			{
				string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
				return (string.IsNullOrEmpty(url) ? "http://127.0.0.1:5080" : url).TrimEnd('/');
			}
		}

		public bool Reachable()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		public void DoPost(string url, Dictionary<string, object> parameters, Action<string, Dictionary<string, object>> onResponse, int timeout, bool signed, bool verbose)
		{
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, BaseUrl + url);
			request.Content = new StringContent(Json.Serialize(parameters), Encoding.UTF8, "application/json");
			CancellationTokenSource cancel = new CancellationTokenSource(TimeSpan.FromSeconds(timeout > 0 ? timeout : 10));
			Task<string> task = client.SendAsync(request, cancel.Token).ContinueWith(t => t.Result.Content.ReadAsStringAsync().Result);
			AsyncExecution.Instance.StartCoroutine(Answer(url, task, onResponse, verbose));
		}

		private IEnumerator Answer(string url, Task<string> task, Action<string, Dictionary<string, object>> onResponse, bool verbose)
		{
			yield return null;
			while (!task.IsCompleted)
			{
				yield return null;
			}
			Dictionary<string, object> response = null;
			if (task.Status == TaskStatus.RanToCompletion)
			{
				response = Json.Deserialize(task.Result) as Dictionary<string, object>;
				if (verbose)
				{
					Debug.Log("POST " + url + " -> " + task.Result);
				}
			}
			else
			{
				Debug.LogWarning("POST " + url + " failed: " + (task.Exception != null ? task.Exception.GetBaseException().Message : "timed out"));
			}
			if (onResponse != null)
			{
				onResponse(url, response);
			}
		}
	}
}
