// Stand-in for the IAStorUIHelper library: what the quick-create buttons, the create dialogs and
// the Create page use to propose and create a new volume.
using System;
using System.Collections.Generic;
using System.Linq;
using IAStorUtil;
using IAStorUtil.StorageAction;

namespace IAStorUIHelper.CreateVolume
{
    /// <summary>
    /// Creates a volume of the given level from the available disks, the system disk first, then the largest.
    /// </summary>
    public class SimpleVolumeCreator
    {
        private RaidType raidLevel;

        /// <summary>
        /// Setting the level checks whether the available disks allow it; Success tells.
        /// </summary>
        public RaidType RaidLevel
        {
            get { return raidLevel; }
            set
            {
                raidLevel = value;
                Success = Level != null && Level.AllowsDiskCount(Disks().Count);
            }
        }

        public bool Success { get; private set; }

        /// <summary>
        /// Creates the volume; Success tells whether it was created.
        /// </summary>
        /// <param name="keepSystemData">whether the system disk keeps its data as the source disk;
        /// without it the system disk would be cleared, which the service refuses</param>
        public void CreateVolume(bool keepSystemData)
        {
            List<DiskTable> disks = Disks();
            RaidLevelTable level = Level;
            if (level == null)
            {
                Success = false;
                return;
            }
            VolumeCreate create = new VolumeCreate();
            create.VolumeName = ProposedVolume.NextName(UIHelper.TheHelper.SysData);
            create.RaidLevel = raidLevel;
            create.SourceDisk = keepSystemData ? disks.Where(d => d.SystemDisk).Select(d => d.Id).FirstOrDefault() : null;
            foreach (DiskTable disk in disks.Where(d => d.Id != create.SourceDisk))
            {
                create.NonSourceDisks.Add(disk.Id);
            }
            create.StripSize = ProposedVolume.DefaultStripSize(level, disks);
            BaseAction action = create;
            Success = UIHelper.TheHelper.ApplyAction(ref action);
        }

        private RaidLevelTable Level
        {
            get { return UIHelper.TheHelper.SysData.GetRaidLevelByRaidType(raidLevel); }
        }

        /// <summary>
        /// The available disks the volume takes, the system disk first, then the largest, as many as the level allows.
        /// </summary>
        private List<DiskTable> Disks()
        {
            IEnumerable<DiskTable> disks = UIHelper.TheHelper.AvailableDisks.Select(d => d.Disk).OrderBy(d => !d.SystemDisk).ThenByDescending(d => d.SizeMB);
            RaidLevelTable level = Level;
            return (level != null && level.MaxDisks > 0 ? disks.Take(level.MaxDisks) : disks).ToList();
        }
    }

    /// <summary>
    /// The volume that a proposed array would hold.
    /// </summary>
    public class ProposedVolume
    {
        private readonly ProposedNewArray array;
        private readonly RaidLevelTable level;

        internal ProposedVolume(ProposedNewArray array, RaidLevelTable level, string name)
        {
            this.array = array;
            this.level = level;
            Name = name;
        }

        public string Name { get; set; }

        public RaidType RaidType
        {
            get { return level.RaidLevel; }
        }

        public int StripSize
        {
            get { return DefaultStripSize(level, UIArrayDiskTable.Disks(array.ArrayDisks)); }
        }

        public static void ValidateVolumeName(string value, ValidateResult result)
        {
            string error = UIVolumeTable.ValidateVolumeName(value, null);
            if (error != null)
            {
                result.SetError(error);
            }
        }

        /// <summary>
        /// The first of Volume_0000, Volume_0001... that no volume has.
        /// </summary>
        internal static string NextName(SystemData data)
        {
            return SystemData.NextFree("Volume_{0:0000}", data.Volumes.Select(v => v.VolumeName));
        }

        /// <summary>
        /// The level's default strip size, its solid-state one when every disk is solid-state.
        /// </summary>
        internal static int DefaultStripSize(RaidLevelTable level, IEnumerable<DiskTable> disks)
        {
            return DataHelper.AllDisksSolidState(disks) ? level.DefaultIntelSsdStripSize : level.DefaultStripSize;
        }
    }

