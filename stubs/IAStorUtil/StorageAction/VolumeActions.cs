// Stand-in for the IAStorUtil library: the volume actions.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace IAStorUtil.StorageAction
{
    public abstract class VolumeAction : ItemAction<VolumeTable>
    {
        protected VolumeAction(string volumeId) : base(volumeId) { }

        internal override VolumeTable Find(SystemData system)
        {
            return system.FindVolume(Id);
        }
    }

    /// <summary>
    /// An action that only a recovery volume takes.
    /// </summary>
    public abstract class RecoveryVolumeAction : VolumeAction
    {
        protected RecoveryVolumeAction(string volumeId) : base(volumeId) { }

        internal override SdiError Apply(SystemData system, VolumeTable volume)
        {
            if (volume.RaidLevel != RaidType.Recovery)
            {
                return SdiError.StorInvalidRequest;
            }
            return ApplyRecovery(volume);
        }

        internal abstract SdiError ApplyRecovery(VolumeTable volume);
    }

    /// <summary>
    /// Returns a degraded or failed volume to normal.
    /// </summary>
    public class VolumeRecover : VolumeAction
    {
        public VolumeRecover(string volumeId) : base(volumeId) { }

        internal override SdiError Apply(SystemData system, VolumeTable volume)
        {
            ArrayTable array = system.FindArray(volume.ArrayId);
            RaidLevelTable level = system.GetRaidLevelByRaidType(volume.RaidLevel);
            if (volume.State == VolumeState.Normal || array == null || (level != null && array.Disks.Count < level.MinDisks))
            {
                return SdiError.StorInvalidRequest;
            }
            volume.State = VolumeState.Normal;
            return SdiError.StorSuccess;
        }
    }

    public class VolumeSetCachePolicy : VolumeAction
    {
        private readonly CacheReadPolicy read;
        private readonly CacheWritePolicy write;

        public VolumeSetCachePolicy(string volumeId, CacheReadPolicy read, CacheWritePolicy write) : base(volumeId)
        {
            this.read = read;
            this.write = write;
        }

        internal override SdiError Apply(SystemData system, VolumeTable volume)
        {
            volume.ReadCache = read;
            volume.WriteCache = write;
            return SdiError.StorSuccess;
        }
    }

    /// <summary>
    /// Builds the parity of a volume that was never initialized.
    /// </summary>
    public class VolumeInitParity : VolumeAction
    {
        public VolumeInitParity(string volumeId) : base(volumeId) { }

        internal override SdiError Apply(SystemData system, VolumeTable volume)
        {
            if (volume.Initialized)
            {
                return SdiError.StorInvalidRequest;
            }
            volume.Initialized = true;
            return SdiError.StorSuccess;
        }
    }

    public class VolumeVerifyParity : VolumeAction
    {
        private readonly bool repair;

        public VolumeVerifyParity(string volumeId, bool repair) : base(volumeId)
        {
            this.repair = repair;
        }

        internal override SdiError Apply(SystemData system, VolumeTable volume)
        {
            if (!volume.Initialized || volume.State != VolumeState.Normal)
            {
                return SdiError.StorInvalidRequest;
            }
            volume.Verified = true;
            volume.Repaired = repair && volume.RaidLevel != RaidType.RAID0;
            return SdiError.StorSuccess;
        }
    }

    /// <summary>
    /// Cancels a migration in progress.
    /// </summary>
    public class VolumeAbortMigration : VolumeAction
    {
        public VolumeAbortMigration(string volumeId) : base(volumeId) { }

        internal override SdiError Apply(SystemData system, VolumeTable volume)
        {
            if (volume.State != VolumeState.Migrating)
            {
                return SdiError.StorInvalidRequest;
            }
            volume.State = VolumeState.Normal;
            return SdiError.StorSuccess;
        }
    }

    /// <summary>
    /// Deletes the volume, and its array once that holds no volume.
    /// </summary>
    public class VolumeDelete : VolumeAction
    {
        public VolumeDelete(string volumeId) : base(volumeId) { }

        internal override SdiError Apply(SystemData system, VolumeTable volume)
        {
            system.Volumes.Remove(volume);
            ArrayTable array = system.FindArray(volume.ArrayId);
            if (array != null && !system.ArrayVolumes(array).Any())
            {
                system.Arrays.Remove(array);
            }
            return SdiError.StorSuccess;
        }
    }

    /// <summary>
    /// Puts an available disk in the array of a degraded volume in place of the disk it lost.
    /// </summary>
    public class VolumeRebuild : VolumeAction
    {
        private readonly string diskId;

        public VolumeRebuild(string volumeId, string diskId) : base(volumeId)
        {
            this.diskId = diskId;
        }

        internal override SdiError Apply(SystemData system, VolumeTable volume)
        {
            DiskTable disk = system.FindDisk(diskId);
            ArrayTable array = system.FindArray(volume.ArrayId);
            if (disk == null || array == null)
            {
                return SdiError.StorInvalidParameter;
            }
            if (volume.State != VolumeState.Degraded || !disk.Available || disk.SystemDisk ||
                system.ArrayDisks(array).Any(d => d.SizeMB > disk.SizeMB))
            {
                return SdiError.StorInvalidRequest;
            }
            if (volume.RaidLevel == RaidType.Recovery)
            {
                if (!array.Disks.Contains(volume.MasterDisk))
                {
                    volume.MasterDisk = disk.Id;
                }
                else
                {
                    volume.RecoveryDisk = disk.Id;
                }
            }
            array.Disks.Add(disk.Id);
            foreach (VolumeTable v in system.ArrayVolumes(array).Where(v => v.State == VolumeState.Degraded))
            {
                v.State = VolumeState.Normal;
            }
            return SdiError.StorSuccess;
        }
    }

    /// <summary>
    /// Copies the master disk's data to the recovery disk.
    /// </summary>
    public class VolumeIrrtSync : RecoveryVolumeAction
    {
        public VolumeIrrtSync(string volumeId) : base(volumeId) { }

        internal override SdiError ApplyRecovery(VolumeTable volume)
        {
            if (volume.State != VolumeState.Normal)
            {
                return SdiError.StorInvalidRequest;
            }
            volume.Synchronized = true;
            return SdiError.StorSuccess;
        }
    }

    /// <summary>
    /// Switches between continuous updates and updates on request; leaving on-request mode hides
    /// the recovery files.
    /// </summary>
    public class VolumeIrrtToggleManualSync : RecoveryVolumeAction
    {
        public VolumeIrrtToggleManualSync(string volumeId) : base(volumeId) { }

        internal override SdiError ApplyRecovery(VolumeTable volume)
        {
            volume.OnRequestMode = !volume.OnRequestMode;
            volume.RecoveryFilesShown &= volume.OnRequestMode;
            return SdiError.StorSuccess;
        }
    }

    public class VolumeIrrtSwapDisks : RecoveryVolumeAction
    {
        public VolumeIrrtSwapDisks(string volumeId) : base(volumeId) { }

        internal override SdiError ApplyRecovery(VolumeTable volume)
        {
            if (volume.State != VolumeState.Normal)
            {
                return SdiError.StorInvalidRequest;
            }
            string master = volume.MasterDisk;
            volume.MasterDisk = volume.RecoveryDisk;
            volume.RecoveryDisk = master;
            return SdiError.StorSuccess;
        }
    }

    /// <summary>
    /// Shows or hides the recovery disk's files; they can be shown only in on-request mode.
    /// </summary>
    public class VolumeIrrtToggleMountPartner : RecoveryVolumeAction
    {
        public VolumeIrrtToggleMountPartner(string volumeId) : base(volumeId) { }

        internal override SdiError ApplyRecovery(VolumeTable volume)
        {
            if (!volume.OnRequestMode)
            {
                return SdiError.StorInvalidRequest;
            }
            volume.RecoveryFilesShown = !volume.RecoveryFilesShown;
            return SdiError.StorSuccess;
        }
    }

    /// <summary>
    /// Renames a volume, changes its type or strip size, adds disks to its array and grows it.
    /// </summary>
    public class VolumeModify : VolumeAction
    {
        private bool sizeToMaximum;

        public VolumeModify(string volumeId) : base(volumeId)
        {
            NonSourceDisks = new Collection<string>();
        }

        public string VolumeName { get; set; }
        public RaidType RaidLevel { get; set; }
        public int StripSize { get; set; }
        /// <summary>The available disks to add to the volume's array.</summary>
        public Collection<string> NonSourceDisks { get; private set; }

        /// <summary>
        /// Grows the volume into all the free space of its array.
        /// </summary>
        public void SetSizeToMaximum()
        {
            sizeToMaximum = true;
        }

        internal override SdiError Apply(SystemData system, VolumeTable volume)
        {
            ArrayTable array = system.FindArray(volume.ArrayId);
            List<DiskTable> added = NonSourceDisks.Distinct().Select(system.FindDisk).ToList();
            RaidLevelTable level = system.GetRaidLevelByRaidType(RaidLevel);
            if (array == null || added.Contains(null))
            {
                return SdiError.StorInvalidParameter;
            }
            List<DiskTable> disks = system.ArrayDisks(array).Concat(added).ToList();
            bool renamed = VolumeName != volume.VolumeName;
            if (level == null || !level.AllowsDiskCount(disks.Count) || added.Any(d => !d.Available || d.SystemDisk) ||
                system.ArrayVolumes(array).Any(v => v != volume && system.GetRaidLevelByRaidType(v.RaidLevel)?.AllowsDiskCount(disks.Count) == false) ||
                (RaidLevel == RaidType.Recovery) != (volume.RaidLevel == RaidType.Recovery) ||
                (renamed && system.VolumeNameError(VolumeName, volume.VolumeName) != null))
            {
                return SdiError.StorInvalidRequest;
            }
            int stripSize = level.Striped ? StripSize : 0;
            if (level.Striped && !RaidLevelTable.StripSizes.Contains(stripSize))
            {
                return SdiError.StorInvalidStripeSize;
            }

            // The space each disk has for this volume, and the space the volume takes on each disk.
            long free = disks.Min(d => d.SizeMB) -
                        system.ArrayVolumes(array).Where(v => v != volume).Sum(v => SystemData.PerDiskMB(v, array.Disks.Count));
            long perDisk = sizeToMaximum ? free : SystemData.PerDiskMB(volume, array.Disks.Count);
            long size = perDisk * RaidLevelTable.DataDisks(RaidLevel, disks.Count);
            if (perDisk > free || size < volume.SizeMB)
            {
                return SdiError.StorInvalidRequest;
            }

            volume.VolumeName = VolumeName;
            volume.RaidLevel = RaidLevel;
            volume.StripSize = stripSize;
            volume.SizeMB = size;
            array.Disks.AddRange(added.Select(d => d.Id));
            return SdiError.StorSuccess;
        }
    }

    /// <summary>
    /// Creates a volume on the given disks: on a new array of available disks, whose source disk
    /// keeps its data while the others are cleared, or on the free space of the array that the
    /// disks make up.
    /// </summary>
    public class VolumeCreate : BaseAction
    {
        public VolumeCreate()
        {
            NonSourceDisks = new Collection<string>();
        }

        public string VolumeName { get; set; }
        public RaidType RaidLevel { get; set; }
        /// <summary>The disk whose data the volume keeps, or null.</summary>
        public string SourceDisk { get; set; }
        public Collection<string> NonSourceDisks { get; private set; }
        /// <summary>The size in MB; 0 takes all the free space.</summary>
        public long Size { get; set; }
        public int StripSize { get; set; }
        /// <summary>Only checks that the volume could be created.</summary>
        public bool ValidateOnly { get; set; }

        /// <summary>The disk a new recovery volume copies from.</summary>
        internal virtual string Master
        {
            get { return SourceDisk; }
        }

        internal virtual bool OnRequest
        {
            get { return false; }
        }

        internal override SdiError Apply(SystemData system)
        {
            List<string> ids = new[] { SourceDisk }.Where(id => id != null).Concat(NonSourceDisks).Distinct().ToList();
            List<DiskTable> disks = ids.Select(system.FindDisk).ToList();
            RaidLevelTable level = system.GetRaidLevelByRaidType(RaidLevel);
            if (disks.Contains(null))
            {
                return SdiError.StorInvalidParameter;
            }
            ArrayTable array = disks.Count == 0 ? null : system.FindArray(disks[0].ArrayId);
            bool onArray = array != null && array.Disks.Count == disks.Count && disks.All(d => d.ArrayId == array.Id) &&
                           system.ArrayVolumes(array).All(v => v.RaidLevel != RaidType.Recovery) && RaidLevel != RaidType.Recovery;
            bool onNewArray = disks.All(d => d.Available && (!d.SystemDisk || d.Id == SourceDisk));
            if (level == null || !level.AllowsDiskCount(disks.Count) || !(onArray || onNewArray) ||
                system.VolumeNameError(VolumeName, null) != null)
            {
                return SdiError.StorInvalidRequest;
            }
            if (level.Striped && !RaidLevelTable.StripSizes.Contains(StripSize))
            {
                return SdiError.StorInvalidStripeSize;
            }
            long perDisk = onArray ? system.FreePerDiskMB(array) : disks.Min(d => d.SizeMB);
            long maximum = perDisk * RaidLevelTable.DataDisks(RaidLevel, disks.Count);
            long size = Size == 0 ? maximum : Size;
            DiskTable source = system.FindDisk(SourceDisk);
            if (maximum <= 0 || Size < 0 || Size > maximum || (source != null && size < source.SizeMB))
            {
                return SdiError.StorInvalidRequest;
            }
            if (ValidateOnly)
            {
                return SdiError.StorSuccess;
            }

            if (!onArray)
            {
                array = new ArrayTable
                {
                    Id = SystemData.NextFree("Array{0}", system.Arrays.Select(a => a.Id)),
                    ArrayName = SystemData.NextFree("Array_{0:0000}", system.Arrays.Select(a => a.ArrayName)),
                    Disks = ids
                };
                system.Arrays.Add(array);
            }
            VolumeTable volume = new VolumeTable
            {
                Id = SystemData.NextFree("Volume{0}", system.Volumes.Select(v => v.Id)),
                ArrayId = array.Id,
                VolumeName = VolumeName,
                RaidLevel = RaidLevel,
                SizeMB = size,
                StripSize = level.Striped ? StripSize : 0,
                Initialized = RaidLevel != RaidType.RAID5,
                ReadCache = CacheReadPolicy.ReadCacheEnabled
            };
            if (RaidLevel == RaidType.Recovery)
            {
                volume.MasterDisk = ids.Contains(Master) ? Master : ids[0];
                volume.RecoveryDisk = ids.First(id => id != volume.MasterDisk);
                volume.OnRequestMode = OnRequest;
            }
            system.Volumes.Add(volume);
            return SdiError.StorSuccess;
        }
    }

    /// <summary>
    /// Creates a volume that names its master disk and, for a recovery volume, its update mode.
    /// </summary>
    public class VolumeIrrtCreate : VolumeCreate
    {
        public string MasterDisk { get; set; }
        public bool ManualSyncMode { get; set; }

        internal override string Master
        {
            get { return MasterDisk ?? SourceDisk; }
        }

        internal override bool OnRequest
        {
            get { return ManualSyncMode; }
        }
    }
}
