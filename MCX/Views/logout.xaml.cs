/*
 * Reads a stored username from one of two text files in the user's Documents folder, shows it, and
 * when the logout button is pressed sends that name and the user's account domain SID to a remote
 * logout page. check_downloadedDocment turns the returned HTML into one of three status strings,
 * and show_Result acts on that string: it exits the process, warns about a wrong name, or offers
 * to shut down. While a session is logged in and no result has set closeFormFlag, closing the
 * window is cancelled and a logout attempt runs instead.
 */
using MCX.Global;
using System;
using System.Windows;
using System.IO;
using System.Net;
using HtmlAgilityPack;
using System.ComponentModel;
using System.Security.Principal;
using System.Threading;
using System.Windows.Controls.Primitives;

namespace MCX.Views
{
    public partial class Logout : Window
    {
        private string _userName;       
        /// <summary>
        /// The permanent profile file is checked before the temporary one, and only the first line
        /// of whichever exists is used as the username.
        /// </summary>
        private readonly string _profilePATH = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\oneSDtrialProfile.txt";
        private readonly string _profilePATHTemp = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\oneSDtrialTempProfile.txt";
        private string URL;
        /// <summary>
        /// In btnLogout_Click, {0} gets the trimmed username and {1} gets the account domain SID.
        /// </summary>
        private readonly string _logoutURL = "https://portal.example/trial/oneSD/oneSDLogout.php?usr={0}&sid={1}&submit=Login";
        private string strategyUrl = "https://portal.example/trial/triallogout.php";
        private readonly WebClient webObj = new WebClient();
        private WindowsIdentity _wi;
        private object userSystemSID;
        private HtmlAgilityPack.HtmlDocument _htmlDoc = new HtmlAgilityPack.HtmlDocument();
        private string _downloadedPacket;
        /// <summary>
        /// show_Result sets this once a reply or error has been handled; while logged in,
        /// logOut_Closing lets the window close only after that.
        /// </summary>
        private Boolean closeFormFlag = false;

        public Logout()
        {
            InitializeComponent();
        }

        private void logOut_Loaded(object sender, RoutedEventArgs e)
        {
            // AccountDomainSid is the domain part of the current user's SID, and it is later sent
            // as the sid parameter.
            _wi = WindowsIdentity.GetCurrent();
            userSystemSID = _wi.User.AccountDomainSid;
            lblWaitMsg.Visibility = Visibility.Hidden;

            // If neither file exists, _userName stays null and the text box keeps its default
            // text.
            if (File.Exists(_profilePATH))
            {
                using (StreamReader sr = new StreamReader(_profilePATH))
                {
                    _userName = sr.ReadLine();
                }
            }
            else if (File.Exists(_profilePATHTemp))
            {
                using (StreamReader sr = new StreamReader(_profilePATHTemp))
                {
                    _userName = sr.ReadLine();
                }
            }

            if (!string.IsNullOrWhiteSpace(_userName))
            {
                txtbxUsername.Text = _userName;
            }
            // The frame loads a second logout page on its own, separate from the button's request.
            frame4Strategylogout.Source = new Uri(strategyUrl, UriKind.Absolute);
            btnLogout.Focus();
        }

