/*
 * Drives the installer window through its install, language, play, close and uninstall jobs, then
 * checks the controls, files, shortcut and registry entry it leaves. Each test builds a Form1,
 * shows it without a message loop, reads its controls by name, and where a job needs it, clicks
 * buttons with PerformClick on the test thread. The helpers share fixed paths under Program Files,
 * the common Start menu and local application data, plus one uninstall key under
 * HKEY_LOCAL_MACHINE. removeInstall clears all of these. The uninstaller flag in appHeader is
 * static, so uninstall sets it and Dispose clears it.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using tools;
using Xunit;

namespace Installer.Tests
    {
    // The jobs through Form1 as the program makes it, run under stubs/run.sh. Each test starts and
    // ends with nothing installed.
    public class Form1Tests : IDisposable
        {
        private static String programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        /// <summary>
        /// programPath sits inside companyPath, so deleting companyPath also removes the program
        /// folder.
        /// </summary>
        private static String companyPath = programFiles + "\\Example Cards";
        private static String programPath = companyPath + "\\Klondike Planet";
        private static String startMenuPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms) + "\\Klondike Planet";
        private static String preferencesPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Example_Cards";
        /// <summary>
        /// The install registers its uninstall entry under this key, the tests read it there, and
        /// removeInstall deletes it.
        /// </summary>
        private static String uninstallKeyPath = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\{9e87461e-8cc1-4b0a-900c-03ec64b920d5}";

        /// <summary>
        /// xUnit makes a new instance for each test, so leftovers from an earlier run are cleared
        /// before the test body starts.
        /// </summary>
        public Form1Tests()
            {
            removeInstall();
            }

        public void Dispose()
            {
            // uninstall sets this static flag, so it is reset before the next test's Form1 can see
            // it.
            appHeader.isUninstaller = false;
            removeInstall();
            }

        private static void removeInstall()
            {
            // Each folder delete is guarded because Directory.Delete throws on a missing folder,
            // and the recursive flag takes the contents too. DeleteSubKeyTree with false ignores a
            // missing key.
            if (Directory.Exists(companyPath) == true) Directory.Delete(companyPath, true);
            if (Directory.Exists(startMenuPath) == true) Directory.Delete(startMenuPath, true);
            if (Directory.Exists(preferencesPath) == true) Directory.Delete(preferencesPath, true);
            Registry.LocalMachine.DeleteSubKeyTree(uninstallKeyPath, false);
            }

        // the window as Program's Application.Run shows it
        private static Form1 start()
            {
            Form1 form = new Form1();
            // Show displays the window without running a message loop, so control returns here and
            // the test drives the form directly.
            form.Show();
            return (form);
            }

        private static Form1 install()
            {
            Form1 form = start();
            ((Button)form.Controls["button_install"]).PerformClick();
            return (form);
            }

        // a new window's button, with the flag the uninstaller build sets
        private static void uninstall()
            {
            using (Form1 form = start())
                {
                // The flag is set after the form is built, so only the click sees the uninstaller
                // setting.
                appHeader.isUninstaller = true;
                ((Button)form.Controls["button_install"]).PerformClick();
                Assert.Equal("Uninstall complete.", form.Controls["label_feedback"].Text);
                }
            }

        [Fact]
        public void startShowsEnglishTextsAndInstallLocation()
            {
            using (Form1 form = start())
                {
                Assert.Equal("Install Klondike Planet", form.Text);
                Assert.Equal("Install Klondike Planet and place a shortcut on the desktop", form.Controls["label_heading"].Text);
                Assert.Equal("Install location:\r\n" + programPath, form.Controls["label_feedback"].Text);
                Assert.Equal("Install", form.Controls["button_install"].Text);
                // The splash bitmap is expected at 512 by 288.
                Assert.Equal(new System.Drawing.Size(512, 288), ((PictureBox)form.Controls["picture_splash"]).Image.Size);
                }
            }

        [Fact]
        public void languageComboSwitchesTextsAndDirection()
            {
            using (Form1 form = start())
                {
                ComboBox languages = ((ComboBox)form.Controls["combo_languages"]);
                // Arabic
                languages.SelectedIndex = 0;
                Assert.Equal("تثبيت Klondike Planet", form.Text);
                Assert.Equal("تثبيت", form.Controls["button_install"].Text);
                Assert.Equal("لعب", form.Controls["button_play"].Text);
                Assert.Equal("تثبيت: Klondike Planet", form.Controls["label_heading"].Text);
                Assert.StartsWith("تثبيت:\r\n", form.Controls["label_feedback"].Text);
                // These four controls follow the language's direction; language.getRightToLeft
                // marks index 0 as right to left.
                foreach (String name in new String[] { "button_install", "button_play", "label_heading", "label_feedback" })
                    Assert.Equal(RightToLeft.Yes, form.Controls[name].RightToLeft);
                // nothing selected keeps the language
                languages.SelectedIndex = -1;
                Assert.Equal("تثبيت Klondike Planet", form.Text);
                // The combo goes back to the previous index and the texts stay as they were.
                Assert.Equal(0, languages.SelectedIndex);
                // English back
                languages.SelectedIndex = 4;
                Assert.Equal("Install Klondike Planet", form.Text);
                foreach (String name in new String[] { "button_install", "button_play", "label_heading", "label_feedback" })
                    Assert.Equal(RightToLeft.No, form.Controls[name].RightToLeft);
                }
            }

        [Fact]
        public void installUnpacksRegistersAndOffersPlay()
            {
            using (Form1 form = install())
                {
                // The embedded install_data resource lists the entries the install should have
                // written. Disposing the archive also closes the resource stream.
                using (ZipArchive packed = new ZipArchive(typeof(Form1).Assembly.GetManifestResourceStream("install_data")))
                    {
                    Assert.Equal(3, packed.Entries.Count);
                    // File.Exists is false for a folder entry's path, so this also requires all
                    // three entries to be files.
                    foreach (ZipArchiveEntry entry in packed.Entries)
                        Assert.True(File.Exists(programPath + "\\" + entry.FullName.Replace('/', '\\')), entry.FullName);
                    }
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(uninstallKeyPath))
                    {
                    Assert.Equal("Klondike Planet", key.GetValue("DisplayName"));
                    Assert.Equal("1.0", key.GetValue("DisplayVersion"));
                    Assert.Equal("Example Cards", key.GetValue("Publisher"));
                    // InstallLocation ends with a backslash. UninstallString quotes the
                    // uninstaller path so the spaces in it stay one argument.
                    Assert.Equal(programPath + "\\", key.GetValue("InstallLocation"));
                    Assert.Equal("\"" + programPath + "\\Klondike Planet Uninstaller.exe\"", key.GetValue("UninstallString"));
                    }
                // The website shortcut is a .url file, checked by its URL line.
                Assert.Contains("URL=http://www.examplecards.example/klondike-planet/", File.ReadAllText(startMenuPath + "\\Klondike Planet (Website).url"));
                Assert.Equal("Installation complete.\r\nEnjoy the games!", form.Controls["label_feedback"].Text);
                Assert.True(form.Controls["button_play"].Visible);
                Assert.Equal("Close", form.Controls["button_install"].Text);
                }
            }

        [Fact]
        public void installOverAFileFails()
            {
            Directory.CreateDirectory(companyPath);
            // A plain file where the program folder should go makes creating that folder throw.
            // The install must then report the unknown error and keep Play hidden.
            File.WriteAllText(programPath, "in the way");
            using (Form1 form = install())
                {
                Assert.Equal("Install may not have completed.\r\nAn unknown error occurred.", form.Controls["label_feedback"].Text);
                Assert.False(form.Controls["button_play"].Visible);
                }
            }

        [Fact]
        public void playStartsTheGameOrShowsTheError()
            {
            using (Form1 form = install())
                {
                // The wait passes the short time after install in which the form ignores a click,
                // as closeIgnoresAnEarlyClick shows.
                Thread.Sleep(750);
                // Without the game executable, starting it fails. The error must show and the
                // window stay open.
                File.Delete(programPath + "\\Klondike Planet.exe");
                ((Button)form.Controls["button_play"]).PerformClick();
                Assert.Equal("An unknown error occurred.", form.Controls["label_feedback"].Text);
                Assert.False(form.IsDisposed);
                }
            // Cleared again so the second install starts from nothing, as the first did.
            removeInstall();
            using (Form1 form = install())
                {
                Thread.Sleep(750);
                ((Button)form.Controls["button_play"]).PerformClick();
                // A successful start closes the window, and closing a form shown with Show
                // disposes it.
                Assert.True(form.IsDisposed);
                }
            }

        [Fact]
        public void closeIgnoresAnEarlyClick()
            {
            using (Form1 form = install())
                {
                Button close = ((Button)form.Controls["button_install"]);
                // This click comes right after the install, so it is ignored and the form stays
                // open.
                close.PerformClick();
                Assert.False(form.IsDisposed);
                Thread.Sleep(750);
                close.PerformClick();
                Assert.True(form.IsDisposed);
                }
            }

        [Fact]
        public void uninstallRemovesWhatTheInstallMade()
            {
            // The install window is disposed so the uninstall runs in a fresh Form1.
            install().Dispose();
            // A preferences subfolder with a numeric suffix must go with the whole preferences
            // folder.
            Directory.CreateDirectory(preferencesPath + "\\Klondike_Planet.1");
            uninstall();
            Assert.False(Directory.Exists(companyPath));
            Assert.False(Directory.Exists(startMenuPath));
            Assert.False(Directory.Exists(preferencesPath));
            Assert.Null(Registry.LocalMachine.OpenSubKey(uninstallKeyPath));
            }

        [Fact]
        public void uninstallKeepsOtherFilesAndVshostPreferences()
            {
            install().Dispose();
            // A file outside the program folder must keep the company folder, and a .vshost
            // preferences folder must survive the uninstall.
            File.WriteAllText(companyPath + "\\other.txt", "another product");
            Directory.CreateDirectory(preferencesPath + "\\Klondike_Planet.vshost");
            uninstall();
            // Only the program folder goes; the company folder stays because it still holds
            // other.txt.
            Assert.False(Directory.Exists(programPath));
            Assert.True(File.Exists(companyPath + "\\other.txt"));
            Assert.True(Directory.Exists(preferencesPath + "\\Klondike_Planet.vshost"));
            }
        }
    }
