/*
 * Registers a new user. The window collects an email, a name, a mobile number and a city. It takes
 * the email's user part and asks a server whether that user is already registered. If not, it
 * sends the details to a registration address. Both replies are read through the inner HTML of the
 * element with id "username". The static username holds the user part during a request and after a
 * success, and the failure paths reset it to empty. Closing the window or clicking the login link
 * hides it and opens an existingUser window as a modal dialog; a successful registration opens one
 * modelessly.
 */
using FComman;
using MCX.Global;
using siteDownLoadHelper;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Security.Principal;
using HtmlAgilityPack;

namespace MCX
{
    public partial class newUser : Window
    {
        /// <summary>
        /// Holds the latest Is_ProfilePresent result: "NEWUSER", "EXISTINGUSER" or empty.
        /// </summary>
        private string isExistingUser;
        WindowsIdentity _wi;
        /// <summary>
        /// Both parsers replace this with a fresh document before loading a reply, so nothing from
        /// an earlier reply carries over.
        /// </summary>
        HtmlDocument _htmlDoc = new HtmlDocument();
        /// <summary>
        /// Set when this window is constructed; it is null if no existingUser window is open at
        /// that moment.
        /// </summary>
        existingUser existingUserrWindow = (Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is existingUser) as existingUser);
        object sid;
        /// <summary>
        /// The part of the typed email before the @. It is static, so its value outlives this
        /// window and is shared with any other code that reads newUser.username.
        /// </summary>
        public static string username = "";

