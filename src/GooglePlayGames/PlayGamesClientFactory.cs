using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;
using GooglePlayGames.Native;
using GooglePlayGames.Android;
using UnityEngine;

namespace GooglePlayGames
{
	// The class for building a platform Play Games client.
	internal class PlayGamesClientFactory
	{
		// Gets a new instance of the platform Play Games client.
		internal static IPlayGamesClient GetPlatformPlayGamesClient(PlayGamesClientConfiguration config)
		{
			// In the editor a DummyClient is returned; every other build gets the Android-backed
			// NativeClient, with no further platform check.
			if (Application.isEditor)
			{
				GooglePlayGames.OurUtils.Logger.d("Creating IPlayGamesClient in editor, using DummyClient.");
				return new DummyClient();
			}

			GooglePlayGames.OurUtils.Logger.d("Creating Android IPlayGamesClient Client");
			return new NativeClient(config, new AndroidClient());
		}
	}
}
