// Stand-in for the IAStorUtil library: the array, disk and port actions.
using System;
using System.Linq;

namespace IAStorUtil.StorageAction
{
    public abstract class ArrayAction : ItemAction<ArrayTable>
    {
        protected ArrayAction(string arrayId) : base(arrayId) { }

        internal override ArrayTable Find(SystemData system)
        {
            return system.FindArray(Id);
        }
    }

    public abstract class DiskAction : ItemAction<DiskTable>
    {
        protected DiskAction(string diskId) : base(diskId) { }

        internal override DiskTable Find(SystemData system)
        {
            return system.FindDisk(Id);
        }
    }

    public class ArrayEnableWriteCache : ArrayAction
    {
        public ArrayEnableWriteCache(string arrayId) : base(arrayId) { }

        internal override SdiError Apply(SystemData system, ArrayTable array)
        {
            array.WriteCacheEnabled = true;
            return SdiError.StorSuccess;
        }
    }

    public class ArrayDisableWriteCache : ArrayAction
    {
        public ArrayDisableWriteCache(string arrayId) : base(arrayId) { }

        internal override SdiError Apply(SystemData system, ArrayTable array)
        {
            array.WriteCacheEnabled = false;
            return SdiError.StorSuccess;
        }
    }

    /// <summary>
    /// Clears the SMART event that the disk reported.
    /// </summary>
    public class DiskResetSmart : DiskAction
    {
        public DiskResetSmart(string diskId) : base(diskId) { }

        internal override SdiError Apply(SystemData system, DiskTable disk)
        {
            if (!disk.SmartEvent)
            {
                return SdiError.StorInvalidRequest;
            }
            disk.SmartEvent = false;
            return SdiError.StorSuccess;
        }
    }

    /// <summary>
    /// Clears a failed disk's fault.
    /// </summary>
    public class DiskMarkAsNormal : DiskAction
    {
        public DiskMarkAsNormal(string diskId) : base(diskId) { }

        internal override SdiError Apply(SystemData system, DiskTable disk)
        {
            if (disk.State != DiskState.Failed)
            {
                return SdiError.StorInvalidRequest;
            }
            disk.State = DiskState.Normal;
            return SdiError.StorSuccess;
        }
    }

    /// <summary>
    /// Makes a spare or failed disk, or one of an array, an available disk again; the volumes of
    /// its array lose it.
    /// </summary>
    public class DiskReset : DiskAction
    {
        public DiskReset(string diskId) : base(diskId) { }

        internal override SdiError Apply(SystemData system, DiskTable disk)
        {
            if (disk.SystemDisk || disk.Locked || (disk.State == DiskState.Normal && disk.ArrayId == null))
            {
                return SdiError.StorInvalidRequest;
            }
            ArrayTable array = system.FindArray(disk.ArrayId);
            if (array != null)
            {
                array.Disks.Remove(disk.Id);
                foreach (VolumeTable volume in system.ArrayVolumes(array))
                {
                    bool redundant = volume.RaidLevel != RaidType.RAID0 && array.Disks.Count > 0;
                    volume.State = redundant ? VolumeState.Degraded : VolumeState.Failed;
                }
            }
            disk.State = DiskState.Normal;
            disk.SmartEvent = false;
            return SdiError.StorSuccess;
        }
    }

    public class DiskMarkAsSpare : DiskAction
    {
        public DiskMarkAsSpare(string diskId) : base(diskId) { }

        internal override SdiError Apply(SystemData system, DiskTable disk)
        {
            if (disk.SystemDisk || !disk.Available)
            {
                return SdiError.StorInvalidRequest;
            }
            disk.State = DiskState.Spare;
            return SdiError.StorSuccess;
        }
    }

    /// <summary>
    /// Unlocks a password-protected disk. A wrong password uses up one try; with none left the
    /// disk refuses every password.
    /// </summary>
    public class DiskUnlock : DiskAction
    {
        private readonly string password;

        public DiskUnlock(string diskId, string password) : base(diskId)
        {
            this.password = password;
        }

        internal override SdiError Apply(SystemData system, DiskTable disk)
        {
            if (!disk.Locked)
            {
                return SdiError.StorInvalidRequest;
            }
            if (disk.PasswordLimitReached)
            {
                return SdiError.LockoutRejection;
            }
            if (!string.Equals(disk.Password, password, StringComparison.Ordinal))
            {
                disk.PasswordTriesLeft--;
                return disk.PasswordLimitReached ? SdiError.LockoutRejection : SdiError.StorInvalidPassword;
            }
            disk.Locked = false;
            return SdiError.StorSuccess;
        }
    }

    /// <summary>
    /// Lights the port's locate LED.
    /// </summary>
    public class PortLocate : ItemAction<PortTable>
    {
        public PortLocate(string portId) : base(portId) { }

        internal override PortTable Find(SystemData system)
        {
            return system.Ports.FirstOrDefault(p => p.Id == Id);
        }

        internal override SdiError Apply(SystemData system, PortTable port)
        {
            if (!port.Populated)
            {
                return SdiError.StorInvalidRequest;
            }
            port.Locating = true;
            return SdiError.StorSuccess;
        }
    }
}
