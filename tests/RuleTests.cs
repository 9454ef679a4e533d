/*
 * Checks the rules behind the jobs through the same harness, with each test starting the program
 * fresh or from a prepared data.bin.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ShortcutKeys.Tests
{
    /// <summary>
    /// The rules the jobs rest on: which entries can be blocked, how held keys match a shortcut,
    /// and what a bad data.bin restores.
    /// </summary>
    public class RuleTests : ProgramHarness
    {
        [Fact]
        public void LearningOnlyEntryCannotBeBlocked()
        {
            Start();
            CommandMenuItem delete = Entry(General, "DELETE (Delete)");

            // A learning-only entry only shows this message; its n/a label stays and GetCommand
            // stays false.
            Assert.Equal(new[] { "You may only enable/disable single Keys through the \"Individual Keys\" Menu. Sorry." },
                Click(delete));
            Assert.Equal("n/a : DELETE (Delete)", delete.Text);
            Assert.False(delete.GetCommand());
        }

        [Fact]
        public void ThreeKeyShortcutIsSwallowedOnlyWhenAllThreeAreHeld()
        {
            Start();
            Click(Entry(General, "CTRL+SHIFT+ESC (Open Task Manager)"));

            // Ctrl+Esc alone passes; the block needs Ctrl, Shift (right Shift here) and Esc all
            // held.
            Assert.False(Press(Keys.LControlKey, Keys.Escape));
            Assert.False(Down(Keys.LControlKey));
            Assert.False(Down(Keys.RShiftKey));
            Assert.True(Down(Keys.Escape));
        }

        [Fact]
        public void SingleKeyIsSwallowedWhileAnotherKeyIsHeld()
        {
            Start();
            Click(Entry(IndividualKeys, "Left Control"));

            // Right Control is not the blocked key and passes; Left Control is swallowed while A
            // is still held.
            Assert.False(Down(Keys.A));
            Assert.False(Down(Keys.RControlKey));
            Assert.False(Up(Keys.RControlKey));
            Assert.True(Down(Keys.LControlKey));
        }

        [Fact]
        public void ReleasedKeyFreesItsSlot()
        {
            Start();
            Click(Entry(General, "CTRL+C (Copy)"));

            Assert.False(Press(Keys.LControlKey));
            // Ctrl was released before C went down, so C alone passes.
            Assert.False(Press(Keys.C));
        }

        [Fact]
        public void CutShortDataFileRestoresNothing()
        {
            // The count claims 200 entries but only three flag bytes follow, so no block is
            // restored.
            File.WriteAllBytes("data.bin", new byte[] { 200, 0, 0, 0, 1, 1, 1 });

            Start();

            Assert.DoesNotContain(Menu.SelectMany(category => category.MenuItems.Cast<MenuItem>()),
                item => item.Text.StartsWith("Ø"));
            Assert.False(Press(Keys.LControlKey, Keys.C));
        }
    }
}
