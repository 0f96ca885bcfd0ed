// Stand-in for the outside MediatorLib library, which no package registry serves: a small working
// replacement with only the members this program calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MediatorLib
{
    /// <summary>
    /// Marks a method that receives the messages sent under <see cref="Message"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MediatorMessageSinkAttribute : Attribute
    {
        public MediatorMessageSinkAttribute(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }

        public Type ParameterType { get; set; }
    }

    /// <summary>
    /// Passes messages between objects that do not know each other: Register subscribes an object's
    /// marked methods, NotifyColleagues calls every method subscribed to the message, in the order
    /// they were registered, on the caller's thread.
    /// </summary>
    public class Mediator
    {
        private readonly Dictionary<string, List<KeyValuePair<object, MethodInfo>>> sinks =
            new Dictionary<string, List<KeyValuePair<object, MethodInfo>>>();

        public void Register(object target)
        {
            foreach (MethodInfo method in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                foreach (MediatorMessageSinkAttribute sink in method.GetCustomAttributes(typeof(MediatorMessageSinkAttribute), true))
                {
                    List<KeyValuePair<object, MethodInfo>> list;
                    if (!sinks.TryGetValue(sink.Message, out list))
                    {
                        list = new List<KeyValuePair<object, MethodInfo>>();
                        sinks.Add(sink.Message, list);
                    }
                    list.Add(new KeyValuePair<object, MethodInfo>(target, method));
                }
            }
        }

        public void NotifyColleagues<T>(string message, T parameter)
        {
            List<KeyValuePair<object, MethodInfo>> list;
            if (!sinks.TryGetValue(message, out list))
            {
                return;
            }
            foreach (KeyValuePair<object, MethodInfo> sink in list.ToArray())
            {
                sink.Value.Invoke(sink.Key, sink.Value.GetParameters().Length == 0 ? null : new object[] { parameter });
            }
        }
    }
}
