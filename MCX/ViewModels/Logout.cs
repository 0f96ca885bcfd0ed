namespace MCX.ViewModels
{
    /// <summary>
    /// Inherits MVVMBase.ViewModelBase and adds only a private flag, which starts as false.
    /// </summary>
    public class Logout : MVVMBase.ViewModelBase
    {
        #region Global Variable Declaration

        private bool _logoutFormClose = false;

        #endregion

        #region Constructor
        public Logout ()
        {

        }

        #endregion
    }
}
