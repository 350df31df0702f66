#if (UNITY_ANDROID || (UNITY_IPHONE && !NO_GPGS) || (UNITY_WP8 && !NO_GPGS) || UNITY_WEBGL)

namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Callback used to receive notifications regarding discovery events.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Method called when an endpoint has been found.
        ///
        /// This callback will be invoked after a call to StartAdvertising for each
        /// endpoint found before the app's discovery timeout expires.
        /// </summary>
        /// <param name="discoveredEndpoint">The discovered endpoint.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Method called when our endpoint has been lost.
        /// </summary>
        /// <param name="lostEndpointId">The identifier for the endpoint that was lost.</param>
        void OnEndpointLost(string lostEndpointId);
    }

    /// <summary>
    /// Callback for receiving messages.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Reports the reception of new data.
        /// </summary>
        /// <param name="remoteEndpointId">Where the data is from.</param>
        /// <param name="data">The received data.</param>
        /// <param name="isReliableMessage">If set to <c>true</c> is reliable message.</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Called when a remote endpoint disconnected.
        /// </summary>
        /// <param name="remoteEndpointId">The remote endpoint identifier.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }

    /// <summary>
    /// Initialization status
    /// </summary>
    public enum InitializationStatus {
        /// <summary>
        /// The success.
        /// </summary>
        Success,

        /// <summary>
        /// The version update required. In the iOS case, this means that the Nearby
        /// connection was already being used by another app and the registered
        /// listener is invalid.
        /// </summary>
        VersionUpdateRequired,

        /// <summary>
        /// The internal error.
        /// </summary>
        InternalError
    }
}

#endif
