/*
 * Routes keyed events to prioritized listeners and to a priority-ordered tree of child
 * dispatchers. Attach and detach requests can be queued from any thread and are applied by
 * UpdateTree, while the Now variants change the maps directly. Events queued with QueueEvent sit
 * in a pending queue that DispatchEvent swaps in after draining, so they reach handlers on the
 * following DispatchEvent call; QueueEventNow dispatches at once. Delivery goes depth-first
 * through child dispatchers before this dispatcher's own listeners and stops at the first handler
 * that returns true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Packs an event key with two untyped parameters so it can be queued and later dispatched through
/// _DispatchEvent(IEvent).
/// </summary>
public interface IEvent {
    uint GetKey();

    System.Object GetParam1();
    System.Object GetParam2();
};

public interface IEventListener {

    /// <summary>
    /// Asked once per key when the listener is inserted; the value fixes its position, so a later
    /// change does not reorder the list.
    /// </summary>
    int GetListenerPriority(uint evtKey);

	//return "true" means the event was consumed and is not passed on.
	bool HandleEvent(uint evtKey, System.Object param1, System.Object param2);
}

public class EventDispatcher : MonoBehaviour {

    /// <summary>
    /// Maps each boxed uint event key to a List&lt;IEventListener&gt; kept in descending priority
    /// order.
    /// </summary>
    Hashtable eventHashMap = new Hashtable();

    int priority = 0;

    /// <summary>
    /// Holds ListenerPack attach and detach requests; the queue itself is the lock object, and
    /// UpdateListenerMap replays them in arrival order, so an attach followed by a detach before
    /// the next update cancels out.
    /// </summary>
    Queue                     refreshListenerPackProxy 	 = new Queue();

    /// <summary>
    /// Child dispatchers in descending priority order; each receives an event before this
    /// dispatcher's own listeners.
    /// </summary>
    List<EventDispatcher> dispatcherList 			 = new List<EventDispatcher>();
    Queue					refreshDispatcherPackProxy	 = new Queue();

    /// <summary>
    /// A string literal is interned, so every dispatcher instance locks this same object and all
    /// event queues share one lock.
    /// </summary>
    protected string QUEUE_LOCK = "lock";

    /// <summary>
    /// QueueEvent writes here; DispatchEvent drains processingEventQ and then swaps the two, so
    /// events raised while handlers run wait for the next call.
    /// </summary>
    protected Queue pendingEventQ 				     = new Queue();
	protected Queue processingEventQ				 = new Queue();

	class ListenerPack
	{
		public uint evtKey;
		public IEventListener listener;
		public bool attachOperationFlag;
		
		public ListenerPack(IEventListener listener, uint key, bool attachFlag)
		{
			evtKey = key;
			this.listener = listener;
			attachOperationFlag = attachFlag;
		}
	};
	
	class DispatcherPack
	{
		public EventDispatcher dispatcher;
		public bool attachOperationFlag;
		
		public DispatcherPack(EventDispatcher dispatcher, bool attachFlag)
		{
			this.dispatcher = dispatcher;
			attachOperationFlag = attachFlag;
		}
	};

	public int GetDispatcherPriority()
	{
		return priority;
	}

	public void SetDispatcherPriority(int p)
	{
		priority = p;
	}

	void SwapEventQueue()
	{
		Queue temp = processingEventQ;
		processingEventQ = pendingEventQ;
		pendingEventQ = temp;
	}

    /// <summary>
    /// Inserts before the first listener with strictly lower priority, so ties keep attach order.
    /// Priorities [5,3,3,1] plus a new 3: the loop stops at index 3, giving [5,3,3,new 3,1].
    /// </summary>
    void _AttachListner(uint evtKey, List<IEventListener> lstnrList, IEventListener l) {
        int i = 0;
        for (; i < lstnrList.Count; i++) {
            if (l.GetListenerPriority(evtKey) > lstnrList[i].GetListenerPriority(evtKey)) {
                break;
            }
        }
        lstnrList.Insert(i, l);//O(n)
    }
	
    public void AttachListener(IEventListener l, uint evtKey) {
        lock (refreshListenerPackProxy) {
            refreshListenerPackProxy.Enqueue(new ListenerPack(l, evtKey, true));
		}
	}

	public void AttachListenerNow(IEventListener l, uint evtKey) {

        // Key 0 is rejected, so it can never carry listeners.
        if (l == null || evtKey == 0) {
            Log.LogError("EventDispacher, AttachListenerNow: failed due to no listener or event key specified.");
            return;
        }

        if (!eventHashMap.ContainsKey(evtKey)) {

            List<IEventListener> lstnrList = new List<IEventListener> ();

			eventHashMap.Add(evtKey, lstnrList);
		}

        // Duplicate attaches are logged and ignored, so a listener appears at most once per key.
        List<IEventListener> rl = eventHashMap[evtKey] as List<IEventListener>;
        if (rl.Contains(l))
        {
            Log.LogError ("EventDispacher, AttachListenerNow: " + l.GetType().ToString() 
                + " is already in list for event: " + evtKey.ToString());
            return;
        }

        _AttachListner(evtKey, rl, l);
	}

    public void DetachListener(IEventListener l, uint evtKey) {
        lock (refreshListenerPackProxy) {
            refreshListenerPackProxy.Enqueue(new ListenerPack(l, evtKey, false));
		}
	}

    public void DetachListenerNow(IEventListener l, uint evtKey) {

        if (evtKey == 0) {
            Log.LogError("EventDispacher, DetachListenerNow: failed due to no listener or event key specified.");
            return;
        }
        
		if(!eventHashMap.ContainsKey(evtKey))
			return;
		
        List<IEventListener> lstnrList = eventHashMap[evtKey] as List<IEventListener>;
        if (!lstnrList.Contains(l))
            return;

		lstnrList.Remove(l);

	}

    void UpdateListenerMap() {
		
		// Holding the lock for the whole replay keeps other threads from enqueueing until the
		// batch is applied.
		lock(refreshListenerPackProxy)
		{
			while(refreshListenerPackProxy.Count != 0)
			{
				ListenerPack pack = refreshListenerPackProxy.Dequeue() as ListenerPack;
				
				if(pack.attachOperationFlag)
				{
					AttachListenerNow(pack.listener, pack.evtKey);
				}
				else
				{
					DetachListenerNow(pack.listener, pack.evtKey);
				}
			}
		}
	}

    /// <summary>
    /// Same tie rule as _AttachListner: a dispatcher goes after existing ones of equal priority.
    /// </summary>
    void _AttachDispatcher(List<EventDispatcher> dispatchList, EventDispatcher d) {
        int i = 0;
        for (; i < dispatchList.Count; i++) {
            if (d.GetDispatcherPriority() > dispatchList[i].GetDispatcherPriority()) {
                break;
            }
        }
        dispatchList.Insert(i, d);//O(n)
    }

	public void AttachDispatcher(EventDispatcher d)
	{
		lock(refreshDispatcherPackProxy)
		{
			refreshDispatcherPackProxy.Enqueue(new DispatcherPack(d, true));
		}
	}

	public void AttachDispatcherNow(EventDispatcher d)
	{
		if(null == d)
		{
            Log.LogError("EventDispacher, AttachDispatcherNow: failed due to null dispatcher");
			return;
		}

		if(!dispatcherList.Contains(d))
		{
            _AttachDispatcher(dispatcherList, d);//O(n)
		}
	}

	public void DetachDispatcher(EventDispatcher d)
	{
		lock(refreshDispatcherPackProxy)
		{
			refreshDispatcherPackProxy.Enqueue(new DispatcherPack(d, false));
		}
	}

	public void DetachDispatcherNow(EventDispatcher d)
	{
		if(dispatcherList.Contains(d))
		{
			dispatcherList.Remove(d);
		}
	}

    void UpdateDispatcherList() {

        lock (refreshDispatcherPackProxy) {

            while (refreshDispatcherPackProxy.Count != 0) {

                DispatcherPack pack = refreshDispatcherPackProxy.Dequeue() as DispatcherPack;

                if (pack.attachOperationFlag) {

                    AttachDispatcherNow(pack.dispatcher);

                } else {

                    DetachDispatcherNow(pack.dispatcher);

                }
            }
        }
    }

	/// <summary>
	/// Listeners run highest priority first and the first true stops the rest; an unknown key
	/// returns false.
	/// </summary>
	protected bool TriggerEvent(uint evtKey, System.Object param1, System.Object param2)
	{
		if(!eventHashMap.ContainsKey(evtKey)) {
			return false;
		}

        List<IEventListener> lstnrList = eventHashMap[evtKey] as List<IEventListener>;

		for(int i = 0; i < lstnrList.Count; i++) {

            if (lstnrList[i].HandleEvent(evtKey, param1, param2)) {

                return true;
			}

		}
		return false;
	}

	protected bool TriggerEvent(IEvent	evt)
	{
		if(evt == null)
			return false;
		
		return TriggerEvent(evt.GetKey(), evt.GetParam1(), evt.GetParam2());
	}
	
    /// <summary>
    /// Children are tried depth-first in priority order; this dispatcher's listeners see the event
    /// only if no child consumed it.
    /// </summary>
    protected bool _DispatchEvent(uint evtKey, System.Object param1, System.Object param2) {
		
		if(dispatcherList.Count != 0)
		{
			for(int i = 0; i < dispatcherList.Count; i++)
			{
				if(dispatcherList[i]._DispatchEvent(evtKey, param1, param2))
				{
					return true;
				}
			}
		}

		return TriggerEvent (evtKey, param1, param2);

	}
	
	protected bool _DispatchEvent(IEvent	evt)
	{
		if(evt == null)
			return false;
		
		return _DispatchEvent(evt.GetKey(), evt.GetParam1(), evt.GetParam2());
	}
	
	/// <summary>
	/// Drains only this dispatcher's processing queue, then lets each child drain its own, then
	/// swaps, so an event queued before one call is delivered on the next. Handlers run with
	/// QUEUE_LOCK held; Monitor locks are re-entrant, so a handler can still call QueueEvent on the
	/// same thread.
	/// </summary>
	protected void DispatchEvent()
	{
		lock(QUEUE_LOCK)
		{
			while(processingEventQ.Count > 0)
			{
				// An item that is not an IEvent becomes null here, and _DispatchEvent(IEvent)
				// returns false for it.
				IEvent	evt = processingEventQ.Dequeue() as IEvent;
				
				_DispatchEvent(evt);
			}	
		}

		for(int i = 0; i < dispatcherList.Count; i++)
		{
			dispatcherList[i].DispatchEvent();
		}

		lock(QUEUE_LOCK)
		{
        	SwapEventQueue();
		}
	}

    /// <summary>
    /// Applies dispatcher changes before listener changes, then recurses, so a child attached in
    /// this pass is updated in the same pass.
    /// </summary>
    public void UpdateTree()
    {
		UpdateDispatcherList ();

        UpdateListenerMap();

		for(int i = 0; i < dispatcherList.Count; i++)
		{
			dispatcherList[i].UpdateTree();
		}
	}

    /// <summary>
    /// Always returns true; whether the event is consumed is only known once it is dispatched.
    /// </summary>
    public bool QueueEvent(uint evtKey, System.Object param1 = null, System.Object param2 = null) {
		lock(QUEUE_LOCK)
		{
            pendingEventQ.Enqueue(new GameEvent(evtKey, param1, param2));
        }
		return true;
	}

    /// <summary>
    /// Dispatches synchronously under QUEUE_LOCK and returns whether some handler consumed the
    /// event.
    /// </summary>
    public bool QueueEventNow(uint evtKey, System.Object param1 = null, System.Object param2 = null) {
		bool result = false;
		lock(QUEUE_LOCK)
		{
			result = _DispatchEvent(evtKey, param1, param2);
		}
		return result;
	}

    public virtual void OnApplicationQuit() {
        eventHashMap.Clear();
        refreshListenerPackProxy.Clear();
        dispatcherList.Clear();
        refreshDispatcherPackProxy.Clear();
        processingEventQ.Clear();
        pendingEventQ.Clear();
    }
}
