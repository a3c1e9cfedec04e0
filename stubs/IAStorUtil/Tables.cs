// Stand-in for the IAStorUtil library: the tables that describe the storage system of the
// storage service stand-in (see Remoting.cs). They are read from and written to StorageSystem.xml.
using System.Collections.Generic;
using System.Xml.Serialization;
using IAStorUtil.StorageAction;

namespace IAStorUtil
{
    /// <summary>
    /// The RAID levels a controller may offer.
    /// </summary>
    public enum RaidType
    {
        Recovery,
        RAID0,
        RAID1,
        RAID5,
        RAID10
    }

    /// <summary>
    /// The state of a disk.
    /// </summary>
    public enum DiskState
    {
        Normal,
        Spare,
        Failed
    }

    /// <summary>
    /// The state of a volume.
    /// </summary>
    public enum VolumeState
    {
        Normal,
        Degraded,
        Failed,
        Migrating
    }

    /// <summary>
    /// A RAID level that the controller offers.
    /// </summary>
    public class RaidLevelTable
    {
        /// <summary>
        /// The strip sizes, in KB, that a striped level accepts.
        /// </summary>
        public static readonly int[] StripSizes = { 4, 8, 16, 32, 64, 128 };

        [XmlAttribute] public RaidType RaidLevel { get; set; }
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public int MinDisks { get; set; }
        /// <summary>0 means no upper limit.</summary>
        [XmlAttribute] public int MaxDisks { get; set; }
        /// <summary>0 for the levels that do not stripe.</summary>
        [XmlAttribute] public int DefaultStripSize { get; set; }
        [XmlAttribute] public int DefaultIntelSsdStripSize { get; set; }

        public bool Striped
        {
            get { return DefaultStripSize > 0; }
        }

        /// <summary>
        /// Whether the level can be built from this many disks.
        /// </summary>
        public bool AllowsDiskCount(int count)
        {
            return count >= MinDisks && (MaxDisks == 0 || count <= MaxDisks);
        }

        /// <summary>
        /// How many disks' worth of space hold data with this many disks.
        /// </summary>
        public static int DataDisks(RaidType level, int count)
        {
            switch (level)
            {
                case RaidType.RAID0:
                    return count;
                case RaidType.RAID5:
                    return count - 1;
                case RaidType.RAID10:
                    return count / 2;
                default:
                    return 1;
            }
        }

        public static int SortRaidLevels(RaidLevelTable a, RaidLevelTable b)
        {
            return a.RaidLevel.CompareTo(b.RaidLevel);
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class PortTable
    {
        [XmlAttribute] public string Id { get; set; }
        /// <summary>Set by a locate request, so the port's light shows where it is.</summary>
        [XmlAttribute] public bool Locating { get; set; }
        /// <summary>Whether a disk is attached; worked out from the disks when the system is read.</summary>
        [XmlIgnore] public bool Populated { get; internal set; }
    }

    public class DiskTable
    {
        [XmlAttribute] public string Id { get; set; }
        [XmlAttribute] public string Port { get; set; }
        [XmlAttribute] public string Model { get; set; }
        [XmlAttribute] public long SizeMB { get; set; }
        [XmlAttribute] public bool SystemDisk { get; set; }
        [XmlAttribute] public bool SolidState { get; set; }
        [XmlAttribute] public bool AtapiDevice { get; set; }
        [XmlAttribute] public DiskState State { get; set; }
        [XmlAttribute] public bool SmartEvent { get; set; }
        [XmlAttribute] public bool Locked { get; set; }
        [XmlAttribute] public string Password { get; set; }
        [XmlAttribute] public int PasswordTriesLeft { get; set; }
        /// <summary>Marks the disk whose data a new recovery or mirror volume keeps.</summary>
        [XmlIgnore] public bool MasterDisk { get; set; }
        /// <summary>The array that holds the disk, or null; worked out when the system is read.</summary>
        [XmlIgnore] public string ArrayId { get; internal set; }

        public bool PasswordLimitReached
        {
            get { return Locked && PasswordTriesLeft <= 0; }
        }

        /// <summary>
        /// A disk that a new volume, a rebuild or an added disk may use.
        /// </summary>
        public bool Available
        {
            get { return ArrayId == null && State == DiskState.Normal && !Locked && !AtapiDevice; }
        }
    }

    public class ArrayTable
    {
        [XmlAttribute] public string Id { get; set; }
        [XmlAttribute] public string ArrayName { get; set; }
        [XmlAttribute] public bool WriteCacheEnabled { get; set; }
        [XmlElement("Disk")] public List<string> Disks { get; set; }

        public ArrayTable()
        {
            Disks = new List<string>();
        }
    }

    public class VolumeTable
    {
        [XmlAttribute] public string Id { get; set; }
        [XmlAttribute] public string ArrayId { get; set; }
        [XmlAttribute] public string VolumeName { get; set; }
        [XmlAttribute] public RaidType RaidLevel { get; set; }
        [XmlAttribute] public long SizeMB { get; set; }
        [XmlAttribute] public int StripSize { get; set; }
        [XmlAttribute] public VolumeState State { get; set; }
        [XmlAttribute] public bool Initialized { get; set; }
        [XmlAttribute] public CacheReadPolicy ReadCache { get; set; }
        [XmlAttribute] public CacheWritePolicy WriteCache { get; set; }
        /// <summary>Set by the last verify: whether it was asked to repair what it found.</summary>
        [XmlAttribute] public bool Verified { get; set; }
        [XmlAttribute] public bool Repaired { get; set; }
        // Recovery volumes only.
        [XmlAttribute] public string MasterDisk { get; set; }
        [XmlAttribute] public string RecoveryDisk { get; set; }
        [XmlAttribute] public bool OnRequestMode { get; set; }
        [XmlAttribute] public bool RecoveryFilesShown { get; set; }
        [XmlAttribute] public bool Synchronized { get; set; }
    }

    public class UserSetting
    {
        [XmlAttribute] public string User { get; set; }
        [XmlAttribute] public bool ShowIcon { get; set; }
    }
}
