/*
 * Runs a single-instance tray application whose right-click menu lists Windows shortcuts and
 * single keys. Each entry is a CommandMenuItem that can be switched on and handed to a shared
 * KeyboardHook. Main creates the hook, takes a named mutex, builds the icon and then runs a
 * message loop with no form. The constructor builds the menu tree and then replays data.bin, so
 * entries switched on in an earlier run are marked again and added to the hook. Clicking an entry
 * toggles it in the hook, a global item empties or refills the hook without changing each entry's
 * own flag, and Exit writes every flag back to data.bin.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using System.Diagnostics;
using System.Security;
using System.Security.Permissions;
using System.Collections.Generic;
using System.Threading;
using System.IO;



namespace ShortcutKeys
{
	/// <summary>
	/// This class controls the program from an icon in the system tray.
	/// </summary>
	public sealed class NotificationIcon
	{
		//creates the program's access to the right click menu in the taskbar.
		NotifyIcon notifyIcon;
		/// <summary>
		/// Static, like the menu array it wraps. The constructor creates it from allMenuItems after
		/// loading and then attaches it to the tray icon.
		/// </summary>
		static ContextMenu notificationMenu;
		//used for switching on/off individual keys

		static KeyboardHook kbdhand = null;


		/// <summary>
		/// Main must assign kbdhand before this runs, because InputSavedData adds loaded entries to
		/// it. The menu array goes into the static field before loading, since InputSavedData walks
		/// that field. The ContextMenu is built afterwards from the same array, so it already shows
		/// the loaded state.
		/// </summary>
		public NotificationIcon()
		{

			
			// The NotifyIcon is created first but stays hidden until Visible is set below, after
			// the menu and icon image are in place.
			notifyIcon = new NotifyIcon();
            // Assigns the array returned by InitializeMenu to the static field. GetSaveData,
            // InputSavedData and GlobalPresetToggle all read that field, so nothing else may run
            // before this assignment.
            allMenuItems = InitializeMenu();
			InputSavedData();
			notificationMenu = new ContextMenu(allMenuItems);
			// The resource manager reads the resources compiled for the NotificationIcon type. The
			// object stored under "skeys" is cast to Icon for the tray image.
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationIcon));

			notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("skeys")));
			// The icon appears in the tray from here on; Main sets Visible again after
			// construction returns.
			notifyIcon.Visible = true;
			notifyIcon.Text = "ShortcutKeys";
			// Right-clicking the tray icon opens this menu. Its items are the same objects held in
			// allMenuItems, so toggles made through the menu are seen by the save and load code.
			notifyIcon.ContextMenu = notificationMenu;

		}


		/// <summary>
		/// Gets data to save the state of the keyboard to a file so it can go back to where you left 
		/// it off.
		/// </summary>
		public void GetSaveData()
		{
			// Writes one flag per CommandMenuItem in the order the menus hold them: group 2's
			// entries first, then group 3's, and so on through group 12. For example, three
			// entries flagged on, off and on give a 4-byte count of 3 followed by the bytes 1, 0
			// and 1.
			try
			{
				// The flags are collected first so their count can be written ahead of them in the
				// file.
				List<bool> mySaveData = new List<bool>();
				foreach (System.Windows.Forms.MenuItem curmenu in allMenuItems)
				{
					// The foreach casts every child to CommandMenuItem. Exit, About and the global
					// toggle have no children, so for them the inner loop does not run.
					foreach (CommandMenuItem curitem in curmenu.MenuItems)
					{
						// GetCommand gives the entry's own on/off flag, which stays set even while
						// the global toggle has emptied the hook. The saved state therefore
						// reflects the user's choices, not what the hook currently holds.
						mySaveData.Add(curitem.GetCommand());
					}
				}

				// FileMode.Create replaces any existing data.bin or creates a new one. The
				// relative path is resolved against the process's current directory.
				Stream myStream = File.Open(@"data.bin", FileMode.Create);
				BinaryWriter bwriter = new BinaryWriter(myStream);
				// The count prefix tells InputSavedData how many flags to read back.
				bwriter.Write(mySaveData.Count);
				foreach (bool curData in mySaveData)
				{
					bwriter.Write(curData);
				}
				// Flush comes before the underlying stream is closed, so everything the writer
				// holds reaches the file.
				bwriter.Flush();
				myStream.Close();
			}
			catch (IOException)
			{
				// Only IOException is caught. After the message, MenuExitClick still goes on to
				// Application.Exit, so the previous state on disk may be lost or incomplete.
				MessageBox.Show("Error saving data file data.bin on program close!");
			}
		}
		/// <summary>
		/// Loads the previously saved state of the keyboard and adds it to the KeyboardHook.
		/// </summary>
		public void InputSavedData()
		{
			// Declared outside the try so the finally block can close it after a failed read.
			Stream myStream = null;
			try
			{
				// Every flag is read before any entry is touched. A file shorter than its count
				// throws EndOfStreamException, an IOException, so no saved state is applied and
				// every entry stays off.
				List<bool> mySaveData = new List<bool>();
				// On a first run there is no data.bin. FileMode.Open then throws
				// FileNotFoundException, an IOException, and the empty catch leaves every entry
				// off.
				myStream = File.Open(@"data.bin", FileMode.Open);
				BinaryReader breader = new BinaryReader(myStream);
				// The count is a 4-byte integer, matching the int that GetSaveData writes first.
				int dataCount = breader.ReadInt32();
				for (int i = 0; i < dataCount; i++)
				{
					mySaveData.Add(breader.ReadBoolean());
				}
				myStream.Close();
				// The counter walks the menus in the same order that GetSaveData wrote them, so
				// saved flag n belongs to the nth CommandMenuItem. Adding, removing or reordering
				// entries in InitializeMenu shifts which entry each saved flag lands on.
				bool[] dataArray = mySaveData.ToArray();
				int counter = 0;
				foreach (System.Windows.Forms.MenuItem curmenu in allMenuItems)
				{
					foreach (CommandMenuItem curitem in curmenu.MenuItems)
					{
						// Only true flags are applied. False flags and positions past the file's
						// count leave the entry off as constructed. For example, a file with count
						// 2 and flags true, false turns on the first entry of group 2 and leaves
						// every other entry off.
						if (counter < dataArray.Length && dataArray[counter])
						{
							// Marks the entry as on without going through the click handler. The
							// GetCommand check that follows decides whether the entry goes into
							// the hook.
							curitem.SetCommandQuietly(dataArray[counter]);
							if (curitem.GetCommand())
							{
								// At startup globalPresetToggle still holds its initial true, so
								// loaded entries go straight into the hook.
								kbdhand.AddMenuItem(curitem);
							}
						}
						// The counter advances for every entry, applied or not, so it stays
						// aligned with the file's order.
						counter++;
					}
				}
			}
			catch (IOException)
			{

			}
			finally
			{
				// A file cut short is closed here too, so the save on Exit can overwrite it.
				if (myStream != null)
				{
					// On success the stream was already closed in the try; closing a stream again
					// has no further effect.
					myStream.Close();
				}
			}
		}

		/// <summary>
		/// This method initializes all the menu items to build the right click menu.
		/// </summary>
		MenuItem[] InitializeMenu()
		{
			//list of key commands

            MenuItem[] allMenuItems = new MenuItem[]{
                new MenuItem("Exit", new EventHandler(MenuExitClick)),
                new MenuItem("About", new EventHandler(MenuAboutClick)),
				new MenuItem("General shortcuts", new EventHandler(MenuShortcutClick)),
				new MenuItem("Dialog box shortcuts", new EventHandler(MenuShortcutClick)),
				new MenuItem("Microsoft natural shortcuts", new EventHandler(MenuShortcutClick)),
				new MenuItem("Accessibility shortcuts", new EventHandler(MenuShortcutClick)),
				new MenuItem("Windows Explorer shortcuts", new EventHandler(MenuShortcutClick)),
				new MenuItem("Shortcuts for Character Map", new EventHandler(MenuShortcutClick)),
				new MenuItem("Microsoft Management Console (MMC) main shortcuts", new EventHandler(MenuShortcutClick)),
				new MenuItem("MMC console window shortcuts", new EventHandler(MenuShortcutClick)),
				new MenuItem("Remote desktop", new EventHandler(MenuShortcutClick)),
				new MenuItem("Microsoft Internet Explorer", new EventHandler(MenuShortcutClick)),
				new MenuItem("Disable/Disable Individual Keys (OVERRIDES ALL OTHER SETTINGS)", new EventHandler(MenuShortcutClick)),
				new MenuItem("(ENABLED)  Enable/Disable ALL Your Presets At Once", new EventHandler(GlobalPresetToggle))
                               
                                 };

			// Each CommandMenuItem takes a label, a click handler, an initial off state, then
			// three key groups. The handler toggles an entry only when its first group is
			// non-empty.
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("CTRL+C (Copy)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.C }, new Keys[0]));
			// Every CommandMenuItem starts off (the false argument); only InputSavedData or a
			// click turns one on.
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("CTRL+X (Cut)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.X }, new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("CTRL+V (Paste)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.V }, new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("CTRL+Z (Undo)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.Z }, new Keys[0]));
			// All three key groups are empty here, so clicking this entry shows the Individual
			// Keys message instead of toggling. The Delete key can only be toggled alone through
			// the Delete entry in group 12.
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("DELETE (Delete)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("SHIFT+DELETE (Delete the selected item without going to the Recycle Bin)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LShiftKey, Keys.RShiftKey }, new Keys[] { Keys.Delete }, new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("CTRL while dragging.. (Copy the dragged item)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			// The second group holds the Shift keys rather than a letter. Each group is simply an
			// array of Keys, passed in the order shown.
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("CTRL+SHIFT while dragging.. (Create shortcut to the item)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.LShiftKey, Keys.RShiftKey }, new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("F2 key (Rename the selected item)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("CTRL+RIGHT ARROW (Move the insertion to start of the next word)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.Right }, new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("CTRL+LEFT ARROW (Move cursor to start of previous word)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.Left }, new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("CTRL+DOWN ARROW (Move cursor to start of next paragraph)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.Down }, new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("CTRL+UP ARROW (Move cursor to start of previous paragraph)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.Up }, new Keys[0]));
			// Uses the same three key groups as the CTRL+SHIFT dragging entry above, but it is a
			// separate item with its own on/off flag and its own slot in data.bin.
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("CTRL+SHIFT with any arrow keys (Highlight text)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.LShiftKey, Keys.RShiftKey }, new Keys[0]));
			// The second group lists all four arrow keys, while the first holds both Shift keys.
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("SHIFT with any/all arrow keys (Select multiple items in window/desktop or select text)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LShiftKey, Keys.RShiftKey }, new Keys[] { Keys.Up, Keys.Left, Keys.Down, Keys.Right }, new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("CTRL+A (Select all)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.A }, new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("F3 key (Search for file/folder)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("ALT+ENTER (Properties of selected item) or (Properties of  selected object)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.Return, Keys.Return }, new Keys[0]));
			// The same key groups appear again in group 8's ALT+F4 entry. Each copy toggles and
			// saves independently.
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("ALT+F4 (Close current item, or quit current program)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.F4 }, new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("ALT+SPACEBAR (Open programs shortcut menu)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.Space }, new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("CTRL+F4 (Close the active document in programs tha allow many documents open simultaneously)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.F4 }, new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("ALT+TAB (Switch between open programs)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.Tab }, new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("ALT+ESC (Cycle through programs in the order that they were opened)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.Escape }, new Keys[0]));
			// F-key entries in this group carry no keys; the single F keys are toggled through
			// group 12.
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("F6 key (Cycle through the screen elements in a program or on the desktop)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("F4 key (Display Address bar in My Computer/Windows Explorer)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("SHIFT+F10 (Display shortcut menu for the selected item)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LShiftKey, Keys.RShiftKey }, new Keys[] { Keys.F10 }, new Keys[0]));
			// Has the same key groups as the earlier ALT+SPACEBAR entry but is its own item with
			// its own flag.
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("ALT+SPACEBAR (Show System menu in current program)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.Space }, new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("CTRL+ESC (Show Start menu)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.Escape }, new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("ALT+Underlined letter in a top menu name (Display corresponding menu)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("Underlined letter in a command name on an open menu (Perform the corresponding command)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("F10 key (Activate the menu bar in the active program)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			// Single arrow keys in menu entries carry no key groups here; group 12 holds the
			// toggleable arrow keys.
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("RIGHT ARROW (Open the next menu to the right, or open a submenu)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("LEFT ARROW (Open the next menu to the left, or close a submenu)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("BACKSPACE (View the folder one level up in My Computer or Windows Explorer)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("ESC (Cancel the current task)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("SHIFT when you insert a CD-ROM into the CD-ROM drive (Prevent the CD-ROM from automatically playing)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			// Of this group's entries, only this one fills all three key groups: Control keys,
			// then Shift keys, then Escape.
			allMenuItems[2].MenuItems.Add(new CommandMenuItem("CTRL+SHIFT+ESC (Open Task Manager)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.LShiftKey, Keys.RShiftKey }, new Keys[] { Keys.Escape }));

			// Group 3 holds the dialog box shortcuts. Each of its entries takes its own slot in
			// data.bin after all of group 2's entries.
			allMenuItems[3].MenuItems.Add(new CommandMenuItem("CTRL+TAB (Move through tabs)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.Tab }, new Keys[0]));
			// Fills all three groups in the same Control, Shift, final key order as
			// CTRL+SHIFT+ESC.
			allMenuItems[3].MenuItems.Add(new CommandMenuItem("CTRL+SHIFT+TAB (Move backward through tabs)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.LShiftKey, Keys.RShiftKey }, new Keys[] { Keys.Tab }));
			allMenuItems[3].MenuItems.Add(new CommandMenuItem("TAB (Move forward through options)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[3].MenuItems.Add(new CommandMenuItem("SHIFT+TAB (Move backward through options)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LShiftKey, Keys.RShiftKey }, new Keys[] { Keys.Tab }, new Keys[0]));
			allMenuItems[3].MenuItems.Add(new CommandMenuItem("ALT+Underlined letter (Perform the corresponding command or select the corresponding option)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[3].MenuItems.Add(new CommandMenuItem("ENTER (Perform the command for the active option or button)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[3].MenuItems.Add(new CommandMenuItem("SPACEBAR (Select or clear the check box if the active option is a check box)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			// Has the same label as the entry above but is a separate item with its own flag and
			// its own data.bin slot.
			allMenuItems[3].MenuItems.Add(new CommandMenuItem("SPACEBAR (Select or clear the check box if the active option is a check box)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[3].MenuItems.Add(new CommandMenuItem("F1 key (Display Help)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[3].MenuItems.Add(new CommandMenuItem("F4 key (Display the items in the active list)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[3].MenuItems.Add(new CommandMenuItem("BACKSPACE (Open a folder one level up if a folder is selected in the Save As or Open dialog box)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));


			// Group 4 entries put both Windows keys in the first group. This first entry has no
			// key groups, so clicking it shows the message.
			allMenuItems[4].MenuItems.Add(new CommandMenuItem("Windows Logo ( (Display or hide the Start menu)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[4].MenuItems.Add(new CommandMenuItem("Windows Logo+BREAK (Display the System Properties dialog box)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LWin, Keys.RWin }, new Keys[] { Keys.Pause }, new Keys[0]));
			allMenuItems[4].MenuItems.Add(new CommandMenuItem("Windows Logo+D (Display the desktop)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LWin, Keys.RWin }, new Keys[] { Keys.D }, new Keys[0]));
			allMenuItems[4].MenuItems.Add(new CommandMenuItem("Windows Logo+M (Minimize all of the windows)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LWin, Keys.RWin }, new Keys[] { Keys.M }, new Keys[0]));
			// Windows keys, then Shift keys, then M: the three-group form with the Windows keys
			// leading.
			allMenuItems[4].MenuItems.Add(new CommandMenuItem("Windows Logo+SHIFT+M (Restore the minimized windows)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LWin, Keys.RWin }, new Keys[] { Keys.LShiftKey, Keys.RShiftKey }, new Keys[] { Keys.M }));
			allMenuItems[4].MenuItems.Add(new CommandMenuItem("Windows Logo+E (Open My Computer)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LWin, Keys.RWin }, new Keys[] { Keys.E }, new Keys[0]));
			allMenuItems[4].MenuItems.Add(new CommandMenuItem("Windows Logo+F (Search file/folder)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LWin, Keys.RWin }, new Keys[] { Keys.F }, new Keys[0]));
			// Here Control leads, the Windows keys come second and F comes third.
			allMenuItems[4].MenuItems.Add(new CommandMenuItem("CTRL+Windows Logo+F (Search for computers)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.LWin, Keys.RWin }, new Keys[] { Keys.F }));
			allMenuItems[4].MenuItems.Add(new CommandMenuItem("Windows Logo+F1 (Windows Help)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LWin, Keys.RWin }, new Keys[] { Keys.F1 }, new Keys[0]));
			allMenuItems[4].MenuItems.Add(new CommandMenuItem("Windows Logo+L (Lock keyboard)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LWin, Keys.RWin }, new Keys[] { Keys.L }, new Keys[0]));
			allMenuItems[4].MenuItems.Add(new CommandMenuItem("Windows Logo+R (Open Run dialog box)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LWin, Keys.RWin }, new Keys[] { Keys.R }, new Keys[0]));
			allMenuItems[4].MenuItems.Add(new CommandMenuItem("Windows Logo+U (Open Utility Manager)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LWin, Keys.RWin }, new Keys[] { Keys.U }, new Keys[0]));


			// Group 5 entries that describe holding or repeatedly pressing a key have no key
			// groups and only show the message when clicked.
			allMenuItems[5].MenuItems.Add(new CommandMenuItem("Right SHIFT for eight seconds (Switches FilterKeys on/off)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			// The first group holds both Alt keys, but the second holds only the left Shift key.
			allMenuItems[5].MenuItems.Add(new CommandMenuItem("Left ALT+left SHIFT+PRINT SCREEN (Switch High Contrast on/off)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.LShiftKey }, new Keys[] { Keys.Snapshot }));
			allMenuItems[5].MenuItems.Add(new CommandMenuItem("Left ALT+left SHIFT+NUM LOCK (Switch MouseKeys on/off)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.LShiftKey }, new Keys[] { Keys.NumLock }));
			allMenuItems[5].MenuItems.Add(new CommandMenuItem("SHIFT five times (Switch StickyKeys on/off)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[5].MenuItems.Add(new CommandMenuItem("NUM LOCK for five seconds (Switch ToggleKeys on/off)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			// Repeats the Windows Logo+U key groups from group 4 as a separate item with its own
			// flag.
			allMenuItems[5].MenuItems.Add(new CommandMenuItem("Windows Logo +U (Open Utility Manager)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LWin, Keys.RWin }, new Keys[] { Keys.U }, new Keys[0]));



			// In group 6, the NUM LOCK entries put NumLock in the first group and a keypad key in
			// the second. The other entries have no key groups.
			allMenuItems[6].MenuItems.Add(new CommandMenuItem("END (Display bottom of active window)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[6].MenuItems.Add(new CommandMenuItem("HOME (Display top of active window)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			// Keys.Multiply, Add and Subtract are the keypad operator keys.
			allMenuItems[6].MenuItems.Add(new CommandMenuItem("NUM LOCK+Asterisk sign (*) (Display all subfolders that are contained in selected folder)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.NumLock }, new Keys[] { Keys.Multiply }, new Keys[0]));
			allMenuItems[6].MenuItems.Add(new CommandMenuItem("NUM LOCK+Plus sign (+) (Display contents of selected folder)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.NumLock }, new Keys[] { Keys.Add }, new Keys[0]));
			allMenuItems[6].MenuItems.Add(new CommandMenuItem("NUM LOCK+Minus sign (-) (Collapse selected folder)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.NumLock }, new Keys[] { Keys.Subtract }, new Keys[0]));
			allMenuItems[6].MenuItems.Add(new CommandMenuItem("LEFT ARROW (Collapse current selection if it is expanded, or select parent folder)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[6].MenuItems.Add(new CommandMenuItem("RIGHT ARROW (Display current selection if it is collapsed, or select first subfolder)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));



			// In group 7 only CTRL+HOME and CTRL+END carry key groups; every other entry here
			// shows the message when clicked.
			allMenuItems[7].MenuItems.Add(new CommandMenuItem("RIGHT ARROW (Move to the right)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[7].MenuItems.Add(new CommandMenuItem("LEFT ARROW (Move to the left)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[7].MenuItems.Add(new CommandMenuItem("UP ARROW (Move up a row)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[7].MenuItems.Add(new CommandMenuItem("DOWN ARROW (Move down a row)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[7].MenuItems.Add(new CommandMenuItem("PAGE UP (Move up a screen)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[7].MenuItems.Add(new CommandMenuItem("PAGE DOWN (Move down a screen)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[7].MenuItems.Add(new CommandMenuItem("HOME (Move to beginning of line)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[7].MenuItems.Add(new CommandMenuItem("END (Move to  end of line)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			// Keys.Home in the second group, after both Control keys.
			allMenuItems[7].MenuItems.Add(new CommandMenuItem("CTRL+HOME (Move to first character)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.Home }, new Keys[0]));
			allMenuItems[7].MenuItems.Add(new CommandMenuItem("CTRL+END (Move to last character)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.End }, new Keys[0]));
			allMenuItems[7].MenuItems.Add(new CommandMenuItem("SPACEBAR (Switch between Enlarged/Normal modes when there is a character selected)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));


			// Group 8 entries with a modifier put both left and right versions of it in the first
			// group. F5 has no groups.
			allMenuItems[8].MenuItems.Add(new CommandMenuItem("CTRL+O (Open saved console)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.O }, new Keys[0]));
			allMenuItems[8].MenuItems.Add(new CommandMenuItem("CTRL+N (Open new console)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.N }, new Keys[0]));
			allMenuItems[8].MenuItems.Add(new CommandMenuItem("CTRL+S (Save open console)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.S }, new Keys[0]));
			allMenuItems[8].MenuItems.Add(new CommandMenuItem("CTRL+M (Add/remove a console item)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.M }, new Keys[0]));
			allMenuItems[8].MenuItems.Add(new CommandMenuItem("CTRL+W (Open new window)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.W }, new Keys[0]));
			allMenuItems[8].MenuItems.Add(new CommandMenuItem("F5 key (Update content of all console windows)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			// The same key groups as the ALT+SPACEBAR entries in group 2; each is saved
			// separately.
			allMenuItems[8].MenuItems.Add(new CommandMenuItem("ALT+SPACEBAR (Display MMC window menu)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.Space }, new Keys[0]));
			allMenuItems[8].MenuItems.Add(new CommandMenuItem("ALT+F4 (Close console)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.F4 }, new Keys[0]));
			allMenuItems[8].MenuItems.Add(new CommandMenuItem("ALT+A (Display Action menu)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.A }, new Keys[0]));
			allMenuItems[8].MenuItems.Add(new CommandMenuItem("ALT+V (Display View menu)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.V }, new Keys[0]));
			allMenuItems[8].MenuItems.Add(new CommandMenuItem("ALT+F (Display File menu)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.F }, new Keys[0]));
			allMenuItems[8].MenuItems.Add(new CommandMenuItem("ALT+O (Display Favorites menu)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.O }, new Keys[0]));


			// Group 9 follows the same pattern: two-sided modifiers first, then the final key. The
			// plain F-key entries are empty.
			allMenuItems[9].MenuItems.Add(new CommandMenuItem("CTRL+P (Print current page/active pane)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.P }, new Keys[0]));
			allMenuItems[9].MenuItems.Add(new CommandMenuItem("ALT+Minus sign (-) (Display window menu for active console window)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.Subtract }, new Keys[0]));
			allMenuItems[9].MenuItems.Add(new CommandMenuItem("SHIFT+F10 (Display Action shortcut menu for selected item)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LShiftKey, Keys.RShiftKey }, new Keys[] { Keys.F10 }, new Keys[0]));
			allMenuItems[9].MenuItems.Add(new CommandMenuItem("F1 key (Open Help topic, if exists)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[9].MenuItems.Add(new CommandMenuItem("F5 key (Update content of all console windows)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[9].MenuItems.Add(new CommandMenuItem("CTRL+F10 (Maximize active console window)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.F10 }, new Keys[0]));
			allMenuItems[9].MenuItems.Add(new CommandMenuItem("CTRL+F5 (Restore active console window)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.F5 }, new Keys[0]));
			// Repeats group 2's ALT+ENTER key groups, including the doubled Return, as its own
			// item.
			allMenuItems[9].MenuItems.Add(new CommandMenuItem("ALT+ENTER (Display Properties dialog box, if any, for the selected item)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.Return, Keys.Return }, new Keys[0]));
			allMenuItems[9].MenuItems.Add(new CommandMenuItem("F2 key (Rename selected item)", new EventHandler(MenuShortcutClick), false, new Keys[0], new Keys[0], new Keys[0]));
			allMenuItems[9].MenuItems.Add(new CommandMenuItem("CTRL+F4 (Close active console window)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.F4 }, new Keys[0]));


			// Group 10's three-group entries are ordered Control keys, then Alt keys, then the
			// final key.
			allMenuItems[10].MenuItems.Add(new CommandMenuItem("CTRL+ALT+END (Open Microsoft Windows NT Security dialog box)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.End }));
			// Keys.Prior and Keys.Next are the Page Up and Page Down keys.
			allMenuItems[10].MenuItems.Add(new CommandMenuItem("ALT+PAGE UP (Switch between programs left to right)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.Prior }, new Keys[0]));
			allMenuItems[10].MenuItems.Add(new CommandMenuItem("ALT+PAGE DOWN (Switch between programs right to left)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.Next }, new Keys[0]));
			allMenuItems[10].MenuItems.Add(new CommandMenuItem("ALT+INSERT (Cycle through the programs by most recently used)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.Insert }, new Keys[0]));
			allMenuItems[10].MenuItems.Add(new CommandMenuItem("ALT+HOME (Display Start menu)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.Home }, new Keys[0]));
			// Keys.Pause is the Pause/Break key; it comes last after the Control and Alt groups.
			allMenuItems[10].MenuItems.Add(new CommandMenuItem("CTRL+ALT+BREAK (Switch client computer between window/full screen)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.Pause }));
			allMenuItems[10].MenuItems.Add(new CommandMenuItem("ALT+DELETE (Display Windows menu)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.Delete }, new Keys[0]));
			allMenuItems[10].MenuItems.Add(new CommandMenuItem("CTRL+ALT+Minus sign (-) (Place screenshot of entire client window area on the Terminal server clipboard. Same as ALT+PRINT SCREEN on local computer.)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.Subtract }));
			allMenuItems[10].MenuItems.Add(new CommandMenuItem("CTRL+ALT+Plus sign (+) (Place a screenshot of the active window in the client on the Terminal server clipboard. Same as PRINT SCREEN on local computer.)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.LMenu, Keys.RMenu }, new Keys[] { Keys.Add }));

			// Group 11 is made up entirely of CTRL+letter entries, each with both Control keys
			// first and a single letter second.
			allMenuItems[11].MenuItems.Add(new CommandMenuItem("CTRL+B (Open Organize Favorites dialog box)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.B }, new Keys[0]));
			allMenuItems[11].MenuItems.Add(new CommandMenuItem("CTRL+E (Open Search bar)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.E }, new Keys[0]));
			allMenuItems[11].MenuItems.Add(new CommandMenuItem("CTRL+F (Start the Find utility)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.F }, new Keys[0]));
			allMenuItems[11].MenuItems.Add(new CommandMenuItem("CTRL+H (Open History bar)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.H }, new Keys[0]));
			allMenuItems[11].MenuItems.Add(new CommandMenuItem("CTRL+I (Open Favorites bar)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.I }, new Keys[0]));
			allMenuItems[11].MenuItems.Add(new CommandMenuItem("CTRL+L (Open Open dialog box)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.L }, new Keys[0]));
			// CTRL+N also appears in group 8. The two entries toggle and save independently.
			allMenuItems[11].MenuItems.Add(new CommandMenuItem("CTRL+N (Start another instance of the browser)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.N }, new Keys[0]));
			allMenuItems[11].MenuItems.Add(new CommandMenuItem("CTRL+O (Open Open dialog box, same as CTRL+L)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.O }, new Keys[0]));
			allMenuItems[11].MenuItems.Add(new CommandMenuItem("CTRL+P (Open Print dialog box)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.P }, new Keys[0]));
			allMenuItems[11].MenuItems.Add(new CommandMenuItem("CTRL+R (Update current Web page)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.R }, new Keys[0]));
			allMenuItems[11].MenuItems.Add(new CommandMenuItem("CTRL+W (Close current window)", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey, Keys.RControlKey }, new Keys[] { Keys.W }, new Keys[0]));

			// Every entry in this group has one key in its first group, which MenuShortcutClick
			// checks is non-empty before toggling, and an empty second group.
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Left Control", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LControlKey }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Right Control", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.RControlKey }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Left Alt", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LMenu }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Right Alt", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.RMenu }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Left Shift", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LShiftKey }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Right Shift", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.RShiftKey }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Left Windows Key", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.LWin }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Right Windows Key", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.RWin }, new Keys[0], new Keys[0]));
			// Keys.Capital is Caps Lock. Snapshot, Scroll, Prior and Next below are Print Screen,
			// Scroll Lock, Page Up and Page Down.
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Caps Lock", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.Capital }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Tab", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.Tab }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Escape", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.Escape }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Print Screen", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.Snapshot }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Scroll Lock", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.Scroll }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Pause/Break", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.Pause }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Insert", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.Insert }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Home", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.Home }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Delete", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.Delete }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("End", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.End }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Page Up", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.Prior }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Page Down", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.Next }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Up Arrow", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.Up }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Left Arrow", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.Left }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Down Arrow", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.Down }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Right Arrow", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.Right }, new Keys[0], new Keys[0]));
			// NumLock here is the single key, unlike group 6, where it leads a two-key
			// combination.
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("Num Lock", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.NumLock }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("F1", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.F1 }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("F2", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.F2 }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("F3", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.F3 }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("F4", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.F4 }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("F5", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.F5 }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("F6", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.F6 }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("F7", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.F7 }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("F8", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.F8 }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("F9", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.F9 }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("F10", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.F10 }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("F11", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.F11 }, new Keys[0], new Keys[0]));
			allMenuItems[12].MenuItems.Add(new CommandMenuItem("F12", new EventHandler(MenuShortcutClick), false, new Keys[] { Keys.F12 }, new Keys[0], new Keys[0]));

			// Returns the local array, which has the same name as the static field; the
			// constructor stores it in that field.
			return allMenuItems;
		}
	
		

	
		/// <summary>
		/// Layout by index: 0 is Exit, 1 is About, 2 to 12 are the shortcut groups, and 13 is the
		/// global toggle. Only indexes 2 to 12 have CommandMenuItem children.
		/// </summary>
		static MenuItem[] allMenuItems;


		/// <summary>
		/// Starts the application.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			// Visual styles and text rendering must be set before any Windows Forms control is
			// created.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// The hook must exist before the NotificationIcon is constructed, because the
			// constructor's load step adds saved entries to it.
			kbdhand = new KeyboardHook();
			bool createdNew;
			// With initiallyOwned true and the name "ShortcutKeys", the first process creates the
			// mutex and gets createdNew true. A later process finds it already existing and gets
			// false.
			using (Mutex mutex = new Mutex(true, "ShortcutKeys", out createdNew))
			{
				if (createdNew)
				{

					// Building the icon also builds the menu and loads data.bin.
					NotificationIcon notificationIcon = new NotificationIcon();
					notificationIcon.notifyIcon.Visible = true;
					// Run with no form pumps messages until Application.Exit is called, which
					// happens from the Exit menu item.
					Application.Run();
					// Disposing the NotifyIcon after the loop removes the tray icon.
					notificationIcon.notifyIcon.Dispose();
				}
				else
				{

					// A second instance only shows this message; Main then returns and the using
					// block releases its mutex handle.
					MessageBox.Show("Already running!");
					Application.Exit();

				}
			}
		}

		/// <summary>
		/// Shows the About box.
		/// </summary>
		void MenuAboutClick(object sender, EventArgs e)
		{
            // Shows a fixed text. It warns the user that enabled entries persist, which relies on
            // the save in MenuExitClick.
            MessageBox.Show("Shortcut Keys Stopper\n\nWritten By Bobby Telvilor ( http://www.jalredor.net ) \n\nThis application lets you learn windows shortcut keys. You may also turn on/off" +
                            " shortcuts or special keyboard keys all from the toolbar. \n\nBEWARE: Your settings will be saved when you exit, so next time you open the program those same keys will be disabled.\n\nSpecial thanks to microsoft's help page, http://support.microsoft.com/kb/301583 for use as a reference to windows shortcut keys used in"+
                            " program.");
		}
		/// <summary>
		/// Turn on/switch off KeyboardHook items.
		/// </summary>
		void MenuShortcutClick(object sender, EventArgs e)
		{
			// Every sub-entry is built with this handler, so the sender is cast to
			// CommandMenuItem.
			CommandMenuItem sendObj = (CommandMenuItem)sender;
			// A toggle only happens when the first key group is non-empty. Entries without one
			// fall through to the message below.
			Keys[] keyCommand = sendObj.GetKeyCommand(1);
			// GetKeyCommand(1) returns the first key group. For example, "Left Control" returns
			// one key and toggles, while "F2 key (Rename the selected item)" returns none and
			// shows the message.
			if (keyCommand.Length > 0)
			{
				// Turning an entry on always sets its flag but adds it to the hook only while
				// presets are enabled. For example, with presets disabled, enabling CTRL+C marks
				// it now and GlobalPresetToggle adds it to the hook later.
				if (!sendObj.GetCommand())
				{
					sendObj.SetCommand(true);
					// While all presets are off the hook list stays empty; the toggle adds the
					// entry when they are turned back on.
					if (globalPresetToggle)
					{
						kbdhand.AddMenuItem(sendObj);
					}
				}
				else if (sendObj.GetCommand())
				{
					// Turning an entry off clears its flag and calls RemoveMenuItem whether or not
					// presets are currently enabled.
					sendObj.SetCommand(false);
					kbdhand.RemoveMenuItem(sendObj);
				}
			}
			else
			{
				// Every entry with an empty first group ends here, including all of the single-key
				// descriptions outside group 12.
				MessageBox.Show("You may only enable/disable single Keys through the \"Individual Keys\" Menu. Sorry.");
			}

		}


		/// <summary>
		/// True while the hook holds all flagged entries; false after the user disables all
		/// presets. It is not written to data.bin, so every start begins enabled.
		/// </summary>
		private static bool globalPresetToggle = true;
		/// <summary>
		/// Turn on/off all KeyboardHook items.
		/// </summary>
		void GlobalPresetToggle(object sender, EventArgs e)
		{
			// The sender is the top-level item at index 13. Its text carries the state marker
			// swapped below.
			MenuItem sendMenuItem = (MenuItem)sender;
			if (globalPresetToggle)
			{
				// RemoveAllItems empties the hook but leaves each entry's own flag untouched. The
				// re-enable branch relies on those flags to rebuild the set.
				kbdhand.RemoveAllItems();
				globalPresetToggle = false;
				// The marker swap depends on the label starting with "(ENABLED)" as built in
				// InitializeMenu. Renaming that label would leave the text unchanged.
				sendMenuItem.Text = sendMenuItem.Text.Replace("(ENABLED)", "(DISABLED)");
			}
			else
			{
				//re-enable all selected items
				foreach (MenuItem curMenuItem in allMenuItems)
				{
					// Walks every group and re-adds each entry whose flag is set, including
					// entries enabled while presets were off.
					foreach (CommandMenuItem curCommandMenuItem in curMenuItem.MenuItems)
					{
						if (curCommandMenuItem.GetCommand())
						{
							kbdhand.AddMenuItem(curCommandMenuItem);
						}
					}
				}
				// Set after the loop, so entries clicked on later go straight into the hook.
				globalPresetToggle = true;
				sendMenuItem.Text = sendMenuItem.Text.Replace("(DISABLED)", "(ENABLED)");

			}
		}



		/// <summary>
		/// Exits the application.
		/// </summary>
		void MenuExitClick(object sender, EventArgs e)
		{
			// Saving happens only through this item, so the flags reach data.bin before the
			// message loop is told to end.
			GetSaveData();
			Application.Exit();
		}
	}
}
