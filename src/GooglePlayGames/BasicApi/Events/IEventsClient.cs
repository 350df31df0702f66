#if (UNITY_ANDROID || (UNITY_IPHONE && !NO_GPGS) || (UNITY_WP8 && !NO_GPGS) || UNITY_WEBGL)

namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents the max visibility for an event.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// Event is hidden from UI, but record keeping will continue.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// Event is visible in the UI.
        /// </summary>
        Revealed
    }

    /// <summary>
    /// Provides access to the Events API, which allows the game to
    /// submit activity in real time and have that activity reflected
    /// in the game's achievements or leaderboards in an approximately 15 minute cycle. 
    /// For details, see
    /// https://developers.google.com/games/services/android/Events
    /// https://developers.google.com/games/services/ios/Events
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetch all of the events associated with this user.
        /// </summary>
        /// <param name="source">The data source - typically ReadCacheOrNetwork.</param>
        /// <param name="callback">Callback to invoke when the events are loaded.</param>
        void FetchAllEvents(DataSource source,
                            Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetch a single event associated with this user.
        /// </summary>
        /// <param name="source">The data source - typically ReadCacheOrNetwork.</param>
        /// <param name="eventId">The id of the event to fetch.</param>
        /// <param name="callback">Callback to invoke when the events are loaded.</param>
        void FetchEvent(DataSource source, string eventId,
                        Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the event associated with the specified id.
        /// The eventual completion of the associated achievement
        /// or leaderboard is determined by the currently running
        /// quest, if any.
        /// </summary>
        /// <param name="eventId">The id of the event to increment.</param>
        /// <param name="stepsToIncrement">The number of steps to increment by. Must be positive.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}

#endif
