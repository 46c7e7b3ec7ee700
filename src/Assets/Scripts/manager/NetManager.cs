/*
 * A lazily created singleton beside a static, shared socket field; stopNet closes that socket when
 * one has been set and otherwise does nothing.
 */
using Assets.Scripts.net;

namespace Assets.Scripts.manager
{
    public class NetManager
    {
        public static ClientSocket clientSocket;
        private static NetManager _instance;

        public static NetManager getIntance()
        {
            if (_instance == null)
            {
                _instance = new NetManager();
            }
            return _instance;
        }

        public void stopNet()
        {
            if (clientSocket != null)
            {
                clientSocket.close();
            }
        }
    }
}
