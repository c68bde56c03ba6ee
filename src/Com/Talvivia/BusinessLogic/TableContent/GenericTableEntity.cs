/*
 * Holds the values one table row shows: a main and a second label, an accessory string, an image
 * given by database id or by file name, an opaque extra object, and two message flags. Each
 * constructor calls a shorter one and then adds its own fields. The two flags are not shown
 * directly but are turned into the icon indexes messageType1Icon and messageType2Icon.
 */
using System;

namespace Com.Talvivia.BusinessLogic.TableContent
{
	public class GenericTableEntity
	{
		protected string label;
		protected string secondLabel;
		protected string accessory;
        protected bool hasMessageDiscount;
        protected bool hasUnreadMessageInfo;
		protected long? imageId = null;      
		private string imageFileName;
		private object extraInfo;

	    public GenericTableEntity(string label, long? imageId, string accessory)
		{
			this.label = label;
			this.imageId = imageId;
			this.accessory=accessory;
		}		

		public GenericTableEntity(string label, long? imageId, string accessory, object extraInfo) : this(label, imageId, accessory)
		{
			this.extraInfo = extraInfo;
		}
		
		public GenericTableEntity(string label, string secondLabel, long? imageId, string accessory, object extraInfo ) : this(label, imageId, accessory, extraInfo)
		{			
			this.secondLabel = secondLabel;
		}
		
		/// <summary>
		/// Passes 0, not null, as the image id, so ImageId holds 0 for rows built from a file name.
		/// </summary>
		public GenericTableEntity(string label, string secondLabel, string imageFileName, string accessory, object extraInfo) : this(label, 0, accessory, extraInfo)
		{			 
			this.secondLabel = secondLabel;
			this.imageFileName = imageFileName;
		}

        public GenericTableEntity(string label, string secondLabel, long? imageId, string accessory, bool hasMessageDiscount, bool hasUnreadMessageInfo, object extraInfo)
            : this(label, secondLabel, imageId, accessory, extraInfo)
        {
            this.hasMessageDiscount  = hasMessageDiscount;
            this.hasUnreadMessageInfo = hasUnreadMessageInfo;
        }

		/// <summary>
		/// Orders rows by label with the culture-sensitive string comparison; the label of this
		/// entity and obj must not be null.
		/// </summary>
		public int CompareTo(GenericTableEntity obj)
		{
			return this.label.CompareTo(obj.Label);
		}

		public object ExtraInfo
		{
			get{return this.extraInfo;}
			set{extraInfo= value;}
		}

		public string Label
		{
			get{return this.label;}
			set{label= value;}
		}
		
		public string SecondLabel
		{		
			get{return this.secondLabel;}
			set{secondLabel= value;}
		}

		public long? ImageId
		{
			get{return this.imageId;}
			set{this.imageId= value;}
		}

		public string Accessory
		{
			get{return this.accessory;}
			set{this.accessory= value;}
		}

		public string ImageFileName
		{
			get{return this.imageFileName;}
			set{this.imageFileName= value;}
		}

        /// <summary>
        /// Returns 1 when the discount flag is set, else 0 when only the info flag is set, else -1;
        /// with both flags set it gives 1. The setter discards its value, since the index comes
        /// only from the flags.
        /// </summary>
        public int messageType1Icon
        {
            get
            {
                if (hasMessageDiscount)
                    return 1;
                else if (hasUnreadMessageInfo)
                    return 0;
                else
                    return -1;
            }
            set
            { }
        }

        /// <summary>
        /// Returns 0 only when both flags are set, so with both the first icon index is 1 and this
        /// one 0; otherwise -1. The setter is ignored here too.
        /// </summary>
        public int messageType2Icon
        {
            get
            {
                if (hasUnreadMessageInfo && hasMessageDiscount)
                    return 0;
                else
                    return -1;
            }
            set
            { }
        }

        public bool HasMessageDiscount
        {
            get { return this.hasMessageDiscount; }
            set { this.hasMessageDiscount = value; }
        }

        /// <summary>
        /// Reads and writes the unread-info flag under this shorter name.
        /// </summary>
        public bool HasMessageInfo
        {
            get { return this.hasUnreadMessageInfo; }
            set { this.hasUnreadMessageInfo = value; }
        }
	}
}
