namespace WebSocketsBase
{
    /// <summary>
    /// Callback to a chat user connected through web sockets (poChatUserServerInfo.WebSocketCallback)
    /// </summary>
    public interface IWebSocketCallback
    {
    }
}
