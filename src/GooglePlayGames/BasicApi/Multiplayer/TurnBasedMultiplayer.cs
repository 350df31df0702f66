#if (UNITY_ANDROID || (UNITY_IPHONE && !NO_GPGS) || (UNITY_WP8 && !NO_GPGS) || UNITY_WEBGL)

namespace GooglePlayGames.BasicApi.Multiplayer
{
    using GooglePlayGames;

    using System;

    /// <summary>
    /// Callback notifying the application that a match was received, indicating if teh application
    /// should auto-launch the match.
    /// </summary>
    [CLSCompliantAttribute(false)]
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}

#endif
