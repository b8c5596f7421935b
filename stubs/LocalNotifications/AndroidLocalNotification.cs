// Stand-in for the Android local notifications plugin: a device that records what is scheduled and cancelled.
using System;
using System.Collections.Generic;

public class AndroidLocalNotification
{
    public class Entry
    {
        public int Id;
        public TimeSpan Delay;
        public string Title;
        public string Message;
    }

    public static readonly List<Entry> Scheduled = new List<Entry>();
    public static readonly List<int> Cancelled = new List<int>();

    public static void SendNotification(int id, TimeSpan delay, string title, string message)
    {
        Scheduled.RemoveAll(e => e.Id == id);
        Scheduled.Add(new Entry { Id = id, Delay = delay, Title = title, Message = message });
    }

    public static void CancelNotification(int id)
    {
        Scheduled.RemoveAll(e => e.Id == id);
        Cancelled.Add(id);
    }

    public static void ClearNotifications()
    {
        Scheduled.Clear();
    }
}

namespace Selrolor
{
    // The game names the class through an alias of the same name as the global class, which is an error when the lookup reaches the global namespace; this finds it first.
    public class AndroidLocalNotification : global::AndroidLocalNotification
    {
    }
}
