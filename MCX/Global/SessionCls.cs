/*
 * Holds a single process-wide login flag. The static LOGIN property reads and writes the field on
 * the one private instance, which starts false.
 */
namespace MCX.Global
{
    public sealed class SessionCls
    {
        private bool _LOGIN = false;
        private SessionCls()
        {
        }
        private static readonly SessionCls _instance = new SessionCls();
        public static SessionCls Instance
        {
            get { return _instance; }
        }
        public static bool LOGIN
        {
            get { return _instance._LOGIN; }//Get the LOGIN
            set
            {
                _instance._LOGIN = value;//Set the LOGIN
            }
        }
    }
}
