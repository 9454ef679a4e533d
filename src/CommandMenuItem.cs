/*
 * A Windows Forms menu entry that holds up to three groups of keys forming one shortcut, plus a
 * flag saying whether that shortcut should be blocked. The flag shows as a label prefix: a check
 * mark when the shortcut is allowed, Ø when it is blocked, and "n/a" when the first group is
 * empty. The keyboard hook reads the flag and the three groups on every key event to decide what
 * to swallow.
 */
using System;
using System.Windows.Forms;

namespace ShortcutKeys
{
    public sealed class CommandMenuItem : MenuItem
    {
        /// <summary>
        /// True means blocked: the keyboard hook only swallows keys for items whose flag is true,
        /// which is why true shows as Ø and false as a check mark.
        /// </summary>
        private bool command = false;
        private Keys[] cmd1;
        private Keys[] cmd2;
        private Keys[] cmd3;

        public CommandMenuItem(string text,EventHandler onClick, bool _command, Keys[] _cmd1, Keys[] _cmd2, Keys[] _cmd3)
            : base(text,onClick)
        {
            // An empty first group means there is nothing to match; _cmd1 must not be null because
            // its Length is read here.
            if (_cmd1.Length > 0 ){
                if (!_command){
                    // add leading checkmark
                    this.Text = "√   : "+this.Text;
                }
                else{
                    // add leading x-out
                    this.Text = "Ø   : "+ this.Text;
                }
            }
            else{
                this.Text = "n/a : " + this.Text;
            }
            command = _command;
            cmd1 = _cmd1;
            cmd2 = _cmd2;
            cmd3 = _cmd3;
        }

        public bool GetCommand()
        {
            return command;
        }

        public void SetCommand(bool cmd)
        {
            // Swapping the marker character flips the prefix without rebuilding the label.
            if (cmd1.Length > 0){
                if (!cmd)
                {
                    // add leading checkmark
                    this.Text = this.Text.Replace('Ø','√');
                    System.Windows.Forms.MessageBox.Show("Command is now ENABLED on your computer.");
                }
                else
                {
                    // add leading x-out
                    this.Text = this.Text.Replace('√', 'Ø');
                    System.Windows.Forms.MessageBox.Show("Command is now DISABLED on your computer.");
                }
                command = cmd;
            }
            else{
                // Items with an empty first group keep their flag unchanged and only report the
                // refusal.
                MessageBox.Show("You may not disable this command, if there is a single key you want to disable, you may be able to do it with a single key!");
            }

        }

        /// <summary>
        /// Same toggle as SetCommand without message boxes; unlike it, an item with an empty first
        /// group has its flag forced to false here.
        /// </summary>
        public void SetCommandQuietly(bool cmd)
        {
            if (cmd1.Length > 0)
            {
                if (!cmd)
                {
                    // add leading checkmark
                    this.Text = this.Text.Replace('Ø', '√');
                }
                else
                {
                    // add leading x-out
                    this.Text = this.Text.Replace('√', 'Ø');
                }
                command = cmd;
            }
            else{
                command = false;
            }

        }

        /// <summary>
        /// Any number other than 1, 2 or 3 yields a new empty array, which the hook treats as an
        /// unused group.
        /// </summary>
        public Keys[] GetKeyCommand(int seqNum)
        {
            if (seqNum == 1)
            {
                return (cmd1);
            }
            else if (seqNum == 2)
            {
                return (cmd2);
            }
            else if (seqNum == 3)
            {
                return (cmd3);
            }
            else
            {
                return (new Keys[0]);
            }
        }
    }

}
