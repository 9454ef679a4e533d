/*
 * Drives each user-facing job of the tray program through ProgramHarness. Start builds a fresh
 * KeyboardHook and NotificationIcon. Click returns the texts of the message boxes that a menu
 * click opens. Press, Down and Up report whether the hook swallowed a key event. The menu and the
 * hook sit in NotificationIcon statics, so each test starts the program before it uses them.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ShortcutKeys.Tests
{
    /// <summary>
    /// One test for each thing the program does for its user.
    /// </summary>
    public class JobTests : ProgramHarness
    {
        [Fact]
        public void StartBuildsTheTrayMenuWithItsIcon()
        {
            NotifyIcon tray = TrayIcon(Start());

            // The order fixes the indexes the other tests use: Exit is 0, About 1, General
            // shortcuts 2, the individual keys menu 12 and the preset toggle 13.
            Assert.Equal(new[] {
                "Exit", "About", "General shortcuts", "Dialog box shortcuts", "Microsoft natural shortcuts",
                "Accessibility shortcuts", "Windows Explorer shortcuts", "Shortcuts for Character Map",
                "Microsoft Management Console (MMC) main shortcuts", "MMC console window shortcuts",
                "Remote desktop", "Microsoft Internet Explorer",
                "Disable/Disable Individual Keys (OVERRIDES ALL OTHER SETTINGS)",
                "(ENABLED)  Enable/Disable ALL Your Presets At Once" },
                tray.ContextMenu.MenuItems.Cast<MenuItem>().Select(item => item.Text));
            Assert.Equal(16, tray.Icon.Width);
            Assert.Equal("ShortcutKeys", tray.Text);
            Assert.True(tray.Visible);
        }

        [Fact]
        public void SecondCopyOnlySaysItIsAlreadyRunning()
        {
            // Under Mono a named mutex is seen only inside its own process, so the first copy's
            // mutex is held here.
            using (new Mutex(true, "ShortcutKeys"))
            {
                // Cleared first so that the null check below shows that Main built no menu while
                // the mutex was already held.
                SetField("allMenuItems", null);
                var shown = MessagesShownBy(() => InsideMessageLoop(() => NotificationIcon.Main(new string[0])));

                Assert.Equal(new[] { "Already running!" }, shown);
                Assert.Null(Menu);
            }
        }

        [Fact]
        public void ClickingAnEntryBlocksItAndClickingAgainLetsItThrough()
        {
            Start();
            // Entry matches the label after the state prefix, so the same item is found whether it
            // shows √ or Ø.
            CommandMenuItem copy = Entry(General, "CTRL+C (Copy)");

            Assert.Equal(new[] { "Command is now DISABLED on your computer." }, Click(copy));
            Assert.StartsWith("Ø", copy.Text);
            // True means the hook swallowed C, the last key pressed.
            Assert.True(Press(Keys.LControlKey, Keys.C));

            Assert.Equal(new[] { "Command is now ENABLED on your computer." }, Click(copy));
            Assert.StartsWith("√", copy.Text);
            Assert.False(Press(Keys.LControlKey, Keys.C));
        }

        [Fact]
        public void HookSwallowsOnlyTheKeyThatCompletesABlockedShortcut()
        {
            Start();
            Click(Entry(General, "CTRL+C (Copy)"));

            // Only the key that completes the shortcut is swallowed; Ctrl itself, both releases
            // and an unrelated X afterwards all pass.
            Assert.False(Down(Keys.RControlKey));
            Assert.True(Down(Keys.C));
            Assert.False(Up(Keys.C));
            Assert.False(Up(Keys.RControlKey));
            Assert.False(Press(Keys.X));

            // Ctrl let go while C repeats: C still frees its one slot when it is let go.
            Assert.False(Down(Keys.RControlKey));
            Assert.True(Down(Keys.C));
            Assert.False(Up(Keys.RControlKey));
            // A repeated C with Ctrl already up no longer matches the shortcut, so it passes.
            Assert.False(Down(Keys.C));
            Assert.False(Up(Keys.C));
            Assert.False(Press(Keys.RControlKey, Keys.V));

            // Shift held first puts Ctrl in the second slot: only C completes the shortcut there.
            Assert.False(Press(Keys.LShiftKey, Keys.LControlKey, Keys.X));
            Assert.True(Press(Keys.LShiftKey, Keys.LControlKey, Keys.C));
        }

        [Fact]
        public void PresetToggleLiftsEveryBlockAndPutsThemBack()
        {
            Start();
            Click(Entry(General, "CTRL+C (Copy)"));
            MenuItem toggle = Menu[PresetToggle];

            // The toggle opens no message box; only its label changes.
            Assert.Empty(Click(toggle));
            Assert.Equal("(DISABLED)  Enable/Disable ALL Your Presets At Once", toggle.Text);
            Assert.False(Press(Keys.LControlKey, Keys.C));

            // Switching back restores the Copy block without clicking the entry again.
            Click(toggle);
            Assert.Equal("(ENABLED)  Enable/Disable ALL Your Presets At Once", toggle.Text);
            Assert.True(Press(Keys.LControlKey, Keys.C));
        }

        [Fact]
        public void AboutShowsItsBox()
        {
            Start();

            var shown = Click(Menu[1]);

            Assert.Single(shown);
            Assert.StartsWith("Shortcut Keys Stopper", shown[0]);
        }

        [Fact]
        public void ExitSavesTheBlocksAndTheNextStartRestoresThem()
        {
            Start();
            Click(Entry(General, "CTRL+C (Copy)"));
            // Counts every entry under each top-level item; each entry gets one byte in data.bin.
            int entries = Menu.Sum(category => category.MenuItems.Count);

            InsideMessageLoop(Menu[0].PerformClick);

            byte[] saved = File.ReadAllBytes("data.bin");
            // Layout: a four-byte entry count, then one flag byte per entry, so with 40 entries
            // the file would be 44 bytes.
            Assert.Equal(4 + entries, saved.Length);
            Assert.Equal(entries, System.BitConverter.ToInt32(saved, 0));
            // Only the first flag, for the blocked Copy entry, is 1; every other entry is saved as
            // 0.
            Assert.Equal(new byte[] { 1 }.Concat(new byte[entries - 1]), saved.Skip(4));

            // A second start in the same directory reads data.bin back into the new menu and hook.
            Start();
            Assert.StartsWith("Ø", Entry(General, "CTRL+C (Copy)").Text);
            Assert.True(Press(Keys.LControlKey, Keys.C));
        }
    }
}
