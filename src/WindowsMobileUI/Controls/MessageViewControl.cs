/*
 * Shows one message in the designer-built panel. Initialize stores the message; if it is unread,
 * Initialize marks it read locally, calls the mark-as-read service when the network is reachable,
 * and raises MessageReadCompletedEvent. It then calls InitializeUI, which fills the labels and
 * icon from the stored message, so the control shows no message data until Initialize has run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Com.Talvivia.BusinessLogic;
using Com.Talvivia.Localization;
using Com.Talvivia.Util;
using Resco.Controls.AdvancedList;

using WindowsMobileUI.Style; 
using SolvaNor;
using WindowsMobileUI.Controls; 
using Resco.Controls.OutlookControls;

namespace WindowsMobileUI.Controls
{
	public partial class MessageViewControl : UserControl 
	{
		/// <summary>
		/// Assigned only in Initialize, before InitializeUI reads it.
		/// </summary>
		private SolvaNor.Message message;

		public delegate void MessageReadCompletedEventHandler();
		/// <summary>
		/// Raised synchronously inside Initialize, so handlers must be attached before Initialize
		/// is called to see it.
		/// </summary>
		public event MessageReadCompletedEventHandler MessageReadCompletedEvent;
		
		public MessageViewControl() 
		{
			InitializeComponent();
			
			titleLabel.ForeColor = AppStyle.GetDarkBlue();
			titleLabel.Font = AppStyle.GetArialBold10();
			
			titleLabel.Text = Localize.LocalizeString("com.talvivia.Message.Title.STRING");
		}
		
		private void InitializeLayout()
		{
			this.SuspendLayout();
			
			this.ResumeLayout(true);
		}
		
		public void Initialize(SolvaNor.Message message)
		{
			this.message = message;

			// An already-read message skips marking and the event but is still displayed.
			if (!(message.messageRead)){
				message.MarkMessageAsRead();
				// When the network is not reachable, only the local mark happens in this call.
				if (CommunicationState.YES.Equals(Reachability.IsNetworkReachable()))
				{
					MarkAsReadImplementation markAsReadImplementation = new MarkAsReadImplementation();
					markAsReadImplementation.MarkAsReadService(message.messageId);
				}
				// The user reads the message
				if (MessageReadCompletedEvent != null)
				{
					MessageReadCompletedEvent();
				}
			}
			
			InitializeUI();
		}
		
		private void InitializeUI() 
		{
			Cursor.Current = Cursors.WaitCursor;

			string messageExpiresOn;
			string messageSentOn;
			
			messageExpiresOn = this.message.messageExpirationDate.Value.ToString(GlobalApplicationConstants.DateWithHourFormat);
			messageSentOn = this.message.messageSentDate.Value.ToString(GlobalApplicationConstants.DateWithHourFormat);

			expiresOnLabel.ForeColor = AppStyle.GetDirtyGreen();
			expiresOnLabel.Font = AppStyle.GetArial10();
			expiresOnLabel.Text = Localize.LocalizeString("com.talvivia.Message.ExpiresOn.STRING");

			dateExpiresOnLabel.ForeColor = AppStyle.GetWhite();
			dateExpiresOnLabel.Font = AppStyle.GetArialBold10();
			dateExpiresOnLabel.Text = messageExpiresOn;
			
			sentOnLabel.ForeColor = AppStyle.GetDirtyGreen();
			sentOnLabel.Font = AppStyle.GetArial10();
			sentOnLabel.Text = Localize.LocalizeString("com.talvivia.Message.SentOn.STRING");
			
			dateSentOnLabel.ForeColor = AppStyle.GetWhite();
			dateSentOnLabel.Font = AppStyle.GetArialBold10();
			dateSentOnLabel.Text = messageSentOn;

			messageText.ForeColor = AppStyle.GetWhite();
			messageText.Font = AppStyle.GetArial10();
			messageText.Text = this.message.messageContent;

			// Index 1 is used for INFO; DISCOUNT and any other value use index 0. These are
			// positions in messageTypeList, filled with two images in designer order.
			switch (this.message.messageType)
			{
				case (int)SolvaNor.Message.MessageType.INFO:				
					imageMessageType.ImageIndexDefault = 1;
					break;
				case (int)SolvaNor.Message.MessageType.DISCOUNT:
				default:
					imageMessageType.ImageIndexDefault = 0;
					break;
			}
			Cursor.Current = Cursors.Default;
		}
	}
}
