/*
 * Keeps two pending change lists for email shares: entries currently in the list, and ids of
 * stored entries the user has removed. Entries come from a given list, from an array of
 * cardShareInfo (lowercased shareName with its cardId), or from AddEmail. RemoveEmail takes an
 * entry out and records its Id only when that Id is positive. The two Convert methods turn these
 * lists into arrays, returning null instead of an empty array. The lists are reachable and
 * replaceable through properties, so every method first checks for null.
 */
using System;
using System.Collections.Generic;
using Com.Talvivia.Localization;
using Com.Talvivia.WebService;

namespace Com.Talvivia.BusinessLogic
{
    public abstract class GenericEmailsListImplementation : GenericImplementation
    {
        /// <summary>
        /// Current entries, both loaded ones that carry a card id and newly typed ones; may be null
        /// if a caller assigns null through AddEmailsList.
        /// </summary>
        private List<GenericEmailsListObject> addEmailsList;
        /// <summary>
        /// Ids of removed entries that had a positive Id; removed entries whose Id is zero or less
        /// leave no trace here.
        /// </summary>
        private List<long> removeEmailsList;

        public GenericEmailsListImplementation()
            : this(new List<GenericEmailsListObject>())
        {
        }

        /// <summary>
        /// The given list is stored as is, not copied, so later changes by the caller show up in
        /// this object and the reverse.
        /// </summary>
        public GenericEmailsListImplementation(List<GenericEmailsListObject> initialList)
        {
            this.addEmailsList = initialList;
            this.removeEmailsList = new List<long>();
        }

        public GenericEmailsListImplementation(cardShareInfo[] cardShareList)
        {
            this.addEmailsList = new List<GenericEmailsListObject>();
            this.removeEmailsList = new List<long>();

            if (cardShareList != null)
            {
                foreach (cardShareInfo cardShareResult in cardShareList)
                {
                    // The share name is lowercased, as AddEmail lowercases new input, so both
                    // sources are compared in the same case; a null shareName throws here.
                    this.addEmailsList.Add(new GenericEmailsListObject(cardShareResult.shareName.ToLower(), cardShareResult.cardId));
                }
            }
        }

        /// <summary>
        /// Returns an empty string on success and the localized "repeated" message when Contains
        /// finds a matching entry, and also when the list is null; a null argument throws before
        /// any check.
        /// </summary>
        public string AddEmail(string newEmailString)
        {
            GenericEmailsListObject newGenericEmail = new GenericEmailsListObject(newEmailString.ToLower());

            if (this.addEmailsList != null && !this.addEmailsList.Contains(newGenericEmail))
            {
                this.addEmailsList.Add(newGenericEmail);
                return "";
            }
            else
            {
                return Localize.LocalizeString("validator.email.repeated.STRING");
            }
        }

        /// <summary>
        /// Example: with [a (Id 5), b (Id -1)], RemoveEmail(0) records 5 and leaves [b]; calling
        /// RemoveEmail(0) again removes b and records nothing. An out-of-range index returns false
        /// and changes nothing.
        /// </summary>
        public bool RemoveEmail(int index)
        {
            if (index >= 0 && this.addEmailsList != null && index < this.addEmailsList.Count)
            {
                GenericEmailsListObject removeEmailElement = this.addEmailsList[index];

                if (removeEmailElement.Id > 0 && this.removeEmailsList != null)
                {
                    this.removeEmailsList.Add(removeEmailElement.Id);
                }

                this.addEmailsList.RemoveAt(index);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Only entries whose Id is exactly -1 are collected, so loaded entries with a card id are
        /// left out; returns null, never an empty array, when none qualify.
        /// </summary>
        public string[] ConvertAddEmailsListToArray()
        {
            List<string> listEmails = null;

            if (this.addEmailsList != null && this.addEmailsList.Count > 0)
            {
                foreach (GenericEmailsListObject currentEmail in this.addEmailsList)
                {
                    if (currentEmail.Id == -1)
                    {
                        if (listEmails == null)
                        {
                            listEmails = new List<string>();
                        }

                        listEmails.Add(currentEmail.Email);
                    }
                }

                if (listEmails != null)
                {
                    return listEmails.ToArray();
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null rather than an empty array when nothing was removed.
        /// </summary>
        public long[] ConvertRemoveEmailsListToArray()
        {
            if (this.removeEmailsList != null && this.removeEmailsList.Count > 0)
            {
                return this.removeEmailsList.ToArray();
            }

            return null;
        }

        public List<GenericEmailsListObject> AddEmailsList
        {
            get { return this.addEmailsList; }
            set { this.addEmailsList = value; }
        }

        public List<long> RemoveEmailsList
        {
            get { return this.removeEmailsList; }
            set { this.removeEmailsList = value; }
        }

        /// <summary>
        /// True only when both lists are null or empty, so a list with removals only still counts
        /// as having changes.
        /// </summary>
        public bool IsEmailsListNullOrEmpty()
        {
            return ((this.addEmailsList == null || this.addEmailsList.Count == 0) &&
                    (this.removeEmailsList == null || this.removeEmailsList.Count == 0));
        }
   }
}
