using System.Windows.Forms;
using BelveTro.ControlPanel;
using Xunit;

namespace Backend.Tests.ControlPanel
{
    public class ControlPanelLayoutTests
    {
        /// <summary>A page opened through the navigator fills the window's page area (label1), scaled once.</summary>
        [Fact]
        public void PageFillsTheAreaItIsPlacedIn()
        {
            using (new CpProfile(true))
            using (var form = ControlPanelWindowTests.Start())
            {
                PanelBaseForm page = ControlPanelWindowTests.Open(form, "bazapjesama.tipke");
                Assert.Equal(form.Controls.Find("label1", false)[0].Bounds, page.Bounds);
            }
        }
    }
}
