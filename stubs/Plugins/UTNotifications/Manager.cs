// Stand-in for the UTNotifications plugin's Manager (the phone's local notifications): keeps the scheduled list and logs each.
using System.Collections.Generic;
using UnityEngine;

namespace UTNotifications
{
    public class Manager
    {
        public static Manager Instance { get; } = new Manager();
        public List<(int seconds, string title, string text, int id)> scheduled = new List<(int, string, string, int)>();

        // Scheduling an id again replaces the earlier one.
        public void ScheduleNotification(int seconds, string title, string text, int id)
        {
            CancelNotification(id);
            scheduled.Add((seconds, title, text, id));
            Debug.Log("Notification " + id + " in " + seconds + " s: " + title + " | " + text);
        }

        public void CancelNotification(int id)
        {
            scheduled.RemoveAll(n => n.id == id);
        }
    }
}
