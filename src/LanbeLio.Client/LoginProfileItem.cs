/*
 * Holds one saved login profile; two profiles count as equal when their user names match
 * case-sensitively and their URL roots match ignoring case, whatever their password or
 * description.
 */
using System;
using System.ComponentModel;

namespace LanbeLio.Client
{
    [Serializable]
    public class LoginProfileItem : IEquatable<LoginProfileItem>, IComparable<LoginProfileItem>
    {
        public String Username { get; set; }

        [Browsable(false)]
        public String EncryptedPassword { get; set; }

        public String UrlRoot { get; set; }

        /// <summary>
        /// XmlRoot is another name for UrlRoot; both read and write the same value.
        /// </summary>
        [Browsable(false)]
        public String XmlRoot
        {
            get { return this.UrlRoot; }
            set { this.UrlRoot = value; }
        }

        public String Description { get; set; }

        public int CompareTo(LoginProfileItem other)
        {
            // Any instance sorts after null, so a comparison with null returns 1.
            int ret = 1;

            if (other != null)
            {
                ret = String.Compare(Username, other.Username);
                if (ret == 0)
                {
                    ret = String.Compare(UrlRoot, other.UrlRoot, true);
                }
            }

            return ret;
        }

        public bool Equals(LoginProfileItem other)
        {
            if (other == null)
            {
                return false;
            }
            return this.CompareTo(other) == 0;
        }
    }
}
