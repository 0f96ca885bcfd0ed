/*
 * Handles the trial sign-in: it validates the typed username, sends it with the Windows account
 * domain SID, the date and the program version to a login URL, and reads the reply page's element
 * texts into one status word that logInProcess acts on. On success it saves the username to a
 * hidden profile file in the Documents folder, hides the login windows and opens the disclaimer
 * window; read_fromFile later fills the login box from that file. It also serves a forgot-username
 * lookup, a registration side panel filled from a remote XML file, and an update prompt. The
 * static existingUserLoginWindow, USERNAME and flags are shared with other windows.
 */
using HtmlAgilityPack;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Xml;
using System.Xml.Linq;

namespace MCX.Views
{
    /// <summary>
    /// Interaction logic for login.xaml
    /// </summary>
    public partial class Login : Window
    {
        /// <summary>
        /// Used only by create_NewUser, which creates a new instance and disposes it on every call.
        /// </summary>
        private WebClient _register;
        private Version softwareVersion;
        private WindowsIdentity _wi;
        /// <summary>
        /// Set by get_SystemSID and read when loginURL is built, so that call must come before the
        /// URL is formatted.
        /// </summary>
        private object sid;
        private string loginURL;
        /// <summary>
        /// Status word returned by Is_ProfilePresent, such as ALLOK or EXPIRED, or empty when the
        /// reply was unusable.
        /// </summary>
        private string isValidUser;
        /// <summary>
        /// expiryDate and serverDate hold the inner HTML of the reply's edate and serverdate
        /// elements; expiryDate appears in both the success and the expiry messages.
        /// </summary>
        private string expiryDate;
        private string serverDate;
        private int daysLeft4SoftwareExpiry;
        /// <summary>
        /// These are static so other windows can still read them after this one hides; USERNAME is
        /// set just before the login request is sent.
        /// </summary>
        public static bool isNewUser;
        public static bool showStrategy;
        public static string USERNAME;
        /// <summary>
        /// Set only after the user confirms exit in loginWindow_Closing, just before the
        /// application shuts down.
        /// </summary>
        public static bool closeWithOutLoginFlag;
        private string _alreadyJoinedDate;
        private bool _rememberMe;
        private string _username;
        /// <summary>
        /// The existingUser window passed to the constructor; it is hidden once login succeeds.
        /// </summary>
        private existingUser m_parent;
        /// <summary>
        /// Username file written when Remember me is off; _profilePATH is the one used when it is
        /// on. Both files sit in the user's Documents folder.
        /// </summary>
        private string _profilePATHTemp = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\oneSDtrialTempProfile.txt";
        private string UpdationSteps = "Software update procedure:" + Environment.NewLine + Environment.NewLine
            + "1. Click YES to download the latest version installer(Zip) file" + Environment.NewLine + Environment.NewLine
            + "2. Uninstall the previous version of SF 1SD(Trial) from CONTROL PANEL under PROGRAMs" + Environment.NewLine + Environment.NewLine
            + "3. Extract the downloaded zip file then double click on OneSD.msi." + Environment.NewLine + Environment.NewLine
            + "4. Installation will start and will take few minutes to complete." + Environment.NewLine + Environment.NewLine
            + "5. After successful installation, Login with your Username.";
        /// <summary>
        /// Replaced by each reply parsed in Is_ProfilePresent and display2User, so it only ever
        /// holds the latest reply.
        /// </summary>
        private HtmlDocument _htmlDoc = new HtmlDocument();
        /// <summary>
        /// Set true only in display_SuccessMessage, before the profile file is written.
        /// </summary>
        private bool allOk = false;

        /// <summary>
        /// Read by read_fromFile to prefill the username on a later start.
        /// </summary>
        public static string _profilePATH = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\oneSDtrialProfile.txt";

        /// <summary>
        /// Found once, when the class is first used, by scanning the open windows for the first
        /// existingUser. If none is open at that moment, the field stays null and every later use
        /// of it fails.
        /// </summary>
        private static existingUser existingUserLoginWindow = Application.Current.Windows
            .Cast<Window>()
            .FirstOrDefault(window => window is existingUser) as existingUser;

