/*
 * Owns one TCP connection. The constructor sets a handler per message_type and returns before
 * connecting. The receive thread then connects, decodes frames with MessageCodec and runs handlers
 * off the main thread; the handlers pass results on through EventDispatcher's queue. WriteSend may
 * run on any thread, and close() marks the end as requested so the thread's cleanup is skipped.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using Assets.Scripts.manager;
using Assets.Scripts.net.responses;
using UnityEngine;

namespace Assets.Scripts.net
{
    /// <summary>
    /// Connects on a background thread, which then reads frames and hands each message to the
    /// handler of its message_type. A drop not caused by close() raises EVENT_SOKET_CLOSE.
    /// </summary>
    public class ClientSocket
    {
        public Socket mySocket;
        private string host;
        private int port;
        /// <summary>
        /// volatile because close() sets it on another thread while the receive thread reads it to
        /// tell a requested close from a drop.
        /// </summary>
        private volatile bool closed = false;
        private Dictionary<uint, IResponse> handlers = new Dictionary<uint, IResponse>();

        public ClientSocket(string host, int port)
        {
            this.host = host;
            this.port = port;
            handlers.Add(1000, new RoleBaseInfoResponse());
            handlers.Add(1200, new AwardResponse());
            handlers.Add(1300, new StorePropResponse());
            handlers.Add(1400, new TaskResponse());
            handlers.Add(1500, new QuestResponse());
            handlers.Add(1600, new BattleResponse());
            handlers.Add(1700, new RankResponse());
            handlers.Add(1800, new SeasonResponse());
            // A send before the connect completes hits an unconnected socket; Send throws and the
            // catch in WriteSend logs it.
            mySocket = new Socket(SocketType.Stream, ProtocolType.Tcp);
            Thread thread = new Thread(receive);
            thread.IsBackground = true;
            thread.Start();
        }

        private void receive()
        {
            try
            {
                mySocket.Connect(host, port);
                NetworkStream stream = new NetworkStream(mySocket);
                object msg;
                while (MessageCodec.TryRead(stream, out msg))
                {
                    IResponse response;
                    // A null msg is a frame of unknown type whose bytes are already consumed, so
                    // it is skipped and the stream stays in step.
                    if (msg != null && handlers.TryGetValue(MessageCodec.Group(msg), out response))
                    {
                        response.handler(msg);
                    }
                }
            }
            catch (Exception e)
            {
                // close() breaks the blocking read with an exception, which is therefore not
                // logged.
                if (!closed)
                {
                    Debug.Log("socket: " + e.Message);
                }
            }
            if (!closed)
            {
                closed = true;
                mySocket.Close();
                // The session is over: a new login must wait for its own login result.
                PlayerManager.getInstance().LoginResult = null;
                EventDispatcher.Instance().DispatchEvent(PopupPanelController.EVENT_SOKET_CLOSE, null);
            }
        }

        public void WriteSend(object message)
        {
            byte[] frame = MessageCodec.Encode(message);
            try
            {
                // The lock keeps frames from different threads from mixing on the wire.
                lock (this)
                {
                    mySocket.Send(frame);
                }
            }
            catch (Exception e)
            {
                // A broken connection is reported by the receive thread.
                Debug.Log("send: " + e.Message);
            }
        }

        public void close()
        {
            closed = true;
            mySocket.Close();
        }
    }
}
