using System;
using System.Collections.Generic;

namespace Signal
{
    /// <summary>
    /// An event with one value: Execute calls every bound callback with it, in binding order.
    /// A callback may bind or unbind while Execute runs; that run keeps the callbacks it started
    /// with.
    /// </summary>
    public class Signal<T>
    {
        private List<Action<T>> _callbacks = new List<Action<T>>();

        /// <summary>
        /// Binding the same callback twice keeps it twice, so it is called twice.
        /// </summary>
        public void Bind(Action<T> callback)
        {
            _callbacks.Add(callback);
        }

        /// <summary>
        /// Removes one binding of the callback, if it has one.
        /// </summary>
        public void Unbind(Action<T> callback)
        {
            _callbacks.Remove(callback);
        }

        public bool HasCallback(Action<T> callback)
        {
            return _callbacks.Contains(callback);
        }

        public void Execute(T value)
        {
            foreach (Action<T> callback in _callbacks.ToArray())
            {
                callback(value);
            }
        }

        /// <summary>
        /// Drops every callback; the signal can be bound again afterwards.
        /// </summary>
        public void Dispose()
        {
            _callbacks.Clear();
        }
    }
}
