#if (UNITY_IPHONE || UNITY_IOS) && !NO_GPGS
namespace GooglePlayGames.iOS
{
    using System;
    using System.Collections.Generic;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.BasicApi.Events;
    using GooglePlayGames.OurUtils;
    using UnityEngine;

    internal class NativeEventsClient : IEventsClient
    {
        public void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback)
        {
        }

        public void FetchEvent(DataSource source, string eventId,
            Action<ResponseStatus, IEvent> callback)
        {
        }

        public void IncrementEvent(string eventId, uint stepsToIncrement)
        {
        }
    }
}
#endif
