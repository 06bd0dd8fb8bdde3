/*
 * Routes messages to handlers kept per message type. PostMessage queues a message for the next
 * Update, while SendMessage calls the handlers at once. Update switches between two queues, so a
 * message posted by a handler waits for the following Update. While Update runs, RemoveHandler
 * only marks a handler, and the handler is removed after the current message has been handled.
 */
using System;
using System.Collections.Generic;


namespace core.message
{
    public class Dispatcher
    {
        public Dispatcher()
        {
            for (int i = 0; i < msgs.Length; i++)
            {
                msgs[i] = new List<Message>();
            }

            for (int i = 0; i < handlers.Length; i++)
            {
                handlers[i] = new List<MessageHandlerDelegate>();
                handlersToRemoved[i] = new HashSet<MessageHandlerDelegate>();
            }
        }

        public void Print()
        {
        }

        /// <summary>
        /// Adds to whichever queue Update is not draining at the moment.
        /// </summary>
        public void PostMessage(Message msg)
        {
            msgs[activeQueue].Add(msg);
        }

        /// <summary>
        /// Calls handlers at once and does not check the pending-removal set.
        /// </summary>
        public void SendMessage(Message msg)
        {
            for (int i = 0; i < handlers[(int)msg.Type].Count; i++)
            {
                handlers[(int)msg.Type][i](msg);
            }
        }

        public void RemoveMessage(MessageType type)
        {
            for (int i = 0; i < msgs.Length; i++)
            {
                List<Message> messages = msgs[i];
                messages.RemoveAll(m => m.Type == type);
            }
        }

        public void ClearMessage()
        {
            for (int i = 0; i < msgs.Length; i++)
            {
                List<Message> messages = msgs[i];
                messages.Clear();
            }
        }

        /// <summary>
        /// A handler already registered for this type is not added a second time.
        /// </summary>
        public void AddHandler(MessageType type, MessageHandlerDelegate handler)
        {
            if (!handlers[(int)type].Contains(handler))
            {
                handlers[(int)type].Add(handler);
            }
        }

        /// <summary>
        /// While Update is running, removal is deferred so that the handler list is not changed
        /// under the loop that reads it.
        /// </summary>
        public void RemoveHandler(MessageType type, MessageHandlerDelegate handler)
        {
            if (!updating)
            {
                handlers[(int)type].Remove(handler);
            }
            else
            {
                handlersToRemoved[(int)type].Add(handler);
            }
        }

        /// <summary>
        /// List.Insert throws if the index is greater than the current handler count.
        /// </summary>
        public void InsertHandler(MessageType type, MessageHandlerDelegate handler, int index)
        {
            if (!handlers[(int)type].Contains(handler))
            {
                handlers[(int)type].Insert(index, handler);
            }
        }

        public int GetHandlerCount(MessageType type)
        {
            return handlers[(int)type].Count;
        }

        public MessageHandlerDelegate GetFirstHandler(MessageType type)
        {
            if (handlers[(int)type].Count > 0)
            {
                return handlers[(int)type][0];
            }
            return null;
        }

        public void Update()
        {
            updating = true;

            List<Message> queue = msgs[activeQueue];
            // Switches the active queue before the loop, so posts made by handlers go into the
            // other queue. With activeQueue 0, msgs[0] is drained and new posts land in msgs[1].
            activeQueue = (activeQueue + 1) % QueueSize;

            for (int i = 0; i < queue.Count; i++)
            {
                Message msg = queue[i];
                for (int j = 0; j < handlers[(int)msg.Type].Count; j++)
                {
                    var handler = handlers[(int)msg.Type][j];
                    // Handlers that were removed earlier in this Update are skipped even though
                    // they are still in the list.
                    if (!handlersToRemoved[(int)msg.Type].Contains(handler))
                    {
                        handler(msg);
                    }
                }

                // Deferred removals are applied after each message, so they take effect before the
                // next message of the same type.
                foreach (var handler in handlersToRemoved[(int)msg.Type])
                {
                    handlers[(int)msg.Type].Remove(handler);
                }
                handlersToRemoved[(int)msg.Type].Clear();
            }

            queue.Clear();

            updating = false;
        }

        private const int QueueSize = 2;

        private int activeQueue;
        /// <summary>
        /// Two queues used in turn by PostMessage and Update.
        /// </summary>
        private List<Message>[] msgs = new List<Message>[QueueSize];
        private List<MessageHandlerDelegate>[] handlers = new List<MessageHandlerDelegate>[139]; // List contains method pointers

        private bool updating;
        /// <summary>
        /// Holds handlers marked for removal, with the same layout as handlers, indexed by each
        /// message type's integer value.
        /// </summary>
        private HashSet<MessageHandlerDelegate>[] handlersToRemoved = new HashSet<MessageHandlerDelegate>[139];
    }
}
