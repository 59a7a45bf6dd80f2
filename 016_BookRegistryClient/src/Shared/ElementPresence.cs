namespace BookRegistry.Client.Shared
{
    /// <summary>How the element is represented "on the screen".
    /// It expects 'display:none' for "Not presented" and 'display:block' for "Available".</summary>
    public enum ElementPresence
    {
        /// <summary>"Remove from a 'DOM' tree".
        /// Extract element with using Blazor's directive "@if" on the HTML element or
        /// include or exclude the component on the markup with using Blazor's directive "@if" on the component.</summary>
        None,
        /// <summary>Available for "public use".</summary>
        Available,
        /// <summary>It reserves the place on the screen, but it does not provide any "public interaction with the user".</summary>
        PlaceOnly
    }
}
