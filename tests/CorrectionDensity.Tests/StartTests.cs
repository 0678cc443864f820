/*
 * Checks that Form1 takes its settings from the application configuration when shown, and writes
 * them back when closed. The radius setting backs txt_search: the box reads 1000 after Show even
 * when it was cleared beforehand, and a change to 1500 is saved under the key radius.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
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
                    // Clearing the box before Show proves that showing the form is what fills it.
                    Ui.Text(form, "txt_search", "");
                    form.Show();
                    Application.DoEvents();
                    Assert.Equal("1000", Ui.Get<TextBox>(form, "txt_search").Text);
                }
            });
        }

        [Fact]
        public void StartWithOneDensityShowsTheDensityCombo()
        {
            // With useall set to False, the form must start with chb_alldens unchecked and cb_dens
            // visible.
            Ui.InDomain(OneDensity, "useall", "False");
        }

        static void OneDensity()
        {
            Ui.WithForm(form =>
            {
                Assert.False(Ui.Get<CheckBox>(form, "chb_alldens").Checked);
                Assert.True(Ui.Get<ComboBox>(form, "cb_dens").Visible);
            });
        }

        [Fact]
        public void ClosingWritesTheSettingsBack()
        {
            // The running executable's config file is replaced by this test domain's
            // configuration. The finally block restores the earlier bytes, or deletes the file if
            // none existed, so other tests see it as it was.
            string path = Application.ExecutablePath + ".config";
            byte[] saved = File.Exists(path) ? File.ReadAllBytes(path) : null;
            File.Copy(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, path, true);
            try
            {
                Ui.Run(() =>
                {
                    Form1 form = new Form1();
                    form.Show();
                    Application.DoEvents();
                    Ui.Text(form, "txt_search", "1500");
                    form.Close();
                });
                Assert.Equal("1500", XDocument.Load(path).Descendants("add").Single(a => (string)a.Attribute("key") == "radius").Attribute("value").Value);
            }
            finally
            {
                if (saved != null)
                    File.WriteAllBytes(path, saved);
                else
                    File.Delete(path);
            }
        }
    }
}
