using System;
using System.Linq;
using System.Windows;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poMessageBrokerArgs : EventArgs
    {
        public string Message;
        public object Data;
        public readonly string ID;
        /// <summary>
        /// One instance is created per firing and shared by all listeners, so ID identifies the
        /// firing, not the listener.
        /// </summary>
        public poMessageBrokerArgs(string msg, object data)
        {
            ID = poSys.GuidToString();
            Data = data;
            Message = msg;
        }
    }

    public class poMessageBrokerManager : WeakEventManager
    {
        /// <summary>
        /// Returns the registered manager of this type, creating and registering
        /// one the first time it is requested.
        /// </summary>
        public static poMessageBrokerManager CurrentManager
        {
            get
            {
                Type type = typeof(poMessageBrokerManager);

                poMessageBrokerManager manager = (poMessageBrokerManager)GetCurrentManager(type);

                if (manager == null)
                {
                    manager = new poMessageBrokerManager();
                    SetCurrentManager(type, manager);
                }

                return manager;
            }
        }

        public static poMessageBrokerArgs DecodeMessage(
            Type managerType,
            object sender,
            EventArgs e)
        {
            // Returns null unless the event came from this manager's private source and carries
            // poMessageBrokerArgs. Listeners can use this to ignore events from other managers. A
            // null sender throws here only when managerType matches.
            if (managerType == typeof(poMessageBrokerManager) &&
                sender.GetType() == typeof(MessageSource))
            {
                return e as poMessageBrokerArgs;
            }

            return null;
        }

        public static void FireMessage(string msg, object data)
        {
            // Delivery runs synchronously on the calling thread. If no listener has been added,
            // MessageReceived has no subscriber and the message is dropped.
            MessageSource.Instance.Raise(msg, data);
        }
        
        /// <summary>
        /// Provide a simple call-through to the protected AddListener method.
        /// </summary>
        /// <param name="listener"></param>
        public static void AddListener(IWeakEventListener listener)
        {
            // Every listener registers against the one shared MessageSource, so each listener
            // receives every message and must filter on Message itself.
            CurrentManager.ProtectedAddListener(MessageSource.Instance, listener);
        }

        /// <summary>
        /// Provide a simple call-through to the protected RemoveListener method.
        /// </summary>
        /// <param name="listener"></param>
        public static void RemoveListener(IWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(MessageSource.Instance, listener);
        }

        /// <summary>
        /// Start listening for messages from the source object by subscribing
        /// the mediator method to its event.
        /// </summary>
        /// <param name="source"></param>
        protected override void StartListening(object source)
        {
            MessageSource oInstance = (MessageSource)source;
            oInstance.MessageReceived += new poMessageBrokerMediatorMethod(OnMediatorMessage);
        }

        /// <summary>
        /// Stop listening for messages from the source object.
        /// </summary>
        /// <param name="source"></param>
        protected override void StopListening(object source)
        {
            MessageSource oInstance = (MessageSource)source;
            // A new delegate with the same target and method compares equal, so this removes the
            // handler added in StartListening.
            oInstance.MessageReceived -= new poMessageBrokerMediatorMethod(OnMediatorMessage);
        }

        /// <summary>
        /// Deliver the message to all registered listeners using the DeliverEvent
        /// method inherited from the WeakEventManager.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="data"></param>
        void OnMediatorMessage(string msg, object data)
        {
            DeliverEvent(MessageSource.Instance, new poMessageBrokerArgs(msg, data));
        }

        /// <summary>
        /// Private, so FireMessage is the only way to raise a message.
        /// </summary>
        private class MessageSource
        {
            public static readonly MessageSource Instance = new MessageSource();

            public event poMessageBrokerMediatorMethod MessageReceived;

            public void Raise(string msg, object data)
            {
                if (this.MessageReceived != null)
                {
                    this.MessageReceived(msg, data);
                }
            }
        }

        /// <summary>
        /// Delegate used as the internal event handler of the message source
        /// so that messages can be forwarded on to the listeners.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="data"></param>
        public delegate void poMessageBrokerMediatorMethod(string msg, object data);
    }
}
