// Stand-in for the storage service and its remoting connection (IAStorUtil.Remoting). The real
// service drives the storage controller; this one holds one storage system, read from
// StorageSystem.xml next to this assembly and written back after each action.
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Xml.Serialization;
using IAStorUtil.Events;
using IAStorUtil.StorageAction;

namespace IAStorUtil.Events
{
    public class UserSettingsEventArgs : EventArgs
    {
        public UserSettingsEventArgs(string user)
        {
            User = user;
        }

        /// <summary>The user whose settings were saved.</summary>
        public string User { get; private set; }
    }
}

namespace IAStorUtil.Remoting
{
    /// <summary>
    /// The events the service sends to its clients.
    /// </summary>
    public class EventSink
    {
        public event EventHandler<UserSettingsEventArgs> UserSettingsChanged;

        internal void OnUserSettingsChanged(string user)
        {
            EventHandler<UserSettingsEventArgs> handler = UserSettingsChanged;
            if (handler != null)
            {
                handler(null, new UserSettingsEventArgs(user));
            }
        }
    }

    /// <summary>
    /// The connection to the storage service stand-in.
    /// </summary>
    public static class ServiceConnection
    {
        private static readonly object serviceLock = new object();
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(SystemData));
        private static readonly EventSink eventSink = new EventSink();
        private static SystemData system;

        /// <summary>
        /// The storage description the service reads and writes.
        /// </summary>
        public static string SystemFile
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(ServiceConnection).Assembly.Location), "StorageSystem.xml"); }
        }

        public static EventSink EventSink
        {
            get { return eventSink; }
        }

        /// <summary>
        /// Connects when not connected; true when the service has its storage system.
        /// </summary>
        public static bool Ping()
        {
            lock (serviceLock)
            {
                if (system == null)
                {
                    try
                    {
                        system = Read(File.ReadAllBytes(SystemFile));
                    }
                    catch (IOException)
                    {
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                    catch (InvalidOperationException)
                    {
                        // not a storage description
                    }
                }
                return system != null;
            }
        }

        public static void Close()
        {
            lock (serviceLock)
            {
                system = null;
            }
        }

        /// <summary>
        /// A copy of the storage system as the service holds it now.
        /// </summary>
        public static SystemData GetSystem()
        {
            lock (serviceLock)
            {
                return Connected() ? Read(Write(system)) : new SystemData();
            }
        }

        /// <summary>
        /// Carries out an action on the storage system and writes the system back.
        /// </summary>
        /// <returns>whether the action succeeded; its Error says why not</returns>
        public static bool Execute(BaseAction action)
        {
            lock (serviceLock)
            {
                if (action is SystemRescan)
                {
                    // a rescan reads the storage description anew
                    Close();
                }
                if (!Connected())
                {
                    action.Error = SdiError.StorUnknownEventErrorFail;
                    return false;
                }
                action.Error = action.Apply(system);
                system.Link();
                Save();
                return action.Error == SdiError.StorSuccess;
            }
        }

        /// <summary>
        /// Whether the user wants the notification area icon; true for a user with no setting yet.
        /// </summary>
        public static bool GetShowIcon(string user)
        {
            lock (serviceLock)
            {
                UserSetting setting = Connected() ? system.UserSettings.FirstOrDefault(s => s.User == user) : null;
                return setting == null || setting.ShowIcon;
            }
        }

        public static void SetShowIcon(string user, bool showIcon)
        {
            lock (serviceLock)
            {
                if (!Connected())
                {
                    return;
                }
                UserSetting setting = system.UserSettings.FirstOrDefault(s => s.User == user);
                if (setting == null)
                {
                    setting = new UserSetting { User = user };
                    system.UserSettings.Add(setting);
                }
                setting.ShowIcon = showIcon;
                Save();
            }
            eventSink.OnUserSettingsChanged(user);
        }

        /// <summary>
        /// The name under which the service keeps the current user's settings.
        /// </summary>
        public static string CurrentUser
        {
            get { return WindowsIdentity.GetCurrent().Name; }
        }

        private static bool Connected()
        {
            return system != null || Ping();
        }

        private static void Save()
        {
            File.WriteAllBytes(SystemFile, Write(system));
        }

        private static SystemData Read(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream(data))
            {
                SystemData read = (SystemData)serializer.Deserialize(stream);
                read.Link();
                return read;
            }
        }

        private static byte[] Write(SystemData data)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(stream, data);
                return stream.ToArray();
            }
        }
    }
}
