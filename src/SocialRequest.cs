/*
 * Holds one social action's parameters and status flags; on a response, OnRequestResponse clears
 * pending and passes itself and the response data to SocialManager.Instance.ProcessRequest.
 */
using System;

using System.Collections.Generic;

public class SocialRequest {
	public DateTime syncTime;
	public SocialAction action;
	public SocialObject socialObject;
	public bool success = false;
	public bool pending = false;
	public string memberId;

	public Dictionary<string, object> requestParams;

	public void OnRequestResponse(string method, Dictionary<string, object> responseData) {
		this.pending = false;
		SocialManager.Instance.ProcessRequest(this, responseData);
	}

	public override string ToString () {
		return string.Format ("[SocialRequest action={0} socialObject={1} memberId={2}]", action.ToString(), socialObject.ToString(), memberId);
	}

}
