/*
 * Adds a read state and an icon index to a message row. The read state decides which of two text
 * cells shows the label. The icon index is 0 for promo, 1 for info and -1 for none, and comes
 * either from an icon file name or from the two message flags. The base-class icon properties are
 * worked out from those flags on their own, apart from this index.
 */
using System;

namespace Com.Talvivia.BusinessLogic.TableContent
{
	public class MessageTableEntity : GenericTableEntity
	{
		public const string promoIcon = "promoIcon.png";
		public const string infoIcon = "infoIcon.png";

		/// <summary>
		/// Defaults to true, but each constructor overwrites it.
		/// </summary>
		private bool isUnread = true;
		private int imageFileID;

		public MessageTableEntity(string label, string secondLabel, string imageFileName, string accessory, bool isUnread, object extraInfo) 
			: base(label, secondLabel, imageFileName, accessory, extraInfo)
		{
			this.isUnread = isUnread;
            // Clears both base flags, so the base icon properties return -1 and only imageFileID
            // carries the icon.
            this.hasUnreadMessageInfo = false;
            this.hasMessageDiscount = false;
			// A null imageFileName gives -1, no icon.
			imageFileID= imageMessageTypeToFileId(imageFileName);
		}

        public MessageTableEntity(string label, string secondLabel, long? imageId, string accessory, bool hasMessageInfo, bool hasMessageDiscount, bool isUnread, object extraInfo)
            : base(label, secondLabel, imageId, accessory, extraInfo)
        {
            this.isUnread = isUnread;
            this.hasUnreadMessageInfo = hasMessageInfo;
            this.hasMessageDiscount = hasMessageDiscount;
            // Info takes precedence here (1), the reverse of messageType1Icon, where discount
            // wins. With neither flag set, imageFileID is -1, no icon.
            if (hasMessageInfo)
            {
                imageFileID = 1;
            }
            else if (hasMessageDiscount)
            {
                imageFileID = 0;
            }
            else
            {
                imageFileID = -1;
            }
        }

        public MessageTableEntity(string label, string secondLabel, string imageFileName, string accessory, bool isUnread, bool hasUnreadMessageInfo, bool hasMessageDiscount, object extraInfo)
            : base(label, secondLabel, imageFileName, accessory, extraInfo)
        {
            this.isUnread = isUnread;
            this.hasUnreadMessageInfo = hasUnreadMessageInfo;
            this.hasMessageDiscount = hasMessageDiscount;
            // Unlike the first file-name constructor, the flags are kept as given, and the icon
            // index still comes from the file name alone.
            imageFileID = imageMessageTypeToFileId(imageFileName);
        }

		/// <summary>
		/// Matches the name exactly against the two icon constants; any other name, including one
		/// that differs only in case, gives -1.
		/// </summary>
		public static int imageMessageTypeToFileId(string imageFileName)
		{
			if (MessageTableEntity.promoIcon.CompareTo(imageFileName) ==0) return 0;
			if (MessageTableEntity.infoIcon.CompareTo(imageFileName) == 0) return 1;

			return -1;
		}

		public int ImageFileID
		{
			get { return imageFileID; }
			set { imageFileID = value; }
		}

		/// <summary>
		/// Returns the label only for a read message and null otherwise, so for any row exactly one
		/// of this and MessageTextCell can be non-null; both setters write the same label.
		/// </summary>
		public string ReadMessageTextCell
		{
			get
			{
				if (!isUnread)
					return label;
				else
					return null;
			}
			set { label = value; }
		}

		public string MessageTextCell
		{
			get
			{
				if (isUnread)
					return label;
				else
					return null;
			}
			set { label = value; }
		}

		/// <summary>
		/// Gives the same value as ImageFileID; the setter goes through that property.
		/// </summary>
		public int MessageTypeIcon
		{
			get
			{
					return imageFileID;
			}
			set { ImageFileID = value; }
		}

		public bool IsUnread
		{
			get { return isUnread; }
			set { isUnread = value; }
		}
    }
}