        private void btnLogout_Click(object sender, RoutedEventArgs e)
        {

            // If the session flag is false the click does nothing, and logOut_Closing then lets
            // the window close freely.
            if (SessionCls.LOGIN == true)
            {
                if (string.IsNullOrWhiteSpace(txtbxUsername.Text.Trim()))
                {
                    MessageBox.Show("Please fill Username.", "Blank Text Field (logout button)");

                    // Focus is posted to the dispatcher instead of being set directly, so it runs
                    // after the current click handling finishes.
                    this.Dispatcher.BeginInvoke(new ThreadStart(() => {
                        txtbxUsername.Focus();
                    }));
                }
                else
                {
                    // The untrimmed length is tested, so spaces count toward the minimum: "abcd"
                    // (4) is rejected and "abcde" (5) passes.
                    if (txtbxUsername.Text.Length < 5)
                    {
                        MessageBox.Show("username should not be less than 6 character.", "Invalid");

                        this.Dispatcher.BeginInvoke(new ThreadStart(() => {
                            txtbxUsername.Focus();
                        }));
                    }
                    else
                    {
                        try
                        {
                            if (FComman.CommanCls.IsInternetAvailable())
                            {
                                lblWaitMsg.Visibility = Visibility.Visible;
                                // string.Format puts the trimmed username into usr and the SID
                                // object's string form into sid.
                                URL = string.Format(_logoutURL, txtbxUsername.Text.Trim(), userSystemSID);
                                siteDownLoadHelper.downloadSiteCls dwn1 = new siteDownLoadHelper.downloadSiteCls(new Uri(URL));
                                // getSite runs synchronously on the UI thread, and any exception
                                // it throws is reported below as SERVERERROR.
                                _downloadedPacket = dwn1.getSite();
                                var responseOnReqest = check_downloadedDocment(_downloadedPacket); ;
                                show_Result(responseOnReqest);
                            }
                            else
                            {
                                // A missing internet connection is handled the same way as a
                                // failed server reply.
                                show_Result("SERVERERROR");
                            }
                        }
                        catch (Exception)
                        {
                            show_Result("SERVERERROR");
                        }
                    }
                }

            }
        }

        private void show_Result(string result)
        {
            // Any other string, such as the empty string returned for a null page, matches no
            // case, so no message appears and closeFormFlag stays false.
            switch (result)
            {
                case "LOGGEDOUT":
                    lblWaitMsg.Visibility = Visibility.Hidden;
                    MessageBox.Show("Logout done Successfully." + Environment.NewLine + "Thank you for using Market Desk.", "Logout done");
                    closeFormFlag = true;

                    // The process ends right after the message, so nothing after this line runs.
                    Environment.Exit(0);
                    break;

                case "LOGGEDOUTERROR":
                    lblWaitMsg.Visibility = Visibility.Collapsed;
                    MessageBox.Show("Wrong Username!", "Logout Error.");
                    closeFormFlag = true;
                    break;

                case "SERVERERROR":
                    // Choosing No keeps the application running; either way the flag is set so the
                    // window may close.
                    MessageBoxResult responseGot = MessageBox.Show("Close the application?" + Environment.NewLine, "Error occured while logout!!", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                    if (responseGot == MessageBoxResult.Yes)
                        Application.Current.Shutdown();

                    closeFormFlag = true;
                    break;
            }
        }

        /// <summary>
        /// A page without the text "isLog" gives SERVERERROR. An element with id isLog whose inner
        /// HTML is exactly LOGGEDOUT gives LOGGEDOUT, and any other content gives LOGGEDOUTERROR. A
        /// null page gives an empty string. If "isLog" appears only as text and not as an id,
        /// GetElementbyId returns null, and the exception that follows is caught as SERVERERROR.
        /// </summary>
        private string check_downloadedDocment(string _downloadedPacket)
        {
            if (_downloadedPacket != null)
            {
                try
                {
                    if (_downloadedPacket.Contains("isLog"))
                    {
                        _htmlDoc = new HtmlAgilityPack.HtmlDocument();
                        _htmlDoc.LoadHtml(_downloadedPacket);

                        if (_htmlDoc.GetElementbyId("isLog").InnerHtml == "LOGGEDOUT")
                        {
                            return "LOGGEDOUT";
                        }
                        else
                        {
                            return "LOGGEDOUTERROR";
                        }
                    }
                    else
                    {
                        return "SERVERERROR";
                    }
                }
                catch (WebException)
                {
                    return "SERVERERROR";
                }
                catch (Exception)
                {
                    return "SERVERERROR";
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// While logged in with no handled result, the close is cancelled and the logout click is
        /// raised, so the full validation and request run.
        /// </summary>
        private void logOut_Closing(object sender, CancelEventArgs e)
        {
            if (SessionCls.LOGIN == true)
            {

                if (closeFormFlag == false)
                {
                    e.Cancel = true;
                    btnLogout.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
                }

            }

        }

    }
}