        public Login(existingUser parent)
        {
            InitializeComponent();
            m_parent = parent;
        }

        /// <summary>
        /// Asking on close makes this window the exit point for the whole program: No keeps it
        /// open, and Yes shuts the application down.
        /// </summary>
        private void loginWindow_Closing(object sender, CancelEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Do you really want to exit?" + Environment.NewLine + "Complete Application will close", "Exiting...", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
            if (result == MessageBoxResult.No)
            {
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
                closeWithOutLoginFlag = true;
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Clears only the text boxes and check boxes that are direct children of the registration
        /// grid; controls nested inside panels keep their values.
        /// </summary>
        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            foreach (TextBox textBox in gridRegistrationForm.Children.OfType<TextBox>())
            {
                textBox.Text = string.Empty;
            }

            foreach (CheckBox checkBox in gridRegistrationForm.Children.OfType<CheckBox>())
            {
                checkBox.IsChecked = false;
            }
        }

        /// <summary>
        /// Called with the typed name and the Remember me choice rather than wired as a click
        /// handler. Both are stored first because display_SuccessMessage reads them later.
        /// </summary>
        public void btnLogin_Click(string uName, bool rememberMe)
        {
            _rememberMe = rememberMe;
            _username = uName;

            // When offline it stops before any validation of the name.
            if (!FComman.CommanCls.IsInternetAvailable())
            {
                MessageBox.Show("Check internet connectivity.", "Connection Error-204");
                return;
            }

            if (string.IsNullOrWhiteSpace(uName))
            {
                MessageBox.Show("Please fill the Username.");
                Dispatcher.BeginInvoke(new ThreadStart(() => existingUserLoginWindow.txtbUsername.Focus()));
            }
            else if (uName.Length < 5)
            {
                MessageBox.Show("Username should be more than 4 Character.", "Invalid Username.");
                Dispatcher.BeginInvoke(new ThreadStart(() => existingUserLoginWindow.txtbUsername.Focus()));
            }
            else
            {
                try
                {
                    get_SystemSID();
                    USERNAME = uName;
                    softwareVersion = MCX.Ver.SoftVersionCls.softwareVersion;
                    // The date is the local date written as the day without a leading zero, the
                    // current culture's short month name and a four-digit year; for example, 5
                    // March 2024 gives 5Mar2024 in English. The four values fill placeholders 0 to
                    // 3 of the configured format.
                    loginURL = string.Format(MCX.Global.ConstantCls.loginURL, USERNAME, sid, DateTime.Now.Date.ToString("dMMMyyyy"), softwareVersion.ToString());

                    var site = new siteDownLoadHelper.downloadSiteCls(new Uri(loginURL));
                    string downloadedData = site.getSite();

                    isValidUser = Is_ProfilePresent(downloadedData);
                    // Empty means the reply was blank or lacked the text "username".
                    if (string.IsNullOrWhiteSpace(isValidUser))
                    {
                        MessageBox.Show("Wait for few moments and try again." + Environment.NewLine + "if error still exist, restart this application.", "Server error");
                        return;
                    }

                    logInProcess(isValidUser);
                }
                catch (Exception)
                {
                    MessageBox.Show("Try again after few minute.", "Server error");
                }
            }
        }

        /// <summary>
        /// Acts on the status word from Is_ProfilePresent; any other value does nothing.
        /// </summary>
        private void logInProcess(string isValidUser)
        {
            switch (isValidUser)
            {
                case "ALLOK":
                    display_SuccessMessage();
                    break;
                case "DIFFRENTSYSTEM":
                    MessageBox.Show("Application can be accessed from only one system." + Environment.NewLine + "Send email briefing this issue to" + Environment.NewLine + "support@tradingvendor.example" + Environment.NewLine + "with your Userid.", "Trying to access from diffrent System.");
                    break;
                case "INVALIDUSERID":
                    MessageBox.Show(Environment.NewLine + "Username is invalid." + Environment.NewLine + "Check the spelling", "Username not found.");
                    tabRegister.Focus();
                    break;
                case "EXPIRED":
                    MessageBoxResult buy = MessageBox.Show("Expiry date was " + expiryDate + Environment.NewLine + Environment.NewLine + "Want to buy 1SD full version software?", "1SD Trial Software is expired!!", MessageBoxButton.YesNo, MessageBoxImage.Hand);
                    if (buy == MessageBoxResult.Yes)
                    {
                        Process.Start("https://www.tradingvendor.example/volatility-software.php");
                    }
                    // Shutdown only asks the dispatcher loop to end, so Environment.Exit follows
                    // to stop the process at once.
                    Application.Current.Shutdown();
                    Environment.Exit(0);
                    break;
                case "LOGGEDINALREADY":
                    MessageBox.Show("User already logged in" + Environment.NewLine + "#Reason : you were not logged out properly." + Environment.NewLine + "Solution :" + Environment.NewLine + "Click OK, and Logout" + Environment.NewLine, "Already logged in.");
                    // This window hides and the session is marked logged in before the modal
                    // Logout window opens.
                    Hide();
                    MCX.Global.SessionCls.LOGIN = true;
                    var logout = new Logout();
                    logout.ShowDialog();
                    break;
            }
        }

        /// <summary>
        /// Turns the login reply into a status word. The dates are read before any check, so
        /// expiryDate is filled even for an expired user. GetElementbyId returns null for a missing
        /// id, so a reply lacking any of these elements throws into the caller's catch. The checks
        /// run in a fixed order and the first failing one wins: an unknown user whose date has also
        /// run out reports INVALIDUSERID.
        /// </summary>
        private string Is_ProfilePresent(string downloadedData)
        {
            if (!string.IsNullOrWhiteSpace(downloadedData) && downloadedData.Contains("username"))
            {
                _htmlDoc = new HtmlDocument();
                _htmlDoc.LoadHtml(downloadedData);

                expiryDate = _htmlDoc.GetElementbyId("edate").InnerHtml;
                serverDate = _htmlDoc.GetElementbyId("serverdate").InnerHtml;
                setServerDateTrial(serverDate);
                // Days from the server date to the expiry date; for example,
                // Get_DifferenceBetweenDate("2025-01-10", "2025-01-01") gives 9, and a past expiry
                // gives a negative count.
                daysLeft4SoftwareExpiry = FComman.CommanCls.Get_DifferenceBetweenDate(expiryDate, serverDate);

                if (_htmlDoc.GetElementbyId("username").InnerHtml != "validusername")
                    return "INVALIDUSERID";
                if (_htmlDoc.GetElementbyId("expiry").InnerHtml != "validdate")
                    return "EXPIRED";
                if (_htmlDoc.GetElementbyId("ssid").InnerHtml != "validsystem")
                    return "DIFFRENTSYSTEM";
                if (_htmlDoc.GetElementbyId("flag").InnerHtml != "loggedout")
                    return "LOGGEDINALREADY";

                return "ALLOK";
            }

            return string.Empty;
        }

        private void setServerDateTrial(string serverDate)
        {
        }

        /// <summary>
        /// The Remember me flag chooses between the persistent and the temporary profile file.
        /// </summary>
        private void display_SuccessMessage()
        {
            allOk = true;
            MessageBox.Show("Your software expiry Date: " + expiryDate, "Loged in Successfully.");
            MCX.Global.SessionCls.LOGIN = true;

            if (_rememberMe)
            {
                write_DetailToFile(_profilePATH);
            }
            else
            {
                write_DetailToFile(_profilePATHTemp);
            }

            // Both login windows are hidden, not closed, before the disclaimer window opens.
            existingUserLoginWindow.Hide();
            m_parent.Hide();

            var disclaimerWindow = new disclaimer();
            disclaimerWindow.Show();
        }

        /// <summary>
        /// Writes the username as the only line of a new file and marks the file hidden. An
        /// existing file is left untouched, so the first name stored in it stays.
        /// </summary>
        private void write_DetailToFile(string _path)
        {
            if (!File.Exists(_path))
            {
                using (StreamWriter writer = File.CreateText(_path))
                {
                    writer.WriteLine(_username);
                }
                File.SetAttributes(_path, FileAttributes.Hidden);
            }

            if (!allOk)
            {
                File.SetAttributes(_path, FileAttributes.Hidden);
            }
        }

        /// <summary>
        /// Returns the domain part of the current Windows account's SID, not the full user SID, and
        /// keeps it in sid for the login URL.
        /// </summary>
        public object get_SystemSID()
        {
            _wi = WindowsIdentity.GetCurrent();
            sid = _wi.User.AccountDomainSid;
            return sid;
        }

        private void loginWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private Version get_LatestVersionFromServer()
        {
            return new Version();
        }

        /// <summary>
        /// Fills the username box with the first line of the profile file and locks Remember me on.
        /// showStrategy is set only when the file exists, and existingUserLoginWindow must not be
        /// null.
        /// </summary>
        public static void read_fromFile(string _path)
        {
            if (File.Exists(_path))
            {
                using (StreamReader reader = File.OpenText(_path))
                {
                    existingUserLoginWindow.txtbUsername.Text = reader.ReadLine();
                    existingUserLoginWindow.cbRemember.IsChecked = true;
                    existingUserLoginWindow.cbRemember.IsEnabled = false;
                    showStrategy = true;
                }
            }
        }

        /// <summary>
        /// Unlike btnReset_Click, this clears only the text boxes and leaves the check boxes as
        /// they are.
        /// </summary>
        private void clear_allValueRegistrationForm()
        {
            foreach (object child in gridRegistrationForm.Children)
            {
                var textBox = child as TextBox;
                if (textBox != null)
                {
                    textBox.Text = "";
                }
            }
        }

        /// <summary>
        /// Returns true when the reply's isAvailable element reads exactly "Available", and then
        /// also keeps joinedDate. A null reply gives false. A reply missing either element throws,
        /// the error is shown in a message box, and the result is false.
        /// </summary>
        private bool isUserPresentAlready(string downloadedresponse)
        {
            try
            {
                if (downloadedresponse != null)
                {
                    var doc = new HtmlDocument();
                    doc.LoadHtml(downloadedresponse);
                    if (doc.GetElementbyId("isAvailable").InnerHtml == "Available")
                    {
                        _alreadyJoinedDate = doc.GetElementbyId("joinedDate").InnerHtml;
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "User Check, server error");
                return false;
            }
        }

        /// <summary>
        /// Fetches the registration URL with browser-like Accept and user-agent headers. It returns
        /// an empty string when offline, null when the request fails, and the page body otherwise,
        /// so the two kinds of failure can be told apart.
        /// </summary>
        private string create_NewUser(string newUserRegistrationUrl)
        {
            string response = string.Empty;

            if (FComman.CommanCls.IsInternetAvailable())
            {
                try
                {
                    _register = new WebClient();
                    _register.Headers[HttpRequestHeader.Accept] = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                    _register.Headers.Add("user-agent", "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.31 (KHTML, like Gecko) Chrome/26.0.1410.64 Safari/537.31");
                    // A null proxy sends the request directly and bypasses the system proxy
                    // settings.
                    _register.Proxy = null;
                    response = _register.DownloadString(new Uri(newUserRegistrationUrl));
                }
                catch (WebException)
                {
                    response = null;
                }
                catch (Exception)
                {
                    response = null;
                }
                finally
                {
                    _register.Dispose();
                }
            }

            return response;
        }

        /// <summary>
        /// IsTextNumeric returns true for text that is not all digits, such as "2a", and false for
        /// digits, such as "2024". Setting Handled therefore drops non-digit keystrokes and lets
        /// digits through.
        /// </summary>
        private void NumericOnly(object sender, TextCompositionEventArgs e)
        {
            e.Handled = FComman.CommanCls.IsTextNumeric(e.Text);
        }

        private void cbTermsAndCondition_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void cbTermsAndCondition_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Opens the link with the system's default handler and marks the event handled, so the
        /// window itself does not navigate.
        /// </summary>
        private void TC_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        private void userManual(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        private void btnGetMyPassword_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(emailForgot.Text.Trim()))
            {
                lblForgotPassword.Content = "Please fill your email.";
                emailForgot.Focus();
                return;
            }

            if (Regex.IsMatch(emailForgot.Text.Trim(), "^[a-zA-Z][\\w\\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\\w\\.-]*[a-zA-Z0-9]\\.[a-zA-Z][a-zA-Z\\.]*[a-zA-Z]$"))
            {
                string table = "trial_User";
                string forgotUrlFormat = "https://tradingvendor.example/oneSD/oneSDForgot.php?table={0}&email={1}";
                string forgotUrl = string.Format(forgotUrlFormat, table, emailForgot.Text.Trim());

                var site = new siteDownLoadHelper.downloadSiteCls(new Uri(forgotUrl));
                string response = site.getSite();
                display2User(response);
            }
            else
            {
                lblForgotPassword.Content = "Invalid Email";
                emailForgot.Focus();
            }
        }

        /// <summary>
        /// Shows the reply's UserID element. A null reply, a reply without the text "UserID", or
        /// the value NotFound leaves the label unchanged.
        /// </summary>
        private void display2User(string responseDoc)
        {
            if (responseDoc != null && responseDoc.Contains("UserID"))
            {
                _htmlDoc = new HtmlDocument();
                _htmlDoc.LoadHtml(responseDoc);

                if (_htmlDoc.GetElementbyId("UserID").InnerHtml == "NotFound")
                {
                    return;
                }

                lblForgotUsername.Content = "Userid : " + _htmlDoc.GetElementbyId("UserID").InnerHtml;
            }
        }

        /// <summary>
        /// Loads the side-panel texts from a remote XML file. The Select projection is lazy, so a
        /// missing labels element or a missing child only fails at ToList, after lbl1 to lbl5 were
        /// cleared. That exception is swallowed: those five labels stay blank, and lbl6Phone keeps
        /// its earlier text.
        /// </summary>
        private void tabRegister_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (FComman.CommanCls.IsInternetAvailable())
                {
                    using (var reader = new XmlTextReader(MCX.Global.ConstantCls.besideRegisterMsgURL))
                    {
                        // A null resolver stops the reader from fetching any external DTD or
                        // entity that the file refers to.
                        reader.XmlResolver = null;
                        XDocument doc = XDocument.Load(reader);

                        var labels = doc.Descendants("labels").Select(lbls => new
                        {
                            label1 = lbls.Element("label1").Value,
                            label2 = lbls.Element("label2").Value,
                            label3 = lbls.Element("label3").Value,
                            label4 = lbls.Element("label4").Value,
                            label5 = lbls.Element("label5").Value,
                            label6 = lbls.Element("label6").Value
                        });

                        lbl1.Content = string.Empty;
                        lbl2.Content = string.Empty;
                        lbl3.Content = string.Empty;
                        lbl4.Content = string.Empty;
                        lbl5.Content = string.Empty;

                        var first = labels.ToList()[0];
                        lbl1.Content = first.label1;
                        lbl2.Content = first.label2;
                        lbl3.Content = first.label3;
                        lbl4.Content = first.label4;
                        lbl5.Content = first.label5;
                        lbl6Phone.Content = first.label6;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Whichever way the Windows 8 check goes, a newer version brings up the update steps. Yes
        /// opens the installer download and ends the process, and No leaves the login window open.
        /// </summary>
        private void checkUpdate(object sender, EventArgs e)
        {
            var versionHelper = new VersionHelper();

            if (!versionHelper.IsWindows8OrNewer())
            {
                if (versionHelper.CheckForNewVersion())
                {
                    if (MessageBox.Show(UpdationSteps, "New Update is Available for SF 1SD(Trial)", MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                    {
                        Process.Start("https://tradingvendor.example/trial/oneSD/SF-1SD-Trial.zip");
                        Application.Current.Shutdown();
                        Environment.Exit(0);
                    }
                }
            }
            else
            {
                if (versionHelper.CheckForNewVersion())
                {
                    if (MessageBox.Show(UpdationSteps, "New Update is Available for SF 1SD(Trial)", MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                    {
                        Process.Start("https://tradingvendor.example/trial/oneSD/SF-1SD-Trial.zip");
                        Application.Current.Shutdown();
                        Environment.Exit(0);
                    }
                }
            }
        }
    }
}
