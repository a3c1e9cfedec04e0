// Stand-in for the IAStorUtil library: the storage actions that the service stand-in carries out
// on its storage system (see Remoting.cs).
namespace IAStorUtil.StorageAction
{
    /// <summary>
    /// The service's answer to an action.
    /// </summary>
    public enum SdiError
    {
        StorSuccess = 0,
        SDI_SUCCESS = 0,
        StorUnknownEventErrorFail,
        /// <summary>An id that names nothing in the system.</summary>
        StorInvalidParameter,
        /// <summary>The system is not in a state that allows the action.</summary>
        StorInvalidRequest,
        StorInvalidStripeSize,
        StorInvalidPassword,
        SDI_E_WEAK_PASSWORD,
        LockoutRejection
    }

    public enum CacheReadPolicy
    {
        ReadCacheDisabled,
        ReadCacheEnabled
    }

    public enum CacheWritePolicy
    {
        WriteThroughCachingEnabled,
        WriteBackCachingEnabled
    }

    /// <summary>
    /// An action that the storage service carries out.
    /// </summary>
    public abstract class BaseAction
    {
        public SdiError Error { get; internal set; }

        /// <summary>
        /// Changes the system as the action says, or leaves it as it is and tells why not.
        /// </summary>
        internal abstract SdiError Apply(SystemData system);
    }

    /// <summary>
    /// Reads the system anew; the helper refreshes its tables after it.
    /// </summary>
    public class SystemRescan : BaseAction
    {
        internal override SdiError Apply(SystemData system)
        {
            return SdiError.StorSuccess;
        }
    }

    public class SystemRefreshPartitionInfo : SystemRescan
    {
    }

    /// <summary>
    /// An action on one item of the system, named by its id.
    /// </summary>
    public abstract class ItemAction<T> : BaseAction where T : class
    {
        protected ItemAction(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }

        internal override SdiError Apply(SystemData system)
        {
            T item = Find(system);
            return item == null ? SdiError.StorInvalidParameter : Apply(system, item);
        }

        internal abstract T Find(SystemData system);

        internal abstract SdiError Apply(SystemData system, T item);
    }
}
