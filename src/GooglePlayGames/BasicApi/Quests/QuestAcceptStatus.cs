#if (UNITY_ANDROID || (UNITY_IPHONE && !NO_GPGS) || (UNITY_WP8 && !NO_GPGS) || UNITY_WEBGL)

namespace GooglePlayGames.BasicApi.Quests
{
    using GooglePlayGames;

    /// <summary>
    /// Possible responses when accepting a quest.
    /// </summary>
    public enum QuestAcceptStatus
    {
        /// <summary>
        /// The call to accept the quest succeeded.
        /// </summary>
        Success = 0,

        /// <summary>
        /// The quest could not be accepted because the quest ID was invalid or empty.
        /// </summary>
        BadInput = 1,

        /// <summary>
        /// The user is not authenticated, the quest doesn't belong to the game,
        /// or some other internal error occurred.
        /// </summary>
        InternalError = 2,

        /// <summary>
        /// The user is authenticated, but doesn't have permission to access Quest data.
        /// </summary>
        NotAuthorized = 3,

        /// <summary>
        /// The user is authenticated, but a transient error occurred. Please retry
        /// later.
        /// </summary>
        Timeout = 4,

        /// <summary>
        /// The quest is past the end time. The quest list should be updated.
        /// </summary>
        QuestNoLongerAvailable = 5,

        /// <summary>
        /// The quest isn't currently active. They quest list should be updated.
        /// </summary>
        QuestNotStarted = 6
    }
}

#endif
