/*
 * Wraps one value of any type T in standard event arguments, so an event can carry that value and
 * handlers can read or replace it through Object.
 */
using System;

namespace GlobalModule
{
    public class EventArgs<T> : EventArgs 
    {
        private T m_object;

        /// <summary>
        /// Leaves Object at default(T), which is null for reference types and zero for numeric
        /// types.
        /// </summary>
        public EventArgs()
        {
        }

        public EventArgs(T obj)
        {
            m_object = obj;
        }

        public T Object
        {
            get
            {
                return m_object;
            }
            set
            {
                m_object = value;
            }
        }
    }
}
