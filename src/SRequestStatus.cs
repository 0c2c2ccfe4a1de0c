/// <summary>How a social request ended, sent with its response notification.</summary>
public enum SRequestStatus
{
	Success,
	InvalidRequest,
	NoReachable
}
