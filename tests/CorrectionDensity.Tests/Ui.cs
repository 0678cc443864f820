using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Mono's Windows Forms is not safe for forms on several threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CorrectionDensity.Tests
{
    /// <summary>
    /// Drives Form1 through its private controls and handlers.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        /// <summary>
        /// Runs body on an STA thread. In a domain made by InDomain, a failure is handed back as
        /// text, since the exception can't cross the domain under Mono.
        /// </summary>
        public static void Run(Action body)
        {
            Exception error = null;
            Thread t = new Thread(() => { try { body(); } catch (Exception e) { error = e; } });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null && AppDomain.CurrentDomain.GetData("error") != null)
                AppDomain.CurrentDomain.SetData("error", error.ToString());
            else if (error != null)
                throw new Exception(error.Message, error);
        }

        /// <summary>
        /// Runs body in a new domain whose config is the test config with one setting changed, as
        /// a start of the program with that config would. Mono reads a config only once a domain.
        /// </summary>
        public static void InDomain(CrossAppDomainDelegate body, params string[] settings)
        {
            string cfg = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            string text = File.ReadAllText(cfg);
            for (int i = 0; i < settings.Length; i += 2)
            {
                string key = "key=\"" + settings[i] + "\" value=\"";
                int at = text.IndexOf(key) + key.Length;
                text = text.Substring(0, at) + settings[i + 1] + text.Substring(text.IndexOf('"', at));
            }
            string mine = Path.Combine(Grids.Dir(), "test.config");
            File.WriteAllText(mine, text);
            AppDomain domain = AppDomain.CreateDomain("config", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = mine });
            domain.SetData("error", "");
            domain.DoCallBack(body);
            string error = (string)domain.GetData("error");
            if (error != "")
                throw new Exception(error);
        }

        /// <summary>Creates Form1 as Program does, shows it, and runs body on it.</summary>
        public static void WithForm(Action<Form1> body)
        {
            Run(() =>
            {
                using (Form1 form = new Form1())
                {
                    form.Show();
                    Application.DoEvents();
                    body(form);
                }
            });
        }

        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, Any).Invoke(o, args);
        }

        public static void Text(Form1 form, string control, string text)
        {
            Get<Control>(form, control).Text = text;
        }

        /// <summary>Clicks Calc and closes the message box that ends it.</summary>
        public static void Calc(Form1 form)
        {
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToArray())
                        f.Close();
                };
                timer.Start();
                Call(form, "btn_calc_Click", form, EventArgs.Empty);
            }
            Application.DoEvents();
        }
    }
}
