using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

// The program's statics and Mono's Windows Forms need the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShortcutKeys.Tests
{
    /// <summary>
    /// Starts the program the way Main joins it (a KeyboardHook, then a NotificationIcon) in a
    /// temporary working directory, where data.bin goes, and clicks and types into it.
    /// </summary>
    public abstract class ProgramHarness : IDisposable
    {
        protected const int General = 2, IndividualKeys = 12, PresetToggle = 13;
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        private readonly string previousDirectory = Environment.CurrentDirectory;
        private readonly List<NotificationIcon> started = new List<NotificationIcon>();

        protected ProgramHarness()
        {
            Environment.CurrentDirectory = Directory.CreateDirectory(
                Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }

        public void Dispose()
        {
            started.ForEach(program => TrayIcon(program).Dispose());
            string directory = Environment.CurrentDirectory;
            Environment.CurrentDirectory = previousDirectory;
            Directory.Delete(directory, true);
        }

        protected static object Field(object owner, string name)
        {
            return typeof(NotificationIcon).GetField(name, Private).GetValue(owner);
        }

        protected static void SetField(string name, object value)
        {
            typeof(NotificationIcon).GetField(name, Private).SetValue(null, value);
        }

        protected static NotifyIcon TrayIcon(NotificationIcon program)
        {
            return (NotifyIcon)Field(program, "notifyIcon");
        }

        protected static MenuItem[] Menu
        {
            get { return (MenuItem[])Field(null, "allMenuItems"); }
        }

        protected NotificationIcon Start()
        {
            SetField("kbdhand", new KeyboardHook());
            NotificationIcon program = new NotificationIcon();
            started.Add(program);
            return program;
        }

        protected static CommandMenuItem Entry(int category, string label)
        {
            return Menu[category].MenuItems.Cast<CommandMenuItem>().First(item => item.Text.EndsWith(" " + label));
        }

        /// <summary>
        /// Runs the action while a timer closes every message box it opens, and returns their texts.
        /// </summary>
        protected static List<string> MessagesShownBy(Action action)
        {
            List<string> shown = new List<string>();
            using (Timer closer = new Timer { Interval = 50 })
            {
                closer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().ToList())
                    {
                        shown.Add((string)box.GetType().GetField("msgbox_text", Private).GetValue(box));
                        box.Close();
                    }
                };
                closer.Start();
                action();
            }
            return shown;
        }

        protected static List<string> Click(MenuItem item)
        {
            return MessagesShownBy(item.PerformClick);
        }

        /// <summary>
        /// Runs the action from inside Application.Run(), as Main runs the program, so that the
        /// loop takes the quit message that Application.Exit leaves.
        /// </summary>
        protected static void InsideMessageLoop(Action action)
        {
            using (Timer once = new Timer { Interval = 10 })
            {
                once.Tick += delegate { once.Stop(); action(); };
                once.Start();
                Application.Run();
            }
        }

        // The stand-in's entry (stubs/user32.c) that hands one key event to the installed hook.
        [DllImport("libuser32.so")]
        private static extern IntPtr KeyEvent(int down, uint vk);

        protected static bool Down(Keys key)
        {
            return KeyEvent(1, (uint)key) != IntPtr.Zero;
        }

        protected static bool Up(Keys key)
        {
            return KeyEvent(0, (uint)key) != IntPtr.Zero;
        }

        /// <summary>
        /// Holds the keys down in order and lets them go again; true when the last key's press was
        /// swallowed.
        /// </summary>
        protected static bool Press(params Keys[] keys)
        {
            bool swallowed = false;
            foreach (Keys key in keys)
            {
                swallowed = Down(key);
            }
            foreach (Keys key in keys.Reverse())
            {
                Up(key);
            }
            return swallowed;
        }
    }
}
