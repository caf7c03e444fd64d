using System;

namespace GlobalModule
{
  /// <summary>
  /// Class to use a custom eventargs
  /// </summary>
  /// <typeparam name="T"></typeparam>
  public class EventArgs<T> : EventArgs
  {
    /// <summary>
    /// Holds default(T) when the parameterless constructor is used.
    /// </summary>
    private T m_object;

    public EventArgs()
      : base()
    {

    }

    public EventArgs(T obj)
      : base()
    {
      this.m_object = obj;
    }

    public T Object
    {
      get { return m_object; }
      // The setter lets a handler replace the carried value.
      set { m_object = value; }
    }
  }
}
