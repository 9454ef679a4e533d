/*
 * Installs a system-wide low-level keyboard hook and swallows key events whose currently held keys
 * match the shortcut of any menu item flagged as blocked. Each key-down or key-up first updates
 * three slots that record up to three held keys in press order. The slots are then compared with
 * every registered item's three key groups. A match returns 1 to stop the event; otherwise it is
 * passed down the hook chain.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;

namespace ShortcutKeys
{

    public class KeyboardHook
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_SYSKEYUP = 0x0105;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WH_KEYBOARD_LL = 13;

        /// <summary>
        /// Maps only the first field of the native low-level keyboard data, the virtual-key code,
        /// read directly as a Keys value; the rest of the native structure is ignored.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct KBDLLHOOKSTRUCT
        {
            [FieldOffset(0)]
            public Keys key;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr SetWindowsHookEx(int id, LowLevelKeyboardProc callback, IntPtr hMod, uint dwThreadId);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool UnhookWindowsHookEx(IntPtr hook);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr CallNextHookEx(IntPtr hook, int nCode, IntPtr wp, IntPtr lp);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr GetModuleHandle(string name);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern short GetAsyncKeyState(Keys key);
        private delegate IntPtr LowLevelKeyboardProc(
            int nCode, IntPtr wParam, IntPtr lParam);

        List<CommandMenuItem> hookList = new List<CommandMenuItem>();
        private IntPtr windowHookPtr;
        /// <summary>
        /// Kept in a field so the delegate handed to native code stays reachable and is not
        /// garbage-collected while the hook is installed.
        /// </summary>
        private LowLevelKeyboardProc keyboardProc;

        /// <summary>
        /// Slots for up to three held keys in press order; Keys.None (0) marks an empty slot, which
        /// is why the code tests "&gt; 0".
        /// </summary>
        private Keys tmpKey1;
        private Keys tmpKey2;
        private Keys tmpKey3;

        public KeyboardHook()
        {
            // process with the hook
            ProcessModule objCurrentModule = Process.GetCurrentProcess().MainModule;
            keyboardProc = GlobalKeyboardCallback;
            // Thread id 0 with the current module's handle installs a global low-level hook, so
            // the callback receives key events from all threads.
            windowHookPtr = SetWindowsHookEx(WH_KEYBOARD_LL, keyboardProc,
                          GetModuleHandle(objCurrentModule.ModuleName), 0);
        }


        public void AddMenuItem(CommandMenuItem _item)
        {
            hookList.Add(_item);
        }

        public void RemoveMenuItem(CommandMenuItem _item)
        {
            hookList.Remove(_item);
        }
        public void RemoveAllItems()
        {
            // Drops all items but leaves the held-key slots as they are.
            hookList = new List<CommandMenuItem>();
        }

        /// <summary>
        /// A callback method that has an opportunity to "disable" individual keypresses
        /// </summary>
        private IntPtr GlobalKeyboardCallback(int nCode, IntPtr wp, IntPtr lp)
        {
            // A negative nCode must be passed on without processing.
            if (nCode >= 0)
            {
                bool disableCommand = false;
                // With no items the event is neither tracked nor matched, so the slots keep
                // whatever they held.
                if (hookList.Count() > 0)
                {
                    KBDLLHOOKSTRUCT currObjKeyInfo = (KBDLLHOOKSTRUCT)Marshal.PtrToStructure(
                        lp, typeof(KBDLLHOOKSTRUCT)
                    );
                    // Slots are updated before matching, so the key-down that completes a blocked
                    // sequence is itself swallowed.
                    if (wp.ToInt32() == WM_KEYDOWN )
                    {
                        // pressed this key
                        TestTmpKeysDown(currObjKeyInfo);
                    }
                    else if (wp.ToInt32() == WM_KEYUP )
                    {
                        // released this key
                        TestTmpKeysUp(currObjKeyInfo);
                    }
                    else if (wp.ToInt32() == WM_SYSKEYDOWN )
                    {
                        // pressed this key
                        TestTmpKeysDown(currObjKeyInfo);
                    }
                    else if (wp.ToInt32() == WM_SYSKEYUP )
                    {
                        // released this key
                        TestTmpKeysUp(currObjKeyInfo);
                    }
                    // Every item is checked; any single blocked item that matches is enough to
                    // swallow the event.
                    hookList.ForEach(itm =>
                    {
                        if (itm.GetCommand() && TestKeyPair(itm.GetKeyCommand(1),
                            itm.GetKeyCommand(2), itm.GetKeyCommand(3)))
                        {
                            disableCommand = true;
                        }
                    });
                    if (disableCommand)
                    {
                        // Returning nonzero without calling CallNextHookEx keeps the event from
                        // later hooks and the target window.
                        return (IntPtr)1;
                    }

                }
            }
            return CallNextHookEx(windowHookPtr, nCode, wp, lp);
        }

        private void TestTmpKeysDown(KBDLLHOOKSTRUCT currObjKeyInfo)
        {
            // Places the key in the first free slot, treating a key already in a slot as a repeat.
            // Example: Ctrl fills slot one, then Alt fills slot two and Delete slot three; a
            // fourth key is ignored; an auto-repeated Alt rewrites slot two with the same value.
            if (((tmpKey1 > 0) && (tmpKey1 != currObjKeyInfo.key)) || (tmpKey2 == currObjKeyInfo.key) || (tmpKey3 == currObjKeyInfo.key))
            {
                if (((tmpKey2 > 0) && (tmpKey2 != currObjKeyInfo.key)) || (tmpKey3 == currObjKeyInfo.key))
                {
                    if ((tmpKey3 > 0) && (tmpKey3 != currObjKeyInfo.key))
                    {
                    }
                    else
                    {
                        tmpKey3 = currObjKeyInfo.key;
                    }
                }
                else
                {
                    tmpKey2 = currObjKeyInfo.key;
                }
            }
            else
            {
                tmpKey1 = currObjKeyInfo.key;
            }
        }

        private void TestTmpKeysUp(KBDLLHOOKSTRUCT currObjKeyInfo)
        {
            // Clears only the first slot holding the key and does not shift the others; releasing
            // Ctrl while Alt stays in slot two leaves slot one empty, so the next key pressed
            // fills slot one.
            if (tmpKey1 == currObjKeyInfo.key)
            {
                tmpKey1 = Keys.None;
            }
            else if (tmpKey2 == currObjKeyInfo.key)
            {
                tmpKey2 = Keys.None;
            }
            else if (tmpKey3 == currObjKeyInfo.key)
            {
                tmpKey3 = Keys.None;
            }
        }

        // determine if the keypairs result in a match
        private bool TestKeyPair(Keys[] cmd1, Keys[] cmd2, Keys[] cmd3)
        {
            // Each array lists alternative keys for one position; group N matches when slot N
            // holds any of them, and an empty later group ends the sequence. Example: cmd1
            // {LControlKey}, cmd2 {Escape}, cmd3 empty; pressing LControlKey then Escape fills
            // slots one and two, both match, cmd3 is empty, so this returns true.
            bool cmd1Valid = false;
            bool cmd2Valid = false;
            bool cmd3Valid = false;
            // An empty first group never matches.
            if (cmd1.Count() > 0){
                cmd1Valid = TestKey1(cmd1);
                if (cmd1Valid && cmd2.Count() > 0)
                {
                    cmd2Valid = TestKey2(cmd2);
                    if (cmd2Valid && cmd3.Count() > 0)
                    {
                        cmd3Valid = TestKey3(cmd3);
                        if (cmd3Valid)
                        {
                            return (true);
                        }
                        else
                        {
                            return (false);
                        }
                    }
                    else if (cmd2Valid && cmd3.Count() == 0)
                    {
                        return (true);
                    }
                    else
                    {
                        // A mismatch in group two or three after slot one matched returns false
                        // here without trying the slot-swapping fallback.
                        return (false);
                    }
                }
                else if (cmd1Valid && cmd2.Count() == 0)
                {
                    return (true);
                }
                else
                {
                    // try swapping keys: the first group may be held in slot two or three when the
                    // other groups are held too
                    if (TestKey2(cmd1) && TestKeyHeld(cmd2) && TestKeyHeld(cmd3))
                    {
                        // Example: cmd1 {A}, cmd2 {B}, cmd3 empty; pressing B then A puts B in
                        // slot one and A in slot two, so TestKey2 finds A, TestKeyHeld finds B in
                        // slot one and treats the empty group as held.
                        return (true);
                    }

                    // Same check with the first group in slot three; TestKeyHeld may find groups
                    // two and three in any slot.
                    if (TestKey3(cmd1) && TestKeyHeld(cmd2) && TestKeyHeld(cmd3))
                    {
                        return (true);
                    }

                    return (false);
                }
            }
            return (false);
        }

        /// <summary>
        /// TestKey1, TestKey2 and TestKey3 each compare one slot against a group of alternatives;
        /// an empty group yields false.
        /// </summary>
        private bool TestKey1(Keys[] orKeys)
        {
            foreach (Keys nmKey in orKeys)
            {
                if (tmpKey1 == nmKey)
                {
                    return (true);
                }
            }
            return (false);
        }

        private bool TestKey2(Keys[] orKeys)
        {
            foreach (Keys nmKey in orKeys)
            {
                if (tmpKey2 == nmKey)
                {
                    return (true);
                }
            }
            return (false);
        }


        private bool TestKey3(Keys[] orKeys)
        {
            foreach (Keys nmKey in orKeys)
            {
                if (tmpKey3 == nmKey)
                {
                    return (true);
                }
            }
            return (false);
        }

        private bool TestKeyHeld(Keys[] orKeys)
        {
            // An empty group counts as held, so unused later groups do not stop the fallback
            // match.
            return (orKeys.Count() == 0 || TestKey1(orKeys) || TestKey2(orKeys) || TestKey3(orKeys));
        }
    }

}
