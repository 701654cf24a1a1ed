/*
 * Base view model for the screens, joining MVVM Light property-change notification with an Akka
 * actor reference that subclasses assign in their constructors. Title, IsBusy and CanLoadMore
 * raise change notifications through Set, keyed by their name constants. Messages and errors go
 * out through the OnNotification event. BusyContext ties IsBusy to a using block through
 * DisposableContext. OnClose tells the actor to shut down, and Dispose hands off to the MVVM Light
 * Cleanup.
 */
using Akka.Actor;
using GalaSoft.MvvmLight;
using System;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class BaseViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Subclasses assign this in their constructors. OnClose dereferences it, so calling
        /// OnClose while it is still null throws NullReferenceException.
        /// </summary>
        public IActorRef Actor { get; protected set; }

        public object[] Params;

        public event EventHandler<NotificationEventArgs> OnNotification;
        public bool Initialized { get; set; }

        public const string TitlePropertyName = "Title";

        private string title = string.Empty;

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                Set<string>(TitlePropertyName, ref title, value);
            }
        }


        private bool isBusy;

        public const string IsBusyPropertyName = "IsBusy";

        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                Set<bool>(IsBusyPropertyName, ref isBusy, value);
            }
        }

        /// <summary>
        /// Starts true, so a new view model allows loading more until something clears it.
        /// </summary>
        private bool canLoadMore = true;

        public const string CanLoadMorePropertyName = "CanLoadMore";

        public bool CanLoadMore
        {
            get
            {
                return canLoadMore;
            }
            set
            {
                Set<bool>(CanLoadMorePropertyName, ref canLoadMore, value);
            }
        }


        // Handle back pressed here.
        public virtual void OnBackPressed ()
        {
        }
        /// <summary>
        /// Sends the shutdown message without waiting for the actor to stop. Overrides that replace
        /// it must send it themselves or the actor keeps running.
        /// </summary>
        public virtual void OnClose()
        {
            Actor.Tell(Messages.ActorShutdown.Instance);
        }

        // Call when Popup'ed
        public virtual void OnAppearing()
        {

        }
        // Call when back pressed.
        public virtual void OnDisappearing()
        {
            
        }

        protected bool RefreshToken ()
        {
            return true;
        }


        protected void RaiseNotification(string msg, string title = "")
        {
            // With no subscribers the message is silently dropped rather than queued.
            if (OnNotification != null)
            {
                OnNotification(this, new NotificationEventArgs { Message = msg, Title = title });
            }
        }
        protected void RaiseError(string msg)
        {
            if (OnNotification != null)
            {
                // Errors differ from RaiseNotification only in the fixed "Error" title.
                OnNotification(this, new NotificationEventArgs { Message = msg, Title = "Error" });
            }
        }

        /// <summary>
        /// IsBusy becomes true as soon as this is called and false when the result is disposed. If
        /// two contexts are nested, disposing the inner one clears IsBusy while the outer one is
        /// still open.
        /// </summary>
        protected IDisposable BusyContext()
        {

            return new DisposableContext(() =>
            {
                IsBusy = true;
            }, () =>
            {
                IsBusy = false;
            });

        }

        #region IDisposable
        public virtual void Dispose()
        {
            Cleanup();
        }

        #endregion
    }

    /// <summary>
    /// Runs the begin action once in the constructor and the end action on each Dispose call, so
    /// disposing twice runs the end action twice.
    /// </summary>
    public class DisposableContext : IDisposable
    {
        readonly Action endContext;
        public DisposableContext(Action beginContext, Action endContext)
        {
            if (beginContext == null)
            {
                throw new ArgumentNullException();
            }
            if (endContext == null)
            {
                throw new ArgumentNullException();
            }
            // If beginContext throws, no object is returned to dispose, so endContext never runs.
            this.endContext = endContext;
            beginContext();
        }
        public void Dispose()
        {
            endContext();
        }
    }

}
