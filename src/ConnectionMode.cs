/// <summary>
/// Selects between two transports; Http is zero, so it is the default value.
/// </summary>
public enum ConnectionMode
{
    Http = default,
    WebSocket
}
