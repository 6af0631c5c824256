/*
 * Installs or uninstalls an application under Program Files, choosing the mode from
 * appHeader.isUninstaller. Installing unpacks the embedded install_data resource into a company
 * and product folder, writes an uninstall entry under HKLM, and adds Start Menu and desktop
 * shortcuts. Uninstalling first relaunches itself from the temp folder, then removes those
 * folders, the registry entry, the shortcuts and per-user preference folders. All visible text is
 * rebuilt by setLanguage from the language index and the installStarted, installEnded and
 * installSucceeded flags. The main button runs the whole job synchronously on the UI thread and
 * then becomes an exit button.
 */
using System;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security;
using Microsoft.Win32;
using tools;
using tools.common;
using Installer.Properties;

namespace Installer
    {
    public partial class Form1 : Form
        {
        // installation name info
        private string installUrlName = "solitaire-planet";
        /// <summary>
        /// The product name, company name and product URL are joined into Program Files paths,
        /// shortcut names and registry values. The constructor replaces the product name, the URL
        /// name and the uninstall GUID according to appHeader.app, while the company name and
        /// product URL keep these values.
        /// </summary>
        private string installProductName = "Solitaire Planet";
        /// <summary>
        /// Also names the per-user preferences folder under LocalApplicationData, with its spaces
        /// turned into underscores there.
        /// </summary>
        private string installCompanyName = "Example Cards";
        /// <summary>
        /// The website shortcut appends the URL name and a slash to this base, and the registry
        /// Contact value adds "/support/" after that, so the base has to end with a slash.
        /// </summary>
        private string installProductUrl = "http://www.examplecards.example/";
        // registry info
        private string installUninstallGUID = "9e87461e-8cc1-4b0a-900c-03ec64b920d5";
        // app path
        private string installAppPath;
        /// <summary>
        /// File name of the running executable; together with installAppPath it is used to copy the
        /// uninstaller into the temp folder.
        /// </summary>
        private string installAppName;
        // installer language
        private int installLanguage = tools.common.language.lang_English;
        /// <summary>
        /// Display names for 24 languages. Entry i is registered as the name of language index i
        /// and becomes combo item i, so combo indexes and language indexes coincide. Every
        /// appString array below must keep this same order and length, with a trailing null that
        /// the constructor's loop never reads.
        /// </summary>
        private static string[] languageNames = new string[]
            {
            "العربية",               // app_lang_Arabic + same in local
            "বাংলা",               // app_lang_Bengali + same in local
            "Deutsch",             // app_lang_German + same in local
            "Ελληνικά",               // app_lang_Greek + same in local
            "English",             // app_lang_English + same in local
            "Español",             // app_lang_Spanish + same in local
            "فارسی",            // app_lang_Farsi + same in local
            "Français",             // app_lang_French + same in local
            "עברית",            // app_lang_Hebrew + same in local
            "हिन्दी",           // app_lang_Hindi + same in local
            "Bahasa Indonesia",    // app_lang_Indonesian
            "Italiano",            // app_lang_Italian + same in local
            "日本語",                // app_lang_Japanese + same in local
            "한국의",                // app_lang_Korean + same in local
            "Nederlands",          // app_lang_Dutch + same in local
            "ਪੰਜਾਬੀ",            // app_lang_Punjabi + same in local
            "Język Polski",        // app_lang_Polish + same in local
            "Português",           // app_lang_Portuguese + same in local
            "Русский",            // app_lang_Russian + same in local
            "ไทย",               // app_lang_Thai + same in local
            "Türkçe",              // app_lang_Turkish + same in local
            "Tiếng Việt",      // app_lang_Vietnamese + same in local
            "简体中文",            // app_lang_Chinese_Simplified + same in local
            "繁體中文",            // app_lang_Chinese_Traditional + same in local
            null
            };
        // app description string
        private static string[] appStringInstall = new string[]
            {
            "تثبيت",                                       // ar
            "ইনস্টল করা",                // bn
            "Installieren",                                // de
            "Εγκαταστήσετε",                                      // el
            "Install",                                     // en
            "Instalar",                                    // es
            "نصب کردن",                        // fa
            "Installer",                                   // fr
            "להתקין",                                     // he
            "स्थापित करें",                             // hi
            "Memasang",                                    // id
            "Installare",                                  // it
            "インストール",                                   // ja
            "설치",                                       // ko
            "Installeren",                                 // nl
            "ਸਥਾਪਤ ਕਰੀਏ",                        // pa
            "Zainstalować",                                // pl
            "Instalar",                                    // pt
            "Устанавливать",                       // ru
            "ติดตั้ง",                     // th
            "Kurmak",                                      // tr
            "Cài đặt",                                  // vi
            "安装",                                     // zh-cn
            "安裝",                                     // zh-tw
            null
            };
        /// <summary>
        /// The uninstall verb, used in uninstaller mode in the title, button, heading and feedback
        /// label, and in the name of the uninstall shortcut in the Start Menu folder.
        /// </summary>
        private static string[] appStringUninstall = new string[]
            {
            "إلغاء تثبيت",                    // ar
            "আনইনস্টল করুন",              // bn
            "Deinstallieren",                              // de
            "Απεγκατάσταση",   // el
            "Uninstall",                                   // en
            "Desinstalar",                                 // es
            "حذف",                         // fa
            "Désinstaller",                                // fr
            "להסיר",                                      // he
            "स्थापना रद्द करें",                       // hi
            "Menghapus",                                   // id
            "Disinstallare",                               // it
            "アンインストールする",                                  // ja
            "제거",                                      // ko
            "Verwijderen",                                 // nl
            "ਸਥਾਪਨਾ ਰੱਦ ਕਰੀਏ",                  // pa
            "Odinstalować",                                // pl
            "Desinstalar",                                 // pt
            "Удалить",                         // ru
            "ถอนการติดตั้ง",                    // th
            "Kaldırmak",          // tr
            "Gỡ bỏ cài đặt",          // vi
            "卸载",                                     // zh-cn
            "卸載",                                     // zh-tw
            null
            };
        /// <summary>
        /// Shown on the main button once installEnded is set, when a click on it closes the form.
        /// </summary>
        private static string[] appStringExit = new string[]
            {
            "خروج",                                          // ar
            "প্রস্থান",                           // bn
            "Verlassen",                                   // de
            "Έξοδος",            // el
            "Close",                                       // en
            "Salga",                                       // es
            "خروج",                                            // fa
            "Sortir",                                      // fr
            "יציאה",                                        // he
            "छोड़",                                       // hi
            "Keluar",                                      // id
            "Uscita",                                      // it
            "終了する",                                        // ja
            "출구",                                          // ko
            "Uitgang",                                     // nl
            "ਛੱਡ",                                       // pa
            "Wyjście",                                     // pl
            "Sair",                                        // pt
            "Выйти",                                            // ru
            "ทางออก",                                       // th
            "Çıkış",                                        // tr
            "Thoát", // vi
            "退出",                                         // zh-cn
            "退出",                                         // zh-tw
            null
            };
        /// <summary>
        /// Text for the Play button; button_play_Click adds dots to it while it launches the
        /// program.
        /// </summary>
        private static string[] appStringPlay = new string[]
            {
            "لعب",                                        // ar
            "খেলা",                                  // bn
            "Spielen",                                     // de
            "Παιχνίδι",                        // el
            "Play",                                        // en
            "Jugar",                                       // es
            "بازی",                                           // fa
            "Jouer",                                       // fr
            "לשחק",                                       // he
            "खेल",                                      // hi
            "Bermain",                                     // id
            "Giocare",                                     // it
            "遊ぶ",                                         // ja
            "놀이",                                         // ko
            "Spelen",                                      // nl
            "ਖੇਲ",                                        // pa
            "Grać",                                        // pl
            "Jogar",                                       // pt
            "Играть",                                             // ru
            "เล่น",                                        // th
            "Oyun",                                        // tr
            "Chơi",                                    // vi
            "玩",                                         // zh-cn
            "玩",                                         // zh-tw
            null
            };
        /// <summary>
        /// Second line of the success message after a non-English install; English uses its own
        /// literal text instead.
        /// </summary>
        private static string[] appStringEnjoy = new string[]
            {
            "تتمتع الألعاب!", // ar
            "গেম উপভোগ করুন!", // bn
            "Genießen Sie die Spiele!", // de
            "Απολαύστε τα παιχνίδια!", // el
            "Enjoy the games!", // en
            "Disfrutar de los juegos!", // es
            "لذت بردن از بازی!", // fa
            "Profitez des jeux!", // fr
            "ליהנות ממשחקים!", // he
            "खेल का आनंद लें!", // hi
            "Nikmati permainan!", // id
            "Godetevi i giochi!", // it
            "ゲームをお楽しみください！", // ja
            "게임을 즐기십시오!", // ko
            "Genieten van de Spelen!", // nl
            "ਖੇਲ ਦਾ ਆਨੰਦ ਲਵੇਂ!", // pa
            "Zapraszamy do gry!", // pl
            "Aproveite os jogos!", // pt
            "Наслаждайтесь играми!", // ru
            "สนุกกับเกม!", // th
            "Oyunların keyfini!", // tr
            "Thưởng thức các trò chơi!", // vi
            "享受游戏！", // zh-cn
            "享受遊戲！", // zh-tw
            null
            };
        /// <summary>
        /// First line of a non-English success message; after an uninstall it is shown alone.
        /// </summary>
        private static string[] appStringCompleted = new string[]
            {
            "الانتهاء",                                     // ar
            "সম্পন্ন",                               // bn
            "Fertiggestellt",                              // de
            "Ολοκληρώθηκε", // el
            "Completed",                                   // en
            "Terminado",                                   // es
            "تکمیل شده",                                      // fa
            "Terminé",                                     // fr
            "נשלם",                                       // he
            "पूरा",                                       // hi
            "Selesai",                                     // id
            "Completato",                                  // it
            "完成した",                                        // ja
            "완료",                                          // ko
            "Voltooid",                                    // nl
            "ਪੂਰਾ",                                      // pa
            "Zakończony",                                  // pl
            "Concluído",                                   // pt
            "Завершенный",                                        // ru
            "เสร็จ",                                       // th
            "Tamamlandı",                                  // tr
            "Hoàn thành",                              // vi
            "完成",                                         // zh-cn
            "完成",                                         // zh-tw
            null
            };
        /// <summary>
        /// Localized suffix in the name of the website .url shortcut, so that shortcut is named in
        /// the language active when it is created.
        /// </summary>
        private static string[] appStringWebsite = new string[]
            {
            "الموقع",                                      // ar
            "ওয়েবসাইট",                                 // bn
            "Webseite",                                    // de
            "Ιστότοπος",                                     // el
            "Website",                                     // en
            "Sitio web",                                   // es
            "سایت اینترنتی",                                    // fa
            "Site web",                                    // fr
            "אתר אינטרנט",                                     // he
            "वेबसाइट",                                   // hi
            "Situs web",                                   // id
            "Sito web",                                    // it
            "ウェブサイト",                                      // ja
            "웹 사이트",                                     // ko
            "Website",                                     // nl
            "ਵੇਬਸਾਈਟ",                                 // pa
            "Witryna internetowa",                         // pl
            "Site",                                        // pt
            "Сайт",                                      // ru
            "เว็บไซต์",                                      // th
            "Web sitesi",                                  // tr
            "Trang web",                                     // vi
            "网站",                                         // zh-cn
            "網站",                                         // zh-tw
            null
            };
        /// <summary>
        /// Paired with appStringError on two lines whenever a non-English run ends without success.
        /// </summary>
        private static string[] appStringNotCompleted = new string[]
            {
            "العمل ربما لم تكتمل.", // ar
            "কর্ম সম্পন্ন করতে পারে.", // bn
            "Die Aktion möglicherweise nicht abgeschlossen haben.", // de
            "Η δράση μπορεί να μην ολοκληρωθεί.", // el
            "The action might not have completed.", // en
            "La acción podría no haber terminado.", // es
            "این اقدام ممکن است به پایان رسانده اند نیست.", // fa
            "L'action peut-être pas terminé.", // fr
            "הפעולה אולי לא הושלמה.", // he
            "कार्य पूरा नहीं हो सकता है.", // hi
            "Tindakan mungkin tidak selesai.", // id
            "L'azione non potrebbe essere completato.", // it
            "アクションは完了していない可能性があります。", // ja
            "작업을 완료하지 않았을 수 있습니다.", // ko
            "De actie zou niet hebben afgerond.", // nl
            "ਕਾਰਜ ਪੂਰਾ ਨਹੀਂ ਹੋ ਸਕਦਾ ਹੈ.", // pa
            "Działanie może nie ukończyć.", // pl
            "A ação pode não ter terminado.", // pt
            "Действия, возможно, не завершены.", // ru
            "การกระทำที่อาจจะไม่ได้เสร็จ", // th
            "Eylem tamamlamış olmayabilir.", // tr
            "Các hành động có thể không hoàn thành.", // vi
            "可能未完成的动作。", // zh-cn
            "可能未完成的動作。", // zh-tw
            null
            };
        /// <summary>
        /// Also shown alone in label_feedback when button_play_Click cannot resolve Program Files
        /// or start the program.
        /// </summary>
        private static string[] appStringError = new string[]
            {
            "حدث خطأ غير معروف.", // ar
            "একটি অজানা ত্রুটি ঘটেছে.", // bn
            "Ein unbekannter Fehler ist aufgetreten.", // de
            "Προέκυψε ένα άγνωστο σφάλμα.", // el
            "An unknown error occurred.", // en
            "Se ha producido un error desconocido.", // es
            "خطای ناشناخته رخ داده است.", // fa
            "Une erreur inconnue s'est produite.", // fr
            "אירעה שגיאה לא ידועה.", // he
            "एक अज्ञात त्रुटि हुई.", // hi
            "Sebuah kesalahan yang tidak diketahui terjadi.", // id
            "Si è verificato un errore sconosciuto.", // it
            "不明なエラーが発生しました。", // ja
            "알 수없는 오류가 발생했습니다.", // ko
            "Er is een onbekende fout opgetreden.", // nl
            "ਇੱਕ ਅਗਿਆਤ ਖਾਮੀਂ ਹੋਈ.", // pa
            "Wystąpił nieznany błąd.", // pl
            "Ocorreu um erro desconhecido.", // pt
            "Произошла неизвестная ошибка.", // ru
            "ข้อผิดพลาดที่ไม่ทราบสาเหตุ", // th
            "Bilinmeyen bir hata oluştu.", // tr
            "Đã xảy ra lỗi không rõ.", // vi
            "发生未知错误。",// zh-cn
            "發生未知錯誤。", // zh-tw
            null
            };

        /// <summary>
        /// Sets the product identity and locates its own executable. An uninstaller that is not yet
        /// running from temp hands off to a temp copy; otherwise it fills the language list and
        /// shows the English start text.
        /// </summary>
        public Form1()
            {
            // The controls must exist before anything below touches combo_languages, the labels or
            // the buttons.
            InitializeComponent();
            // The window icon is the icon associated with the executable file itself.
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            // set install and uninstall locations and names
            if (appHeader.app == 2)
                {
                // appHeader.app selects between two product identities. Each pairs a URL name and
                // product name with its own uninstall GUID. registerUninstaller and
                // unregisterUninstaller name the registry key from that GUID, so an installer and
                // an uninstaller built with the same appHeader.app find the same entry.
                installUrlName = "solitaire-planet";
                installProductName = "Solitaire Planet";
                installUninstallGUID = "942701b7-5f97-4b5e-81dd-983719cb921c";
                }
            else
                {
                // Any other value of appHeader.app gets this identity.
                installUrlName = "klondike-planet";
                installProductName = "Klondike Planet";
                installUninstallGUID = "9e87461e-8cc1-4b0a-900c-03ec64b920d5";
                }
            // Location is the full path of the running assembly. The next two lines split it into
            // a file name and a folder, and installAppPath is reused to hold the folder.
            installAppPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            installAppName = System.IO.Path.GetFileName(installAppPath);
            installAppPath = System.IO.Path.GetDirectoryName(installAppPath);
            // The working directory becomes the executable's folder, so relative paths resolve
            // there.
            System.IO.Directory.SetCurrentDirectory(installAppPath);
            // if uninstalling, run from temp location for safe deletion
            if (appHeader.isUninstaller == true)
                {
                String tempPath = System.IO.Path.GetTempPath();
                // GetTempPath returns a trailing separator (\ on Windows), but GetDirectoryName does not.
                // Trimming it lets the Equals check match the copy's own folder; without the trim,
                // every copy would relaunch again.
                if (tempPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) == true) tempPath = tempPath.Substring(0, tempPath.Length - 1);
                // Only a copy that is already running from the temp folder falls through to build
                // its window. Any other uninstaller instance copies itself there, starts the copy
                // and stops setting up.
                if (installAppPath.Equals(tempPath) == false)
                    {
                    // Overwrite is true, so a copy left by an earlier run is replaced. The copy is
                    // started with no arguments and becomes the uninstaller the user works with.
                    System.IO.File.Copy(installAppPath + "\\" + installAppName, tempPath + "\\" + installAppName, true);
                    System.Diagnostics.Process.Start(tempPath + "\\" + installAppName);
                    // The original instance closes itself via Form1_CloseOnStart once its window
                    // is first shown. Returning here skips the language and control setup below,
                    // which that instance never needs.
                    this.Shown += new System.EventHandler(this.Form1_CloseOnStart);
                    return;
                    }
                }
            // setup language list
            int i;
            // Exactly 24 entries are read, stopping just before the trailing null of
            // languageNames.
            for (i = 0; i < 24; ++i)
                {
                // Language index i gets languageNames[i] as its name. The combo item added at the
                // same position keeps the two index spaces aligned.
                tools.common.language.setLanguageName(i, Form1.languageNames[i]);
                combo_languages.Items.Add(Form1.languageNames[i]);
                }
            // set english
            // -1 can never equal a language index, so setLanguage always runs its full update on
            // the first call.
            installLanguage = -1;
            // English is the starting language, whatever was active before.
            this.setLanguage(tools.common.language.lang_English);
            // configure fields depending on run state
            combo_languages.Visible = false;
            // The language combo stays hidden. Play appears only after a successful install, and
            // the progress bar only while files are unpacked.
            button_play.Visible = false;
            progress_install.Visible = false;
            // Gives packer a reference to this form before doInstaller or doUninstaller make any
            // packer call.
            packer.setParent(this);
            }
        /// <summary>
        /// Attached to Shown only in the instance that launched a temp copy; it closes that
        /// instance as soon as it appears.
        /// </summary>
        private void Form1_CloseOnStart(Object sender, EventArgs e)
            {
            this.Close();
            }

        // set language used
        private void setLanguage(int langIndex)
            {
            // Returns without updating when the index is already active. Callers that need a full
            // refresh after changing the state flags therefore set installLanguage to -1 first.
            if (langIndex == installLanguage) return;
            // set language
            tools.common.language.setActiveLanguage(langIndex);
            // The active language is read back instead of taken from langIndex, so every array
            // lookup below uses the value the language tools accepted. It must be stored before
            // combo_languages.SelectedIndex is assigned. That assignment raises
            // SelectedIndexChanged, which calls back into this method with the same index and
            // returns at the check above.
            installLanguage = tools.common.language.getActiveLanguage();
            // set combo language
            combo_languages.SelectedIndex = installLanguage;
            // set main title
            if (appHeader.isUninstaller == true) this.Text = appStringUninstall[installLanguage] + " " + installProductName;
            else this.Text = appStringInstall[installLanguage] + " " + installProductName;
            // set button text
            if (installEnded == true) button_install.Text = appStringExit[installLanguage];
            else if (appHeader.isUninstaller == true)
                {
                // While the job runs, English shows a progress word on the button and other
                // languages keep the plain verb. Once installEnded is set, the Exit text above
                // takes priority.
                if (installStarted == true && installLanguage == tools.common.language.lang_English) button_install.Text = "Uninstalling...";
                else button_install.Text = appStringUninstall[installLanguage];
                }
            else
                {
                // The install side follows the same rule: "Installing..." only in English, the
                // localized verb otherwise.
                if (installStarted == true && installLanguage == tools.common.language.lang_English) button_install.Text = "Installing...";
                else button_install.Text = appStringInstall[installLanguage];
                }
            // The Play text is set every time, even though the button stays hidden until a
            // successful install.
            button_play.Text = appStringPlay[installLanguage];
            // set header
            if (installLanguage == tools.common.language.lang_English)
                {
                // The English templates contain the word Planet, which is replaced by
                // installProductName. With a product name of My App, the uninstall heading reads
                // "Uninstall My App".
                if (appHeader.isUninstaller == true) label_heading.Text = "Uninstall Planet".Replace("Planet", installProductName);
                else label_heading.Text = "Install Planet and place a shortcut on the desktop".Replace("Planet", installProductName);
                }
            else if (appHeader.isUninstaller == true) label_heading.Text = appStringUninstall[installLanguage] + ": " + installProductName;
            else label_heading.Text = appStringInstall[installLanguage] + ": " + installProductName;
            // set label
            if (installStarted == false)
                {
                // Before the job starts, the label shows the target folder: a caption line, then
                // Program Files, company and product joined with backslashes.
                if (installLanguage == tools.common.language.lang_English)
                    {
                    if (appHeader.isUninstaller == true) label_feedback.Text = "Uninstall from:\r\n";
                    else label_feedback.Text = "Install location:\r\n";
                    }
                else if (appHeader.isUninstaller == true) label_feedback.Text = appStringUninstall[installLanguage] + ":\r\n";
                else label_feedback.Text = appStringInstall[installLanguage] + ":\r\n";
                // If the Program Files lookup throws, the path is built without it and its second
                // line begins with a backslash.
                try
                    {
                    label_feedback.Text += System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                    }
                catch { }
                label_feedback.Text = label_feedback.Text + "\\" + installCompanyName + "\\" + installProductName;
                }
            else if (installEnded == true)
                {
                // After the job ends, the label holds the result. While the job runs (started but
                // not ended) this method leaves label_feedback alone, so the file names written by
                // updateProgress stay visible.
                if (installLanguage == tools.common.language.lang_English)
                    {
                    if (appHeader.isUninstaller == true)
                        {
                        if (installSucceeded == true) label_feedback.Text = "Uninstall complete.";
                        else label_feedback.Text = "Uninstall may not have completed.\r\nMake sure that none of the files or folders are in use.";
                        }
                    else
                        {
                        if (installSucceeded == true) label_feedback.Text = "Installation complete.\r\nEnjoy the games!";
                        else label_feedback.Text = "Install may not have completed.\r\nAn unknown error occurred.";
                        }
                    }
                else if (appHeader.isUninstaller == true)
                    {
                    // Non-English results are built from the shared arrays. Success shows
                    // Completed, plus the enjoy line after an install; failure shows the
                    // not-completed line and then the error line.
                    if (installSucceeded == true) label_feedback.Text = appStringCompleted[installLanguage];
                    else label_feedback.Text = appStringNotCompleted[installLanguage] + "\r\n" + appStringError[installLanguage];
                    }
                else
                    {
                    if (installSucceeded == true) label_feedback.Text = appStringCompleted[installLanguage] + "\r\n" + appStringEnjoy[installLanguage];
                    else label_feedback.Text = appStringNotCompleted[installLanguage] + "\r\n" + appStringError[installLanguage];
                    }
                }
            // Only these four controls are switched. Direction is set back to No for left-to-right
            // languages, so moving away from a right-to-left language restores the normal layout.
            if (tools.common.language.getRightToLeft(installLanguage) == true)
                {
                button_install.RightToLeft = RightToLeft.Yes;
                button_play.RightToLeft = RightToLeft.Yes;
                label_heading.RightToLeft = RightToLeft.Yes;
                label_feedback.RightToLeft = RightToLeft.Yes;
                }
            else
                {
                button_install.RightToLeft = RightToLeft.No;
                button_play.RightToLeft = RightToLeft.No;
                label_heading.RightToLeft = RightToLeft.No;
                label_feedback.RightToLeft = RightToLeft.No;
                }
            return;
            }

        // create shortcut
        private bool createShortcut(String target, String shortcutFile)
            {
            // check input
            if (target == null || shortcutFile == null) return (false);
            // create simple shortcut
            if (shortcutFile.ToLower().EndsWith(".url") == true)
                {
                // create internet shortcut
                try
                    {
                    // The branch is chosen by the shortcut file's extension, checked
                    // case-insensitively. A .url file is written as a two-line InternetShortcut
                    // file, and its target need not exist. StreamWriter overwrites an existing
                    // file, and any write error returns false.
                    using (System.IO.StreamWriter file = new System.IO.StreamWriter(shortcutFile))
                        {
                        file.WriteLine("[InternetShortcut]");
                        // The target is written as given after URL=, so for the website shortcut
                        // it is the full web address.
                        file.WriteLine("URL=" + target);
                        file.Flush();
                        file.Close();
                        }
                    }
                catch { return (false); }
                return (true);
                }
            // check input
            if (System.IO.File.Exists(target) == false) return (false);
            // create Windows shortcut with function from Windows Script Host Object
            try
                {
                // The COM class with the given CLSID is created late-bound and cast to WshShell. A
                // failure to create it, create the shortcut or save it throws, and the catch turns
                // that into false.
                IWshRuntimeLibrary.WshShell manager = (IWshRuntimeLibrary.WshShell)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")));
                IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)manager.CreateShortcut(shortcutFile);
                // Only the target path is set; every other shortcut property keeps the value the
                // shortcut object starts with.
                shortcut.TargetPath = target;
                // Save writes the .lnk file to the path that was given to CreateShortcut.
                shortcut.Save();
                }
            catch { return (false); }
            return (true);
            }
        // add or remove from Start Menu
        private void addOrRemoveStartMenu(bool appSolo, bool appFolder, bool doRemove)
            {
            // appSolo handles a single shortcut directly in the all-users Programs folder.
            // appFolder handles a product folder holding three shortcuts, and doRemove switches
            // from creating to deleting. doInstaller passes (false, true, false); doUninstaller
            // passes (true, true, true) to clear both layouts.
            String startPath, progPath;
            String appPath;
            try
                {
                // CommonPrograms is the all-users Start Menu Programs folder; if it cannot be
                // resolved, nothing is added or removed.
                startPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms);
                }
            catch { return;  }
            // remove previous entries first
            if (doRemove == true)
                {
                if (appSolo == true)
                    {
                    // File.Delete does not throw when the file is absent, so removing a shortcut
                    // that was never created is not an error.
                    System.IO.File.Delete(startPath + "\\" + installProductName + ".lnk");
                    }
                if (appFolder == true)
                    {
                    // The folder and every shortcut in it are removed together. This covers
                    // shortcuts whose names were localized in a different language at install
                    // time. A folder that is already gone is not an error.
                    if (System.IO.Directory.Exists(startPath + "\\" + installProductName) == true)
                        System.IO.Directory.Delete(startPath + "\\" + installProductName, true);
                    }
                // The remove path returns here and never creates anything.
                return;
                }
            // add entries
            try
                {
                progPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                }
            catch { return; }
            // The same Program Files, company and product folder that doInstaller unpacks into.
            progPath = progPath + "\\" + installCompanyName + "\\" + installProductName;
            if (appSolo == true)
                {
                // create simple shortcut
                appPath = progPath + "\\" + installProductName + ".exe";
                // createShortcut returns false if the executable is not there; the result is
                // ignored here and below.
                createShortcut(appPath, startPath + "\\" + installProductName + ".lnk");
                }
            if (appFolder == true)
                {
                // create folder
                startPath = startPath + "\\" + installProductName;
                // CreateDirectory does nothing if the folder already exists.
                System.IO.Directory.CreateDirectory(startPath);
                // program shortcut
                appPath = progPath + "\\" + installProductName + ".exe";
                createShortcut(appPath, startPath + "\\" + installProductName + ".lnk");
                // uninstall shortcut
                appPath = progPath + "\\" + installProductName + " Uninstaller.exe";
                // The uninstaller shortcut name carries the localized uninstall verb in
                // parentheses, so its name depends on the language active at install time.
                createShortcut(appPath, startPath + "\\" + installProductName + " (" + appStringUninstall[installLanguage] + ").lnk");
                // website shortcut
                appPath = installProductUrl + installUrlName + "/";
                // The .url name makes createShortcut write an internet shortcut to the product
                // page, built from installProductUrl, installUrlName and a slash.
                createShortcut(appPath, startPath + "\\" + installProductName + " (" + appStringWebsite[installLanguage] + ").url");
                }
            return;
            }

        // trash app preferences folder
        private void trashPreferences()
            {
            // Deletes this product's folders under the per-user LocalApplicationData company
            // folder. The company folder itself is deleted when nothing else is left in it.
            String localAppPath;
            try
                {
                localAppPath = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                }
            catch { localAppPath = null; }
            if (localAppPath == null) return;
            // The company folder name uses underscores in place of spaces.
            localAppPath = localAppPath + "\\" + installCompanyName.Replace(' ', '_');
            if (System.IO.Directory.Exists(localAppPath) == false) return;
            // trash apps folders, if folders become empty then trash the whole directory
            System.IO.DirectoryInfo localAppDir;
            try
                {
                localAppDir = new System.IO.DirectoryInfo(localAppPath);
                }
            catch { localAppDir = null; }
            if (localAppDir == null) return;
            bool noOtherCompanyApps = true;
            // A folder belongs to this product when its name contains the product name with
            // underscores, followed by a dot. With a product name of My App, a folder named
            // My_App.abc matches.
            String appFolderTypeName = installProductName.Replace(' ', '_') + ".";
            foreach (System.IO.DirectoryInfo dir in localAppDir.GetDirectories())
                {
                // if an application folder and not a server, trash, else note for not trashing directory
                if (dir.Name.Contains(appFolderTypeName) == true)
                    {
                    // Matching folders that also contain .vshost are kept. Like any folder that
                    // does not match, they stop the company folder from being removed.
                    if (dir.Name.Contains(".vshost") == false)
                        System.IO.Directory.Delete(dir.FullName, true);
                    else noOtherCompanyApps = false;
                    }
                else noOtherCompanyApps = false;
                }
            // noOtherCompanyApps is still true only if every subfolder matched and was deleted, or
            // there were none; then the whole company folder is deleted.
            if (noOtherCompanyApps == true) System.IO.Directory.Delete(localAppPath, true);
            }

        // register uninstaller
        private void registerUninstaller(long installSize)
            {
            // for uninstaller support
            String uninstallRegPath = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";
            // check path
            String appPath;
            // Writes an entry for the Windows uninstall list under HKLM
            // Software\Microsoft\Windows\CurrentVersion\Uninstall, keyed by installUninstallGUID.
            // A missing Program Files path or key returns silently; exceptions reach the caller.
            try
                {
                appPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                }
            catch { appPath = null; }
            if (appPath == null) return;
            RegistryKey key, uninstKey;
            Guid guid;
            String guidName;
            appPath = appPath + "\\" + installCompanyName + "\\" + installProductName;
            // open uninstall registry
            key = Registry.LocalMachine.OpenSubKey(uninstallRegPath, true);
            // OpenSubKey with write access returns null when the key is missing. Without
            // sufficient rights it throws instead, which the caller in doInstaller catches.
            if (key == null) return;
            // create entry for the app folder
            guid = new Guid(installUninstallGUID);
            // Format B wraps the GUID in braces, and that form is used as the subkey name.
            guidName = guid.ToString("B");
            // An existing entry is reopened and its values overwritten, so reinstalling does not
            // add a second entry.
            uninstKey = key.OpenSubKey(guidName, true);
            if (uninstKey == null)
                {
                uninstKey = key.CreateSubKey(guidName);
                }
            if (uninstKey == null) return;
            // write uninstall info to register
            uninstKey.SetValue("DisplayName", installProductName);
            // The version values come from appHeader; the major and minor numbers are stored as
            // DWORDs.
            uninstKey.SetValue("DisplayVersion", appHeader.version);
            uninstKey.SetValue("VersionMajor", appHeader.versMajor, RegistryValueKind.DWord);
            uninstKey.SetValue("VersionMinor", appHeader.versMinor, RegistryValueKind.DWord);
            uninstKey.SetValue("Publisher", installCompanyName);
            // InstallLocation ends with a backslash; DisplayIcon and UninstallString point at
            // files inside that folder.
            uninstKey.SetValue("InstallLocation", appPath + "\\");
            uninstKey.SetValue("DisplayIcon", appPath + "\\" + installProductName + ".exe");
            uninstKey.SetValue("URLInfoAbout", installProductUrl);
            uninstKey.SetValue("Contact", installProductUrl + installUrlName + "/support/");
            // Formatted as eight digits: the four-digit year, then month, then day.
            uninstKey.SetValue("InstallDate", DateTime.Now.ToString("yyyyMMdd"));
            // EstimatedSize is written only when a size is known, divided by 1024, so 5,242,880 is
            // stored as 5120. An unpack that failed leaves the size at 0, and the value is
            // omitted.
            if (installSize != 0)
                uninstKey.SetValue("EstimatedSize", (int)(installSize / 1024), RegistryValueKind.DWord);
            // The path is quoted because the executable's name contains a space.
            uninstKey.SetValue("UninstallString", "\"" + appPath + "\\" + installProductName + " Uninstaller.exe" + "\"");
            uninstKey.Close();
            key.Close();
            return;
            }

        // unregister uninstaller
        private void unregisterUninstaller()
            {
            // for uninstaller support
            String uninstallRegPath = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";
            // check path
            String appPath;
            // Deletes the entry that registerUninstaller made, named by the same braced GUID.
            // Returns early if Program Files or the Uninstall key cannot be found.
            try
                {
                appPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                }
            catch { appPath = null; }
            if (appPath == null) return;
            RegistryKey key;
            Guid guid;
            String guidName;
            appPath = appPath + "\\" + installCompanyName + "\\" + installProductName;
            // open uninstall registry
            key = Registry.LocalMachine.OpenSubKey(uninstallRegPath, true);
            if (key == null) return;
            // delete entry for the app folder
            guid = new Guid(installUninstallGUID);
            guidName = guid.ToString("B");
            // With throwOnMissingSubKey set to false, a missing entry is not an error.
            key.DeleteSubKeyTree(guidName, false);
            key.Close();
            return;
            }

        // install application software
        private bool doInstaller()
            {
            // Stays 0 unless unpackDirectory returns; registerUninstaller records this size.
            long totalInstalledSize = 0;
            // get program data path
            String programPath = null;
            try
                {
                // Without a Program Files path nothing is installed, and the result is false.
                programPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                }
            catch { programPath = null; }
            if (programPath == null) return (false);
            String desktopPath = null;
            try
                {
                // A missing desktop path only skips the desktop shortcut.
                desktopPath = System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                }
            catch { desktopPath = null; }
            // unpack files into location
            bool result = true;
            try
                {
                // The packed files are read from the install_data resource through a memory
                // stream.
                System.IO.MemoryStream sourceStream = new System.IO.MemoryStream(Resources.install_data);
                try
                    {
                    // find number of files to install, update progress max, and reset stream so it can be read again
                    int numFiles = packer.countFilesInCompressData(0, sourceStream);
                    sourceStream.Seek(0, System.IO.SeekOrigin.Begin);
                    progress_install.Visible = true;
                    // One progress step per file; updateProgress never moves the bar past this
                    // maximum.
                    progress_install.Maximum = numFiles;
                    // set up program folder
                    programPath = programPath + "\\" + installCompanyName;
                    // The company folder is created first, then the product folder inside it.
                    // programPath ends up as the product folder that the unpack, the registry
                    // entry and the shortcuts all use.
                    if (System.IO.Directory.Exists(programPath) == false) System.IO.Directory.CreateDirectory(programPath);
                    programPath = programPath + "\\" + installProductName;
                    if (System.IO.Directory.Exists(programPath) == false) System.IO.Directory.CreateDirectory(programPath);
                    // unpack files into program folder
                    installPathTrimSize = programPath.Length;
                    totalInstalledSize = packer.unpackDirectory(sourceStream, programPath);
                    // Set back to 0 so that later updateProgress calls show names unchanged.
                    installPathTrimSize = 0;
                    }
                finally
                    {
                    // close sourece stream
                    if (sourceStream != null) sourceStream.Dispose();
                    sourceStream = null;
                    }
                }
            catch { result = false; }
            // register uninstaller
            try
                {
                // Registration and the shortcuts run even when unpacking failed, and their own
                // failures do not change the result. The desktop shortcut targets programPath,
                // which holds the product folder only if the unpack block got past its folder
                // setup; otherwise the executable is not found and createShortcut returns false.
                registerUninstaller(totalInstalledSize);
                }
            catch { }
            // install folder shortcut in start menu
            addOrRemoveStartMenu(false, true, false);
            // install shortcut on desktop
            if (programPath != null && desktopPath != null)
                createShortcut(programPath + "\\" + installProductName + ".exe", desktopPath + "\\" + installProductName + ".lnk");
            // feedback for end of install
            return (result);
            }

        // uninstall application software
        private bool doUninstaller()
            {
            // get program data path
            String programPath;
            // Uses the same paths as doInstaller. result turns false when deleting the files, the
            // Start Menu entries or the preferences throws. It stays unchanged when unregistering
            // or the second company-folder attempt fails.
            try
                {
                programPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                }
            catch { programPath = null; }
            if (programPath == null) return (false);
            // unpack files into location
            bool result = true;
            try
                {
                // remove files
                if (System.IO.Directory.Exists(programPath + "\\" + installCompanyName + "\\" + installProductName) == true)
                    {
                    // Deletes the product folder's contents through packer, with both flags true.
                    packer.trashFilesInDirectory(programPath + "\\" + installCompanyName + "\\" + installProductName, true, true);
                    }
                // The company folder is deleted only when packer counts no files left in it, so
                // other products under the same company keep theirs.
                if (System.IO.Directory.Exists(programPath + "\\" + installCompanyName) == true && packer.countFilesInDirectory(0, programPath + "\\" + installCompanyName, true) == 0)
                    {
                    packer.trashFilesInDirectory(programPath + "\\" + installCompanyName, true, true);
                    }
                }
            catch { result = false; }
            // try trashing the company directory again if it is left empty
            if (result == true)
                {
                // Exceptions in this second attempt are swallowed and leave result unchanged.
                try
                    {
                    if (System.IO.Directory.Exists(programPath + "\\" + installCompanyName) == true && packer.countFilesInDirectory(0, programPath + "\\" + installCompanyName, true) == 0)
                        {
                        packer.trashFilesInDirectory(programPath + "\\" + installCompanyName, true, true);
                        }
                    }
                catch { }
                }
            // unregister uninstaller
            if (result == true)
                {
                try
                    {
                    // The registry entry is removed only after the files were removed without
                    // error, so a failed uninstall stays listed and can be run again.
                    unregisterUninstaller();
                    }
                catch { }
                }
            // uninstall start menu shortcuts
            try
                {
                // Both Start Menu layouts are removed, whichever one the install created.
                addOrRemoveStartMenu(true, true, true);
                }
            catch { result = false; }
            // delete preferences left in local application trash if empty folders result
            try
                {
                trashPreferences();
                }
            catch { result = false; }
            // uninstall desktop shortcut
            String desktopPath;
            try
                {
                desktopPath = System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                }
            catch { desktopPath = null; }
            // Deletes the desktop shortcut that doInstaller named after the product; an absent
            // file is not an error.
            if (desktopPath != null) System.IO.File.Delete(desktopPath + "\\" + installProductName + ".lnk");
            return (result);
            }

        // update progress notes
        private int installPathTrimSize = 0;
        /// <summary>
        /// Advances the bar by one per call, never past Maximum, and shows the given file name; a
        /// null name only moves the bar. Refresh repaints the label at once, because the unpack
        /// runs on the UI thread inside the click handler.
        /// </summary>
        public void updateProgress(String fileName)
            {
            if (progress_install.Value < progress_install.Maximum) progress_install.Value++;
            if (fileName != null)
                {
                // While installPathTrimSize is set and the name is long enough, the product folder
                // prefix is cut off.
                if (installPathTrimSize > 0 && fileName.Length >= installPathTrimSize)
                    {
                    fileName = fileName.Substring(installPathTrimSize);
                    // Removing 12 characters drops \Source_Data but keeps the backslash after it,
                    // so \Source_Data\x.png becomes \x.png.
                    if (fileName.StartsWith("\\Source_Data\\") == true) fileName = fileName.Substring(12);
                    }
                label_feedback.Text = fileName;
                label_feedback.Refresh();
                }
            return;
            }

        // controls
        private void button_install_Click(object sender, EventArgs e)
            {
            // handle exit
            if (installEnded == true)
                {
                // stop accidental early button press on completion
                if (DateTime.Now.Ticks - installEndTime > 70 * 100 * 1000)
                    this.Close();
                // A tick is 100 ns, so 70 * 100 * 1000 = 7,000,000 ticks is 0.7 s. A click that
                // soon after completion ends here without closing the form.
                return;
                }
            // lock out further attempts after start
            if (installStarted == true) return;
            installStarted = true;
            // Forcing a refresh after setting installStarted switches the button to its
            // in-progress text.
            installLanguage = -1;
            this.setLanguage(tools.common.language.getActiveLanguage());
            button_install.Enabled = false;
            // Refresh paints the disabled button and its new text before the synchronous job
            // blocks the UI thread.
            button_install.Refresh();
            // Starts as true; the return value of doInstaller or doUninstaller, or an exception
            // from either, turns it false.
            installSucceeded = true;
            // perform action
            try
                {
                // doUninstaller or doInstaller runs to completion here before the handler
                // continues.
                if (appHeader.isUninstaller == true)
                    installSucceeded = doUninstaller();
                else
                    {
                    installSucceeded = doInstaller();
                    // Play is offered only after a successful install, never after an uninstall.
                    if (installSucceeded == true) button_play.Visible = true;
                    }
                }
            catch { installSucceeded = false; }
            // complete
            progress_install.Visible = false;
            // Re-enabled so the same button can close the form, which it does only after the 0.7 s
            // wait.
            button_install.Enabled = true;
            // Both buttons measure their 0.7 s wait from this tick count.
            installEndTime = System.DateTime.Now.Ticks;
            installEnded = true;
            installLanguage = -1;
            // With installEnded now true, the button shows the Exit text and the label shows the
            // result message.
            setLanguage(tools.common.language.getActiveLanguage());
            }
        /// <summary>
        /// Launches the installed product from Program Files and closes the installer. Clicks less
        /// than 7,000,000 ticks (0.7 s) after installEndTime are ignored. On failure the form stays
        /// open and shows the error text.
        /// </summary>
        private void button_play_Click(object sender, EventArgs e)
            {
            // stop accidental early button press on completion
            if (DateTime.Now.Ticks - installEndTime < 70 * 100 * 1000)
                return;
            // exit
            String programPath;
            try
                {
                programPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                }
            catch { programPath = null; }
            if (programPath == null)
                {
                label_feedback.Text = appStringError[installLanguage];
                return;
                }
            programPath = programPath + "\\" + installCompanyName + "\\" + installProductName;
            // Refresh paints the dots and the disabled state before Process.Start runs.
            button_play.Text = button_play.Text + ". . .";
            button_play.Enabled = false;
            button_play.Refresh();
            try
                {
                // The path is the product executable in the folder that doInstaller filled.
                ProcessStartInfo startInfo = new ProcessStartInfo(programPath + "\\" + installProductName + ".exe");
                System.Diagnostics.Process.Start(startInfo);
                }
            catch
                {
                // After a failed start the button stays disabled, with its dots still showing.
                label_feedback.Text = appStringError[installLanguage];
                return;
                }
            this.Close();
            }
        /// <summary>
        /// Also fires when setLanguage assigns SelectedIndex; that nested call returns at
        /// setLanguage's first check.
        /// </summary>
        private void combo_languages_SelectedIndexChanged(object sender, EventArgs e)
            {
            // set language
            this.setLanguage(combo_languages.SelectedIndex);
            }
        }
    }
