/*
 * Feeds a list of user names to an Android list view, one UserListItem row per name with the same
 * profile icon. The caller's list is held by reference and read live by Count and GetView. GetItem
 * and GetItemId return the position; GetItemAtPosition returns the name.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace XBSlink.Android.Grid
{
    public class UsersListAdapter : BaseAdapter
    {
        Activity context;
        public List<string> items;

        public UsersListAdapter(Activity context, List<string> elements)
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
        /// A row scrolled out of view comes back as convertView and is inflated anew only when
        /// absent; text and icon are set every call so it shows this position.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            string item = items[position];
            View view = convertView;
            if (view == null) // no view to re-use, create new
                view = context.LayoutInflater.Inflate(Resource.Layout.UserListItem, null);
            view.FindViewById<TextView>(Resource.Id.USER_ROW_TEXT).Text = item;
            view.FindViewById<ImageView>(Resource.Id.USER_ROW_IMAGE).SetImageResource(Resource.Drawable.proflie);
            return view;
        }

        public string GetItemAtPosition(int position)
        {
            string item = items[position];
            return item;
        }
    }
}
