// Stand-in for the Windows Server Essentials Dashboard SDK (its ObjectModel). The Dashboard host
// cannot be had: these classes give a host (see examples/DashboardHost) public access to what an
// add-in provides, its tab image, its pages and each page's control.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsServerSolutions.Administration.ObjectModel
{
    /// <summary>
    /// Marks an add-in whose pages hold custom controls.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContainsCustomControlAttribute : Attribute
    {
    }

    /// <summary>
    /// A top level tab of the Dashboard.
    /// </summary>
    public abstract class PageProvider
    {
        private Icon image;
        private object pages;

        protected PageProvider(Guid id, string name, string pageName)
        {
            Id = id;
            Name = name;
            PageName = pageName;
        }

        public Guid Id { get; private set; }

        /// <summary>The tab's name.</summary>
        public string Name { get; private set; }

        public string PageName { get; private set; }

        /// <summary>The tab's image, made once.</summary>
        public Icon Image
        {
            get { return image ?? (image = CreateImage()); }
        }

        /// <summary>The tab's pages, made once.</summary>
        public object Pages
        {
            get { return pages ?? (pages = CreatePages()); }
        }

        protected abstract Icon CreateImage();

        protected abstract object CreatePages();
    }

    /// <summary>
    /// A page whose content is a Windows Forms control.
    /// </summary>
    public abstract class ControlRendererPage
    {
        protected ControlRendererPage(Guid id, string title, string description)
        {
            Id = id;
            Title = title;
            Description = description;
        }

        public Guid Id { get; private set; }
        public string Title { get; private set; }
        public string Description { get; private set; }

        /// <summary>
        /// The page's content, made anew each time the host shows the page.
        /// </summary>
        public ControlRendererPageContent GetContent()
        {
            return CreateContent();
        }

        protected abstract ControlRendererPageContent CreateContent();
    }

    public sealed class ControlRendererPageContent
    {
        private ControlRendererPageContent(Control control)
        {
            Control = control;
        }

        public Control Control { get; private set; }

        public static ControlRendererPageContent Create(Control control)
        {
            return new ControlRendererPageContent(control);
        }
    }
}
