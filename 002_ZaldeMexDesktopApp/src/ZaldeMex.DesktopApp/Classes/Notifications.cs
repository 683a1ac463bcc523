using ZaldeMex.DesktopApp.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using EvriVex.Helpers.Classic;
using EvriVex.ModelObjects;

namespace ZaldeMex.DesktopApp.Classes
{
    /// <summary>
    /// The user's notifications from the application server, kept in &lt;user&gt;_Notifications.xml:
    /// root/notifications/notification (attributes id, category = MessageType, date; elements title, url).
    /// </summary>
    public class Notifications
    {
        XDocument xml;
        public string _notificationsPath;

        public Notifications()
        {
            if (AppHelper.Application.UserManager.Authenticate())
            {
                _notificationsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.Domain, AppHelper.Application.UserManager.Username + "_Notifications.xml");
                (new FileInfo(_notificationsPath)).Directory.Create();
                if (!File.Exists(_notificationsPath))
                {
                    xml = new XDocument(new XElement("root", new XElement("notifications")));
                    xml.Save(_notificationsPath);
                }
                else
                {
                    xml = XDocument.Load(_notificationsPath);
                }
            }
        }

        /// <summary>
        /// Receives the user's notifications from the server (acNotifications_GetCounters; acParams holds
        /// Category, Title and Url) and keeps them; news (MessageType.Marketing) only when general notifications
        /// are shown.
        /// </summary>
        /// <returns>The notifications not received before: id, with category description, title and url.</returns>
        public Dictionary<string, List<string>> ReceiveNotifications()
        {
            var newNotifications = new Dictionary<string, List<string>>();
            var response = AppHelper.AppContext.GetAppServer.GetCounters<List<acNotifications>>();

            var notifications = xml.Root.Element("notifications");
            var received = new List<XElement>();
            foreach (var notification in response.TResult ?? new List<acNotifications>())
            {
                var parameters = string.IsNullOrEmpty(notification.acParams) ? new Dictionary<string, string>() : JSON.FromJSON<Dictionary<string, string>>(notification.acParams);
                MessageType category;
                if (!parameters.ContainsKey("Category") || !Enum.TryParse(parameters["Category"], out category))
                {
                    category = MessageType.Application;
                }
                if (category == MessageType.Marketing && !AppHelper.Application.ShowGeneralNotifications)
                {
                    continue;
                }

                string title = parameters.ContainsKey("Title") ? parameters["Title"] : string.Empty;
                string url = parameters.ContainsKey("Url") ? parameters["Url"] : string.Empty;
                received.Add(new XElement("notification",
                    new XAttribute("id", notification.acID),
                    new XAttribute("category", category),
                    new XAttribute("date", notification.acDate ?? DateTime.Now),
                    new XElement("title", title),
                    new XElement("url", url)));

                if (!notifications.Elements("notification").Any(x => (string)x.Attribute("id") == notification.acID))
                {
                    newNotifications[notification.acID] = new List<string>() { category.GetDescription(), title, url };
                }
            }

            notifications.ReplaceNodes(received);
            xml.Save(_notificationsPath);

            return newNotifications;
        }

        /// <summary>
        /// Deletes a notification on the server and here
        /// </summary>
        public void DeleteNotification(string guid)
        {
            AppHelper.AppContext.GetAppServer.DeleteNotificationItem<object>(guid);

            xml.Root.Element("notifications").Elements("notification").Where(x => (string)x.Attribute("id") == guid).Remove();
            xml.Save(_notificationsPath);
        }
    }
}
