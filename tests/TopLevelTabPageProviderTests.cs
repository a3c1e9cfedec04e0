/*
 * Checks that the provider offers exactly one sub-tab page, with the expected id and title, and
 * that its tab image is the app icon rather than the generic one, compared by size and by saved
 * bytes.
 */
using System;
using System.Drawing;
using System.IO;
using Microsoft.WindowsServerSolutions.Administration.ObjectModel;
using Xunit;

namespace IAStorHSBSDashboardUI.Tests
{
    /// <summary>
    /// The provider as the Dashboard host uses it: its pages and its tab image.
    /// </summary>
    public class TopLevelTabPageProviderTests
    {
        [Fact]
        public void GivesOneSubTabPageAndTheAppIcon()
        {
            PageProvider provider = new TopLevelTabPageProvider();

            // Pages must be an object array with exactly one element; Assert.Single fails on zero
            // or several.
            object page = Assert.Single(Assert.IsType<object[]>(provider.Pages));
            SubTabPage subTabPage = Assert.IsType<SubTabPage>(page);
            Assert.Equal(new Guid("628e0884-4375-4520-aa5c-a3c463006857"), subTabPage.Id);
            Assert.Equal("Intel® Rapid Storage Technology", subTabPage.Title);

            Icon app = TopLevelTabResources.app;
            Assert.Equal(app.Size, provider.Image.Size);
            Assert.NotEqual(TopLevelTabResources.GenericIcon.Size, provider.Image.Size);
            Assert.Equal(Bytes(app), Bytes(provider.Image));
        }

        /// <summary>
        /// Saves an icon into memory so two icons can be compared by content instead of by
        /// reference.
        /// </summary>
        private static byte[] Bytes(Icon icon)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                icon.Save(stream);
                return stream.ToArray();
            }
        }
    }
}
