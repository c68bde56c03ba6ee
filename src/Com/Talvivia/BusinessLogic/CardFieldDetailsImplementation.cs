/*
 * Holds the detail rows of one card and a filtered view of them for display or editing. Initialize
 * builds the full list through CardViewImplementation.CreateCardDetails and remembers the row
 * flagged as the attached name field. InitializeDetailsList then derives the visible list from the
 * full list and the editing flag. Call InitializeDetailsList or ReloadDetails after construction
 * and after changing IsEditing, because the barcode and change queries loop over the visible list
 * and throw while it is null. Persisting and detaching work on the full list, so rows hidden from
 * view are included.
 */
using System;
using System.Collections.Generic;
using SolvaNor;

namespace Com.Talvivia.BusinessLogic
{
    public class CardFieldDetailsImplementation
    {
        public CardFieldDetailsImplementation(Card card, CardDefinitionAbstract cardDefinition, bool isNewCardDetached)
        {
            this.isEditing = false;

            Initialize(card, cardDefinition, isNewCardDetached);
        }

        public void ReloadData(Card card, CardDefinitionAbstract cardDefinition, bool isNewCardDetached)
        {
            Initialize(card, cardDefinition, isNewCardDetached);
        }

        private void Initialize(Card card, CardDefinitionAbstract cardDefinition, bool isNewCardDetached)
        {
            this.allDetails = CardViewImplementation.CreateCardDetails(card, cardDefinition, isNewCardDetached);
            this.hasAttachedNameField = false;
            this.nameField = null;

            foreach (CardDetail cardDetail in this.allDetails)
            {
                // If several rows are flagged, the last one wins, since the loop never stops
                // early.
                if (cardDetail.IsAttachedNameField) 
                {
                    this.hasAttachedNameField = true;
                    this.nameField = cardDetail;
                }
            }
        }
        
        public void InitializeDetailsList()
        {
            this.details = new List<CardDetail>();
            
            foreach (CardDetail cardDetail in this.allDetails)
            {
                // While editing, every row except hidden numbers is shown, even empty ones. While
                // viewing, only rows with a non-empty value are shown, whether hidden or not.
                if ((this.isEditing && !cardDetail.isHiddenNumber()) 
                    || ((!this.isEditing) && (!String.IsNullOrEmpty(cardDetail.DetailValue))))
                {
                    this.details.Add(cardDetail);
                }
            }
        }

        /// <summary>
        /// Returns null before InitializeDetailsList has run, but an out-of-range index still
        /// throws.
        /// </summary>
        public CardDetail GetCardDetailAt(int index)
        {
            if (details != null)
            {
                return details[index];
            }

            return null;
        }

        public void RemoveDetailAt(int index)
        {
            if (details != null)
            {
                details.RemoveAt(index);
            }
        }

        public bool HasAttachedNameField
        {
            get { return hasAttachedNameField; }
        }

        public CardDetail NameField
        {
            get { return nameField; }
        }

        public String GetBarcodeNumber() 
        {
            foreach (CardDetail detail in this.details) 
            {
                if (detail.IsBarcodeNumber()) 
                {
                    return detail.DetailValue;
                }
            }

            return null;
        }

        public bool CardDetailsWereChanged()
        {
            foreach (CardDetail detail in this.details)
            {
                if (detail.IsDetailUpdated)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True only when a barcode row in the visible list is marked updated.
        /// </summary>
        public bool WasBarcodeNumberChanged() 
        {
            foreach (CardDetail detail in this.details)
            {
                if (detail.IsBarcodeNumber() && detail.IsDetailUpdated)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Walks the full list, not the visible one, so updated rows filtered out of view are still
        /// persisted.
        /// </summary>
        public void PersistAll() 
        {
            foreach (CardDetail detail in this.allDetails) 
            { 
                if (detail.IsDetailUpdated) 
                {
                    detail.PersistDetail();
                }
            }
        }

        public void DetachAll()
        {
            foreach (CardDetail detail in this.allDetails)
            {
                detail.Detach();
            }
        }

        /// <summary>
        /// Throws a bare Exception when the last Initialize found no name field.
        /// </summary>
        public void DetachName() 
        {
            if (!HasAttachedNameField) 
            {
                throw new Exception();
            }

            nameField.Detach();
        }

        public void ReloadDetails() 
        {
            this.InitializeDetailsList();
        }

        public bool IsEditing
        {
            get { return this.isEditing; }
            set { this.isEditing = value; }
        }

        public List<CardDetail> Details 
        { 
            get { return details; }
        } 

        public List<CardDetail> AllDetails
        {
            get { return allDetails; }
        }

        private bool isEditing;

        private bool hasAttachedNameField;
        private CardDetail nameField;

        private List<CardDetail> allDetails;
        private List<CardDetail> details;
    }
}
