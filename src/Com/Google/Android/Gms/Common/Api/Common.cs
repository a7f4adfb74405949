// DO NOT EDIT DO NOT EDIT DO NOT EDIT
// Generated Java -> C# file.


namespace Com.Google.Android.Gms.Common.Api {
  public interface Result
      {


      // signatures:
      // ()Lcom/google/android/gms/common/api/Status;
      Status getStatus();
  }
}

// DO NOT EDIT DO NOT EDIT DO NOT EDIT
// Generated Java -> C# file.


namespace Com.Google.Android.Gms.Common.Api {
  public interface ResultCallback<R>
      where R : Result
      {
    // signatures:
    // (Lcom/google/android/gms/common/api/Result;)V
    void onResult(R arg_Result_1);
  }
}

// DO NOT EDIT DO NOT EDIT DO NOT EDIT
// Generated Java -> C# file.


namespace Com.Google.Android.Gms.Games.Stats {
  /// <since>1.0.0</since>
  public interface Stats
      {

    // signatures:
    // (Lcom/google/android/gms/common/api/GoogleApiClient;Z)Lcom/google/android/gms/common/api/PendingResult<Lcom/google/android/gms/games/stats/Stats$LoadPlayerStatsResult;>;
    Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
  }
}

// DO NOT EDIT DO NOT EDIT DO NOT EDIT
// Generated Java -> C# file.


namespace Com.Google.Android.Gms.Games.Stats {
  /// <since>1.0.0</since>
  public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {

    // signatures:
    // ()Lcom/google/android/gms/games/stats/PlayerStats;
    PlayerStats getPlayerStats();
  }
}
