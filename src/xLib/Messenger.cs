/*
 * Named broadcast channels: one table for listeners without arguments, and a separate table for
 * each argument type T, since each closed generic has its own static.
 */
using System;
using System.Collections.Generic;

namespace xLib
{
    public static class Messenger
    {
        static Dictionary<string, Action> table = new Dictionary<string, Action>();

        /// <summary>
        /// Listeners are combined as delegates, so adding the same one twice calls it twice.
        /// </summary>
        public static void AddListener(string name, Action listener) => table[name] = table.GetValueOrDefault(name) + listener;
        /// <summary>
        /// Removing the last listener leaves a null entry behind.
        /// </summary>
        public static void RemoveListener(string name, Action listener) => table[name] = table.GetValueOrDefault(name) - listener;
        /// <summary>
        /// Broadcasting a name that has no listeners does nothing.
        /// </summary>
        public static void Broadcast(string name) => table.GetValueOrDefault(name)?.Invoke();
    }

    public static class Messenger<T>
    {
        static Dictionary<string, Action<T>> table = new Dictionary<string, Action<T>>();

        public static void AddListener(string name, Action<T> listener) => table[name] = table.GetValueOrDefault(name) + listener;
        public static void RemoveListener(string name, Action<T> listener) => table[name] = table.GetValueOrDefault(name) - listener;
        public static void Broadcast(string name, T arg) => table.GetValueOrDefault(name)?.Invoke(arg);
    }
}
