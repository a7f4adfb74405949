namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Events client.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetches all events.
        /// </summary>
        /// <param name="source">Source to fetch from.</param>
        /// <param name="callback">Callback with results.</param>
        void FetchAllEvents(DataSource source,
            Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches a single event.
        /// </summary>
        /// <param name="source">Source to fetch from.</param>
        /// <param name="eventId">Event id to fetch.</param>
        /// <param name="callback">Callback with results.</param>
        void FetchEvent(DataSource source, string eventId,
            Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the event.
        /// </summary>
        /// <param name="eventId">Event to increment.</param>
        /// <param name="stepsToIncrement">Amount to increment the event by.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }

    /// <summary>
    /// The visibility of the event.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// Indicates this event should not be shown to the player by the Game, and UI will be supplied.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// Game can discover and know when this event is available.
        /// </summary>
        Revealed = 2
    }
}
