/*
 * Feeds a list of UserPM conversations to an Android list view, one PMView row per conversation
 * with the user and last message. The list is held by reference, so Count and GetView follow the
 * caller's changes once NotifyDataSetChanged runs. GetItem and GetItemId return the position;
 * GetItemAtPosition returns the UserPM.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;

using XBSlink.Android.Pm;

namespace XBSlink.Android.Grid
{
    public class PMListAdapter : BaseAdapter
    {
        Activity context;
        public List<UserPM> items;

        public PMListAdapter(Activity context, List<UserPM> elements)
        {
            this.context = context;
            this.items = elements;
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Reuses convertView as UsersListAdapter does: the conversation's user and last message.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            UserPM item = items[position];
            View view = convertView;
            if (view == null) // no view to re-use, create new
                view = context.LayoutInflater.Inflate(Resource.Layout.PMView, null);
            view.FindViewById<TextView>(Resource.Id.PMViewTittle).Text = item.username;
            // last_message is read as stored, not taken from conversation, and set on every call
            // so a recycled row drops the earlier text.
            view.FindViewById<TextView>(Resource.Id.PMViewDescription).Text = item.last_message;
            return view;
        }

        public UserPM GetItemAtPosition(int position)
        {
            UserPM item = items[position];            
            return item;
        }        
    }
}
