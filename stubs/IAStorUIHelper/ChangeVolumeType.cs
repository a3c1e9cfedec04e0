// Stand-in for the IAStorUIHelper library: what the change volume type dialog binds and applies.
using System.Collections.Generic;
using System.Linq;
using IAStorUtil;
using IAStorUtil.StorageAction;

namespace IAStorUIHelper.ChangeVolumeType
{
    /// <summary>
    /// The types a volume can change to, the disks to add where the type needs more, and the
    /// strip size.
    /// </summary>
    public class ChangeVolumeTypeData : NotifyingView
    {
        private readonly UIVolumeTable volume;
        private UIRaidLevelTable volumeType;

        public ChangeVolumeTypeData(UIVolumeTable volume)
        {
            this.volume = volume;
            int diskCount = volume.ParentArray.ArrayDisks.Count;
            Disks = volume.ParentArray.DisksAvailableToAdd.Select(d => new DiskChoice(d, DisksChanged)).ToList();
            VolumeTypes = UIHelper.TheHelper.SysData.RaidLevels
                .Where(l => l.RaidLevel != RaidType.Recovery && volume.Volume.RaidLevel != RaidType.Recovery &&
                            l.RaidLevel != volume.Volume.RaidLevel && (l.MaxDisks == 0 || l.MaxDisks >= diskCount) &&
                            l.MinDisks <= diskCount + Disks.Count)
                .Select(l => new UIRaidLevelTable(l)).ToList();
            VolumeType = VolumeTypes.FirstOrDefault();
        }

        public string VolumeName
        {
            get { return volume.Volume.VolumeName; }
        }

        /// <summary>The volume's current type.</summary>
        public string CurrentType
        {
            get { return volume.RaidLevel.Name; }
        }

        public IList<UIRaidLevelTable> VolumeTypes { get; private set; }

        /// <summary>The type to change to.</summary>
        public UIRaidLevelTable VolumeType
        {
            get { return volumeType; }
            set
            {
                volumeType = value;
                StripSize = value == null ? 0 : (volume.Volume.StripSize > 0 ? volume.Volume.StripSize : value.RaidLevel.DefaultStripSize);
                OnPropertyChanged("VolumeType", "MinDisksToAdd", "StripSizes", "StripSize", "CanChange");
            }
        }

        /// <summary>The available disks that can be added to the volume's array.</summary>
        public IList<DiskChoice> Disks { get; private set; }

        /// <summary>How many disks the chosen type needs beyond those of the array.</summary>
        public int MinDisksToAdd
        {
            get { return volumeType == null ? 0 : System.Math.Max(0, volumeType.RaidLevel.MinDisks - volume.ParentArray.ArrayDisks.Count); }
        }

        /// <summary>Whether disks were chosen, whose data the change clears.</summary>
        public bool AddsDisks
        {
            get { return Disks.Any(d => d.IsSelected); }
        }

        /// <summary>The strip sizes of the chosen type; none for a type that does not stripe.</summary>
        public IList<int> StripSizes
        {
            get { return volumeType != null && volumeType.RaidLevel.Striped ? RaidLevelTable.StripSizes : new int[0]; }
        }

        public int StripSize { get; set; }

        public bool CanChange
        {
            get { return volumeType != null && volumeType.RaidLevel.AllowsDiskCount(volume.ParentArray.ArrayDisks.Count + Disks.Count(d => d.IsSelected)); }
        }

        /// <summary>
        /// Changes the volume to the chosen type, adding the chosen disks.
        /// </summary>
        public SdiError ChangeType()
        {
            if (volumeType == null)
            {
                return SdiError.StorInvalidRequest;
            }
            VolumeModify modify = volume.CreateVolumeModify();
            modify.RaidLevel = volumeType.RaidLevel.RaidLevel;
            modify.StripSize = StripSize;
            foreach (DiskChoice disk in Disks.Where(d => d.IsSelected))
            {
                modify.NonSourceDisks.Add(disk.Disk.Disk.Id);
            }
            BaseAction action = modify;
            UIHelper.TheHelper.ApplyAction(ref action);
            return action.Error;
        }

        private void DisksChanged()
        {
            OnPropertyChanged("AddsDisks", "CanChange");
        }
    }
}
