// Replacement for the WillSocket WebSocket server library that Communicator uses: no registry serves
// it. It keeps only the members Communicator calls and hands the protocol to WebSocketSharp; each
// client is known by its session id, its token.
using System;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace WillSocket
{
    public delegate void ClientDataHandler(string data);

    /// <summary>
    /// The handshake of a client that has connected.
    /// </summary>
    public class ClientHandshake : EventArgs
    {
    }

    public class WebSocketServer
    {
        private WebSocketSharp.Server.WebSocketServer server;

        /// <summary>
        /// Raised with the client's token as the sender.
        /// </summary>
        public event EventHandler<ClientHandshake> Connected;

        /// <summary>
        /// Raised with the client's token as the sender.
        /// </summary>
        public event EventHandler Disconnected;

        public event ClientDataHandler ClientDataReceived;

        /// <summary>
        /// Listens on the host and port of location, a ws:// address such as ws://localhost:8181.
        /// </summary>
        public WebSocketServer(int port, string origin, string location)
        {
            server = new WebSocketSharp.Server.WebSocketServer(location);
            server.AddWebSocketService<Client>("/", delegate(Client client) { client.Owner = this; });
        }

        public void Start()
        {
            server.Start();
        }

        public void Close()
        {
            server.Stop();
        }

        public void SendToOne(string token, string message)
        {
            server.WebSocketServices["/"].Sessions.SendTo(message, token);
        }

        public void SendToAll(string message)
        {
            server.WebSocketServices["/"].Sessions.Broadcast(message);
        }

        private class Client : WebSocketBehavior
        {
            public WebSocketServer Owner;

            protected override void OnOpen()
            {
                if (Owner.Connected != null) Owner.Connected(ID, new ClientHandshake());
            }

            protected override void OnMessage(MessageEventArgs e)
            {
                if (e.IsText && Owner.ClientDataReceived != null) Owner.ClientDataReceived(e.Data);
            }

            protected override void OnClose(CloseEventArgs e)
            {
                if (Owner.Disconnected != null) Owner.Disconnected(ID, EventArgs.Empty);
            }
        }
    }
}
