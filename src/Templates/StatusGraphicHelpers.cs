/*
 * Walks the items bound to a status graphic to clear or find the IsCurrent flag on each item and,
 * for arrays, on their volumes and disks. UnselectAllItems and GetCurrentItem expect the
 * ItemsSource to be a CompositeCollection of CollectionContainers and look one level inside each
 * container. UnselectAllProposedItems expects the items to sit directly in the
 * CompositeCollection, as SimpleCreateConfirm places them. An ItemsSource of any other type makes
 * each method do nothing or return null.
 */
using System.Windows.Controls;
using System.Windows;
using IAStorUIHelper;
using System.Windows.Data;
using System.Collections.ObjectModel;

namespace IAStorHSBSDashboardUI.Templates
{
    public static class StatusGraphicHelpers
    {
        /// <summary>
        /// used to make sure no item is current
        /// </summary>
        /// <param name="list">the list to recurse</param>
        public static void UnselectAllItems(ItemsControl list)
        {
            // A non-composite ItemsSource is skipped entirely.
            CompositeCollection collection = list.ItemsSource as CompositeCollection;
            if(null != collection)
            {
                // foreach casts every element to CollectionContainer, so a composite collection
                // that holds items directly does not fit here; such lists go to
                // UnselectAllProposedItems instead.
                foreach(CollectionContainer container in collection)
                {
                    if(null != container)
                    {
                        foreach(BaseUITable arrayItem in container.Collection)
                        {
                            if(null != arrayItem)
                            {
                                // Each item is cleared, and arrays are then cleared one level
                                // down, covering their volumes and disks but nothing nested
                                // deeper.
                                arrayItem.IsCurrent = false;
                            }

                            // A null item casts to null, so it is skipped here as well.
                            UIArrayTable array = arrayItem as UIArrayTable;
                            if(null != array)
                            {
                                foreach(UIVolumeTable volume in array.ArrayVolumes)
                                {
                                    volume.IsCurrent = false;
                                }

                                foreach (UIDiskTable disk in array.ArrayDisks)
                                {
                                    disk.IsCurrent = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        public static void UnselectAllProposedItems(ItemsControl list)
        {
            CompositeCollection collection = list.ItemsSource as CompositeCollection;
            if (null != collection)
            {
                // Elements are cast straight to BaseUITable, so this method expects no
                // CollectionContainer wrappers.
                foreach (BaseUITable arrayItem in collection)
                {
                    if (null != arrayItem)
                    {
                        arrayItem.IsCurrent = false;
                    }

                    // Only UIArrayTable items have their children cleared. For example, an array
                    // with one volume and two disks has its own flag and three child flags
                    // cleared, four in all.
                    UIArrayTable array = arrayItem as UIArrayTable;
                    if (null != array)
                    {
                        foreach (UIVolumeTable volume in array.ArrayVolumes)
                        {
                            volume.IsCurrent = false;
                        }

                        foreach (UIDiskTable disk in array.ArrayDisks)
                        {
                            disk.IsCurrent = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// returns the last item selected
        /// </summary>
        /// <param name="list">the list to search</param>
        /// <returns>the current item, or null if there is none</returns>
        public static BaseUITable GetCurrentItem(ItemsControl list)
        {
            // The search goes in list order: each item is checked before its volumes, and volumes
            // before disks, so the first match wins when several are current.
            CompositeCollection collection = list.ItemsSource as CompositeCollection;
            if (null != collection)
            {
                foreach (CollectionContainer container in collection)
                {
                    if (null != container)
                    {
                        foreach (BaseUITable arrayItem in container.Collection)
                        {
                            // A current array is returned itself, even if one of its volumes or
                            // disks is also current.
                            if (null != arrayItem && arrayItem.IsCurrent)
                            {
                                return arrayItem;
                            }

                            UIArrayTable array = arrayItem as UIArrayTable;
                            if (null != array)
                            {
                                foreach (UIVolumeTable volume in array.ArrayVolumes)
                                {
                                    if (volume.IsCurrent)
                                    {
                                        return volume;
                                    }
                                }

                                foreach (UIDiskTable disk in array.ArrayDisks)
                                {
                                    if (disk.IsCurrent)
                                    {
                                        return disk;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // This is also reached when the ItemsSource is not a CompositeCollection.
            return null;
        }
    }
}
