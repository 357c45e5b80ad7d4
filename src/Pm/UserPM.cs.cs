/*
 * Holds one private conversation: the user's name, the exchanged entries as xbs_element pairs, and
 * the last message text.
 */
using System.Collections.Generic;

namespace XBSlink.Android.Pm
{
    public class UserPM
    {
        public string username { get; set; }
        public List<xbs_element> conversation = new List<xbs_element>();

        public string last_message { get; set; }

        public UserPM()
        {

        }
    }
}
