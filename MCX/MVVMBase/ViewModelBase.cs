/*
 * Base class for view models. It raises PropertyChanged for a given name and exposes one Mediator
 * instance that every view model shares through a static field. In DEBUG builds it can check that
 * a property name exists on the object, and it throws when the name is missing.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace MVVMBase {
    public abstract class ViewModelBase : System.ComponentModel.INotifyPropertyChanged {

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Static, so every view model, of any subclass, talks to the same mediator.
        /// </summary>
        private static readonly MediatorLib.Mediator mediator = new MediatorLib.Mediator();

        public virtual void OnPropertyChanged(string propertyName) {

            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }


        protected ViewModelBase(){
            this.ThrowOnInvalidPropertyName = true;
        }

        public MediatorLib.Mediator Mediator
        {
            get
            {
                return mediator;
            }
        }

        protected bool ThrowOnInvalidPropertyName { get; private set; }

        /// <summary>
        /// Conditional removes calls to this method from non-DEBUG builds, so release builds skip
        /// the lookup entirely.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName){
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                string msg = "Invalid property name: " + propertyName;
                if (this.ThrowOnInvalidPropertyName)
                {
                    throw new Exception(msg);
                }
            }
        }
    }
}
