namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Listener for when remote clients are discovered/not discovered anymore.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Called when a new remote endpoint is discovered.
        /// </summary>
        /// <param name="discoveredEndpoint"> The details of the endpoint that's been found.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Called when a remote endpoint is considered lost. The client should no longer try sending
        /// messages to this endpoint until it's discovered again.
        /// </summary>
        /// <param name="lostEndpointId">ID of the endpoint that's been lost.</param>
        void OnEndpointLost(string lostEndpointId);
    }

    /// <summary>
    /// Interface for message callbacks from the Nearby Connections plugin.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Callback for when a message is received from a remote endpoint.
        /// </summary>
        /// <param name="remoteEndpointId"> ID for the sending endpoint.</param>
        /// <param name="data"> The data payload of the message.</param>
        /// <param name="isReliableMessage"> True if the message was sent through
        /// SendReliable, false if it's a lossy message from Send.</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Callback for when a remote endpoint is disconnected from the local client.
        /// </summary>
        /// <param name="remoteEndpointId"> ID of the remote endpoint that's now disconnected.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
