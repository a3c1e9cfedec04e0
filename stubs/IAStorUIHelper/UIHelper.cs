// Stand-in for the IAStorUIHelper library: the helper that sends the views' actions to the storage
// service stand-in and keeps the observable tables in step with the system it holds.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Threading;
using IAStorUtil;
using IAStorUtil.Remoting;
using IAStorUtil.StorageAction;

namespace IAStorUIHelper
{
    public class UIHelper : INotifyPropertyChanged
    {
        private static UIHelper theHelper;
        private readonly Dispatcher dispatcher;
        private readonly ObservableCollection<UIPortTable> ports = new ObservableCollection<UIPortTable>();
        private readonly ObservableCollection<UIPortTable> emptyPorts = new ObservableCollection<UIPortTable>();
        private readonly ObservableCollection<UIDiskTable> disks = new ObservableCollection<UIDiskTable>();

        private UIHelper(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
            SysData = new SystemData();
            Arrays = new ObservableCollection<UIArrayTable>();
            Nvcs = new ObservableCollection<UIDiskTable>();
            Items = new CompositeCollection();
            Items.Add(new CollectionContainer { Collection = Arrays });
            Items.Add(new CollectionContainer { Collection = disks });
            Items.Add(new CollectionContainer { Collection = emptyPorts });
        }

        /// <summary>
        /// Connects to the storage service and reads its system.
        /// </summary>
        /// <returns>false when the service cannot be reached</returns>
        public static bool Init(Dispatcher dispatcher)
        {
            if (!ServiceConnection.Ping())
            {
                return false;
            }
            if (theHelper == null)
            {
                theHelper = new UIHelper(dispatcher);
            }
            theHelper.Refresh();
            return true;
        }

        public static UIHelper TheHelper
        {
            get { return theHelper; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region Tables

        public SystemData SysData { get; private set; }

        /// <summary>
        /// The arrays, the disks outside them and the empty ports, in that order.
        /// </summary>
        public CompositeCollection Items { get; private set; }

        public ObservableCollection<UIArrayTable> Arrays { get; private set; }

        /// <summary>
        /// The disks outside any array that a new volume may use, the system disk among them.
        /// </summary>
        public IEnumerable<UIDiskTable> AvailableDisks
        {
            get { return disks.Where(d => d.Disk.Available).ToList(); }
        }

        /// <summary>
        /// The available solid-state disks that can cache a volume, when the controller supports it.
        /// </summary>
        public ObservableCollection<UIDiskTable> Nvcs { get; private set; }

        #endregion

        #region Capabilities

        public bool CanCreateVolume
        {
            get { return SysData.RaidLevels.Any(l => l.MinDisks <= AvailableDisks.Count()); }
        }

        public bool CanSupportNVCaching
        {
            get { return SysData.NvCachingSupport; }
        }

        public bool CanChangeEmailSettings
        {
            get { return SysData.EmailNotificationSupport; }
        }

        public bool CanTuneVolumeCacheSize
        {
            get { return SysData.VolumeCacheTuningSupport; }
        }

        #endregion

        /// <summary>
        /// Sends the action to the service, then refreshes the tables on the dispatcher.
        /// </summary>
        /// <returns>whether the action succeeded; its Error says why not</returns>
        public bool ApplyAction(ref BaseAction action)
        {
            bool result = ServiceConnection.Execute(action);
            if (dispatcher.CheckAccess())
            {
                Refresh();
            }
            else
            {
                dispatcher.Invoke(new Action(Refresh));
            }
            return result;
        }

        /// <summary>
        /// As ApplyAction, for a rescan that runs on a worker thread.
        /// </summary>
        public bool ApplyRescanAction(ref BaseAction action)
        {
            return ApplyAction(ref action);
        }

        internal UIPortTable PortOf(DiskTable disk)
        {
            return ports.FirstOrDefault(p => p.Id == disk.Port) ?? new UIPortTable(new PortTable { Id = disk.Port });
        }

        /// <summary>
        /// Makes the collection hold one item for each table, in the tables' order, keeping the
        /// items that stay so that their selection stays too.
        /// </summary>
        internal static void Sync<TItem, TTable>(ObservableCollection<TItem> items, IEnumerable<TTable> tables, Func<TTable, string> id,
                                                 Func<TTable, TItem> create, Action<TItem, TTable> update) where TItem : BaseUITable
        {
            List<TTable> list = tables.ToList();
            HashSet<string> ids = new HashSet<string>(list.Select(id));
            foreach (TItem gone in items.Where(i => !ids.Contains(i.Id)).ToList())
            {
                items.Remove(gone);
            }
            for (int index = 0; index < list.Count; index++)
            {
                TItem item = items.FirstOrDefault(i => i.Id == id(list[index]));
                if (item == null)
                {
                    items.Insert(index, create(list[index]));
                }
                else
                {
                    update(item, list[index]);
                    items.Move(items.IndexOf(item), index);
                }
            }
        }

        private void Refresh()
        {
            SystemData read = ServiceConnection.GetSystem();
            Sync(ports, read.Ports, p => p.Id, p => new UIPortTable(p), (ui, p) => ui.Update(p));
            Sync(emptyPorts, read.Ports.Where(p => !p.Populated), p => p.Id, p => ports.First(ui => ui.Id == p.Id), (ui, p) => { });
            Sync(disks, read.Disks.Where(d => d.ArrayId == null), d => d.Id, d => new UIDiskTable(d, PortOf(d)), (ui, d) => ui.Update(d, PortOf(d)));
            Sync(Arrays, read.Arrays, a => a.Id, a => new UIArrayTable(a), (ui, a) => { });
            foreach (UIArrayTable array in Arrays)
            {
                array.Update(read.FindArray(array.Id), read);
            }
            Sync(Nvcs, read.NvCachingSupport ? read.Disks.Where(d => d.Available && d.SolidState) : new DiskTable[0], d => d.Id,
                 d => disks.First(ui => ui.Id == d.Id), (ui, d) => { });

            SysData.Update(read);
            foreach (UIArrayTable array in Arrays)
            {
                array.OnPropertyChanged("Refresh");
            }
            OnPropertyChanged("CanCreateVolume");
            OnPropertyChanged("CanSupportNVCaching");
            OnPropertyChanged("CanChangeEmailSettings");
            OnPropertyChanged("CanTuneVolumeCacheSize");
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
