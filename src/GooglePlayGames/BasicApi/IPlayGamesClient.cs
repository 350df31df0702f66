#if (UNITY_ANDROID || (UNITY_IPHONE && !NO_GPGS) || (UNITY_WP8 && !NO_GPGS) || UNITY_WEBGL)

namespace GooglePlayGames.BasicApi
{
    using System;
    using GooglePlayGames;
    using GooglePlayGames.BasicApi.Events;
    using GooglePlayGames.BasicApi.Multiplayer;
    using GooglePlayGames.BasicApi.Nearby;
    using GooglePlayGames.BasicApi.Quests;
    using GooglePlayGames.BasicApi.SavedGame;

    using UnityEngine;

    /// <summary>
    /// Selects which data source is used to return the data requested
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// This indicates that data retrieval should first look in the local cache, and, 
        /// only if that fails, look for data on the network.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// This indicates that data retrieval should only look for data on the network
        /// </summary>
        ReadNetworkOnly = 1,
    }

    /// <summary>
    /// Callback used to report the setting of the InvitePlayerToClientId
    /// </summary>
    [CLSCompliantAttribute(false)]
    public delegate void InvitationReceivedDelegate(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation,
                                                    bool shouldAutoAccept);
}

#endif
