/*
 * Shows queued information messages one at a time as a user control pinned to the bottom of a
 * parent control, while the queue itself and its timers live in an implementation object. The
 * constructor subscribes to that object's two timer events. When a message's timer elapses, the
 * current view is removed. When the between-messages timer elapses, the next message is shown
 * unless ShowAlways is set. Those callbacks may arrive off the UI thread, so each one is
 * marshalled through the parent's Invoke. An isDisposed flag makes callbacks that arrive after
 * Dispose do nothing.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SolvaNor;
using Com.Talvivia.Localization;
using Com.Talvivia.BusinessLogic;

namespace WindowsMobileUI.Controls
{
    public class InformationMessageManager
    {
        /// <summary>
        /// Every shorter constructor funnels into the five-argument one, defaulting filterByUser to
        /// false, objectId to null and showAlways to false.
        /// </summary>
        public InformationMessageManager(Control parentUserControl, int viewID)
            : this(parentUserControl, viewID, false, null, false)
        { }

        public InformationMessageManager(Control parentUserControl, int viewID, bool filterByUser)
            : this(parentUserControl, viewID, filterByUser, null, false)
        { }

        public InformationMessageManager(Control parentUserControl, int viewID, bool filterByUser, bool showAlways)
            : this(parentUserControl, viewID, filterByUser, null, showAlways)
        { }

        public InformationMessageManager(Control parentUserControl, int viewID, bool filterByUser, long? objectId)
            : this(parentUserControl, viewID, filterByUser, objectId, false)
        { }

        /// <summary>
        /// The event subscriptions made here keep this wrapper referenced by the implementation
        /// until Dispose removes them.
        /// </summary>
        public InformationMessageManager(Control parentUserControl, int viewID, bool filterByUser, long? objectId, bool showAlways)
        {
            this.parentUserControl = parentUserControl;
            this.manager = new InformationMessageManagerImplementation(viewID, filterByUser, objectId, showAlways);
            this.manager.MessageTimerElapsedEvent += new InformationMessageManagerImplementation.MessageTimerElapsedEventHandler(this.MessageTimerElapsedEventAction);
            this.manager.TimerBetweenMessagesElapsedEvent += new InformationMessageManagerImplementation.TimerBetweenMessagesElapsedEventHandler(this.TimerBetweenMessagesElapsedEventAction);
        }

        /// <summary>
        /// Returns early without a parent or with an empty queue. Otherwise it builds a view from
        /// ActualInformationMessage, then starts that message's timer, drops the message from the
        /// front of the queue and updates visibility, in that order, so the message is read before
        /// it is removed.
        /// </summary>
        public void ShowNextInformationMessage()
        {
            if (this.parentUserControl == null || !this.IsMessagesListNotNullOrEmpty())
            {
                return;
            }

            // Removing any view still on screen first keeps at most one message control inside the
            // parent.
            this.DisposeInformationMessageView();
            this.manager.InitializeWithFirstInformationMessage();

            if (this.manager.ActualInformationMessage != null)
            {
                // Layout is suspended across adding and positioning the view, so the parent lays
                // out once at ResumeLayout.
                this.parentUserControl.SuspendLayout();

                this.informationMessageView = new InformationMessageUserControl(this.manager.ActualInformationMessage);
                this.parentUserControl.Controls.Add(this.informationMessageView);
                // With these anchors the view stays on the bottom edge and stretches with the
                // parent's width when the parent is resized.
                this.informationMessageView.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                // Placed at the parent's bottom edge and width; InitializeUI then lifts it by its
                // own height.
                this.informationMessageView.SetBounds(0, this.parentUserControl.ClientSize.Height, this.parentUserControl.ClientSize.Width, 0, BoundsSpecified.Location | BoundsSpecified.Width);
                this.informationMessageView.InitializeUI();
                // Brings the view in front of sibling controls that occupy the same area.
                this.informationMessageView.BringToFront();

                this.parentUserControl.ResumeLayout();

                // When this timer elapses, MessageTimerElapsedEventAction takes the view off
                // screen again.
                this.manager.StartMessageTimer();
                this.manager.RemoveInformationMessageInFirstPosition();
                this.manager.UpdatesInformationMessageVisibility();
            }
        }

        public void AddNewInformationMessageToTheCurrentView(string messageKey, int miliseconds)
        {
            // Same as the three-argument overload with no icon (null iconPath).
            this.AddNewInformationMessageToTheCurrentView(messageKey, miliseconds, null);
        }

        public void AddNewInformationMessageToTheCurrentView(string messageKey, int miliseconds, string iconPath)
        {
            // Only hands the message to the implementation's list; this wrapper does not display
            // it here, ShowNextInformationMessage does.
            this.manager.AddNewInformationMessageToTheList(messageKey, miliseconds, iconPath);
        }

        public void ReloadInformationMessage(int viewID, bool filterByUser, long? objectId)
        {
            this.manager.ReloadInformationMessage(viewID, filterByUser, objectId);
        }

        #region TimerElapsedEvents

        /// <summary>
        /// A named parameterless delegate type used to pass the callback to Control.Invoke.
        /// </summary>
        private delegate void MessageTimerElapsedHandlerCallBack();

        private void MessageTimerElapsedEventAction()
        {
            // Ticks that arrive after Dispose, or after the parent is gone, are ignored; invoking
            // on a disposed control would throw.
            if (this.isDisposed || this.parentUserControl == null || this.parentUserControl.IsDisposed)
            {
                return;
            }

            if (parentUserControl.InvokeRequired)
            {
                // Invoke is synchronous, so the timer's thread waits until the UI thread has
                // removed the view.
                this.parentUserControl.Invoke(new MessageTimerElapsedHandlerCallBack(this.MessageTimerElapsedAbstract));
            }
            else
            {
                this.MessageTimerElapsedAbstract();
            }
        }

        private void MessageTimerElapsedAbstract()
        {
            this.DisposeInformationMessageView();
        }

        private delegate void TimerBetweenMessagesElapsedHandlerCallBack();

        private void TimerBetweenMessagesElapsedEventAction()
        {
            // Same guard as for the message timer: late ticks after teardown do nothing.
            if (this.isDisposed || this.parentUserControl == null || this.parentUserControl.IsDisposed)
            {
                return;
            }

            if (parentUserControl.InvokeRequired)
            {
                this.parentUserControl.Invoke(new TimerBetweenMessagesElapsedHandlerCallBack(this.TimerBetweenMessagesElapsedAbstract));
            }
            else
            {
                this.TimerBetweenMessagesElapsedAbstract();
            }
        }

        private void TimerBetweenMessagesElapsedAbstract()
        {
            // When ShowAlways is set, this timer never advances the queue to the next message.
            if (!this.manager.ShowAlways)
            {
                this.ShowNextInformationMessage();
            }
        }

        #endregion

        #region IsShowingMessage and DisposeInformationMessageView

        public bool IsMessagesListNotNullOrEmpty()
        {
            return this.manager.IsMessagesListNotNullOrEmpty();
        }

        public bool IsShowingMessage()
        {
            return this.manager.IsShowingMessage();
        }

        /// <summary>
        /// Removes the view from the parent's Controls before disposing it, then clears the field,
        /// so a second call is a no-op. It does nothing once isDisposed is set or the parent is
        /// missing.
        /// </summary>
        private void DisposeInformationMessageView()
        {
            if (this.isDisposed || this.informationMessageView == null || this.parentUserControl == null || this.parentUserControl.IsDisposed)
            {
                return;
            }

            this.parentUserControl.Controls.Remove(this.informationMessageView);
            this.informationMessageView.Dispose();
            this.informationMessageView = null;
        }
        #endregion
    
        #region Dispose

        /// <summary>
        /// Idempotent: the flag is set first, so a repeated call and any timer callback arriving
        /// during teardown return early. Clearing the parent also makes the callbacks' null check
        /// stop them.
        /// </summary>
        public void Dispose()
        {
            if (this.isDisposed)
            {
                return;
            }

            this.isDisposed = true;

            this.DisposeInformationMessageView();

            this.parentUserControl = null;

            this.manager.Dispose();
            this.manager.MessageTimerElapsedEvent -= new InformationMessageManagerImplementation.MessageTimerElapsedEventHandler(this.MessageTimerElapsedEventAction);
            this.manager.TimerBetweenMessagesElapsedEvent -= new InformationMessageManagerImplementation.TimerBetweenMessagesElapsedEventHandler(this.TimerBetweenMessagesElapsedEventAction);
        }

        #endregion

        /// <summary>
        /// Null whenever no message is on screen.
        /// </summary>
        private InformationMessageUserControl informationMessageView;//to show the message
        private Control parentUserControl;//the parent
        private InformationMessageManagerImplementation manager;//the main implementation

        /// <summary>
        /// Set only by Dispose and checked by both timer callbacks and
        /// DisposeInformationMessageView.
        /// </summary>
        private bool isDisposed;
    }
}