        public newUser()
        {
            this.InitializeComponent();

            txtemail.Focus();
        }

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // Rejects the keystroke when the typed text contains any non-digit character. For
            // example, "7" passes, while "a" or "-" sets Handled and is not inserted.
            Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text
            e.Handled = regex.IsMatch(e.Text);
        }
        private void loginWindow_Closing(object sender, CancelEventArgs e)
        {
            // ShowDialog blocks here until the existingUser dialog closes, so this window finishes
            // closing only after that.
            Hide();
            existingUser secondView = new existingUser();
            secondView.ShowDialog();
        }
        private void goToLogin_Click(object sender, RoutedEventArgs e)
        {
            Hide();
            existingUser secondView = new existingUser();
            secondView.ShowDialog();
        }

        /// <summary>
        /// Returns the domain part of the current Windows account's SID. If that property is null,
        /// String.Format later writes an empty string in its place.
        /// </summary>
        public object get_SystemSID()
        {
            _wi = WindowsIdentity.GetCurrent();
            sid = _wi.User.AccountDomainSid;
            return sid;
        }

        private void register_Click(object sender, RoutedEventArgs e)
        {
            // All four fields must be non-empty after trimming. Otherwise the final else clears
            // username and asks for every detail.
            if (!(txtemail.Text.Trim() == "") && !(txtname.Text.Trim() == "") && !(mobile.Text.Trim() == "") && !(city.Text.Trim() == ""))
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(txtemail.Text.Trim()) && !string.IsNullOrWhiteSpace(txtname.Text.Trim())
                            && !string.IsNullOrWhiteSpace(mobile.Text.Trim()) && !string.IsNullOrWhiteSpace(city.Text.Trim()))
                    {
                        string emailID = txtemail.Text.Trim();
                        string mobileNumber = mobile.Text.Trim();
                        string name = txtname.Text.Trim();
                        string cityName = city.Text.Trim();

                        // Validation and the username split both rely on MailAddress parsing, so
                        // any string this accepts also yields a User part at the next step.
                        bool isEmailvalid = IsEmailValid(emailID);

                        if (isEmailvalid)
                        {
                            MailAddress m = new MailAddress(emailID);
                            username = m.User;

                            if (FComman.CommanCls.IsInternetAvailable())
                            {

                                object usersSystemSid = get_SystemSID();
                                Version softwareVersion = Ver.SoftVersionCls.softwareVersion;

                                // Fills the loginURL template in this order: user part, SID,
                                // today's date and software version. The date uses the "dMMMyyyy"
                                // pattern: the day without a leading zero, the abbreviated month
                                // name and a four-digit year.
                                string profileCheckerURL = String.Format(ConstantCls.loginURL, username, usersSystemSid, DateTime.Now.Date.ToString("dMMMyyyy"), softwareVersion.ToString());

                                downloadSiteCls profileCheckerObj = new downloadSiteCls(new Uri(profileCheckerURL));

                                string downloadedData = profileCheckerObj.getSite();

                                isExistingUser = Is_ProfilePresent(downloadedData);

                                // An empty result means the reply was blank, lacked the "username"
                                // marker, or had no element with that id. All three cases are
                                // treated as a server error.
                                if (string.IsNullOrWhiteSpace(isExistingUser))
                                {
                                    username = "";
                                    MessageBox.Show("Wait for few moments and try again.".ToString() + Environment.NewLine + "if error still exit, restart this application.", "Server error");
                                    
                                    return;
                                }

                                if (isExistingUser == "NEWUSER")
                                {
                                    // The registration template comes from
                                    // ConstantCls.registrationURL.
                                    string password = ConstantCls.registrationURL;

                                    // Placeholders {0}..{5} take username, email, mobile, name,
                                    // city and date, in that order. The typed values are
                                    // percent-encoded, so a character such as '&' stays inside
                                    // its own parameter.
                                    string registrationURL = String.Format(password, Uri.EscapeDataString(username), Uri.EscapeDataString(emailID), Uri.EscapeDataString(mobileNumber), Uri.EscapeDataString(name), Uri.EscapeDataString(cityName), DateTime.Now.Date.ToString("dMMMyyyy"));

                                    downloadSiteCls profileCheckerObj2 = new downloadSiteCls(new Uri(registrationURL));

                                    string downloadedData2 = profileCheckerObj2.getSite();

                                    // This can only be "SUCCESS", "FAILED" or empty, as returned
                                    // by newUserInsertionStatus.
                                    string status = newUserInsertionStatus(downloadedData2);

                                    if (string.IsNullOrWhiteSpace(status))
                                    {
                                        MessageBox.Show("Wait for few moments and try again.".ToString() + Environment.NewLine + "if error still exist, restart this application.", "Server error");
                                        username = "";
                                        return;
                                    }

                                    if (status == "SUCCESS")
                                    {
                                        // On success username keeps the user part, so it stays
                                        // available after this window hides.
                                        MessageBox.Show("Please check the inbox in your registered email to know your login Username", "Registration Successful!");

                                        Hide();
                                        existingUser secondView = new existingUser();
                                        secondView.Show();

                                        return;
                                    }
                                    else if (status == "FAILED")
                                    {
                                        // A Yes answer opens the default mail handler with a
                                        // prefilled message. Either answer clears username.
                                        if (System.Windows.MessageBox.Show("Please E-mail your issue to our Helpdesk", "User Creation Failed.",
                            MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                                        {
                                            Process.Start("mailto:helpdesk@support.example?subject=App (1SD Trial) - User Creation Failed&body=My E-Mail id is ");

                                            username = "";
                                        }
                                        else
                                        {
                                            username = "";
                                        }
                                        return;
                                    }
                                    else
                                    {
                                        if (System.Windows.MessageBox.Show("Please E-mail your issue to our Helpdesk", "User Creation Failed.",
                            MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                                        {
                                            Process.Start("mailto:helpdesk@support.example?subject=App (1SD Trial) - User Creation Failed&body=My E-Mail id is ");

                                            username = "";
                                        }
                                        else
                                        {
                                            username = "";
                                        }
                                    }
                                }
                                else if (isExistingUser == "EXISTINGUSER")
                                {
                                    // The server already knows this user part, so nothing is sent
                                    // to the registration address.
                                    username = "";
                                    MessageBox.Show("User already exists", "Multiple registration not allowed");
                                    return;
                                }
                            }
                            else
                            {
                                username = "";
                                // Reached when the connectivity check fails, before any request is
                                // made.
                                MessageBox.Show(string.Format("Check internet connectivity."), "Connection Error-204");
                            }
                        }
                        else
                        {
                            username = "";
                            MessageBox.Show("Please enter valid email ID", "Invalid Email Address!");
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please fill all details");
                    }

                }
                catch (Exception Ex)
                {
                    // Clears username, then rethrows, so the exception leaves the click handler
                    // unhandled here.
                    username = "";
                    throw Ex;
                }
                finally
                {
                }
            }
            else
            {
                username = "";
                MessageBox.Show("Please fill all details");
            }
        }

        /// <summary>
        /// Only FormatException is caught. A null or empty argument raises a different exception
        /// from MailAddress and propagates, which is why register_Click checks for blank input
        /// first.
        /// </summary>
        public bool IsEmailValid(string emailaddress)
        {
            try
            {
                MailAddress m = new MailAddress(emailaddress);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// The marker test is a plain substring check; a page containing "username" anywhere but
        /// with no element of that id counts as no usable reply.
        /// </summary>
        private string Is_ProfilePresent(string downloadedData)
        {
            if (!string.IsNullOrWhiteSpace(downloadedData))
            {
                if (downloadedData.Contains("username"))
                {
                    _htmlDoc = new HtmlDocument();
                    _htmlDoc.LoadHtml(downloadedData);
                    if (_htmlDoc.GetElementbyId("username") == null)
                    {
                        return string.Empty;
                    }
                    // The element's inner HTML must equal "validusername" exactly, including case
                    // and whitespace. Any other content, even empty, makes the user count as new.
                    if (_htmlDoc.GetElementbyId("username").InnerHtml == "validusername")
                    {
                        return "EXISTINGUSER";
                    }
                    else
                    {
                        return "NEWUSER";
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Empty means no usable reply, so the caller shows a server error. Any element text other
        /// than "useridcreated", or no element of that id, is reported as FAILED.
        /// </summary>
        private string newUserInsertionStatus(string downloadedData)
        {
            if (!string.IsNullOrWhiteSpace(downloadedData))
            {
                if (downloadedData.Contains("username"))
                {
                    _htmlDoc = new HtmlDocument();
                    _htmlDoc.LoadHtml(downloadedData);
                    // The ?. gives null when the element is missing, and null matches neither
                    // string, so the result falls through to "FAILED".
                    if (_htmlDoc.GetElementbyId("username")?.InnerHtml == "useridcreated")
                    {
                        return "SUCCESS";
                    }
                    else if (_htmlDoc.GetElementbyId("username")?.InnerHtml == "useridnotcreated")
                    {
                        return "FAILED";
                    }
                    else
                    {
                        return "FAILED";
                    }
                }
                else
                {
                    // A reply without the "username" substring anywhere counts as no usable reply,
                    // not as a failure.
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
