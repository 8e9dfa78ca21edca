/*
 * Typed event bus for listeners with three arguments, keyed by event name and backed by the table
 * it shares with MessengerInternal. Adding and removing combine a handler into, or strip it from,
 * the stored multicast delegate. MessengerInternal hooks run before each change, and for removal
 * also after it. Broadcast calls every combined handler in order, does nothing for an unknown
 * name, and throws when the stored delegate is not exactly Callback<T, U, V>.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

static public class Messenger<T, U, V>
{
    static private Dictionary<string, System.Delegate> eventTable = MessengerInternal.eventTable;

    static public void AddListener(string eventType, Callback<T, U, V> handler)
    {
        MessengerInternal.OnListenerAdding(eventType, handler);
        eventTable[eventType] = (Callback<T, U, V>)eventTable[eventType] + handler;
    }

    static public void RemoveListener(string eventType, Callback<T, U, V> handler)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        eventTable[eventType] = (Callback<T, U, V>)eventTable[eventType] - handler;
        MessengerInternal.OnListenerRemoved(eventType);
    }

    static public void Broadcast(string eventType, T arg1, U arg2, V arg3)
    {
        Broadcast(eventType, arg1, arg2, arg3, MessengerInternal.DEFAULT_MODE);
    }

    static public void Broadcast(string eventType, T arg1, U arg2, V arg3, MessengerMode mode)
    {
        MessengerInternal.OnBroadcasting(eventType, mode);
                System.Delegate del;
                if (eventTable.TryGetValue(eventType, out del))
                {
                         // A null entry and an entry holding another signature both give null
                         // here, so both lead to the exception.
                         Callback<T, U, V> callback = del as Callback<T, U, V>;
                         if (callback != null)
                         {
                                  callback(arg1, arg2, arg3);
                         }
                         else
                         {
                                  throw MessengerInternal.CreateBroadcastSignatureException(eventType);
                         }
                }
    }
}
