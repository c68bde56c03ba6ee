/*
 * Drives a timed rotation of information messages for one view. The list is loaded from the local
 * message store. A one-shot System.Threading.Timer shows the current message for that message's
 * own millisecond duration, and a second one-shot timer then waits
 * GlobalApplicationConstants.TimeBetweenMessagesInMiliSeconds before the next message. The
 * expected order is: check that the list is non-empty, take the first entry with
 * InitializeWithFirstInformationMessage, then call StartMessageTimer; both events are raised on
 * thread-pool threads. The single messageTimer field holds whichever timer is pending and is
 * guarded by lockMessageTimer, so IsShowingMessage is true during both the display and the gap.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Com.Talvivia.Util;

namespace Com.Talvivia.BusinessLogic {
		
	public class InformationMessageManagerImplementation {
				
		public delegate void MessageTimerElapsedEventHandler();
		public event MessageTimerElapsedEventHandler MessageTimerElapsedEvent;
		
		public delegate void TimerBetweenMessagesElapsedEventHandler();
		public event TimerBetweenMessagesElapsedEventHandler TimerBetweenMessagesElapsedEvent;


		
		//List of the messages that are going to be shown
		private List <SolvaNor.InformationMessage> messagesList;
		/// <summary>
		/// When true, RemoveInformationMessageInFirstPosition leaves the list intact, so the same
		/// first entry is picked again on every cycle and the rotation never runs dry.
		/// </summary>
		private bool showAlways;
		
		
		/// <summary>
		/// The message currently being timed; StartMessageTimer reads its duration, so it must be
		/// set before that call.
		/// </summary>
		private SolvaNor.InformationMessage actualInformationMessage;
		
		/// <summary>
		/// Holds whichever timer is pending, display or gap; DisposeMessageTimer sets it back to
		/// null.
		/// </summary>
		private Timer messageTimer;
		private object lockMessageTimer = new object();
				
		public InformationMessageManagerImplementation (int viewID, bool filterByUser, long? objectId, bool showAlways) {			
			this.showAlways = showAlways;
			// Starts from the store's visible messages for this view; IsMessagesListNotNullOrEmpty
			// also guards against this list being null, as it is after Dispose.
			this.messagesList = SolvaNor.InformationMessage.GetAllVisibleMessagesForView(viewID, filterByUser, objectId);
		}
		
		public bool IsMessagesListNotNullOrEmpty() {
			return this.messagesList != null && this.messagesList.Count > 0;
		}
		
		public void InitializeWithFirstInformationMessage() {
			// An empty list throws ArgumentOutOfRangeException here, so
			// IsMessagesListNotNullOrEmpty has to be checked first.
			this.actualInformationMessage = this.messagesList[0];
		}
		
		public void RemoveInformationMessageInFirstPosition() {
			// With showAlways the entry stays, so after one full display the same message is back
			// at index 0.
			if(! this.showAlways) {
				this.messagesList.RemoveAt(0);
			}
		}
		
		public void UpdatesInformationMessageVisibility() {			
			// Only messages loaded from the store are persisted, because both Add methods set
			// IsToBeUpdatedInLocalDB to false. A show-once message is marked not visible and saved
			// that way.
			if(this.actualInformationMessage.IsToBeUpdatedInLocalDB && this.actualInformationMessage.informationmessageShowOnlyOneTime) {
				this.actualInformationMessage.informationmessageIsVisible = false;
				SolvaNor.InformationMessage.Update(this.actualInformationMessage);
			}
		}
				
		public void AddNewInformationMessageToTheList(string messageKey, int miliseconds, string iconPath) {
			SolvaNor.InformationMessage actualInformationMessageToAdd = new SolvaNor.InformationMessage();
			actualInformationMessageToAdd.informationmessageMessageKey = messageKey;
			actualInformationMessageToAdd.informationmessageTimerMiliSeconds = miliseconds;
			actualInformationMessageToAdd.informationmessageIconPath = iconPath;
			actualInformationMessageToAdd.IsToBeUpdatedInLocalDB = false;
			this.messagesList.Add(actualInformationMessageToAdd);
		}
		
		//Adds an alert message to the loop.
		public void AddNewBallonMessageToTheList(string messageKey, int miliseconds) {		
			// Unlike AddNewInformationMessageToTheList, this entry gets no icon path and an id of
			// -1.
			SolvaNor.InformationMessage actualInformationMessageToAdd = new SolvaNor.InformationMessage();
			actualInformationMessageToAdd.informationmessageMessageKey = messageKey;
			actualInformationMessageToAdd.informationmessageTimerMiliSeconds = miliseconds;
			actualInformationMessageToAdd.informationmessageId = -1;
			actualInformationMessageToAdd.IsToBeUpdatedInLocalDB = false;
			this.messagesList.Add(actualInformationMessageToAdd);
		}
		
		public void ReloadInformationMessage(int viewID, bool filterByUser, long? objectId) {
			// Appends rather than replaces, so entries still in the list remain and the same
			// message can appear twice.
			this.messagesList.AddRange(SolvaNor.InformationMessage.GetAllVisibleMessagesForView(viewID, filterByUser, objectId));
		}
		
		public void StartMessageTimer () {			
			TimerCallback messageTimerCallBack = new TimerCallback(this.MessageTimerElapsedAction);
			// The due time is the message's own duration and the period is 0, so the callback
			// fires once. For example, a 1500 ms message triggers MessageTimerElapsedAction about
			// 1.5 s later.
			this.messageTimer = new Timer(messageTimerCallBack, null, actualInformationMessage.informationmessageTimerMiliSeconds, 0);
		}
		
		private void MessageTimerElapsedAction (Object stateInfo) {
			// The fired timer is disposed first, so IsShowingMessage reads false while the
			// MessageTimerElapsedEvent handlers run.
			this.DisposeMessageTimer();
			
			if(this.MessageTimerElapsedEvent != null) {
				this.MessageTimerElapsedEvent();
			}
			
			lock(this.lockMessageTimer) {
				// This check runs after the handlers return. A handler that removes the last entry
				// stops the rotation here; otherwise the gap timer fires
				// TimerBetweenMessagesElapsedAction once.
				if(this.IsMessagesListNotNullOrEmpty()) {
					TimerCallback messageTimerCallBack = new TimerCallback(this.TimerBetweenMessagesElapsedAction);
					this.messageTimer = new Timer(messageTimerCallBack, null, GlobalApplicationConstants.TimeBetweenMessagesInMiliSeconds, 0);
				}
			}
		}
		
		private void TimerBetweenMessagesElapsedAction (Object stateInfo) {
			// No timer is started here; the next display begins only through another
			// StartMessageTimer call.
			this.DisposeMessageTimer();
			
			if(this.TimerBetweenMessagesElapsedEvent != null) {
				this.TimerBetweenMessagesElapsedEvent();
			}
		}
		
		public bool IsShowingMessage() {
			return this.messageTimer != null;
		}
		
		public SolvaNor.InformationMessage ActualInformationMessage {
			get {
				return this.actualInformationMessage;
			}
			set {
				this.actualInformationMessage = value;
			}
		}
		
		public bool ShowAlways {
			get {
				return this.showAlways;
			}
		}
		
		private void DisposeMessageTimer() {
			lock(this.lockMessageTimer) {
				if(this.messageTimer != null) {
					this.messageTimer.Dispose();
					this.messageTimer = null;
				}
			}
		}
		
		public void Dispose() {
			// DisposeMessageTimer takes the same lock again, which is allowed because a C# lock is
			// reentrant on the same thread.
			lock(this.lockMessageTimer) {
				this.DisposeMessageTimer();
				this.actualInformationMessage = null;
				
				// Afterwards messagesList is null, so the Add and Reload methods throw while
				// IsMessagesListNotNullOrEmpty returns false.
				if(this.messagesList != null) {
					this.messagesList.Clear();
					this.messagesList = null;
				}
			}
		}
	}
}
