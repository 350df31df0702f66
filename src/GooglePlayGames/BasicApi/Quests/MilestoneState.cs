#if (UNITY_ANDROID || (UNITY_IPHONE && !NO_GPGS) || (UNITY_WP8 && !NO_GPGS) || UNITY_WEBGL)

namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Represents the state of a milestone.
    /// </summary>
    public enum MilestoneState
    {
        /// <summary>
        /// The quest had not been started by any player.
        /// </summary>
        NotStarted = 1,

        /// <summary>
        /// The quest had been started, but the milestone was not completed.
        /// </summary>
        NotCompleted,

        /// <summary>
        /// The quest had been started, and the milestone was completed.
        /// However rewards were not claimed.
        /// </summary>
        CompletedNotClaimed,

        /// <summary>
        /// The quest had been completed, and rewards claimed.
        /// </summary>
        Claimed
    }
}

#endif
