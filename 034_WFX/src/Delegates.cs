namespace WFX
{
    /// <summary>
    /// Called when the application turns busy or free (Application.BusyStateChangedHandler); the argument
    /// tells whether only the suspension of the waiting state changed.
    /// </summary>
    public delegate void ApplicationBusyStateChangedCallback(bool isSuspensionOnlyChange);
}
