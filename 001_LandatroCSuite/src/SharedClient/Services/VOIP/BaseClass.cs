/*
 * Implements a dispose pattern. Dispose runs Free(true) once under a lock on the instance, and the
 * finalizer calls Free(false) only if Dispose never completed.
 */
using System;

namespace Landatro.CSuite.SharedClient.Services.VOIP
{
    public abstract class BaseClass : IDisposable
    {
        private bool FDisposed;

        /// <summary>
        /// Overrides release their resources here. The flag is true when called from Dispose and
        /// false when called from the finalizer.
        /// </summary>
        protected virtual void Free(bool dispodedByUser)
        {
        }

        public void Dispose()
        {
            lock (this)
            {
                if (!FDisposed)
                {
                    Free(true);
                    FDisposed = true;
                    GC.SuppressFinalize(this);
                }
            }
        }

        protected bool Disposed
        {
            get
            {
                lock (this) { return FDisposed; }
            }
        }

        ~BaseClass()
        {
            Free(false);
        }
    }
}
