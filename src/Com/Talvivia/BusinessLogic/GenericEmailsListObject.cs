/*
 * An email entry with a numeric id, where the one-argument constructor sets the id to -1. Equality
 * compares only the email text, so two entries with the same address but different ids are equal.
 */
using System;

namespace Com.Talvivia.BusinessLogic
{
    public class GenericEmailsListObject : IEquatable<GenericEmailsListObject>
    {
        private long id;
        private String email;

        public GenericEmailsListObject(String email)
            : this(email, -1)
        {
        }

        public GenericEmailsListObject(String email, long id)
        {
            this.id = id;
            this.email = email;
        }

        public bool Equals(GenericEmailsListObject other)
        {
            if (other == null)
            {
                return false;
            }

            // Throws if this entry's Email is null.
            return Email.Equals(other.Email);
        }

        public long Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        public String Email
        {
            get { return this.email; }
            set { this.email = value; }
        }
    }
}
