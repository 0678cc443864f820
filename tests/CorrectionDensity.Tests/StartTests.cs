using System.Windows.Forms;
using Xunit;

namespace CorrectionDensity.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsSettingsFromConfig()
        {
            Ui.Run(() =>
            {
                using (Form1 form = new Form1())
                {
                    Ui.Get<TextBox>(form, "txt_search").Text = "";
                    form.Show();
                    Application.DoEvents();
                    Assert.Equal("1000", Ui.Get<TextBox>(form, "txt_search").Text);
                }
            });
        }
    }
}
