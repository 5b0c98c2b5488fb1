using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi.Events;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Event client.
    /// </summary>
    public interface IEventsClient {

        /// <summary>
        /// Fetches all events the currently signed-in player is subscribed to from the
        /// server.
        /// </summary>
        /// <param name="source">Data source (cache or network)</param>
        /// <param name="callback">Callback</param>
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches an event from the server.
        /// </summary>
        /// <param name="source">Data source (cache or network).</param>
        /// <param name="eventId">Event identifier.</param>
        /// <param name="callback">Callback.</param>
        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the specified event by the specified # of steps.
        /// </summary>
        /// <param name="eventId">Event identifier.</param>
        /// <param name="stepsToIncrement">Steps to increment.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
