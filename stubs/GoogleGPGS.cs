// Stand-in for the Google Play Games sign-in, leaderboard and achievement service: scores and
// achievements are printed as one line each.
using UnityEngine;

public class GoogleGPGS
{
	/// <summary>
	/// Whether the user is signed in; true unless a caller signs out.
	/// </summary>
	public static bool signedIn = true;

	static GoogleGPGS mInstance;

	/// <summary>
	/// The one shared service.
	/// </summary>
	public static GoogleGPGS Instance()
	{
		if (mInstance == null)
		{
			mInstance = new GoogleGPGS();
		}

		return mInstance;
	}

	public bool IsUserLoggedIn()
	{
		return signedIn;
	}

	/// <summary>
	/// Prints "score ID VALUE".
	/// </summary>
	public void SubmitScore(string id, long score)
	{
		Debug.Log("score " + id + " " + score);
	}

	/// <summary>
	/// Prints "achievement ID".
	/// </summary>
	public void UnlockAchievement(string id)
	{
		Debug.Log("achievement " + id);
	}
}
