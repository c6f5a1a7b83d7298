namespace Com.Google.Android.Gms.Common.Api {
	/// <summary>
	/// Status of a Google Play services call, as reported by a Result.
	/// </summary>
	public class Status
	{
	}
}
