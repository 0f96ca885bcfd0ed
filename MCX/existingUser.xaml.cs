/*
 * Code-behind for the returning-user login window. On load it checks for internet access, reads
 * the saved profile and requires Internet Explorer 9 or later. Its buttons pass the trimmed user
 * name and the remember-me choice to a Login object, open registration or the forgot-password
 * page, or launch external help. Closing asks for confirmation and shuts down the whole
 * application. checkUpdate offers a new installer and ends the process if the user accepts.
 */
using MCX.Views;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace MCX{
    public partial class existingUser : Window{
        /// <summary>
        /// Body of the update prompt in checkUpdate; each doubled NewLine leaves a blank line
        /// between steps.
        /// </summary>
        string UpdationSteps = "Software update procedure:" + Environment.NewLine + Environment.NewLine +
			"1. Click YES to download the latest version installer(Zip) file" + Environment.NewLine + Environment.NewLine +
			"2. Uninstall the previous version of SF 1SD(Trial) from CONTROL PANEL under PROGRAMs" + Environment.NewLine + Environment.NewLine +
			"3. Extract the downloaded zip file then double click on OneSD.msi." + Environment.NewLine + Environment.NewLine +
			"4. Installation will start and will take few minutes to complete." + Environment.NewLine + Environment.NewLine +
			"5. After successful installation, Login with your Username.";

        /// <summary>
        /// Static so it outlives the window; only the confirmed-exit path of the Closing handler
        /// sets it to true.
        /// </summary>
        public static bool closeWithOutLoginFlag = false;

        public existingUser(){
            InitializeComponent();
        }

        private void registerHere_Click(object sender, RoutedEventArgs e){
            // Hiding instead of closing avoids the Closing handler and its exit prompt; ShowDialog
            // blocks until registration ends.
            this.Hide();
            newUser registerWindow = new newUser();
            registerWindow.ShowDialog();
        }

        private void rem_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e){
            // Clicking the label toggles the check box; an indeterminate (null) state is left
            // unchanged.
            if (this.cbRemember.IsChecked == true){
                this.cbRemember.IsChecked = false;
            }
            else if (this.cbRemember.IsChecked == false){
                this.cbRemember.IsChecked = true;
            }
        }

        private void WA_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e){
            System.Diagnostics.Process.Start("https://wa.me/10000000000?text=Hi%20Im%20having%20issue%20with%201SD%20trial%20desktop%20software.%20My%20registered%20Email%20ID%20is...&source=&data=");
        }

        private void forgot_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e){
            Login login = new Login(this);
            // Selects the forgot-password tab first so the dialog opens on that page.
            login.tbForgot.IsSelected = true;
            login.ShowDialog();
        }

        private void HTU_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e){
            System.Diagnostics.Process.Start("https://www.youtube.com/watch?v=0P_NIE5U9ps");
        }

        private void loginWindow_Loaded(object sender, RoutedEventArgs e){
            try{
                // With no connection, every later step is skipped, including reading the profile.
                if (FComman.CommanCls.IsInternetAvailable()){
                    Login.read_fromFile(Login._profilePATH);
                    string VERSION = FComman.CommanCls.GetIEVersion();
                    // Takes the text before the first dot, e.g. "11.0.9600" gives "11"; a string
                    // with no dot makes IndexOf return -1 and Substring throw into the catch
                    // below.
                    string Major_VERSION = VERSION.Substring(0, VERSION.IndexOf(".")).ToString();

                    if (int.Parse(Major_VERSION) < 9){
                        MessageBox.Show("Application needs Internet Explorer 9 or Above.");
                        return;
                    }

                    if (cbRemember.IsChecked == true){
                        registerLabel.Visibility = Visibility.Hidden;
                        registerHere.Visibility = Visibility.Hidden;
                    }
                    else{
                        txtbUsername.Text = newUser.username;
                    }
				}
                else{
                    MessageBox.Show("Please check your internet connectivity", "Connectivity Error-402");
                    return;
                }
			}
            catch (Exception ex) {
                MessageBox.Show("Possible reason:" + Environment.NewLine + "1. Check internet connectivity" + Environment.NewLine + "2. Addons Redirecting in IE." + Environment.NewLine + "3. Internet connectivity required to operate" + Environment.NewLine + ex.Message, "Application startup [Error:101]");
            }
        }

        private void login_Click(object sender, RoutedEventArgs e){
            Login login = new Login(this);
            bool flag = false;
            // An indeterminate (null) check box counts as false.
            if (cbRemember.IsChecked == true){
                flag = true;
            }
            else if (cbRemember.IsChecked == false){
                flag = false;
            }

            // The Login window is not shown here; only its handler runs, with the trimmed name.
            login.btnLogin_Click(this.txtbUsername.Text.Trim(), flag);
        }

        private void loginWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e){
            MessageBoxResult msgBox = MessageBox.Show("Do you really want to exit?" + Environment.NewLine + "Complete Application will close", "Exiting...", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
            if (msgBox == MessageBoxResult.No){
                e.Cancel = true;
            }
            else{
                e.Cancel = false;
                existingUser.closeWithOutLoginFlag = true;
                Application.Current.Shutdown();
            }
        }

		/// <summary>
		/// When a newer version is reported and the user answers Yes, opens the installer download
		/// and ends the process; Environment.Exit stops it at once rather than waiting for
		/// Shutdown.
		/// </summary>
		private void checkUpdate(object sender, EventArgs e){
			VersionHelper vHelper = new VersionHelper();
			if (vHelper.IsWindows8OrNewer() == false)
			{
				if (vHelper.CheckForNewVersion() == true)
				{
					if (MessageBox.Show(UpdationSteps, "New Update is Available for SF 1SD(Trial)", MessageBoxButton.YesNo, MessageBoxImage.Asterisk).ToString() == "Yes")
					{
						System.Diagnostics.Process.Start("https://downloads.example/trial/oneSD/SF-1SD-Trial.zip");
						Application.Current.Shutdown();
						System.Environment.Exit(0);
					}
				}
			}
			else
			{
				if (vHelper.CheckForNewVersion() == true)
				{
					if (MessageBox.Show(UpdationSteps, "New Update is Available for SF 1SD(Trial)", MessageBoxButton.YesNo, MessageBoxImage.Asterisk).ToString() == "Yes")
					{
						System.Diagnostics.Process.Start("https://downloads.example/trial/oneSD/SF-1SD-Trial.zip");
						Application.Current.Shutdown();
						System.Environment.Exit(0);
					}
				}
			}
		}
    }
}
