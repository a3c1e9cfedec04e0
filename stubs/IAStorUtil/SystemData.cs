// Stand-in for the IAStorUtil library: the storage system as the storage service stand-in holds
// it and as the helper reads it back after each action.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace IAStorUtil
{
    [XmlRoot("StorageSystem")]
    public class SystemData : INotifyPropertyChanged
    {
        public SystemData()
        {
            RaidLevels = new List<RaidLevelTable>();
            Ports = new List<PortTable>();
            Disks = new List<DiskTable>();
            Arrays = new List<ArrayTable>();
            Volumes = new List<VolumeTable>();
            UserSettings = new List<UserSetting>();
        }

        #region Capabilities

        [XmlAttribute] public bool EmailNotificationSupport { get; set; }
        [XmlAttribute] public bool NvCachingSupport { get; set; }
        [XmlAttribute] public bool VolumeCacheTuningSupport { get; set; }

        #endregion

        #region Tables

        [XmlElement("RaidLevel")] public List<RaidLevelTable> RaidLevels { get; set; }
        [XmlElement("Port")] public List<PortTable> Ports { get; set; }
        [XmlElement("Disk")] public List<DiskTable> Disks { get; set; }
        [XmlElement("Array")] public List<ArrayTable> Arrays { get; set; }
        [XmlElement("Volume")] public List<VolumeTable> Volumes { get; set; }
        [XmlElement("UserSetting")] public List<UserSetting> UserSettings { get; set; }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        public bool ContainsArray(string id)
        {
            return FindArray(id) != null;
        }

        public bool ContainsPort(string id)
        {
            return Ports.Any(p => p.Id == id);
        }

        public bool ContainsDisk(string id)
        {
            return FindDisk(id) != null;
        }

        public bool ContainsVolume(string id)
        {
            return FindVolume(id) != null;
        }

        /// <summary>
        /// The offered RAID level of the given type, or null when the controller does not offer it.
        /// </summary>
        public RaidLevelTable GetRaidLevelByRaidType(RaidType type)
        {
            return RaidLevels.FirstOrDefault(r => r.RaidLevel == type);
        }

        public DiskTable FindDisk(string id)
        {
            return Disks.FirstOrDefault(d => d.Id == id);
        }

        public ArrayTable FindArray(string id)
        {
            return Arrays.FirstOrDefault(a => a.Id == id);
        }

        public VolumeTable FindVolume(string id)
        {
            return Volumes.FirstOrDefault(v => v.Id == id);
        }

        public IEnumerable<DiskTable> ArrayDisks(ArrayTable array)
        {
            return array.Disks.Select(FindDisk).Where(d => d != null);
        }

        public IEnumerable<VolumeTable> ArrayVolumes(ArrayTable array)
        {
            return Volumes.Where(v => v.ArrayId == array.Id);
        }

        /// <summary>
        /// The space, in MB, that each disk of the array still has free for a volume.
        /// </summary>
        public long FreePerDiskMB(ArrayTable array)
        {
            List<DiskTable> disks = ArrayDisks(array).ToList();
            long smallest = disks.Count == 0 ? 0 : disks.Min(d => d.SizeMB);
            return smallest - ArrayVolumes(array).Sum(v => PerDiskMB(v, disks.Count));
        }

        /// <summary>
        /// The space, in MB, that a volume takes on each disk of an array of that many disks.
        /// </summary>
        public static long PerDiskMB(VolumeTable volume, int diskCount)
        {
            return volume.SizeMB / RaidLevelTable.DataDisks(volume.RaidLevel, diskCount);
        }

        /// <summary>
        /// Why a volume could not take the name, or null when it can; currentName is the volume's
        /// own name, which another volume does not hold.
        /// </summary>
        public string VolumeNameError(string name, string currentName)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return "Enter a volume name.";
            }
            if (name.Length > 16)
            {
                return "A volume name can hold at most 16 characters.";
            }
            if (name.Any(c => c > 127 || !(char.IsLetterOrDigit(c) || c == ' ' || c == '_' || c == '-')))
            {
                return "A volume name can hold only letters, digits, spaces, hyphens and underscores.";
            }
            if (Volumes.Any(v => v.VolumeName != currentName && string.Equals(v.VolumeName, name, System.StringComparison.OrdinalIgnoreCase)))
            {
                return "Another volume already has this name.";
            }
            return null;
        }

        /// <summary>
        /// The first of prefix0, prefix1... (or prefix_0000... for names) that no item uses.
        /// </summary>
        public static string NextFree(string format, IEnumerable<string> used)
        {
            HashSet<string> taken = new HashSet<string>(used);
            int i = 0;
            while (taken.Contains(string.Format(System.Globalization.CultureInfo.InvariantCulture, format, i)))
            {
                ++i;
            }
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, format, i);
        }

        /// <summary>
        /// Works out what the file does not hold: which ports are populated and which array holds
        /// each disk.
        /// </summary>
        internal void Link()
        {
            foreach (DiskTable disk in Disks)
            {
                ArrayTable array = Arrays.FirstOrDefault(a => a.Disks.Contains(disk.Id));
                disk.ArrayId = array == null ? null : array.Id;
            }
            foreach (PortTable port in Ports)
            {
                port.Populated = Disks.Any(d => d.Port == port.Id);
            }
        }

        /// <summary>
        /// Takes the tables of a newly read system and tells the listeners that the update is complete.
        /// </summary>
        public void Update(SystemData read)
        {
            EmailNotificationSupport = read.EmailNotificationSupport;
            NvCachingSupport = read.NvCachingSupport;
            VolumeCacheTuningSupport = read.VolumeCacheTuningSupport;
            RaidLevels = read.RaidLevels;
            Ports = read.Ports;
            Disks = read.Disks;
            Arrays = read.Arrays;
            Volumes = read.Volumes;
            UserSettings = read.UserSettings;
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("UpdateComplete"));
            }
        }
    }
}
