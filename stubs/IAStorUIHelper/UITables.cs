// Stand-in for the IAStorUIHelper library: the observable tables that the views show, one for
// each item of the storage system that the helper reads (see UIHelper.cs).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using IAStorUtil;
using IAStorUtil.StorageAction;

namespace IAStorUIHelper
{
    public abstract class BaseUITable : INotifyPropertyChanged
    {
        private bool isCurrent;

        protected BaseUITable(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }

        /// <summary>
        /// Whether the item is the one selected in the storage views.
        /// </summary>
        public bool IsCurrent
        {
            get { return isCurrent; }
            set
            {
                if (isCurrent != value)
                {
                    isCurrent = value;
                    OnPropertyChanged("IsCurrent");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected internal void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class UIPortTable : BaseUITable
    {
        public UIPortTable(PortTable port) : base(port.Id)
        {
            Port = port;
        }

        public PortTable Port { get; private set; }

        internal void Update(PortTable port)
        {
            Port = port;
            OnPropertyChanged(string.Empty);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "Empty port {0}", Id);
        }
    }

    public class UIDiskTable : BaseUITable
    {
        public UIDiskTable(DiskTable disk, UIPortTable port) : base(disk.Id)
        {
            Disk = disk;
            Port = port;
        }

        public DiskTable Disk { get; private set; }

        /// <summary>The port the disk is attached to; its Port is null when the port is unknown.</summary>
        public UIPortTable Port { get; private set; }

        internal void Update(DiskTable disk, UIPortTable port)
        {
            Disk = disk;
            Port = port;
            OnPropertyChanged(string.Empty);
        }

        public override string ToString()
        {
            string state = Disk.Locked ? "locked" : Disk.State.ToString().ToLowerInvariant();
            return string.Format(CultureInfo.CurrentCulture, "{0} on port {1}, {2} GB, {3}{4}{5}",
                                 Disk.Model, Disk.Port, Disk.SizeMB / 1024, state,
                                 Disk.SystemDisk ? ", system disk" : string.Empty,
                                 Disk.SmartEvent ? ", SMART event" : string.Empty);
        }
    }

    public class UIArrayDiskTable : UIDiskTable
    {
        public UIArrayDiskTable(DiskTable disk, UIPortTable port, UIArrayTable parentArray) : base(disk, port)
        {
            ParentArray = parentArray;
        }

        public UIArrayTable ParentArray { get; private set; }

        public static IEnumerable<DiskTable> Disks(IEnumerable<UIDiskTable> arrayDisks)
        {
            return arrayDisks.Select(d => d.Disk).ToList();
        }
    }

    public class UIRaidLevelTable : BaseUITable
    {
        public UIRaidLevelTable(RaidLevelTable raidLevel) : base(raidLevel.RaidLevel.ToString())
        {
            RaidLevel = raidLevel;
        }

        public RaidLevelTable RaidLevel { get; private set; }

        public override string ToString()
        {
            return RaidLevel.Name;
        }
    }

    public class UIArrayTable : BaseUITable
    {
        public UIArrayTable(ArrayTable array) : base(array.Id)
        {
            Array = array;
            ArrayVolumes = new ObservableCollection<UIVolumeTable>();
            ArrayDisks = new ObservableCollection<UIArrayDiskTable>();
        }

        public ArrayTable Array { get; private set; }
        public ObservableCollection<UIVolumeTable> ArrayVolumes { get; private set; }
        public ObservableCollection<UIArrayDiskTable> ArrayDisks { get; private set; }

        /// <summary>
        /// The available disks that the array can take, all but the system disk.
        /// </summary>
        public IEnumerable<UIDiskTable> DisksAvailableToAdd
        {
            get { return UIHelper.TheHelper.AvailableDisks.Where(d => !d.Disk.SystemDisk).ToList(); }
        }

        /// <summary>
        /// The levels a further volume on the array may have; none once the array is full.
        /// </summary>
        public IEnumerable<UIRaidLevelTable> NewVolumeRaidLevelsSupported
        {
            get
            {
                SystemData data = UIHelper.TheHelper.SysData;
                if (data.FreePerDiskMB(Array) <= 0 || ArrayVolumes.Any(v => v is UIRecoveryVolumeTable))
                {
                    return new List<UIRaidLevelTable>();
                }
                return data.RaidLevels.Where(l => l.RaidLevel != RaidType.Recovery && l.AllowsDiskCount(ArrayDisks.Count))
                           .Select(l => new UIRaidLevelTable(l)).ToList();
            }
        }

        internal void Update(ArrayTable array, SystemData read)
        {
            Array = array;
            UIHelper.Sync(ArrayVolumes, read.ArrayVolumes(array), v => v.Id,
                          v => v.RaidLevel == RaidType.Recovery ? new UIRecoveryVolumeTable(v, this, read) : new UIVolumeTable(v, this, read),
                          (ui, v) => ui.Update(v, read));
            UIHelper.Sync(ArrayDisks, read.ArrayDisks(array), d => d.Id,
                          d => new UIArrayDiskTable(d, UIHelper.TheHelper.PortOf(d), this),
                          (ui, d) => ui.Update(d, UIHelper.TheHelper.PortOf(d)));
            OnPropertyChanged(string.Empty);
        }

        public override string ToString()
        {
            return Array.ArrayName;
        }
    }

    public class UIVolumeTable : BaseUITable
    {
        public UIVolumeTable(VolumeTable volume, UIArrayTable parentArray, SystemData read) : base(volume.Id)
        {
            ParentArray = parentArray;
            Update(volume, read);
        }

        public VolumeTable Volume { get; private set; }
        public UIArrayTable ParentArray { get; private set; }
        public RaidLevelTable RaidLevel { get; private set; }

        /// <summary>
        /// Whether a verify can repair what it finds: only a redundant volume can.
        /// </summary>
        public bool CanRepair
        {
            get { return Volume.RaidLevel != RaidType.RAID0; }
        }

        /// <summary>
        /// The available disks at least as large as the array's disks, all but the system disk.
        /// </summary>
        public IEnumerable<UIDiskTable> DisksAvailableToRebuildTo
        {
            get
            {
                long needed = ParentArray.ArrayDisks.Select(d => d.Disk.SizeMB).DefaultIfEmpty(0).Max();
                return ParentArray.DisksAvailableToAdd.Where(d => d.Disk.SizeMB >= needed).ToList();
            }
        }

        /// <summary>
        /// A modify request that leaves the volume as it is until its settings are changed.
        /// </summary>
        public VolumeModify CreateVolumeModify()
        {
            VolumeModify modify = new VolumeModify(Volume.Id);
            modify.VolumeName = Volume.VolumeName;
            modify.RaidLevel = Volume.RaidLevel;
            modify.StripSize = Volume.StripSize;
            return modify;
        }

        /// <summary>
        /// Why a volume could not take the name, or null when it can.
        /// </summary>
        /// <param name="value">the name</param>
        /// <param name="currentName">the volume's own name, or null for a new volume</param>
        public static string ValidateVolumeName(string value, string currentName)
        {
            return UIHelper.TheHelper.SysData.VolumeNameError(value, currentName);
        }

        internal void Update(VolumeTable volume, SystemData read)
        {
            Volume = volume;
            RaidLevel = read.GetRaidLevelByRaidType(volume.RaidLevel) ?? new RaidLevelTable { RaidLevel = volume.RaidLevel, Name = volume.RaidLevel.ToString() };
            OnPropertyChanged(string.Empty);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} ({1}, {2} GB, {3})",
                                 Volume.VolumeName, RaidLevel.Name, Volume.SizeMB / 1024, Volume.State.ToString().ToLowerInvariant());
        }
    }

    public class UIRecoveryVolumeTable : UIVolumeTable
    {
        public UIRecoveryVolumeTable(VolumeTable volume, UIArrayTable parentArray, SystemData read) : base(volume, parentArray, read)
        {
        }

        /// <summary>
        /// Whether the recovery disk is updated only on request.
        /// </summary>
        public bool OnRequestMode
        {
            get { return Volume.OnRequestMode; }
        }
    }
}
