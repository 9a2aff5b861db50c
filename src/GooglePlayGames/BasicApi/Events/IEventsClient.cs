using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Whether an event is shown to the player.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// The event is not shown to the player.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// The event is shown to the player.
        /// </summary>
        Revealed = 2,
    }

    /// <summary>
    /// Reads and increments Play Games events. Increments are unsigned, so counts can only go up.
    /// </summary>
    public interface IEventsClient
    {
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