    /// <summary>
    /// An array that a create dialog proposes, with the disks added to it and its volume.
    /// </summary>
    public class ProposedNewArray : UIArrayTable, IDisposable
    {
        public ProposedNewArray(SystemData data, RaidLevelTable level)
            : base(new ArrayTable { ArrayName = SystemData.NextFree("Array_{0:0000}", data.Arrays.Select(a => a.ArrayName)) })
        {
            ProposedVolume = new ProposedVolume(this, level, ProposedVolume.NextName(data));
        }

        public ProposedVolume ProposedVolume { get; private set; }

        public void AddDisk(DiskTable disk)
        {
            if (disk != null)
            {
                ArrayDisks.Add(new UIArrayDiskTable(disk, UIHelper.TheHelper.PortOf(disk), this));
                Array.Disks.Add(disk.Id);
            }
        }

        /// <summary>
        /// Gives the disks back: none of them stays marked as a master disk.
        /// </summary>
        public void Dispose()
        {
            foreach (UIArrayDiskTable disk in ArrayDisks)
            {
                disk.Disk.MasterDisk = false;
            }
            ArrayDisks.Clear();
            Array.Disks.Clear();
        }
    }

    /// <summary>
    /// What the Create page chooses: the RAID level, the disks and the name of the new volume.
    /// </summary>
    public class CreateVolumeData : NotifyingView
    {
        private UIRaidLevelTable raidLevel;

        public CreateVolumeData()
        {
            SystemData data = UIHelper.TheHelper.SysData;
            List<RaidLevelTable> levels = data.RaidLevels.ToList();
            levels.Sort(RaidLevelTable.SortRaidLevels);
            RaidLevels = levels.Select(l => new UIRaidLevelTable(l)).ToList();
            Disks = UIHelper.TheHelper.AvailableDisks.Select(d => new DiskChoice(d, DisksChanged)).ToList();
            VolumeName = ProposedVolume.NextName(data);
            raidLevel = RaidLevels.FirstOrDefault();
        }

        public IList<UIRaidLevelTable> RaidLevels { get; private set; }

        public UIRaidLevelTable RaidLevel
        {
            get { return raidLevel; }
            set
            {
                raidLevel = value;
                OnPropertyChanged("RaidLevel", "CanCreate");
            }
        }

        public IList<DiskChoice> Disks { get; private set; }

        public string VolumeName { get; set; }

        /// <summary>
        /// The chosen disks whose data the new volume clears: all but the system disk, which keeps
        /// its data as the source disk.
        /// </summary>
        public IList<UIDiskTable> DisksToClear
        {
            get { return Chosen().Where(d => !d.Disk.SystemDisk).ToList(); }
        }

        /// <summary>
        /// Whether the chosen level can be built from the chosen disks.
        /// </summary>
        public bool CanCreate
        {
            get { return raidLevel != null && raidLevel.RaidLevel.AllowsDiskCount(Chosen().Count()); }
        }

        /// <summary>
        /// The request that creates the volume as chosen, with all the free space of its disks.
        /// </summary>
        public VolumeCreate CreateAction()
        {
            VolumeCreate create = new VolumeCreate();
            create.VolumeName = VolumeName;
            create.RaidLevel = raidLevel.RaidLevel.RaidLevel;
            create.SourceDisk = Chosen().Where(d => d.Disk.SystemDisk).Select(d => d.Disk.Id).FirstOrDefault();
            foreach (UIDiskTable disk in DisksToClear)
            {
                create.NonSourceDisks.Add(disk.Disk.Id);
            }
            create.StripSize = ProposedVolume.DefaultStripSize(raidLevel.RaidLevel, Chosen().Select(d => d.Disk));
            return create;
        }

        private IEnumerable<UIDiskTable> Chosen()
        {
            return Disks.Where(d => d.IsSelected).Select(d => d.Disk);
        }

        private void DisksChanged()
        {
            OnPropertyChanged("DisksToClear", "CanCreate");
        }
    }
}
