/*
 * Gives classes one way to tear down that runs at most once. Dispose with Disposing true calls
 * Destroy, and Dispose with false calls DestroyUnmanaged, which subclasses override.
 * TSBDisposableBase and the Component-based TSBControlBase do this for themselves.
 * TElDisposalHelper does it for an object passed in through the IElDisposalTarget interfaces.
 */
namespace SBUtils
{
    using System;

    public class __Global
    {

    }

    public class Unit : __Global
    {

    }

    public interface IElDisposalTarget
    {
        void Destroy();
    }

    public interface IElDisposalTargetEx : IElDisposalTarget
    {
        void DestroyUnmanaged();
    }

    public class TSBDisposableBase : IDisposable
    {
        protected bool FDisposed = false;

        /// <summary>
        /// The flag is set in finally, so the object counts as disposed even if Destroy or
        /// DestroyUnmanaged throws, and every later call does nothing.
        /// </summary>
        protected virtual void Dispose(bool Disposing)
        {
            if (!this.FDisposed)
            {
                try
                {
                    if (Disposing)
                    {
                        this.Destroy();
                    }
                    else
                    {
                        this.DestroyUnmanaged();
                    }
                }
                finally
                {
                    this.FDisposed = true;
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Teardown has already run here, so the garbage collector is told to skip any
            // finalizer for this object.
            System.GC.SuppressFinalize(this);
        }

        public TSBDisposableBase()
        {
            this.FDisposed = false;
        }

        public virtual void Destroy()
        {

        }

        public virtual void DestroyUnmanaged()
        {

        }

        /// <summary>
        /// Free is just another name for Dispose.
        /// </summary>
        public void Free()
        {
            this.Dispose();
        }
    }

    public class TElDisposalHelper
    {
        private bool FDisposed;

        /// <summary>
        /// When Disposing is false, a target that implements only IElDisposalTarget gets no call at
        /// all, yet the helper still becomes disposed.
        /// </summary>
        public void DisposeOfMe(IElDisposalTarget Target, bool Disposing)
        {
            if (!this.FDisposed && Target != null)
            {
                try
                {
                    if (Disposing)
                    {
                        Target.Destroy();
                    }
                    else if ((!Disposing) && (Target is IElDisposalTargetEx))
                    {
                        ((IElDisposalTargetEx)Target).DestroyUnmanaged();
                    }
                }
                finally
                {
                    // The flag belongs to the helper, not the target, so one helper acts only on
                    // its first call. Passing it a second target afterwards does nothing.
                    this.FDisposed = true;
                }
            }
        }

        public TElDisposalHelper()
        {
            this.FDisposed = false;
        }
    }

    [System.ComponentModel.ToolboxItem(false)]
    public class TSBControlBase : System.ComponentModel.Component
    {
        private object FTag;

        protected bool FDisposed = false;

        /// <summary>
        /// This keeps the same run-once rule, and it also calls base.Dispose inside finally.
        /// Component's own disposal therefore still runs when Destroy throws, but only on the first
        /// call.
        /// </summary>
        protected override void Dispose(bool Disposing)
        {
            if (!this.FDisposed)
            {
                try
                {
                    if (Disposing)
                    {
                        this.Destroy();
                    }
                    else
                    {
                        this.DestroyUnmanaged();
                    }
                }
                finally
                {
                    this.FDisposed = true;
                    base.Dispose(Disposing);
                }
            }
        }

        public TSBControlBase()
        {
            this.FDisposed = false;
        }

        public virtual void Destroy()
        {

        }

        public virtual void DestroyUnmanaged()
        {

        }

        public void Free()
        {
            this.Dispose();
        }

        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.StringConverter))]
        [System.ComponentModel.Localizable(false)]
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.DefaultValue((string)null)]
        public object Tag
        {
            get
            {
                return this.FTag;
            }
            set
            {
                this.FTag = value;
            }
        }

        /// <summary>
        /// This is hidden from the property grid and reports the flag that Dispose sets.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsDisposed
        {
            get
            {
                return this.FDisposed;
            }
        }
    }
}
