/*
 * Event arguments that carry one read-only object, with a matching handler delegate type; the
 * payload is set only through the constructor and defaults to null.
 */
using UnityEngine;

namespace Assets.Scripts.events
{
    public class MyEventArgs:System.EventArgs 
    {
        public delegate void MyHandler(object sender, MyEventArgs e);
        
        public MyEventArgs(object obj=null)
        {
            this.message = obj;
        }
        private object message;
        public object Message
        {
            get { return message; }
        }
    }

}
