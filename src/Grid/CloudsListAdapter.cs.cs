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
    /// <summary>
    /// Rows over a list of xbs_cloud. The caller's list is held by reference, so the caller's
    /// changes to it show here.
    /// </summary>
    public class CloudsListAdapter : BaseAdapter
    {
        Activity context;
        public List<xbs_cloud> items;

        public CloudsListAdapter(Activity context, List<xbs_cloud> elements)
        {
            this.context = context;
            this.items = elements;
        }

        public override int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Returns the position, not the cloud. Use GetItemAtPosition to get the element.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public xbs_cloud GetItemAtPosition(int position)
        {
            xbs_cloud item = items[position];
            return item;
        }
    }
}
