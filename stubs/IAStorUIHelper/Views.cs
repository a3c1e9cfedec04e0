// Stand-in for the IAStorUIHelper library: the view models that the dialogs and pages bind.
using System;
using System.ComponentModel;
using System.Reflection;
using IAStorUtil.Remoting;

namespace IAStorUIHelper
{
    /// <summary>
    /// A view model that tells its bindings when its properties change.
    /// </summary>
    public abstract class NotifyingView : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(params string[] propertyNames)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            foreach (string propertyName in propertyNames)
            {
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }

    /// <summary>
    /// Checks a value; an invalid one sets its error on the result.
    /// </summary>
    public delegate void Validator(string value, ValidateResult result);

    public class ValidateResult
    {
        public string Error { get; private set; }

        public void SetError(string text)
        {
            Error = text;
        }
    }

    /// <summary>
    /// A text box's text, validated on each change and written to a string property of its owner
    /// when it is valid (or always, with SetTextOnError).
    /// </summary>
    public class ValidatedTextView : NotifyingView
    {
        private readonly object owner;
        private readonly PropertyInfo property;
        private readonly Validator validator;
        private string text;

        public ValidatedTextView(object owner, string propertyName, Validator validator)
        {
            this.owner = owner;
            this.property = owner.GetType().GetProperty(propertyName);
            this.validator = validator;
            this.text = (string)property.GetValue(owner, null);
        }

        public bool SetTextOnError { get; set; }

        public bool IsInvalid { get; private set; }

        /// <summary>Why the text is invalid, or null.</summary>
        public string Error { get; private set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                ValidateResult result = new ValidateResult();
                validator(value, result);
                Error = result.Error;
                IsInvalid = Error != null;
                if (!IsInvalid || SetTextOnError)
                {
                    property.SetValue(owner, value, null);
                }
                OnPropertyChanged("Text", "Error", "IsInvalid");
            }
        }
    }

    /// <summary>
    /// Whether the notification area icon shows, kept for each user by the storage service.
    /// </summary>
    public class TrayIconView : NotifyingView
    {
        private bool showIcon;

        public TrayIconView()
        {
            showIcon = ServiceConnection.GetShowIcon(ServiceConnection.CurrentUser);
        }

        public bool ShowIcon
        {
            get { return showIcon; }
            set
            {
                if (showIcon != value)
                {
                    showIcon = value;
                    ServiceConnection.SetShowIcon(ServiceConnection.CurrentUser, value);
                    OnPropertyChanged("ShowIcon");
                }
            }
        }

        /// <summary>
        /// Takes the setting that the service holds for the user.
        /// </summary>
        public void LoadPersistedSettings()
        {
            bool persisted = ServiceConnection.GetShowIcon(ServiceConnection.CurrentUser);
            if (showIcon != persisted)
            {
                showIcon = persisted;
                OnPropertyChanged("ShowIcon");
            }
        }
    }

    /// <summary>
    /// A disk that a dialog offers to check.
    /// </summary>
    public class DiskChoice : NotifyingView
    {
        private readonly Action changed;
        private bool isSelected;

        public DiskChoice(UIDiskTable disk, Action changed)
        {
            Disk = disk;
            this.changed = changed;
        }

        public UIDiskTable Disk { get; private set; }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                OnPropertyChanged("IsSelected");
                changed();
            }
        }

        public override string ToString()
        {
            return Disk.ToString();
        }
    }
}
