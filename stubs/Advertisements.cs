// Stand-in for the Unity Ads service (UnityEngine.Advertisements): an ad is shown by printing
// "ad PLACEMENT", and it always plays to the end.
namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished,
	}

	public class ShowOptions
	{
		/// <summary>
		/// Called with the result once the ad is over.
		/// </summary>
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>
		/// Whether an ad is ready; true unless a caller sets it otherwise.
		/// </summary>
		public static bool ready = true;

		public static bool IsReady(string placement)
		{
			return ready;
		}

		public static void Show(string placement, ShowOptions options = null)
		{
			Debug.Log("ad " + placement);

			if (options != null && options.resultCallback != null)
			{
				options.resultCallback(ShowResult.Finished);
			}
		}
	}
}
