using System;
using System.Reflection;
using System.Threading;

namespace CorrectionDensity.Tests
{
    static class Ui
    {
        public static void Run(Action body)
        {
            Exception error = null;
            Thread t = new Thread(() => { try { body(); } catch (Exception e) { error = e; } });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null) throw new Exception(error.Message, error);
        }

        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }
    }
}
