/*
 * Schedules a local Android notification five seconds ahead, with the app icon, a blue tint, a
 * message icon and fixed title and text.
 */
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public class Notification : MonoBehaviour
    {
        void Start()
        {
            
        }

        private void Notify()
        {
            //Sends a notification with app icon.
            NotificationManager.SendWithAppIcon(System.TimeSpan.FromSeconds(5), "Notification", "Notification with app icon", new Color(0, 0.6f, 1), NotificationIcon.Message);
        }
    }
}
